/*
 * Defines a purchasable mansion item flagged with the HP vital and an "HP" value of 5, registered
 * by name in both item tables. Its pickup spins the item toward the first map block and opens that
 * block's tower when the 0.49 s move ends. It then records the boss key for the current world type
 * and saves statistics.
 */
using System;
using UnityEngine;


public class MansionCheese : MansionItem
{

    public MansionCheese()
    {
        itemName = "MansionCheese";
        RawGameItem.allItems.Add("MansionCheese", this);
        MansionItem.MansionItemsDict.Add(itemName, this);
        MansionItemStatus = MANSIONITEMSTATUS.canBuy;
        vitalTypeFlag = VITALTYPE.HP;
        ValuesWithKey.Add("HP", 5f);
        LoadItem();
    }

    public MansionCheese AddPrice(int val)
    {
        MansionItemPrice = val;
        return this;
    }

    public override void GetItem(Transform _itemTransform, Action _event)
    {
        GoKitTweenExtensions.localEulerAnglesTo(_itemTransform, 0.5f, new Vector3(0, 0, 360));
        GoKitTweenExtensions.positionTo(_itemTransform, 0.49f, MapEvents.Instance.AllBlocks[0].transform.position - new Vector3(0, 0, -10));
        // The cast throws if the first block is not a MapBlockTower.
        MapBlockTower bossTower = (MapBlockTower)MapEvents.Instance.AllBlocks[0];
        Go.Wait(this, 0.49f, (AbstractGoTween obj) => {
            bossTower.ChangeToOpen();
        });
        DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType] = true;
        GameStatics.Save();
    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        string[] modificatedstrings = I2.Loc.ScriptLocalization.Get("items/" + itemName ).Split('#');
        modificatedstrings[1] = ExtensionMethods.ReturnStringColored(modificatedstrings[1], hexColor);
        return modificatedstrings;
    }
}
