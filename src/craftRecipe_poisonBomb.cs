/*
 * Poison bomb recipe pickup with a saved found flag. LoadItem restores the flag on construction
 * from the loaded save node, or from the file when the node lacks the tag. GetItem marks it found
 * and enables crafting if it is still off. It shows the one-time craft tip, opens the boss portal,
 * then saves this item and the game state.
 */
using UnityEngine;
using System;
using PathologicalGames;
using Newtonsoft.Json;

public class craftRecipe_poisonBomb:RawGameItem
{
	/// <summary>
	/// Found flag written by SaveItem and restored by LoadItem; itemFound mirrors it.
	/// </summary>
	public bool isFound;
	public craftRecipe_poisonBomb()
	{
		itemName="craftRecipe_poisonBomb";
		spriteID="craftRecipe_poisonBomb";
        if (!RawGameItem.allItems.ContainsKey("craftRecipe_poisonBomb"))
          RawGameItem.allItems.Add("craftRecipe_poisonBomb",this);
        LoadItem();

	}



	public override void GetItem (Transform _itemTransform,Action _event)
	{
        isFound = true;
        itemFound = isFound;
		// Shrinks the item to nothing with a back-in ease over 0.5 s.
		Go.to(_itemTransform,0.5f,new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn));
		if(!DataController.CurrentData.gameStatistics.data.isCraftAvailable)
		{
			DataController.CurrentData.gameStatistics.data.isCraftAvailable=true;
			// The tip shows only while tip_craft is false, and that state is then set.
			if(DataController.CurrentData.GetGameState("tip_craft",false)==false){
				AdvanceSingleton<GlobalController>.Instance.AddMenu("tip_craft");
			DataController.CurrentData.SetGameState("tip_craft",true);}
		}
        BossController.Instance.AddPortalEvent();
        // SaveItem runs before GameStatics.Save, after isFound is already true.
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
        // The key puts the item under its own tag in this slot's save file.
        ES2.Save(serializedItem, "saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName);
    }
    void LoadItem()
    {
        // Without current data, loading stops, leaving isFound false.
        if(DataController.CurrentData==null)
        {
            return;
        }
        ES2Data ES2Node = DataController.CurrentData.GetES2DATA();

        if (ES2Node != null && ES2Node.TagExists("itemsUnique_" + itemName))
        {
            HeroItem loadedItem = JsonConvert.DeserializeObject<HeroItem>(ES2Node.Load<string>("itemsUnique_" + itemName));
            isFound = loadedItem.isFound;
            itemFound = isFound;
            return;
        }

        // If neither the node nor the file holds the tag, the flag stays false.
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
