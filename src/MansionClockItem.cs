/*
 * Defines a purchasable mansion item with no game-start effect and no SaveItem override. Pickup
 * spins it for 0.5 s while moving it, over 0.49 s, to a point 10 units along z from the first map
 * block. It then opens that block's tower, records the boss key for the current world type and
 * saves statistics.
 */
using System;
using UnityEngine;

public class MansionClockItem : MansionItem
{
    public MansionClockItem()
    {
        itemName = "MansionClockItem";
        RawGameItem.allItems.Add("MansionClockItem", this);
        MansionItem.MansionItemsDict.Add(itemName, this);
        MansionItemStatus = MANSIONITEMSTATUS.canBuy;
        LoadItem();
    }

    public MansionClockItem AddPrice(int val)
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
        // Index 1 must exist, so the localized "items/MansionClockItem" entry needs a '#'
        // separator; the recoloured second part is returned with the rest.
        modificatedstrings[1] = ExtensionMethods.ReturnStringColored(modificatedstrings[1], hexColor);
        return modificatedstrings;
    }

    public override void GameStartEvent()
    {
        
    }
}
