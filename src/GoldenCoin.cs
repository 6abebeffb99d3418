/*
 * Defines a single-use instant item that, when its global action fires, adds 5 gold to the hero
 * and raises the coins event with that amount.
 */
using UnityEngine;

public class GoldenCoin : ItemData {

    public GoldenCoin() {
        id = "GoldenCoin";
        picID = "coin";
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
        int _gold = 5;
        ObjectHero.Instance.Gold_VALUE += _gold;
        GameController.Instance.GetCoinsEvent.Invoke(_gold);
    }
}
