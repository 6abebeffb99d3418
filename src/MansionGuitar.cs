/*
 * Buyable mansion item carrying an AT value of 1. When obtained, it flies toward the first map
 * block, opens it as the boss tower and records a boss key for the current world.
 */
using UnityEngine;

public class MansionGuitar : MansionItem
{

    public MansionGuitar()
    {
        itemName = ReturnType();
        RawGameItem.allItems.Add(ReturnType(), this);
        MansionItemsDict.Add(itemName, this);

        MansionItemStatus = MANSIONITEMSTATUS.canBuy;

        vitalTypeFlag = VITALTYPE.AT;
        ValuesWithKey.Add(vitalTypeFlag.ToString(), 1f);
        LoadItem();
    }

    /// <summary>
    /// Returns this so the price can be chained onto construction, e.g. new
    /// MansionGuitar().AddPrice(100).
    /// </summary>
    public MansionGuitar AddPrice(int val)
    {
        MansionItemPrice = val;
        return this;
    }


    public override void GetItem(Transform _itemTransform, System.Action _event)
    {
        _itemTransform.localEulerAnglesTo(0.5f, new Vector3(0, 0, 360));
        // Subtracting (0, 0, -10) adds 10 to z, so a block at z = 0 gives a target at z = 10.
        _itemTransform.positionTo(0.49f, MapEvents.Instance.AllBlocks[0].transform.position - new Vector3(0, 0, -10));

        MapBlockTower bossTower = (MapBlockTower)MapEvents.Instance.AllBlocks[0];

        Go.Wait(this, 0.49f, (obj) =>
         {
             bossTower.ChangeToOpen();
         });

        DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType] = true;

        GameStatics.Save();

    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        string[] arr = I2.Loc.ScriptLocalization.Get("items/" + itemName).Split('#');
        arr[1] = arr[1].ReturnStringColored(hexColor);
        return arr;
    }

}
