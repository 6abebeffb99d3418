/*
 * Big leather bag item: it registers itself by name and, once picked up, spins and flies to the
 * first global-map button, toggles it, records the big sack type and saves.
 */
using System;
using I2.Loc;
using UnityEngine;


public class BigLeatherBag : RawGameItem
{
	public BigLeatherBag()
	{
		itemName = "BigLeatherBag";
		spriteID = "bag3";
		allItems.Add("BigLeatherBag", this);
	}
	public override void GetItem(Transform _itemTransform, Action _event)
	{
		_itemTransform.localEulerAnglesTo(0.5f, new Vector3(0f, 0f, 360f), false);
		_itemTransform.positionTo(0.49f, ControllerGlobalMap.Instance.globalButtons[0].transform.position - new Vector3(0f, 0f, -10f), false);
		// Fires at 0.48 s, just before the 0.49 s move ends, so the button toggles as the item
		// arrives.
		Go.Wait(this, 0.48f, delegate(AbstractGoTween obj)
		{
			ControllerGlobalMap.Instance.globalButtons[0].btn_renderer.ToggleButton();
		});
			DataController.CurrentData.gameStatistics.data.sackType = SACKTYPE.big;
		GameStatics.Save();
	}
	public override string[] ReturnDescription(HEXCOLORBASE hexColor)
	{
		string[] array = ScriptLocalization.Get("items/" + itemName, false).Split(new char[]
		{
			'#'
		});
		array[1] = array[1].ReturnStringColored(hexColor);
		return array;
	}
}
