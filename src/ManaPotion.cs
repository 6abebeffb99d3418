/*
 * Defines a stackable consumable potion priced at two Flower ingredients and used globally through
 * drinkPotion. Drinking applies DrunkenEff, adds one point of hero bar charge, and reports the use
 * to the game controller.
 */
using UnityEngine;

public class ManaPotion : ItemData
{

    public ManaPotion()
    {
        id = "ManaPotion";
        picID = "item_ManaPotion";
        ChanceToDrop = 0.35f;
        dungeonItemType = DUNGEONITEMTYPE.consumable;
        dungeonItemUseType = DUNGEONITEMUSETYPE.global;
        itemCastType = ITEMCASTTYPE.spellEffect;
        element = ELEMENT.none;
        GlobalAction = drinkPotion;
        TradeItemsData itemData = TradeItemsData.TradeData[this.ToString()];
        sell_value = itemData.sellValue;
        buy_value = itemData.buyValue;
        RecipePriceList.Add(new ReceipPrice("Flower", 2));
        Load();
        merge = true;
    }

    public override void InitializeObject(ButtonGameItem btn)
    {
    }

    private void drinkPotion()
    {
        // Drinking while the hero already has a DrunkenEff component also adds an AccuracyDebuff.
        if (ObjectHero.Instance.gameObject.GetComponent("DrunkenEff") != null)
        {
            ObjectHero.Instance.AddEffect("AccuracyDebuff", 100f, -1);
        }
        ObjectHero.Instance.AddEffect("DrunkenEff", 100f, -1);
        HeroBar.Instance.AddCharge(1f);
        GameController.Instance.GameEventItemUsed(this);
    }
}
