/*
 * Buyable mansion item carrying a CRIT value of 2 that acts as a boss key: pickup opens the tower
 * in the first map block, marks the current world's key as found and saves.
 */
using UnityEngine;

public class MansionPodkova : MansionItem
{

    public MansionPodkova()
    {
        itemName = ReturnType();
        RawGameItem.allItems.Add(ReturnType(), this);
        MansionItemsDict.Add(itemName, this);

        MansionItemStatus = MANSIONITEMSTATUS.canBuy;

        vitalTypeFlag = VITALTYPE.CRIT;
        // The key is the enum's string form, so the value is stored under "CRIT".
        ValuesWithKey.Add(vitalTypeFlag.ToString(), 2f);
        LoadItem();
    }

    public MansionPodkova AddPrice(int val)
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

        DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType] = true;

        GameStatics.Save();

    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        string[] arr = I2.Loc.ScriptLocalization.Get("items/" + itemName).Split('#');
        arr[1] = arr[1].ReturnStringColored(hexColor);
        return arr;
    }

    /// <summary>
    /// The empty override replaces the base start behavior, so owning this item does nothing at
    /// game start.
    /// </summary>
    public override void GameStartEvent()
    {
    
    }

}
