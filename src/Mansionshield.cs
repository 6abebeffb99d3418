/*
 * Buyable mansion item that acts as a boss key on pickup. At game start with start rewards
 * enabled, it adds 5 to the hero's SH_VAL.
 */
using UnityEngine;

public class Mansionshield : MansionItem
{

    public Mansionshield()
    {
        itemName = ReturnType();
        RawGameItem.allItems.Add(ReturnType(), this);
        MansionItemsDict.Add(itemName, this);

        MansionItemStatus = MANSIONITEMSTATUS.canBuy;

        LoadItem();
    }

    public Mansionshield AddPrice(int val)
    {
        MansionItemPrice = val;
        return this;
    }


    public override void GetItem(Transform _itemTransform, System.Action _event)
    {
        _itemTransform.localEulerAnglesTo(0.5f, new Vector3(0, 0, 360));
        _itemTransform.positionTo(0.49f, MapEvents.Instance.AllBlocks[0].transform.position - new Vector3(0, 0, -10));

        // Same tower cast as the other key items: AllBlocks[0] must be a MapBlockTower.
        MapBlockTower bossTower = (MapBlockTower)MapEvents.Instance.AllBlocks[0];

        Go.Wait(this, 0.49f, (obj) =>
        {
            bossTower.ChangeToOpen();
        });

        DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType] = true;

        // Only the global save runs; this pickup sets no item status and calls no SaveItem.
        GameStatics.Save();

    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        string[] arr = I2.Loc.ScriptLocalization.Get("items/" + itemName).Split('#');
        arr[1] = arr[1].ReturnStringColored(hexColor);
        return arr;
    }

    public override void GameStartEvent()
    {
        if (!GlobalController.Instance.LevelSaveController.data.giveStartRewards) return;
        // Adds 5 on every start where the flag is set, e.g. SH_VAL 10 becomes 15.
        ObjectHero.Instance.SH_VAL += 5;
    }
}
