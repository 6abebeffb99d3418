/*
 * Defines a consumable drink that raises the hero's morale by one, shows a floating green morale
 * notice, and makes the hero drunk.
 */
using UnityEngine;
using PathologicalGames;

public class Beer : ItemData
{
    public Beer()
    {
        id = "Beer";
        picID = "item_Beer";
        ChanceToDrop = .3f;
        dungeonItemType = DUNGEONITEMTYPE.consumable;
        dungeonItemUseType = DUNGEONITEMUSETYPE.global;

        itemCastType = ITEMCASTTYPE.spellEffect;
        element = ELEMENT.none;
        Load();

        GlobalAction = BeerAction;

        TradeItemsData tid = TradeItemsData.TradeData[ToString()];
        sell_value = tid.sellValue;
        buy_value = tid.buyValue;
    }

    void BeerAction()
    {
        // The check comes before DrunkenEff is added below, so a first beer only intoxicates and a
        // repeat drink while drunk also adds AccuracyDebuff.
        if (ObjectHero.Instance.gameObject.GetComponent("DrunkenEff") != null)
        {
            ObjectHero.Instance.AddEffect("AccuracyDebuff", 100, -1);
        }

        SoundManager.PlaySFX("beer_drink");
        ObjectHero.Instance.ChangeMorale(1);
        // A notification from DungeonMisc_pool is spawned 50 units above the hero's center point.
        // Its text is the localized morale word followed by " +1", colored green.
        Transform effect = PoolManager.Pools["DungeonMisc_pool"].Spawn("NotifyPrefab", ObjectHero.Instance.CenterPointTransform.position + new Vector3(0, 50, 0), Quaternion.identity);
        effect.GetComponent<SpoilNotificator>().Notify(I2.Loc.ScriptLocalization.Get("words/words_morale") + " +1", new Color[] { GlobalController.ColorGreenRGB, GlobalController.ColorGreenRGB });
        ObjectHero.Instance.AddEffect("DrunkenEff", 100, -1);

    }
}
