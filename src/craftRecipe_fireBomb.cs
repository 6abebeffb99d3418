/*
 * Fire bomb recipe pickup whose found state is stored per save slot under its own tag. On
 * construction, LoadItem restores isFound, first from the current data's loaded node and otherwise
 * from the file. Picking the recipe up marks it found, unlocks crafting the first time any recipe
 * does so, and shows the craft tip once. It then opens the portal and saves the item and the game.
 */
using UnityEngine;
using System;
using PathologicalGames;
using Newtonsoft.Json;

public class craftRecipe_fireBomb : RawGameItem
{
	/// <summary>
	/// Persisted flag; it is mirrored into itemFound whenever it is set or loaded.
	/// </summary>
	public bool isFound;
	public craftRecipe_fireBomb()
	{
		itemName = "craftRecipe_fireBomb";
		spriteID = "craftRecipe_fireBomb";
        if (!RawGameItem.allItems.ContainsKey("craftRecipe_fireBomb"))
          RawGameItem.allItems.Add("craftRecipe_fireBomb", this);
        LoadItem();

	}



	public override void GetItem(Transform _itemTransform, Action _event)
	{
        isFound = true;
        itemFound = isFound;
		Go.to(_itemTransform, 0.5f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn));
		// isCraftAvailable is shared, so only the first recipe found flips it.
		if (!DataController.CurrentData.gameStatistics.data.isCraftAvailable)
		{
			DataController.CurrentData.gameStatistics.data.isCraftAvailable = true;
            // The tip_craft game state makes the tip appear once, and here it is delayed by 0.4 s.
            if (DataController.CurrentData.GetGameState("tip_craft", false) == false)
            {
                Go.Wait(this,0.4f,delegate (AbstractGoTween obj) {
                    AdvanceSingleton<GlobalController>.Instance.AddMenu("tip_craft");
                });
                
                DataController.CurrentData.SetGameState("tip_craft",true);
            }
		}
        BossController.Instance.AddPortalEvent();
        // The item save comes first, so isFound is already true when it is serialized.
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
        // Serializes the whole object, and LoadItem later reads it back as HeroItem, using only
        // isFound.
        string serializedItem = JsonConvert.SerializeObject(this);
        ES2.Save(serializedItem, "saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName);
    }
    void LoadItem()
    {
        // Without current save data there is nothing to restore, so isFound stays false.
        if(DataController.CurrentData==null)
        {
            return;
        }
        ES2Data ES2Node = DataController.CurrentData.GetES2DATA();

        // The tag in the already loaded node wins over a separate file read.
        if (ES2Node != null && ES2Node.TagExists("itemsUnique_" + itemName))
        {
            HeroItem loadedItem = JsonConvert.DeserializeObject<HeroItem>(ES2Node.Load<string>("itemsUnique_" + itemName));
            isFound = loadedItem.isFound;
            itemFound = isFound;
            return;
        }

        // With no stored tag, the default false state is kept.
        if (!ES2.Exists("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName))
        {
            // If the data we're trying to load doesn't exist.
            return;
        }

        HeroItem loadedItem2 = JsonConvert.DeserializeObject<HeroItem>(ES2.Load<string>("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName));

        isFound = loadedItem2.isFound;
        itemFound = isFound;
    }
}
