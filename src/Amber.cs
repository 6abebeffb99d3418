/*
 * Defines a salvageable consumable with a 0.8 drop chance that cannot be cast and is shown in the
 * merge menu. Its three overrides only forward to the base class.
 */
using UnityEngine;

public class Amber : ItemData
{
    public Amber()
    {
        id = "Amber";
        picID = "item_helex";
        ChanceToDrop = .8f;
        dungeonItemType = DUNGEONITEMTYPE.consumable;
        dungeonItemUseType = DUNGEONITEMUSETYPE.global;

        itemCastType = ITEMCASTTYPE.noCast;
        element = ELEMENT.none;
        isSalvagable = true;
        isMergeMenu = true;

        // The prices are looked up by ToString(), so TradeData must hold that key before this
        // constructor runs.
        TradeItemsData tid = TradeItemsData.TradeData[ToString()];
        sell_value = tid.sellValue;
        buy_value = tid.buyValue;

        Load();
    }

    public override void PassiveAwakeItem()
    {
        base.PassiveAwakeItem();
    }

    public override void InitializeItemData()
    {
        base.InitializeItemData();
    }

    public override void DropItem()
    {
        base.DropItem();
    }
}
