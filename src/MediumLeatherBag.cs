/*
 * Bag pickup that upgrades the hero's sack to medium. The item spins and flies to the first global
 * map button, which is toggled just before the flight ends. The new sack type is then saved.
 */
using UnityEngine;
using PathologicalGames;
using System;

public class MediumLeatherBag:RawGameItem
{
	public MediumLeatherBag()
	{
		itemName="MediumLeatherBag";
		spriteID="bag2";
		RawGameItem.allItems.Add("MediumLeatherBag",this);



	}
	public override void GetItem (Transform _itemTransform,Action _event)
	{	
        Go.to(_itemTransform,0.5f,new GoTweenConfig()
         	.localEulerAngles(new Vector3(0,0,360)));
      	Go.to(_itemTransform,0.49f,new GoTweenConfig().
        	position(ControllerGlobalMap.Instance.globalButtons[0].transform.position-new Vector3(0,0,-10)));
			// 0.48 s fires the toggle just before the 0.49 s move completes.
			Go.Wait(this,0.48f,delegate (AbstractGoTween obj) {
				ControllerGlobalMap.Instance.globalButtons[0].btn_renderer.ToggleButton();
		}); 
		// The sack change is persisted by the save call that follows.
		DataController.CurrentData.gameStatistics.data.sackType=SACKTYPE.medium;





		GameStatics.Save();
    }
	public override string[] ReturnDescription(HEXCOLORBASE hexColor)
	{
		string[] desc;
		desc=I2.Loc.ScriptLocalization.Get("items/"+itemName).Split(new char[]{'#'});
		desc[1]=desc[1].ReturnStringColored(hexColor);
		return desc;
	}

}
