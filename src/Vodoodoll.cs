using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Voodoo doll artifact: while worn, a monster that hurts the hero takes 1 damage back (its @val0).
/// </summary>
public class Vodoodoll : ItemData
{
    public Vodoodoll()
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
            hero_holder.RecieveDamageActionEnd += PinTheAttacker;
        }
    }

    public override void DropItem()
    {
        base.DropItem();
        if (hero_holder != null)
            hero_holder.RecieveDamageActionEnd -= PinTheAttacker;
    }

    void PinTheAttacker(AttackData args)
    {
        ObjectMonster attacker = args.Attacker as ObjectMonster;
        if (attacker != null && !attacker.ObjectData.isKilled)
        {
            attacker.RecieveDamageWithoutMissAction.Invoke(new AttackData(1, ELEMENT.none, 0, new List<MODIFIERTYPE>(), null));
        }
    }
}
