/*
 * Defines a purchasable mansion item that adds a LootLuck buff of 10, named "couldron", to the
 * hero at game start when the level save grants start rewards. Unlike the boss-key items, its
 * pickup only spins the item and moves it to the first map block. It opens no tower and saves
 * nothing.
 */
using System;
using UnityEngine;

public class MansionCouldron : MansionItem
{
    public MansionCouldron()
    {
        itemName = "MansionCouldron";
        RawGameItem.allItems.Add("MansionCouldron", this);
        MansionItem.MansionItemsDict.Add(itemName, this);
        MansionItemStatus = MANSIONITEMSTATUS.canBuy;
        LoadItem();
    }

    public override void GameStartEvent()
    {
        if (!AdvanceSingleton<GlobalController>.Instance.LevelSaveController.data.giveStartRewards)
            return;
        // Added on each rewarded game start, keyed by the buff name "couldron".
        ObjectHero.Instance.ObjectData.VitalParameteres.Params["LootLuck"].AddBuff(new VitalBuff("couldron", 10));
    }

    public MansionCouldron AddPrice( int val)
    {
        MansionItemPrice = val;
        return this;
    }

    public override void GetItem(Transform _itemTransform, Action _event)
    {
        GoKitTweenExtensions.localEulerAnglesTo(_itemTransform, 0.5f, new Vector3(0, 0, 360));
        GoKitTweenExtensions.positionTo(_itemTransform, 0.49f, MapEvents.Instance.AllBlocks[0].transform.position - new Vector3(0, 0, -10));
    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        string[] modificatedstrings = I2.Loc.ScriptLocalization.Get("items/" + itemName ).Split('#');
        modificatedstrings[1] = ExtensionMethods.ReturnStringColored(modificatedstrings[1], hexColor);
        return modificatedstrings;
    }
}
