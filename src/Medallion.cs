/*
 * Equippable artifact that, while held, marks the hero with the Medallion status and adds a
 * 10-point buff to the hero's CRIT vital. Dropping it removes both.
 */
using UnityEngine;

public class Medallion : ItemData
{

    VitalBuff buff;

    float critChance = 10f;

    public Medallion()
    {
        id = ReturnType();
        picID = "item_Medalion";
        ChanceToDrop = 0.6f;

        dungeonItemType = DUNGEONITEMTYPE.artifact;
        dungeonItemUseType = DUNGEONITEMUSETYPE.equipArtifact;
        itemCastType = ITEMCASTTYPE.equip;

        element = ELEMENT.none;

        Load();

        // The trade lookup needs an entry keyed by ToString(), otherwise the constructor fails.
        TradeItemsData tID = TradeItemsData.TradeData[ToString()];
        sell_value = tID.sellValue;
        buy_value = tID.buyValue;
    }

    public override void InitializeItemData()
    {
        // With no hero, neither status nor buff is applied, yet GetBuffed is still set.
        if (ObjectHero.Instance != null)
        {
            ObjectHero.Instance.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Medallion);

            hero_holder = ObjectHero.Instance;

            buff = new VitalBuff("Medalion", critChance);

            hero_holder.ReturnVital("CRIT").AddBuff(buff);
        }
        GetBuffed = true;
    }

    public override void PassiveAwakeItem()
    {
        base.PassiveAwakeItem();
    }

    void OpenNewMonster(ObjectCore _args)
    {
        ObjectMonster _object = _args as ObjectMonster;

        if (_object == null)
            return;
    }

    public override void DropItem()
    {
        if (ObjectHero.Instance.ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.Medallion))
            ObjectHero.Instance.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.Medallion);
        // buff stays null when initialization ran with no hero, which also leaves hero_holder
        // unset, so removal is skipped.
        if (buff != null)
        {
            hero_holder.ReturnVital("CRIT").RemoveBuff(buff);
        }
    }

}
