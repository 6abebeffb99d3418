/*
 * Key pickup that opens the boss tower, which is the first map block. The item spins and flies to
 * the tower, and the tower opens when the flight ends. The current world's boss key flag is then
 * saved.
 */
using UnityEngine;
using System;
using PathologicalGames;

public class BossKey:RawGameItem
{

	public BossKey ()
	{
		itemName="BossKey";
		RawGameItem.allItems.Add("BossKey",this);
	}



	public override void GetItem (Transform _itemTransform,Action _event)
	{	
        Go.to(_itemTransform,0.5f,new GoTweenConfig()
         	.localEulerAngles(new Vector3(0,0,360)));
      	Go.to(_itemTransform,0.49f,new GoTweenConfig().
        	position(MapEvents.Instance.AllBlocks[0].transform.position-new Vector3(0,0,-10)));
		// The first block must be a MapBlockTower, or this cast fails.
		MapBlockTower bossTower=(MapBlockTower)MapEvents.Instance.AllBlocks[0];
			Go.Wait(this,0.49f,delegate (AbstractGoTween obj) {
				bossTower.ChangeToOpen();
		});  
		DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType]=true;
		GameStatics.Save();
    }

	public override string[] ReturnDescription(HEXCOLORBASE hexColor)
	{
		string[] desc;
		desc=I2.Loc.ScriptLocalization.Get("items/"+itemName).Split(new char[]{'#'});
		// The localized text must contain a '#', since the second part is colored.
		desc[1]=desc[1].ReturnStringColored(hexColor);
		return (desc);
	}

}
