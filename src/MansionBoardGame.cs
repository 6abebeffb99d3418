/*
 * Defines a purchasable mansion item that gives one morale point at game start. On pickup it opens
 * the boss tower at the first map block and sets the current world's boss key. GameStartEvent acts
 * only when the level save says start rewards are due.
 */
using System;
using UnityEngine;

public class MansionBoardGame : MansionItem
{
    public MansionBoardGame()
    {
        itemName = "MansionBoardGame";
        RawGameItem.allItems.Add("MansionBoardGame", this);
        MansionItem.MansionItemsDict.Add(itemName, this);
        MansionItemStatus = MANSIONITEMSTATUS.canBuy;
        LoadItem();
    }

    public MansionBoardGame AddPrice(int val)
    {
        MansionItemPrice = val;
        return this;
    }

    public override void GetItem(Transform _itemTransform, Action _event)
    {
        GoKitTweenExtensions.localEulerAnglesTo(_itemTransform, 0.5f, new Vector3(0, 0, 360));
        // The target is the first block shifted 10 units along z and is reached in 0.49 s; the
        // tower opens after the same delay.
        GoKitTweenExtensions.positionTo(_itemTransform, 0.49f, MapEvents.Instance.AllBlocks[0].transform.position - new Vector3(0, 0, -10));
        MapBlockTower bossTower = (MapBlockTower)MapEvents.Instance.AllBlocks[0];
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

    public override void GameStartEvent()
    {
        if (!AdvanceSingleton<GlobalController>.Instance.LevelSaveController.data.giveStartRewards)
            return;
        // Morale changes 5.1 seconds after the start event, and the hero instance is read when the
        // wait ends.
        Go.Wait(this, 5.1f, (AbstractGoTween obj) => {
            ObjectHero.Instance.ChangeMorale(1);
        });
        
    }
}
