using UnityEngine;

/// <summary>
/// Discount artifact: the trader's prices are 20% (its @val0) lower while it is worn (the hero's Discount vital).
/// </summary>
public class Discount : ItemData
{
    VitalBuff buff;
    float bonus = 20f;

    public Discount()
    {
        id = ToString();
        picID = "item_" + id;
        element = ELEMENT.phys;
        merge = false;
        dungeonItemType = DUNGEONITEMTYPE.artifact;
        dungeonItemUseType = DUNGEONITEMUSETYPE.equipArtifact;
        itemCastType = ITEMCASTTYPE.equip;
        itemstatus = ITEMSTATUS.CanFind;
        valsID.Add("@val0", bonus);
        Load();
        TradeItemsData tID = TradeItemsData.TradeData[ToString()];
        sell_value = tID.sellValue;
        buy_value = tID.buyValue;
    }

    public override void InitializeItemData()
    {
        if (ObjectHero.Instance != null)
        {
            hero_holder = ObjectHero.Instance;
            buff = new VitalBuff(id, bonus);
            hero_holder.ReturnVital("Discount").AddBuff(buff);
        }
    }

    public override void DropItem()
    {
        base.DropItem();
        // Only a buff given at equip time is taken back.
        if (buff != null)
        {
            hero_holder.ReturnVital("Discount").RemoveBuff(buff);
        }
    }
}
