/*
 * Defines a purchasable mansion item flagged with the HP vital and an "HP" value of 10, registered
 * by name in both item tables. Pickup opens the boss tower at the first map block after a 0.49 s
 * move, sets the current world's boss key and saves statistics.
 */
using System;
using UnityEngine;


public class MansionBread : MansionItem
{
    public MansionBread()
    {
        itemName = "MansionBread";
        RawGameItem.allItems.Add("MansionBread", this);
        MansionItem.MansionItemsDict.Add(itemName, this);
        MansionItemStatus = MANSIONITEMSTATUS.canBuy;
        vitalTypeFlag = VITALTYPE.HP;
        // The value is stored as a float under "HP"; MansionCheese uses the same key with 5.
        ValuesWithKey.Add("HP", 10f);
        LoadItem();
    }

    public MansionBread AddPrice(int val)
    {
        MansionItemPrice = val;
        return this;
    }

    public override void GetItem(Transform _itemTransform, Action _event)
    {
        GoKitTweenExtensions.localEulerAnglesTo(_itemTransform, 0.5f, new Vector3(0, 0, 360));
        GoKitTweenExtensions.positionTo(_itemTransform, 0.49f, MapEvents.Instance.AllBlocks[0].transform.position - new Vector3(0, 0, -10));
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
