/*
 * Unique recipe pickup, registered once in allItems under its name, with its found flag restored
 * from the current save when constructed. Collecting it marks it found and shrinks the pickup. The
 * first time crafting is unlocked, it enables crafting and shows the craft tip unless the
 * tip_craft state is already set. It then adds the boss portal event and saves its own record and
 * the game statics.
 */
using System;
using I2.Loc;
using Newtonsoft.Json;
using UnityEngine;

public class craftRecipe_shockBomb : RawGameItem
{
	public bool isFound;

	public craftRecipe_shockBomb()
	{
		itemName = "craftRecipe_shockBomb";
		spriteID = "craftRecipe_shockBomb";
		if (!allItems.ContainsKey("craftRecipe_shockBomb"))
		{
			allItems.Add("craftRecipe_shockBomb", this);
		}
		LoadItem();
	}

	public override void GetItem(Transform _itemTransform, Action _event)
	{
		isFound = true;
		base.itemFound = isFound;
		Go.to(_itemTransform, 0.5f, new GoTweenConfig().scale(0f).setEaseType(GoEaseType.BackIn));
		// Only the first recipe collected turns crafting on. Later ones find the flag true and
		// skip the tip check entirely.
		if (!DataController.CurrentData.gameStatistics.data.isCraftAvailable)
		{
			DataController.CurrentData.gameStatistics.data.isCraftAvailable = true;
			bool gameState = DataController.CurrentData.GetGameState("tip_craft", false);
			if (!gameState)
			{
				AdvanceSingleton<GlobalController>.Instance.AddMenu("tip_craft", null, false, "Menus");
				DataController.CurrentData.SetGameState("tip_craft", true);
			}
		}
		BossController.Instance.AddPortalEvent();
		SaveItem();
		GameStatics.Save();
	}

	public override string[] ReturnDescription(HEXCOLORBASE hexColor)
	{
		// Indexing the second part needs at least one '#' in the localized text, and that part is
		// coloured.
		string[] array = ((string)ScriptLocalization.Get("items/" + itemName)).Split('#');
		array[1] = array[1].ReturnStringColored(hexColor);
		return array;
	}

	private void SaveItem()
	{
		string value = JsonConvert.SerializeObject(this);
		ES2.Save(value, "saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName);
	}

	private void LoadItem()
	{
		if (!(DataController.CurrentData == null))
		{
			ES2Data eS2DATA = DataController.CurrentData.GetES2DATA();
			// Reads the cached ES2 data first, then the file tag. The JSON written by SaveItem is
			// read as a HeroItem, and only isFound is kept.
			if (eS2DATA != null && eS2DATA.TagExists("itemsUnique_" + itemName))
			{
				HeroItem heroItem = JsonConvert.DeserializeObject<HeroItem>(eS2DATA.Load<string>("itemsUnique_" + itemName));
				isFound = heroItem.isFound;
				base.itemFound = isFound;
			}
			else if (ES2.Exists("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName))
			{
				HeroItem heroItem = JsonConvert.DeserializeObject<HeroItem>(ES2.Load<string>("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName));
				isFound = heroItem.isFound;
				base.itemFound = isFound;
			}
		}
	}
}
