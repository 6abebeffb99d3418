/*
 * Ice bomb recipe pickup. When built, it restores its found flag from the current save node or,
 * failing that, from the save file. Picking it up sets the flag and unlocks crafting if no recipe
 * has done so yet. The craft tip is shown at once and only once, and then the portal opens and the
 * item and game are saved.
 */
using UnityEngine;
using System;
using PathologicalGames;
using Newtonsoft.Json;

public class craftRecipe_iceBomb : RawGameItem
{
	/// <summary>
	/// Saved flag that marks the recipe as found, copied into itemFound.
	/// </summary>
	public bool isFound;
	public craftRecipe_iceBomb()
	{
		itemName = "craftRecipe_iceBomb";
		spriteID = "craftRecipe_iceBomb";
        // The guard avoids a duplicate key when more than one instance is built.
        if (!RawGameItem.allItems.ContainsKey("craftRecipe_iceBomb"))
          RawGameItem.allItems.Add("craftRecipe_iceBomb", this);
        LoadItem();

	}



	public override void GetItem(Transform _itemTransform, Action _event)
	{
        isFound = true;
        itemFound = isFound;
		Go.to(_itemTransform, 0.5f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn));
		// Crafting is unlocked by whichever recipe is found first, since the flag is shared.
		if (!DataController.CurrentData.gameStatistics.data.isCraftAvailable)
		{
			DataController.CurrentData.gameStatistics.data.isCraftAvailable = true;
            // Setting tip_craft right after showing the menu keeps the tip from showing again.
            if (DataController.CurrentData.GetGameState("tip_craft", false) == false)
            {
                AdvanceSingleton<GlobalController>.Instance.AddMenu("tip_craft");
                DataController.CurrentData.SetGameState("tip_craft",true);
            }
		}
        BossController.Instance.AddPortalEvent();
        // Saving the item after setting isFound stores the found state.
        SaveItem();
        GameStatics.Save();
	}

	public override string[] ReturnDescription(HEXCOLORBASE hexColor)
	{
		string[] desc;
		desc = I2.Loc.ScriptLocalization.Get("items/"+itemName).Split(new char[] { '#' });
		desc[1] = desc[1].ReturnStringColored(hexColor);
		return desc;
	}
    void SaveItem()
    {
        string serializedItem = JsonConvert.SerializeObject(this);
        ES2.Save(serializedItem, "saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName);
    }
    void LoadItem()
    {
        if(DataController.CurrentData==null)
        {
            return;
        }
        ES2Data ES2Node = DataController.CurrentData.GetES2DATA();

        // Reads from the loaded node first and falls back to the file only if the tag is missing
        // there.
        if (ES2Node != null && ES2Node.TagExists("itemsUnique_" + itemName))
        {
            HeroItem loadedItem = JsonConvert.DeserializeObject<HeroItem>(ES2Node.Load<string>("itemsUnique_" + itemName));
            isFound = loadedItem.isFound;
            itemFound = isFound;
            return;
        }

        if (!ES2.Exists("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName))
        {
            // If the data we're trying to load doesn't exist.
            return;
        }

        // The stored JSON is read as HeroItem, and only isFound is copied back.
        HeroItem loadedItem2 = JsonConvert.DeserializeObject<HeroItem>(ES2.Load<string>("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName));

        isFound = loadedItem2.isFound;
        itemFound = isFound;
    }
}
