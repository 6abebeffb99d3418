/*
 * Defines a purchasable mansion item that grants one of each of skill items 0 to 3 at game start
 * when start rewards are due. Its pickup spins the item and flies it to the first map block. When
 * the 0.49 s move ends it opens that tower, then sets the boss key for the current world type and
 * saves global statistics.
 */
using System;
using UnityEngine;

public class MansionBooks : MansionItem
{
    public MansionBooks()
    {
        itemName = "MansionBooks";
        RawGameItem.allItems.Add("MansionBooks", this);
        MansionItem.MansionItemsDict.Add(itemName, this);
        MansionItemStatus = MANSIONITEMSTATUS.canBuy;
        LoadItem();
    }

    public MansionBooks AddPrice(int val)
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
        DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType] = true;
        GameStatics.Save();
    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        string[] modificatedstrings = I2.Loc.ScriptLocalization.Get("items/" + itemName ).Split('#');
        modificatedstrings[1] = ExtensionMethods.ReturnStringColored(modificatedstrings[1], hexColor);
        return modificatedstrings;
    }

    public override void GameStartEvent()
    {
        // Returning early when giveStartRewards is false means starts without rewards grant none
        // of the four skill items.
        if (!AdvanceSingleton<GlobalController>.Instance.LevelSaveController.data.giveStartRewards)
            return;
        ControllerSkills.Instance.AddSkillItem(0, 1);
        ControllerSkills.Instance.AddSkillItem(1, 1);
        ControllerSkills.Instance.AddSkillItem(2, 1);
        ControllerSkills.Instance.AddSkillItem(3, 1);
    }
}
