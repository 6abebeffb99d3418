using UnityEngine;

/// <summary>
/// Ink flask artifact: while worn, a spent spell scroll is kept a quarter of the time (ButtonGameSkill reads the
/// InkFlask status).
/// </summary>
public class InkFlask : ItemData
{

    public InkFlask()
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
            ObjectHero.Instance.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.InkFlask);
        }
    }

    public override void DropItem()
    {
        base.DropItem();
        if (ObjectHero.Instance.ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.InkFlask))
        {
            ObjectHero.Instance.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.InkFlask);
        }
    }
}
