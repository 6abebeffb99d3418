/*
 * Defines a mergeable consumable that restores 20 HP with no other effect.
 */
using UnityEngine;

public class HealPotionAlchemist : ItemData {

    public HealPotionAlchemist()
    {
        id = "HealPotionAlchemist";
        picID = "item_HealPotionGood";
        ChanceToDrop = 0.6f;
        dungeonItemType = DUNGEONITEMTYPE.consumable;
        dungeonItemUseType = DUNGEONITEMUSETYPE.global;
        itemCastType = ITEMCASTTYPE.spellEffect;
        element = ELEMENT.none;
        Load();
        GlobalAction = drinkPotion;
        merge = true;
        valsID.Add("@val0", 20f);
    }

    public override void InitializeObject(ButtonGameItem btn)
    {
        valsID["@val0"] = 20f;
        btnItem = btn;
    }

    void drinkPotion()
    {
        // The healed amount is written separately from the 20 stored in @val0, so both must change
        // together for the shown value to match.
        int _value_to_add = 20;
        ObjectHero.Instance.HP_VAL += _value_to_add;
    }
}
