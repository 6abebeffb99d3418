/*
 * Defines a single-use instant item that, when triggered, adds 50 gold to the hero and raises the
 * coins event with that amount.
 */
using UnityEngine;

public class LargeGoldenCoin : ItemData {

    public LargeGoldenCoin() {
        id = "LargeGoldenCoin";
        picID = "coin_med";
        ChanceToDrop = 0.8f;
        dungeonItemType = DUNGEONITEMTYPE.instantEffect;
        dungeonItemUseType = DUNGEONITEMUSETYPE.single;
        itemCastType = ITEMCASTTYPE.spellEffect;
        element = ELEMENT.none;
        Load();
        valsID.Add("@val0", 0);
        GlobalAction = AddGold;
    }

    void AddGold() {
        int _gold = 50;
        ObjectHero.Instance.Gold_VALUE += _gold;
        GameController.Instance.GetCoinsEvent.Invoke(_gold);
    }
}
