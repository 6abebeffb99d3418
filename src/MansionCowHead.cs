/*
 * Defines a mansion item, with no purchase status set, that adds a LootLuck buff of 5 at game
 * start when rewards are due. Pickup flies the item toward the fourth global map button while
 * shrinking it, and toggles that button just before the move ends. It then records itself as the
 * last found mansion item, marks itself as already owned and saves.
 */
using System;
using UnityEngine;

public class MansionCowHead : MansionItem
{
    public MansionCowHead()
    {
        itemName = "MansionCowHead";
        RawGameItem.allItems.Add("MansionCowHead", this);
        MansionItem.MansionItemsDict.Add(itemName, this);
        LoadItem();
    }

    public override void GameStartEvent()
    {
        if (!AdvanceSingleton<GlobalController>.Instance.LevelSaveController.data.giveStartRewards)
            return;
        base.GameStartEvent();
        ObjectHero.Instance.ObjectData.VitalParameteres.Params["LootLuck"].AddBuff(new VitalBuff("MansionCowHead", 5));
    }

    public override void GetItem(Transform _itemTransform, Action _event)
    {
        // The 0.48 s wait ends just before the 0.49 s move, so the button toggles as the item
        // reaches it.
        Go.Wait(this, 0.48f, (AbstractGoTween obj) =>
        {
            ControllerGlobalMap.Instance.globalButtons[3].btn_renderer.ToggleButton();
        });
        GoKitTweenExtensions.localEulerAnglesTo(_itemTransform, 0.5f, new Vector3(0, 0, 360));
        GoKitTweenExtensions.positionTo(_itemTransform, 0.49f, ControllerGlobalMap.Instance.globalButtons[3].transform.position);
        GoKitTweenExtensions.scaleTo(_itemTransform, 0.49f, 0.4f);
        
        DataController.CurrentData.gameStatistics.data.LastFoundMansionItem = this;
        MansionItemStatus = MANSIONITEMSTATUS.alreadyHave;
        SaveItem();
        GameStatics.Save();
    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        string[] modificatedstrings = I2.Loc.ScriptLocalization.Get("items/" + itemName).Split('#');
        modificatedstrings[1] = ExtensionMethods.ReturnStringColored(modificatedstrings[1], hexColor);
        return modificatedstrings;
    }
}
