/*
 * Defines a mergeable consumable that heals the hero by 10 and makes the hero drunk, and a second
 * potion drunk while still drunk also lowers accuracy.
 */
using UnityEngine;

public class HealPotion : ItemData {

    float accuracyMod = 20f;
    float valToAdd = 10f;

    public HealPotion()
    {
        id = "HealPotion";
        picID = "item_HealPotion";
        ChanceToDrop = 0.6f;
        dungeonItemType = DUNGEONITEMTYPE.consumable;
        dungeonItemUseType = DUNGEONITEMUSETYPE.global;
        itemCastType = ITEMCASTTYPE.spellEffect;
        element = ELEMENT.none;
        GlobalAction = drinkPotion;
        Load();
        merge = true;
        valsID.Add("@val0", valToAdd);
        valsID.Add("@val1", accuracyMod);
        TradeItemsData _trItem = TradeItemsData.TradeData[this.ToString()];
        sell_value = _trItem.sellValue;
        buy_value = _trItem.buyValue;
    }

    public override void InitializeObject(ButtonGameItem btn)
    {
        valsID["@val0"] = valToAdd;
        btnItem = btn;
    }

    void drinkPotion()
    {
        // This check runs before DrunkenEff is added below. The first potion therefore only makes
        // the hero drunk, while a second one taken while that component is still present also adds
        // AccuracyDebuff.
        if (ObjectHero.Instance.gameObject.GetComponent("DrunkenEff") != null)
        {
            ObjectHero.Instance.AddEffect("AccuracyDebuff", 100f, -1);
        }
        ObjectHero.Instance.HP_VAL += valToAdd;
        ObjectHero.Instance.AddEffect("DrunkenEff", 100f, -1);
    }
}
