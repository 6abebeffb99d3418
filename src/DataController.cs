/*
 * Holds the state of one save slot and keeps static registries of all slots plus the current one.
 * Creating a controller with an id registers it in the dictionary, replacing any earlier entry for
 * that id. CreateData makes the slot current and seeds fresh statistics. The game-state helpers
 * read and write boolean flags, and LoadGame and SaveGame call the static load or save of each
 * data type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DungelotDataClassLibrary;

#region data classes
[Serializable]
public class DataController
{
	private ES2Data es2Data;
	public int id;
	public GameStatics gameStatistics;
	public WORLDTYPE currentWorldType;

    public static DataController CurrentData;
    public static List<DataController> saveDatas = new List<DataController>();
    public static Dictionary<int, DataController> saveDatasDictionary   = new Dictionary<int, DataController>();

	// dungeon stuff
	public DungeonData currentDungeonData;
	/// <summary>
	/// This field is excluded from serialization, so map specs are not written out with the
	/// controller.
	/// </summary>
	[NonSerialized]
	public List<MapEventSpec> maps            = new List<MapEventSpec>();
	public List<WorldActInfo> WorldActsList   = new List<WorldActInfo>();

    public HeroSpec current_hero;

	public DataController (){}

	public DataController(int id)
	{
		this.id = id;

		// For a given id, the most recent constructor call wins.
		if (!saveDatasDictionary.ContainsKey(id))
			saveDatasDictionary.Add(id, this);
		else
			saveDatasDictionary[id] = this;
	}

	public ES2Data GetES2DATA()
	{
		return es2Data;
	}

	public void SetES2DATA(ES2Data ES2Data)
	{
		this.es2Data = ES2Data;
	}

	public DataController CreateData()
	{
	    CurrentData = this;

		gameStatistics = new GameStatics();
		gameStatistics.AddData();

        AdvanceSingleton<GlobalController>.Instance.InitializeSpecs();

		// Every menu button starts inactive. Add needs these keys to be absent from the dictionary
		// beforehand.
		gameStatistics.data.menuButtonsActivated.Add("hr", 		false);
		gameStatistics.data.menuButtonsActivated.Add("ar", 		false);
		gameStatistics.data.menuButtonsActivated.Add("ms", 		false);
		gameStatistics.data.menuButtonsActivated.Add("sk", 		false);
		gameStatistics.data.menuButtonsActivated.Add("godess",  false);

		gameStatistics.data.MapEventIds.Add("ev_openHeroMenuButton");
		gameStatistics.data.MapEventIds.Add("ev_openMansion");
		gameStatistics.data.MapEventIds.Add("ev_openSkillButton");
		gameStatistics.data.MapEventIds.Add("ShowArmoryEvent");
		gameStatistics.data.MapEventIds.Add("ev_openArmoryMenuButton");

		return this;
	}

    public bool GetGameState(string id, bool defaulValue = false)
	{
		// A missing key is stored with the default, so the first query fixes the flag. For
		// example, GetGameState("x", true) on a new slot returns true and records true.
		bool result = defaulValue;

		if (gameStatistics.data.miscGameStates.ContainsKey(id))
			result = gameStatistics.data.miscGameStates[id];
		else
            gameStatistics.data.miscGameStates.Add(id, defaulValue);

		return result;
	}

    public void SetGameState(string id, bool val)
	{
		if (!gameStatistics.data.miscGameStates.ContainsKey(id))
            gameStatistics.data.miscGameStates.Add(id, val);
		else
            gameStatistics.data.miscGameStates[id] = val;
	}

	// load data by id
	public void LoadGame()
	{
        // For example, id 2 checks "saveFile_2.rw". If that file is absent, nothing is loaded.
        if (ES2.Exists("saveFile_" + id + ".rw"))
        {
            SkillData.Load();
            MapEventSpec.Load();
            HeroItem.Load();
            HeroSpec.Load();

            DungeonData.Load();

            MapEventSpec.Load();

            GameStatics.Load(this);

            for (int i = 0; i < ItemData.ItemDatasList.Count; i++)
            {
                ItemData.ItemDatasList[i].Load();
            }

            // The cached ES2 data is dropped once loading finishes.
            if (this.es2Data != null)
                this.es2Data = null;
        }
	}

	// save game
	public void SaveGame()
	{
        // Global settings are saved only when an instance exists; the slot data is saved after
        // them.
        if (GlobalData.Instance != null)
            GlobalData.Instance.Save();

		GameStatics.Save();

        MapEventSpec.Save();

        HeroItem.Save();
        HeroSpec.Save();
        SkillData.Save();
        DungeonData.Save();

		DungeonData.Save();
	}
}
#endregion
