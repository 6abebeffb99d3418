/*
 * Defines a purchasable mansion item carrying a Dodge vital flag, with DURABILITY and MAGICRESIST
 * values of 5, registered by name in both item tables. Its pickup spins the item and flies it to
 * the first map block. When the move ends it opens that tower, marks the current world's boss key
 * and saves statistics.
 */
using System;
using UnityEngine;


public class MansionBear : MansionItem
{
    public MansionBear()
    {
        itemName = "MansionBear";
        RawGameItem.allItems.Add("MansionBear", this);
        MansionItem.MansionItemsDict.Add(itemName, this);
        MansionItemStatus = MANSIONITEMSTATUS.canBuy;
        LoadItem();

        vitalTypeFlag = VITALTYPE.Dodge;
        ValuesWithKey.Add("DURABILITY", 5);
        ValuesWithKey.Add("MAGICRESIST", 5);
    }

    public MansionBear AddPrice(int val)
    {
        MansionItemPrice = val;
        return this;
    }

    public override void GetItem(Transform _itemTransform, Action _event)
    {
        GoKitTweenExtensions.localEulerAnglesTo(_itemTransform, 0.5f, new Vector3(0, 0, 360));
        GoKitTweenExtensions.positionTo(_itemTransform, 0.49f, MapEvents.Instance.AllBlocks[0].transform.position - new Vector3(0, 0, -10));
        // The first block must be a MapBlockTower, or the cast throws InvalidCastException.
        MapBlockTower bossTower = (MapBlockTower)MapEvents.Instance.AllBlocks[0];
        Go.Wait(this, 0.49f, (AbstractGoTween obj) => {
            bossTower.ChangeToOpen();
        });
        DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType] = true;
        GameStatics.Save();
    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        string[] modificatedstrings = I2.Loc.ScriptLocalization.Get("items/" + itemName).Split('#');
        modificatedstrings[1] = ExtensionMethods.ReturnStringColored(modificatedstrings[1], hexColor);
        return modificatedstrings;
    }
}
