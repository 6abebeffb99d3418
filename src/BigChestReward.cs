/*
 * Defines a chest reward that registers itself in allItems when constructed. Collecting it shrinks
 * the item's transform, adds 300 coins on the global map and saves the game.
 */
using UnityEngine;
using System;

//Gives the coins of a big treasure chest
public class BigChestReward : RawGameItem
{

    public BigChestReward()
    {
        itemName = "BigChestReward";
        allItems.Add("BigChestReward", this);
        spriteID = "item_SmallChestReward";
    }

    public override void GetItem(Transform _itemTransform, Action _event)
    {
        Go.to(_itemTransform, .5f, new GoTweenConfig()
            .scale(0)
            .setEaseType(GoEaseType.BackIn)
            );

        ControllerGlobalMap.Instance.AddCoins(300);
        GameStatics.Save();
    }


    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        // The localized entry must contain at least one '#', or the index of 1 fails. Only the
        // second part is colored.
        string[] tempStr = I2.Loc.ScriptLocalization.Get("items/" + itemName).Split('#');

        tempStr[1] = tempStr[1].ReturnStringColored(hexColor);

        return tempStr;
    }
}
