using UnityEngine;

/// <summary>
/// Summoning book artifact: while worn, each floor is made with one more monster (ObjectGenerator reads the
/// SummonBook status).
/// </summary>
public class SummonBook : ItemData
{

    public SummonBook()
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
        TradeItemsData tID = TradeItemsData.TradeData[ToString()];
        sell_value = tID.sellValue;
        buy_value = tID.buyValue;
    }

    public override void InitializeItemData()
    {
        if (ObjectHero.Instance != null)
        {
            hero_holder = ObjectHero.Instance;
            ObjectHero.Instance.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.SummonBook);
        }
    }

    public override void DropItem()
    {
        base.DropItem();
        if (ObjectHero.Instance.ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.SummonBook))
        {
            ObjectHero.Instance.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.SummonBook);
        }
    }
}
