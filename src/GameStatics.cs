/*
 * Wraps one save slot's statistics object and persists it as JSON through ES2 under the
 * "DataStatistics" tag. That tag sits in the file keyed by DataController.CurrentData.id. Instance
 * methods read and change the shared data object, so data must be set first by AddData or Load.
 * LoadRawStats returns a deserialized copy without attaching it. Load attaches the copy to a
 * controller, runs its initializers and recomputes bomb damage from mansion items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft;
using Newtonsoft.Json;

public class GameStatics {

    public GameStatisticsSaveData data;

    public GameStatics()
    {
    }

	/// <summary>
	/// Each id is consumed once: a stored id returns itself and is removed, so a later call with
	/// the same id returns an empty string.
	/// </summary>
	public string GetMapEvent(string id)
	{
		var result = string.Empty;

		if(data.MapEventIds.Contains(id))
		{
						result = id;

						data.MapEventIds.Remove (id);
		}

		return result;
	}

	public void ChangeMonsterDiscoverStatus(string id, bool status)
    {
		if (data.isMonsterTypeDiscovered.ContainsKey (id))
        {
			data.isMonsterTypeDiscovered[id] = status;
        }
        else
        {
			data.isMonsterTypeDiscovered.Add (id, status);
        }
    }
	/// <summary>
	/// Unknown ids are inserted as undiscovered before reading, so this query also grows the
	/// dictionary.
	/// </summary>
	public bool ReturnMonsterDiscoverStatus(string id)
    {
		if (data.isMonsterTypeDiscovered.ContainsKey (id) == false)
        {
			data.isMonsterTypeDiscovered.Add (id, false);
        }

		return data.isMonsterTypeDiscovered [id];
    }

	public void AddData()
	{
		data = new GameStatisticsSaveData().AddData ();

	}

	public static void SaveOnlyData()
	{
		string stringToJson = Newtonsoft.Json.JsonConvert.SerializeObject(DataController.CurrentData.gameStatistics.data);

		ES2.Save (stringToJson, "saveFile_" + DataController.CurrentData.id + ".rw?tag=DataStatistics");
	}

	/// <summary>
	/// Unlike SaveOnlyData, this first has the data store its achievement and item state, then
	/// serializes the whole object.
	/// </summary>
	public static void Save()
	{
		DataController.CurrentData.gameStatistics.data.SaveAchievements ();

		DataController.CurrentData.gameStatistics.data.SaveItemDataS ();

		string stringToJson = Newtonsoft.Json.JsonConvert.SerializeObject(DataController.CurrentData.gameStatistics.data);

		ES2.Save (stringToJson, "saveFile_" + DataController.CurrentData.id + ".rw?tag=DataStatistics");
	}

	/// <summary>
	/// With no argument it reads from DataController.CurrentData.
	/// </summary>
	public static GameStatisticsSaveData LoadRawStats(DataController _data = null)
	{
		var _controllerData = _data;

		if (_data == null)
		{
			_controllerData = DataController.CurrentData;
		}

		string loadData = string.Empty;

		ES2Data _es2Loaded = _controllerData.GetES2DATA();
		// Already-loaded ES2 data holding the tag is preferred. Only otherwise is the save file
		// read directly, and null is returned when neither source exists.
		if (_es2Loaded != null && _es2Loaded.TagExists ("DataStatistics")) {

			loadData = _es2Loaded.Load<string> ("DataStatistics");

			var _loadedStats = Newtonsoft.Json.JsonConvert.DeserializeObject<GameStatisticsSaveData> (loadData);

			return _loadedStats;
		} else {
			if (ES2.Exists ("saveFile_" + _controllerData.id + ".rw?tag=DataStatistics") == false) {
				
				return null;
			}

			loadData = ES2.Load<string> ("saveFile_" + _controllerData.id + ".rw?tag=DataStatistics");

			var _loadedStats = Newtonsoft.Json.JsonConvert.DeserializeObject<GameStatisticsSaveData> (loadData);

			return _loadedStats;

		}
	}

	/// <summary>
	/// Does nothing when the slot has no statistics file, leaving any current gameStatistics
	/// untouched.
	/// </summary>
	public static void Load(DataController _data = null)
	{
		var _controllerData = _data;

		if (_data == null)
		{
			_controllerData = DataController.CurrentData;

		}


		if (ES2.Exists ("saveFile_" + _controllerData.id + ".rw?tag=DataStatistics") == false) {

			return;
		}
		
		string loadData = ES2.Load<string> ("saveFile_" + _controllerData.id + ".rw?tag=DataStatistics");

		// A controller without statistics gets a fresh GameStatics before the loaded data is
		// attached.
		if (_controllerData.gameStatistics == null)
		{
			_controllerData.gameStatistics = new GameStatics();

			_controllerData.gameStatistics.AddData();
		}
		
		GameStatisticsSaveData _loadedStats = Newtonsoft.Json.JsonConvert.DeserializeObject<GameStatisticsSaveData>(loadData);

		_controllerData.gameStatistics.data = _loadedStats;

		// The initializers run after deserialization so the loaded object is prepared before use.
		_controllerData.gameStatistics.data.InitializePrivateVars ();

		_controllerData.gameStatistics.data.InitializeItemDatas ();

		_controllerData.gameStatistics.data.InitializeAchievements ();

		// Bomb damage is not taken from the save: it resets to 0 and gains 2 only while
		// MansionBottles is owned. The indexer throws if that key is not registered.
		_controllerData.gameStatistics.data.bombDamage = 0;

		if (MansionItem.MansionItemsDict["MansionBottles"].MansionItemStatus == MANSIONITEMSTATUS.alreadyHave)
		{
			_controllerData.gameStatistics.data.bombDamage += 2;

		}

	}

}
