/*
 * Pickup registered once under its name. Collecting it shrinks the pickup over 0.5 s and opens the
 * level-up book menu after the same delay. On boss floors it also adds the boss portal event, then
 * saves game statics.
 */
using System;
using I2.Loc;
using UnityEngine;

public class TomeOfKnowledge : RawGameItem
{
	public TomeOfKnowledge()
	{
		itemName = "TomeOfKnowledge";
		spriteID = "TomeOfKnowledge";
		if (!allItems.ContainsKey("TomeOfKnowledge"))
		{
			allItems.Add("TomeOfKnowledge", this);
		}
	}

	public override void GetItem(Transform _itemTransform, Action _event)
	{
		Go.to(_itemTransform, 0.5f, new GoTweenConfig().scale(0f).setEaseType(GoEaseType.BackIn));
		Go.Wait(this, 0.5f, delegate
		{
			AdvanceSingleton<GlobalController>.Instance.AddMenu("MenuLevelUpBook", null, true, "Menus");
		});
		if (GameController.Instance.dungeonLevel.floor.floorType == DUNGEONFLOORTYPE.boss)
		{
			BossController.Instance.AddPortalEvent();
		}
		GameStatics.Save();
	}

	public override string[] ReturnDescription(HEXCOLORBASE hexColor)
	{
		// The localized text is split on '#' and its second part is coloured, so the text must
		// contain at least one '#'.
		string[] array = ((string)ScriptLocalization.Get("items/" + itemName)).Split('#');
		array[1] = array[1].ReturnStringColored(hexColor);
		return array;
	}
}
