/*
 * Defines a consumable potion whose use adds drunken and agile effects to the hero, plus an
 * accuracy debuff if the hero is already drunk. InitializeObject separately grants a guaranteed
 * critical that is removed by the hero's next attack. Trade prices come from TradeItemsData, and
 * the recipe costs two Flower.
 */
using UnityEngine;

// guarantees a critical on the next attack
// also inflicts drunken effect

public class AgilePotion : ItemData
{
    float accuracyMod = 50;

    public AgilePotion()
    {
        id = "AgilePotion";
        picID = "item_AgilityPotion";
        ChanceToDrop = 0.35f;

        dungeonItemType = DUNGEONITEMTYPE.consumable;
        dungeonItemUseType = DUNGEONITEMUSETYPE.global;
        itemCastType = ITEMCASTTYPE.spellEffect;
        element = ELEMENT.none;
        GlobalAction = drinkPotion;

        Load();

        merge = true;
        valsID.Add("@val1", accuracyMod);

        TradeItemsData tid = TradeItemsData.TradeData[ToString()];
        sell_value = tid.sellValue;
        buy_value = tid.buyValue;

        RecipePriceList.Add(new ReceipPrice("Flower", 2));

        // Load runs a second time here, after merge, valsID, trade prices and the recipe have been
        // set.
        Load();
    }

    public override void InitializeObject(ButtonGameItem btn)
    {
        ObjectHero.Instance.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.GuaranteeCrtitical);
        // RemoveCrit takes the modifier off and unsubscribes itself on the next AttackAction, so
        // the critical applies to only one attack.
        ObjectHero.Instance.AttackAction += RemoveCrit;
    }

    void RemoveCrit(ObjectCore c)
    {
        ObjectHero.Instance.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.GuaranteeCrtitical);
        ObjectHero.Instance.AttackAction -= RemoveCrit;
    }


    private void drinkPotion()
    {
        // The check runs before DrunkenEff is added, so only a drink taken while the hero is
        // already drunk adds AccuracyDebuff.
        if (ObjectHero.Instance.gameObject.GetComponent("DrunkenEff") != null)
        {
            ObjectHero.Instance.AddEffect("AccuracyDebuff", 100, -1);
        }

        ObjectHero.Instance.AddEffect("DrunkenEff", 100, -1);
        ObjectHero.Instance.AddEffect("AgileEff", 100, -1);

        GameController.Instance.GameEventItemUsed(this);
    }
}
