/*
 * Unique global pickup, registered once in allItems and restoring its found flag from the current
 * save at construction. Collecting it marks it found and shrinks the pickup. It then marks the
 * CrusaderArmor item data as discovered and owned and saves that item. Finally it adds the boss
 * portal event and writes its own record and the game statics. Its description comes from the
 * CrusaderArmor item data.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

public class CrusaderArmorGlobalItem : RawGameItem
{
	public bool isFound;

	public CrusaderArmorGlobalItem()
	{
		itemName = "CrusaderArmor";
		spriteID = "item_PaladinArmor_1";
		// The guard stops a later instance from replacing or re-adding the entry, so the first
		// registered instance stays in the table.
		if (!allItems.ContainsKey("CrusaderArmorGlobalItem"))
		{
			allItems.Add("CrusaderArmorGlobalItem", this);
		}
		LoadItem();
	}

	public override void GetItem(Transform _itemTransform, Action _event)
	{
		isFound = true;
		base.itemFound = isFound;
		Go.to(_itemTransform, 0.5f, new GoTweenConfig().scale(0f).setEaseType(GoEaseType.BackIn));
		ItemData itemData = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem("CrusaderArmor");
		itemData.isDiscovered = true;
		itemData.itemstatus = ITEMSTATUS.AlreadyHave;
		itemData.Save();
		BossController.Instance.AddPortalEvent();
		SaveItem();
		GameStatics.Save();
	}

	public override string[] ReturnDescription(HEXCOLORBASE hexColor)
	{
		ItemData itemData = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem(itemName);
		return itemData.ReturnDescription(hexColor);
	}

	private void SaveItem()
	{
		string value = JsonConvert.SerializeObject(this);
		// Serialises this whole object to JSON under the itemsUnique_ tag of the current save
		// file. LoadItem reads that tag back as a HeroItem.
		ES2.Save(value, "saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName);
	}

	private void LoadItem()
	{
		if (!(DataController.CurrentData == null))
		{
			ES2Data eS2DATA = DataController.CurrentData.GetES2DATA();
			// Prefers the current save's ES2 data, then falls back to the file tag. With no
			// current data or no tag, isFound stays false.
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
