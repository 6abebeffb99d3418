/*
 * Reward item that shrinks its icon away, adds 200 coins to the global map, then saves.
 */
using UnityEngine;

public class MedChestReward : RawGameItem
{

    public MedChestReward()
    {
        itemName = ReturnType();

        RawGameItem.allItems.Add(ReturnType(), this);
        spriteID = "item_SmallChestReward";
    }

    public override void GetItem(Transform _itemTransform, System.Action _event)
    {
        // Scales to 0 over 0.5 s with a back-in ease, so the icon briefly grows before shrinking
        // away.
        Go.to(_itemTransform, 0.5f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn));

        // The amount is fixed; the reward is granted at once, while the shrink tween is still
        // running.
        ControllerGlobalMap.Instance.AddCoins(200);

        GameStatics.Save();

    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        string[] arr = I2.Loc.ScriptLocalization.Get("items/" + itemName).Split('#');
        arr[1] = arr[1].ReturnStringColored(hexColor);
        return arr;
    }
}
