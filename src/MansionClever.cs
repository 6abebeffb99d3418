/*
 * Defines a purchasable mansion item with no game-start effect. Its pickup opens the first map
 * block's boss tower and sets the current world's boss key. Each SaveItem call adds one to
 * GoldBonus and saves statistics before the base save runs.
 */
using System;
using UnityEngine;


public class MansionClever : MansionItem
{
    public MansionClever()
    {
        itemName = "MansionClever";
        RawGameItem.allItems.Add("MansionClever", this);
        MansionItem.MansionItemsDict.Add(itemName, this);
        MansionItemStatus = MANSIONITEMSTATUS.canBuy;
        LoadItem();
    }

    public override void GameStartEvent()
    {
    }

    public MansionClever AddPrice(int val)
    {
        MansionItemPrice = val;
        return this;
    }

    public override void GetItem(Transform _itemTransform, Action _event)
    {
        GoKitTweenExtensions.localEulerAnglesTo(_itemTransform, 0.5f, new Vector3(0, 0, 360));
        GoKitTweenExtensions.positionTo(_itemTransform, 0.49f, MapEvents.Instance.AllBlocks[0].transform.position - new Vector3(0, 0, -10));
        MapBlockTower bossTower = (MapBlockTower)MapEvents.Instance.AllBlocks[0];
        Go.Wait(this, 0.49f, (AbstractGoTween obj) => {
            bossTower.ChangeToOpen();
        });
        // bossKeys is indexed by the current world type, so the key applies only to the world
        // active at pickup.
        DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType] = true;
        GameStatics.Save();
    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        string[] modificatedstrings = I2.Loc.ScriptLocalization.Get("items/" + itemName ).Split('#');
        modificatedstrings[1] = ExtensionMethods.ReturnStringColored(modificatedstrings[1], hexColor);
        return modificatedstrings;
    }

    public override void SaveItem()
    {
        // Repeated saves repeat the bonus: three saves raise GoldBonus by 3.
        DataController.CurrentData.gameStatistics.data.GoldBonus += 1;
        GameStatics.Save();
        base.SaveItem();
    }
}
