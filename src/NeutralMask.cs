/*
 * Equippable artifact that sets the hero's morale to neutral and flags the hero with the
 * NeutralMask status; dropping it clears only the status.
 */
using UnityEngine;

public class NeutralMask : ItemData
{
    public NeutralMask()
    {
        id = ReturnType();
        picID = "item_" + ReturnType();
        ChanceToDrop = 0.6f;

        dungeonItemType = DUNGEONITEMTYPE.artifact;
        dungeonItemUseType = DUNGEONITEMUSETYPE.equipArtifact;
        itemCastType = ITEMCASTTYPE.equip;

        element = ELEMENT.none;

        Load();

        TradeItemsData tID = TradeItemsData.TradeData[ToString()];
        sell_value = tID.sellValue;
        buy_value = tID.buyValue;
    }

    public override void InitializeItemData()
    {
        // No null check here, so ObjectHero.Instance must exist when this runs.
        ObjectHero.Instance.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.NeutralMask);
        ObjectHero.Instance.SetMoraleNeutral();
    }

    public override void InitializeObject(ButtonGameItem btnItem)
    {
        this.btnItem = btnItem;
    }

    public override void DropItem()
    {
        // Morale is not restored on drop; only the status flag is removed.
        if (ObjectHero.Instance.ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.NeutralMask))
            ObjectHero.Instance.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.NeutralMask);
    }
}
