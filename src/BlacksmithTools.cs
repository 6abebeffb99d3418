/*
 * Defines an equippable physical artifact whose id is its ToString() value and whose picture id is
 * "item_" plus that id. Equipping it adds the BlacksmithTools modifier to the hero, and dropping
 * it removes that modifier.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlacksmithTools : ItemData
{

    VitalBuff buff;

    public BlacksmithTools()
    {
        id = ToString();
        picID = "item_" + id;
        element = ELEMENT.phys;
        merge = false;
        dungeonItemType = DUNGEONITEMTYPE.artifact;
        dungeonItemUseType = DUNGEONITEMUSETYPE.equipArtifact;
        itemCastType = ITEMCASTTYPE.equip;
        
        itemstatus = ITEMSTATUS.CanFind;

        Load();

        TradeItemsData tid = TradeItemsData.TradeData[ToString()];
        sell_value = tid.sellValue;
        buy_value = tid.buyValue;
    }

    public override void InitializeItemData()
    {
        // Without a hero, nothing is set and no modifier is added.
        if (ObjectHero.Instance != null)
        {
            hero_holder = ObjectHero.Instance;
            ObjectHero.Instance.ObjectData.EffectStatusList.Add(MODIFIERTYPE.BlacksmithTools);
        }

    }

    public override void DropItem()
    {
        base.DropItem();
        ObjectHero.Instance.ObjectData.EffectStatusList.Remove(MODIFIERTYPE.BlacksmithTools);
    }

}
