/*
 * Defines a purchasable mansion item, registered by name in both the general and the mansion item
 * tables. GameStartEvent does nothing and GetItem only saves statistics, so the item's effect is
 * applied in SaveItem.
 */
using System;
using UnityEngine;

public class MansionAmulet : MansionItem
{
    public MansionAmulet()
    {
        itemName = "MansionAmulet";
        RawGameItem.allItems.Add("MansionAmulet", this);
        MansionItem.MansionItemsDict.Add(itemName, this);
        MansionItemStatus = MANSIONITEMSTATUS.canBuy;
        LoadItem();
    }

    public override void GameStartEvent()
    {
        
    }

    public MansionAmulet AddPrice(int val)
    {
        MansionItemPrice = val;
        return this;
    }

    public override void GetItem(Transform _itemTransform, Action _event)
    {
        GameStatics.Save();
    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        // The localized text is split on '#' and the second piece is recoloured, so the entry
        // needs at least one '#'.
        string[] modificatedstrings = I2.Loc.ScriptLocalization.Get("items/" + itemName ).Split('#');
        modificatedstrings[1] = ExtensionMethods.ReturnStringColored(modificatedstrings[1], hexColor);
        return modificatedstrings;
    }

    public override void SaveItem()
    {
        // Every save sets the grave buff chance to 0.1 before storing statistics and the item.
        DataController.CurrentData.gameStatistics.data.chanceToGetBuffGrave = 0.1f;
        GameStatics.Save();
        base.SaveItem();
    }
}
