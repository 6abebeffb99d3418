/*
 * Mansion item that, once obtained, flies its icon onto the third global map button and raises
 * every hero spec's GreenskinDamageBonus base by one. At game start it grants one meat, but only
 * when start rewards are enabled.
 */
using UnityEngine;

public class MansionGoblinHead : MansionItem
{

    public MansionGoblinHead()
    {
        itemName = ReturnType();

        RawGameItem.allItems.Add(ReturnType(), this);
        MansionItemsDict.Add(itemName, this);
        LoadItem();
    }

    public override void GameStartEvent()
    {
        // The giveStartRewards flag gates both the base start behavior and the meat bonus.
        if (!GlobalController.Instance.LevelSaveController.data.giveStartRewards) return;

        base.GameStartEvent();
        ObjectHero.Instance.Meat_VALUE ++;
    }

    public override void GetItem(Transform _itemTransform, System.Action _event)
    {

        // Fires at 0.48 s, just before the 0.49 s move below lands on the same button, so the
        // button toggles as the icon arrives.
        Go.Wait(this, 0.48f, (obj) =>
        {
            ControllerGlobalMap.Instance.globalButtons[2].btn_renderer.ToggleButton();
        });


        _itemTransform.localEulerAnglesTo(0.5f, new Vector3(0, 0, 360));
        _itemTransform.positionTo(0.49f, ControllerGlobalMap.Instance.globalButtons[2].transform.position);
        _itemTransform.scaleTo(0.49f, 0.4f);

        for (int i = 0; i < HeroSpec.heroSpecs.Count; i++)
        {
            HeroSpec.heroSpecs[i].hVals["GreenskinDamageBonus"]._valueBase ++;
        }

        DataController.CurrentData.gameStatistics.data.LastFoundMansionItem = this;

        MansionItemStatus = MANSIONITEMSTATUS.alreadyHave;
        SaveItem();
        GameStatics.Save();
    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        string[] arr = I2.Loc.ScriptLocalization.Get("items/" + itemName).Split('#');
        arr[1] = arr[1].ReturnStringColored(hexColor);
        return arr;
    }
}
