using UnityEngine;

/// <summary>
/// Blood cup artifact: while worn, every monster slain heals the hero by 1 (its @val0).
/// </summary>
public class BloodCup : ItemData
{
    public BloodCup()
    {
        id = ToString();
        picID = "item_" + id;
        element = ELEMENT.phys;
        merge = false;
        dungeonItemType = DUNGEONITEMTYPE.artifact;
        dungeonItemUseType = DUNGEONITEMUSETYPE.equipArtifact;
        itemCastType = ITEMCASTTYPE.equip;
        itemstatus = ITEMSTATUS.CanFind;
        valsID.Add("@val0", 1);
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
            ObjectCore.GetDestroyedGlobal += DrinkBlood;
        }
    }

    public override void DropItem()
    {
        base.DropItem();
        ObjectCore.GetDestroyedGlobal -= DrinkBlood;
    }

    void DrinkBlood(ObjectCore dead)
    {
        if (dead is ObjectMonster && hero_holder != null)
        {
            hero_holder.HP_VAL += 1;
        }
    }
}
