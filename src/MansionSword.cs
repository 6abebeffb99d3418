/*
 * Buyable mansion item that acts as a boss key on pickup. Whenever it is saved, it turns on the
 * militia flag in the game statistics before the base save.
 */
using UnityEngine;

public class MansionSword : MansionItem
{

    public MansionSword()
    {
        itemName = ReturnType();
        RawGameItem.allItems.Add(ReturnType(), this);
        MansionItemsDict.Add(itemName, this);

        MansionItemStatus = MANSIONITEMSTATUS.canBuy;

        LoadItem();
    }

    /// <summary>
    /// Empty override, so the base start behavior never runs for this item.
    /// </summary>
    public override void GameStartEvent()
    {

    }

    public MansionSword AddPrice(int val)
    {
        MansionItemPrice = val;
        return this;
    }


    public override void GetItem(Transform _itemTransform, System.Action _event)
    {
        _itemTransform.localEulerAnglesTo(0.5f, new Vector3(0, 0, 360));
        _itemTransform.positionTo(0.49f, MapEvents.Instance.AllBlocks[0].transform.position - new Vector3(0, 0, -10));

        MapBlockTower bossTower = (MapBlockTower)MapEvents.Instance.AllBlocks[0];

        Go.Wait(this, 0.49f, (obj) =>
        {
            bossTower.ChangeToOpen();
        });

        // The boss key is recorded per world, under the current world type.
        DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType] = true;

        GameStatics.Save();

    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        string[] arr = I2.Loc.ScriptLocalization.Get("items/" + itemName).Split('#');
        arr[1] = arr[1].ReturnStringColored(hexColor);
        return arr;
    }

    public override void SaveItem()
    {
        // The flag is written and globally saved before base.SaveItem, so it is set again on every
        // save, not only on pickup.
        DataController.CurrentData.gameStatistics.data.isMilitiaEnabled = true;
        GameStatics.Save();
        base.SaveItem();
    }

}
