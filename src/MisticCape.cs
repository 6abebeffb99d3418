/*
 * Equippable physical artifact that, while held, adds a 20-point buff to the hero's Dodge vital
 * and removes it when dropped.
 */
using UnityEngine;

public class MisticCape : ItemData
{
    VitalBuff buff;
    float resistMod = 20f;

    public MisticCape()
    {
        id = ToString();
        picID = "item_" + id;
        element = ELEMENT.phys;
        merge = false;
        dungeonItemType = DUNGEONITEMTYPE.artifact;
        dungeonItemUseType = DUNGEONITEMUSETYPE.equipArtifact;
        itemCastType = ITEMCASTTYPE.equip;
        itemstatus = ITEMSTATUS.CanFind;

        // Registered before Load, so the 20 is in place when Load runs.
        valsID.Add("@val0", resistMod);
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
            buff = new VitalBuff("Dodge", resistMod);
            hero_holder.ReturnVital("Dodge").AddBuff(buff);
        }
    }

    public override void DropItem()
    {
        // Base drop handling runs before the buff is removed.
        base.DropItem();

        // Null when no hero existed at initialization, in which case nothing was added.
        if (buff != null)
        {
            hero_holder.ReturnVital("Dodge").RemoveBuff(buff);
        }
    }
}
