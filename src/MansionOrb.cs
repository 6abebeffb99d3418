/*
 * Buyable mansion item that opens the boss tower on pickup like the other key items. Once the game
 * starts, each floor has about a 10% chance of marking sealed blocks with a master-key symbol. Its
 * SaveItem forces a global save before the base save.
 */
using UnityEngine;
using System.Collections.Generic;

public class MansionOrb : MansionItem
{

    public MansionOrb()
    {
        itemName = ReturnType();
        RawGameItem.allItems.Add(ReturnType(), this);
        MansionItemsDict.Add(itemName, this);

        MansionItemStatus = MANSIONITEMSTATUS.canBuy;

        LoadItem();
    }

    public override void GameStartEvent()
    {
        // Each call adds another subscription, so repeated calls make ShowKey run that many times
        // per floor; base.GameStartEvent is not called.
        GameController.Instance.EachFloorEvents += ShowKey;
    }

    void ShowKey()
    {

        // Random.value lies in [0, 1], so only values of 0.1 or below, about one floor in ten,
        // continue.
        if (UnityEngine.Random.value > 0.1f)
            return;

        // Picks every block that is not yet opened and still holds a child object.
        List<Block> curKeyBlocksList = Block.allBlocks.FindAll((_block) => _block.BLOCKSTATE != DUNGEONBLOCKSTATE.opened && _block.childObject != null);
        for (int i = 0; i < curKeyBlocksList.Count; i++)
        {
            curKeyBlocksList[i].DefineSymbols(new List<OBJECTTYPE>() { OBJECTTYPE.masterkey });

        }
    }

    public MansionOrb AddPrice(int val)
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

    public override void SaveItem()
    {
        GameStatics.Save();
        base.SaveItem();
    }

}
