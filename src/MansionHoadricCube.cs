/*
 * Buyable mansion item with no stat value. Its pickup opens the boss tower held in the first map
 * block, marks the current world's boss key as found, then saves.
 */
using UnityEngine;

public class MansionHoadricCube : MansionItem
{

    public MansionHoadricCube()
    {
        itemName = ReturnType();
        RawGameItem.allItems.Add(ReturnType(), this);
        MansionItemsDict.Add(itemName, this);

        MansionItemStatus = MANSIONITEMSTATUS.canBuy;

        LoadItem();
    }

    public MansionHoadricCube AddPrice(int val)
    {
        MansionItemPrice = val;
        return this;
    }

    public override void GetItem(Transform _itemTransform, System.Action _event)
    {
        _itemTransform.localEulerAnglesTo(0.5f, new Vector3(0, 0, 360));
        _itemTransform.positionTo(0.49f, MapEvents.Instance.AllBlocks[0].transform.position - new Vector3(0, 0, -10));
        // The cast requires AllBlocks[0] to be a MapBlockTower; any other block type throws
        // InvalidCastException.
        MapBlockTower bossTower = (MapBlockTower)MapEvents.Instance.AllBlocks[0];

        // The 0.49 s wait matches the move duration, so the tower opens as the item arrives.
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
