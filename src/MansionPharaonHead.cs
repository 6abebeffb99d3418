/*
 * Mansion item whose pickup flies its icon onto the third global map button and adds 3 to every
 * hero spec's CRIT base. It then records itself as the last found mansion item and saves.
 */
using UnityEngine;

public class MansionPharaonHead : MansionItem
{

    public MansionPharaonHead()
    {
        itemName = ReturnType();

        RawGameItem.allItems.Add(ReturnType(), this);
        MansionItemsDict.Add(itemName, this);

        LoadItem();
    }

    public override void GameStartEvent()
    {
       // Runs the base start behavior with no giveStartRewards check.
       base.GameStartEvent();
    }

    public override void GetItem(Transform _itemTransform, System.Action _event)
    {
        // Toggles the button at 0.48 s, just before the icon's 0.49 s flight ends on it.
        Go.Wait(this, 0.48f,(obj)=> {
            ControllerGlobalMap.Instance.globalButtons[2].btn_renderer.ToggleButton();
        });


        _itemTransform.localEulerAnglesTo(0.5f, new Vector3(0, 0, 360));
        _itemTransform.positionTo(0.49f, ControllerGlobalMap.Instance.globalButtons[2].transform.position);
        _itemTransform.scaleTo(0.49f, 0.4f);

        for (int i = 0; i < HeroSpec.heroSpecs.Count; i++)
        {
            // With two hero specs at CRIT 5, both end at 8 after one pickup.
            HeroSpec.heroSpecs[i].hVals["CRIT"]._valueBase +=3;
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
