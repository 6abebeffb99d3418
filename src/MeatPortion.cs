/*
 * Single-use instant dungeon item with a 0.8 drop chance whose global action gives the hero one
 * meat.
 */
using UnityEngine;

public class MeatPortion : ItemData
{
    public MeatPortion()
    {
        id = ReturnType();
        picID = ReturnType();
        ChanceToDrop = 0.8f;

        dungeonItemType = DUNGEONITEMTYPE.instantEffect;
        dungeonItemUseType = DUNGEONITEMUSETYPE.single;
        itemCastType = ITEMCASTTYPE.spellEffect;

        element = ELEMENT.none;

        Load();

        // Added after Load, with a fixed value of 0.
        valsID.Add("@val0", 0);
        GlobalAction = this.AddMeat;

    }

    void AddMeat()
    {
        int val = 1;
        ObjectHero.Instance.Meat_VALUE += val;
    }

}
