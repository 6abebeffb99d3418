/*
 * Describes one dungeon and keeps each dungeon built with the parameterized constructor in a
 * static registry keyed by world type. The Add methods set layout, events, boss and rewards, and
 * return the same object for chaining. Save writes each world's list as JSON through ES2. Load
 * copies only the progress fields back onto dungeons already registered, so the definitions must
 * be built before Load runs.
 */
using I2.Loc;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public class DungeonData {

	#region Data
	public string nameID;
	/// <summary>
	/// Filled by the parameterized constructor. The parameterless one does not register, so objects
	/// made while loading stay out of the registry.
	/// </summary>
	public	static Dictionary<WORLDTYPE, List<DungeonData>> dungeonDatasDict = new Dictionary<WORLDTYPE, List<DungeonData>>();
	public int amount_deaths = 0;
	public int amount_monstersKilled = 0;
	public int floorsUnlimited = 0;
	public WORLDTYPE worldType;
	public int numberID;
	public bool bossDungeon = false;
	public bool isFinished = false;
	public string obj_bossPrefab;
	public string obj_bossPrefabShow;
	/// <summary>
	/// Per-class flags, all six starting false; Load replaces this dictionary with the saved one.
	/// </summary>
	public Dictionary<HEROCLASS, bool> heroesProgress = new Dictionary<HEROCLASS, bool>()
	{
		{HEROCLASS.Paladin, false},
		{HEROCLASS.Vampire, false},
		{HEROCLASS.Witch, false},
		{HEROCLASS.Bard, false},
		{HEROCLASS.Demoness, false},
		{HEROCLASS.Werewolf, false}
	};
	public Dictionary<HEROCLASS, int> heroesProgressDieLevel = new Dictionary<HEROCLASS, int>()
	{
		{HEROCLASS.Paladin, 0},
		{HEROCLASS.Vampire, 0},
		{HEROCLASS.Witch, 0},
		{HEROCLASS.Bard, 0},
		{HEROCLASS.Demoness, 0},
		{HEROCLASS.Werewolf, 0}
	};
	/// <summary>
	/// Per-class floor lists, restored by Load like the other progress fields.
	/// </summary>
	public Dictionary<HEROCLASS, List<int>> FloorDieProgress = new Dictionary<HEROCLASS, List<int>>()
	{
		{HEROCLASS.Paladin, new List<int>()},
		{HEROCLASS.Vampire, new List<int>()},
		{HEROCLASS.Witch, new List<int>()},
		{HEROCLASS.Bard, new List<int>()},
		{HEROCLASS.Demoness, new List<int>()},
		{HEROCLASS.Werewolf, new List<int>()}
	};

	public int monsterLevel = 1;
	public int monsterVitalLevel = 1;
	private int _floorAmount = 1;
	public bool standartDungeon = true;
	private List<ObjectSymbolRawData> rawSymbolDataList = new List<ObjectSymbolRawData>();

	private List<string> rewardDescrs = new List<string>();

	public List<string> MapEndEventsList = new List<string>();

	public int tavernLevels = 5;
	public int bossLevel = 10;

	private List<Action> StartActions = new List<Action>();
	private List<Action> EachFloorActions = new List<Action>();

	private	Dictionary<int, string[,]>	field = new Dictionary<int, string[,]>();
	
	private List<string> objectIdsToLoad = new List<string>();
	#endregion
	

	public int floorAmount
	{
		get
		{
			return _floorAmount;
		}
		set
		{
			_floorAmount = value;
		}
	}

	#region Functions

	/// <summary>
	/// These setters keep the given list reference rather than a copy; AddMapEndEventList is the
	/// one that copies.
	/// </summary>
	public DungeonData AddSymbolData(List<ObjectSymbolRawData> rawData)
	{
		rawSymbolDataList = rawData;
		return this;
	}

	public List<string> ReturnRewardDescription()
	{
		return rewardDescrs;
	}

	public DungeonData AddRewardsDescr(List<string> descrs)
	{
		rewardDescrs = descrs;
		return this;
	}

	public DungeonData AddBoss(string obj, string objj)
	{
		obj_bossPrefab = obj;
		obj_bossPrefabShow = objj;
		bossDungeon = true;
		return this;
	}
	public DungeonData AddMapEndEventList(List<string> actions)
	{
		MapEndEventsList = new List<string>(actions);
		return this;
	}

	public List<ObjectSymbolRawData> ReturnRawSymbolData()
	{
		return rawSymbolDataList;
	}

	public List<Action> ReturnStartAction()
	{
		return StartActions;
	}

	public List<Action> ReturnEachFloorActions()
	{
		return EachFloorActions;
	}

	public DungeonData AddEvents(List<Action> StartActions, List<Action> EachFloorActions)
	{
		this.StartActions = StartActions;
		this.EachFloorActions = EachFloorActions;
		return this;
	}
	/// <summary>
	/// Returns the custom map for that level, or null when none was added.
	/// </summary>
	public string[,] ReturnField(int level)
	{
		if(field.ContainsKey(level))
		{
			
			return field[level];
		}
		else
		{
			return null;
		}
	}
	public DungeonData AddCustomMap(Dictionary<int, string[,]> field)
	{
		this.field = field;
		return this;
	}

	public DungeonData AddExtraObjToLoad(List<string> ids)
	{
		objectIdsToLoad = ids;
		return this;
	}

	public List<string> ReturnObjectIdsToLoad()
	{
		return objectIdsToLoad;
	}
	#endregion

	#region SavedData

	public DungeonData()
	{
	}

	public DungeonData( WORLDTYPE worldType, string nameID, int monsterVitalLevel, int floors, int id, int monsterLevel)
	{
		this.worldType |= worldType;

		this.nameID = nameID;
		

		// Creates the world's list for its first dungeon. Construction order sets each dungeon's
		// position in the list, and Load relies on that position.
		if(dungeonDatasDict.ContainsKey(worldType))
		{
			dungeonDatasDict[worldType].Add(this);
		}
		else
		{
			dungeonDatasDict.Add(worldType, new List<DungeonData>());
			dungeonDatasDict[worldType].Add(this);
		}
		this.monsterVitalLevel = monsterVitalLevel;
		floorAmount = floors;
		this.monsterLevel = monsterLevel;
		numberID = id;

	}

	/// <summary>
	/// Writes one JSON string for each world present in the registry. The target is the current
	/// save file, under a dungeons tag with the world appended.
	/// </summary>
	public static void Save()
	{
		foreach(WORLDTYPE k in System.Enum.GetValues(typeof(WORLDTYPE)))
		{
			if(dungeonDatasDict.ContainsKey(k))
			{
				string serialized = Newtonsoft.Json.JsonConvert.SerializeObject(dungeonDatasDict[k]);
				ES2.Save<string>(serialized ,"saveFile_"+DataController.CurrentData.id+".rw?tag=dungeons"+k);
			}
		}
	}
	/// <summary>
	/// Prefers the save data DataController already holds, and falls back to reading the save file
	/// directly. Saved entries are matched to registered ones by position. The registered list must
	/// therefore have at least as many entries, in the order used at save time. Definition fields
	/// such as name, levels and layout keep their code-built values.
	/// </summary>
	public static void Load()
	{
		foreach(WORLDTYPE k in System.Enum.GetValues(typeof(WORLDTYPE)))
		{
			if(dungeonDatasDict.ContainsKey(k))
			{
				ES2Data data = DataController.CurrentData.GetES2DATA();
				if(data != null)
				{
					if(data.TagExists ("dungeons"+k))
					{
						List<DungeonData> tmp =  Newtonsoft.Json.JsonConvert.DeserializeObject<List<DungeonData>>(data.Load<string>("dungeons"+k));
						for( int i=0;  i<tmp.Count; i++)
						{
							dungeonDatasDict[k][i].amount_deaths = tmp[i].amount_deaths;
							dungeonDatasDict[k][i].amount_monstersKilled = tmp[i].amount_monstersKilled;
							dungeonDatasDict[k][i].heroesProgress = tmp[i].heroesProgress;
							dungeonDatasDict[k][i].FloorDieProgress = tmp[i].FloorDieProgress;
							dungeonDatasDict[k][i].heroesProgressDieLevel = tmp[i].heroesProgressDieLevel;
							dungeonDatasDict[k][i].isFinished = tmp[i].isFinished;
						}
					}
				}
				else
				{
					if(ES2.Exists("saveFile_"+DataController.CurrentData.id+".rw?tag=dungeons"+k))
					{
						List<DungeonData> tmp =  Newtonsoft.Json.JsonConvert.DeserializeObject<List<DungeonData>>(ES2.Load<string>("saveFile_"+DataController.CurrentData.id+".rw?tag=dungeons"+k));
						for( int i=0;  i<tmp.Count; i++)
							{
							dungeonDatasDict[k][i].amount_deaths = tmp[i].amount_deaths;
							dungeonDatasDict[k][i].amount_monstersKilled = tmp[i].amount_monstersKilled;
							dungeonDatasDict[k][i].heroesProgress = tmp[i].heroesProgress;
							dungeonDatasDict[k][i].isFinished = tmp[i].isFinished;
							dungeonDatasDict[k][i].heroesProgressDieLevel = tmp[i].heroesProgressDieLevel;
							dungeonDatasDict[k][i].FloorDieProgress = tmp[i].FloorDieProgress;
						}
					}
				}
			}
		}
	}
	#endregion

}
