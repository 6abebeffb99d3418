/*
 * A consumable potion that is used globally. Its constructor sets the item's fields, takes its
 * sell and buy prices from TradeItemsData under its ToString key, and adds a recipe of two Flower.
 * It also points GlobalAction at drinkPotion.
 */
using UnityEngine;

/// <summary>
/// Purifying potion: takes every harmful effect a monster's hit can leave (burning, poison, bleeding, shock, silence)
/// off the hero.
/// </summary>
public class PurifyPotion : ItemData
{
    static readonly string[] harmfulEffects = { "Burn", "Blight", "Bleed", "Shock", "Silence" };

    public PurifyPotion()
    {
        id = "PurifyPotion";
        picID = "item_PurifyPotion";
        ChanceToDrop = 0.35f;
        dungeonItemType = DUNGEONITEMTYPE.consumable;
        dungeonItemUseType = DUNGEONITEMUSETYPE.global;
        itemCastType = ITEMCASTTYPE.spellEffect;
        element = ELEMENT.none;
        GlobalAction = drinkPotion;
        Load();
        merge = true;
        TradeItemsData tid = TradeItemsData.TradeData[ToString()];
        sell_value = tid.sellValue;
        buy_value = tid.buyValue;
        RecipePriceList.Add(new ReceipPrice("Flower", 2));
        Load();
    }

    public override void InitializeObject(ButtonGameItem btn)
    {
    }

    private void drinkPotion()
    {
        foreach (string effect in harmfulEffects)
        {
            // GetComponent with a string finds a component by its type name, so each entry must
            // match the Modifier class name exactly.
            Modifier mod = ObjectHero.Instance.gameObject.GetComponent(effect) as Modifier;
            if (mod != null)
            {
                mod.KillEffect();
            }
        }
        // This runs even when the hero had none of the effects.
        GameController.Instance.GameEventItemUsed(this);
    }
}
