/*
 * Defines a purchasable mansion item whose pickup unlocks the current world's boss tower. GetItem
 * spins the item and moves it to the first map block, which it casts to MapBlockTower. It opens
 * that tower when the move ends and sets the boss key for the current world type. Saving the item
 * grants one gold bonus.
 */
using System;
using UnityEngine;

public class MansionBanner : MansionItem
{
    public MansionBanner()
    {
        itemName = "MansionBanner";
        RawGameItem.allItems.Add("MansionBanner", this);
        MansionItem.MansionItemsDict.Add(itemName, this);
        MansionItemStatus = MANSIONITEMSTATUS.canBuy;
        LoadItem();
    }

    public override void GameStartEvent()
    {
    }

    public MansionBanner AddPrice(int val)
    {
        MansionItemPrice = val;
        return this;
    }

    public override void GetItem(Transform _itemTransform, Action _event)
    {
        GoKitTweenExtensions.localEulerAnglesTo(_itemTransform, 0.5f, new Vector3(0, 0, 360));
        // Subtracting (0,0,-10) puts the target 10 units higher in z than the tower.
        GoKitTweenExtensions.positionTo(_itemTransform, 0.49f, MapEvents.Instance.AllBlocks[0].transform.position - new Vector3(0,0,-10));
        MapBlockTower bossTower = (MapBlockTower)MapEvents.Instance.AllBlocks[0];
        // The 0.49 s wait matches the move tween, so the tower opens as the item arrives.
        Go.Wait(this, 0.49f, (AbstractGoTween obj) => {
            bossTower.ChangeToOpen();
        });
        DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType] = true;
        GameStatics.Save();
    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        string[] modificatedstrings = I2.Loc.ScriptLocalization.Get("items/" + itemName).Split('#');
        modificatedstrings[1] = ExtensionMethods.ReturnStringColored(modificatedstrings[1], hexColor);
        return modificatedstrings;
    }

    public override void SaveItem()
    {
        // GoldBonus grows by one on every SaveItem call, not just the first.
        DataController.CurrentData.gameStatistics.data.GoldBonus += 1;
        GameStatics.Save();
        base.SaveItem();
    }
}
