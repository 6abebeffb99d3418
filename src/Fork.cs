using UnityEngine;

/// <summary>
/// Fork artifact: while worn, each portion of food the hero eats also heals him by 1 (its @val0).
/// </summary>
public class Fork : ItemData
{
    public Fork()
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
            hero_holder.Eat_Event += EatWithFork;
        }
    }

    public override void DropItem()
    {
        base.DropItem();
        if (hero_holder != null)
            hero_holder.Eat_Event -= EatWithFork;
    }

    void EatWithFork()
    {
        hero_holder.HP_VAL += 1;
    }
}
