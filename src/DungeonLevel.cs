/*
 * Builds and shows the 5×5 block grid of a dungeon run. GenerateDungeon fills floors with numbered
 * normal, tavern and boss floors, and AddCustomFloors, AddCustomFloorsUnlimited and AddGraves then
 * retype some of them and attach a custom mask and start action. GenerateFloor picks the floor
 * matching currentFloor, runs ObjectGenerator over it, chooses a mask through ReturnDungeonMask
 * and spawns one pooled block per non-"-" cell into the static Block.fieldBlocks. ShowUpFloor
 * later opens those same cells, so it must follow generation with the same mask. Per-floor start
 * actions are chained onto EachFloorActions and removed again by ClearFloorEvents.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DungeonLevel : MonoBehaviour
{

	public static tk2dSpriteCollectionData sprCollectionData;

	/// <summary>
	/// Grid origin and cell pitch in world units: cell (x,y) is placed at (XOFFSET + x*XHEIGHT,
	/// YOFFSET + y*YHEIGHT), so x = 4 lands at -243 + 4*122 = 245.
	/// </summary>
	public float XOFFSET = -243;
	public float YOFFSET = -198;
	public float XHEIGHT = 122;
	public float YHEIGHT = 122;
	public float LAYERCLOSEDBLOCK = -250;
	/// <summary>
	/// Pause in seconds between revealed cells in ShowUpBlocks.
	/// </summary>
	protected float delayTime = 0.01f;
	protected GameObject prefab_block;
	public static DungeonLevel Instance;
    /// <summary>
    /// Rebuilt for each floor by GenerateFloor and held statically.
    /// </summary>
    public static ObjectGenerator _objectGenerator;


	public int floorAmount;
	public int minLevel;
	public int maxLevel;
	public string reward;

	/// <summary>
	/// Every floor number divisible by this becomes a tavern in GenerateDungeon, so it must be
	/// non-zero or the modulo throws DivideByZeroException.
	/// </summary>
	public int tavernSequence;
	public int eliteLevel;
	/// <summary>
	/// Floor number that GenerateDungeon turns into the boss floor; it takes priority over a tavern
	/// on the same number.
	/// </summary>
	public int bossLevel;

	public WORLDTYPE worldType;

	/// <summary>
	/// Each starts as an empty delegate, so it can be invoked without a null check even when
	/// nothing is subscribed.
	/// </summary>
	public System.Action StartActions = delegate() {};
	public System.Action EachFloorActions = delegate() {};
	public System.Action DungeonFinished = delegate() {};

	public List<string> extraItemSpoils = new List<string>();
	public List<BlockEffects> blockAppearEffects = new List<BlockEffects>();

	/// <summary>
	/// Starts as the shared fieldMaskBoss array itself, not a copy; ReturnDungeonMask uses it for
	/// boss floors unless GrandBoss is set.
	/// </summary>
	public string[,] bossMask = fieldMaskBoss;
	public string blockOpenEffect = string.Empty;

	public int abstractDifficultyLevel = 1;

    public int monsterLevel = 1;
    public int currentFloor = 1;
    public int EliteMonsters = 1;

	public int _defaultMeatValue = 1;

	public List<MonsterSpec> monstersToUseList = new List<MonsterSpec>();

	public List<ObjectSymbolRawData> rawSymbolDataList = new List<ObjectSymbolRawData>();
	/// <summary>
	/// Filled by GenerateDungeon and looked up by DungeonFloor.num, while AddGraves indexes it by
	/// list position.
	/// </summary>
	public List <DungeonFloor> floors = new List <DungeonFloor>();


	public string nameID;
	public GameObject prefab_boss;
	public bool GrandBoss = false;

	/// <summary>
	/// The floor being played, set by GenerateFloor; ShowUpFloor and ClearFloorEvents rely on it.
	/// </summary>
	public DungeonFloor floor;

	/// <summary>
	/// Monster counts per progress stage, read by ObjectGenerator at indices 0 to 3, so it needs at
	/// least four entries; Awake overwrites it for the three listed world types.
	/// </summary>
	public List <int> MonstersPerStages = new List<int> {};

	public List <string> dungeonEventIdList = new List <string>();

	public List <string> customFloorsListIDS = new List <string>(); 

	public Transform dungelotBlocksParent;

	/// <summary>
	/// Grid size shared with ObjectGenerator, whose own char map is fixed at 5×5.
	/// </summary>
	public static int XSIZE = 5;
	public static int YSIZE = 5;



	/// <summary>
	/// Masks are indexed [row y, column x]; a "-" cell gets no block, and every other string is
	/// handed unchanged to Block.INI.
	/// </summary>
	public static string[,] HeroGrave = new string[,]
	{
		{"-",     "-", "OX", "-",     "-"  },
		{"-", 	   "O",   "O",   "O",   "-"  },
		{"-", 	  "O",  "OE3", "O",    "-"  },
		{"-", 	   "O",   "O",   "O",   "-"  },
		{"-",     "-", "-",     "-",     "-" }
	};

	public static string[,] SingingStonesFloorEvent = new string[,]
	{
		{"-",     "-", "OX",    "-",     "-"  },
		{"-", 	   "O",   "OG1",   "O",       "-"  },
		{"-",    "OG1",   "OG0", "OG1",     "-"  },
		{"-", 	   "O",    "OG1",   "O",       "-"  },
		{"-",     "-", "-",     "-",     "-"  }
	};

	public static string[,] NoFloor = new string[,]
	{
		{"-",     "-", "-",     "-",     "-"  },
		{"-", 	   "-",   "-",       "-",       "-"  },
		{"-", 	   "-",   "-",       "-",       "-"  },
		{"-", 	   "-",   "-",       "-",       "-"  },
		{"-",     "-", "-",     "-",     "-"  }
	};

	public static string[,] MushroomFloorEvent = new string[,]
	{
		{"-",     "-", "OX", "-",     "-"  },
		{"-", 	   "O",   "O",   "O",   "-"  },
		{"-", 	  "O",  "OE1", "O",    "-"  },
		{"-", 	   "O",   "O",   "O",   "-"  },
		{"-",     "-", "-",     "-",     "-" }
	};
		
	public static string[,] fieldMaskBlacksmith = new string[,]
	{
		{"-",   "-", "OX", "-", "-"},
		{"-", "Ot5",  "O", "Ot6", "-"},
		{"-", "O", "Ot1",   "O", "-"},
		{"-", "Ot4", "Ot0", "Ot2", "-"},
		{"-", "-", "-", "-", "-"}
	};

	public static string[,] fieldMaskSharper = new string[,]
	{
		{"-",   "-", "OX", "-", "-"},
		{"-", 	 "O", "O", "O", "-"},
		{"-", "Or1", "Or1", "Or1", "-"},
		{"-", 	 "O",   "Or0",   "O", "-"},
		{"-",    "-",    "-",    "-", "-"}
	};
		
	public static string[,] fieldMaskAlchemist = new string[,]
	{
		{"-", "-", "-", "-", "-"},
		{"-", "Oi0", "OX", "O", "-"},
		{"-", "O", "O", "Oi0", "-"},
		{"-", "Oi2", "Ol", "Oi1", "-"},
		{"-", "-", "-", "-", "-"}
	};
		
	public static string[,] fieldMaskBossPortal = new string[,]
	{
		{"-", "-","-",     "-", "-"},
		{"-", "O$","O$", "O$",  "-"},
		{"-", "O$",  "OP", "O$",  "-"},
		{"-", "O$","O$",   "O$",   "-"},
		{"-", "-", "-", "-", "-"}
	};
    
    public static string[,] fieldMaskNormal = new string[,]
    {
        { "1", "2", "2", "2", "3" },
        { "4", "0", "0", "0", "6" },
        { "4", "0", "0", "0", "6" },
        { "4", "0", "0", "0", "6" },
        { "7", "5", "5", "5", "9" }
    };

    public static string[,] fieldMaskTutorial = new string[,]
    {
        {"-",   "-", "OX", "-", "-"},
        {"-",   "-",  "0", "-", "-"},
        {"-",  "1", "0el", "3", "-"},
        {"-", "4v",  "0", "6s0", "-"},
        {"-", "7C", "-",   "9k", "-"}
    };
    public static string[,] fieldMaskTutorial2 = new string[,]
    {
        {"-",   "XС", "OM", "Xs0", "-"},
        {"Xb", "Xv",  "00", "Xh", "Xb"},
        {"-", "-", "xB",   "-", "-"},
        {"-", "x", "x", "x", "-"},
        {"-",    "x",  "xP",    "x", "-"}
    };

    public static string[,] fieldMaskTavern = new string[,]
    {
        {"-",     "-", "O", "-", "-"},
        {"-", "Oi1", "O", "O", "-"},
        {"O", "O", "OX", "O", "OT"},
        {"-", "O@", "O", "O", "-"},
        {"-",    "-", "Ou",    "-", "-"}
    };

    public static string[,] fieldMaskElite = new string[,]
    {
        {"-", "-","-",     "-", "-"},
        {"-", "-","OF", "-",  "-"},
        {"-", "O",  "O", "O",  "-"},
        {"-", "O",  "O", "O",   "-"},
        {"-",    "O","OP",    "O", "-"}
    };

    public static string[,] fieldMaskBoss = new string[,]
    {
        {"-", "-","-",     "-", "-"},
        {"-", "-","OK", "-",  "-"},
        {"-", "O",  "O", "O",  "-"},
        {"-", "O",  "O", "O",   "-"},
        {"-",    "O","OP",    "O", "-"}
    };

	public static string[,] fieldMaskPitPrep = new string[,]
	{
		{"-", "-", "-", "-", "-"},
		{"-", "-", "-", "-", "-"},
		{"-", "O", "O", "O", "-"},
		{"-", "O", "Ob", "O", "-"},
		{"-",    "O",    "O@",    "O", "-"}
	};

	public static string[,] fieldMaskPit = new string[,]
	{
		{"-",    "-",    "-",    "-", "-"},
		{"-",    "-",    "-",    "-", "-"},
		{"-",    "Om",   "O",    "Om", "-"},
		{"-",    "O",    "Om",   "O", "-"},
		{"-",    "Om",   "O",    "Om", "-"}
	};

	public static string[,] fieldMaskPitReward = new string[,]
	{
		{"-",     "-", "-",     "-",     "-"  },
		{"-",     "-", "-",     "-",     "-"  },
		{"-", 	   "O$",   "O$",   "O$",   "-"  },
		{"-", 	  "O$",  "OP", "O$",    "-"  },
		{"-", 	   "O$",   "O$",   "O$",   "-"  }
	};

    public int[,] discoverMask = new int[,]
    {
        {0,1,0 },
        {1,0,1 },
        {0,1,0 }
    };
    public int[,] cornerMask = new int[,]
    {
        {1,0,1 },
        {0,0,0 },
        {1,0,1 }
    };

	public string ReturnEventID()
	{
		return (ExtensionMethods.GetRandomFromList2<string>(dungeonEventIdList));
	}

	/// <summary>
	/// Removes the handler GenerateFloor added for the current floor; call it before floor changes,
	/// or the old start action keeps firing through EachFloorActions.
	/// </summary>
	public void ClearFloorEvents()
	{
		EachFloorActions -= floor.StartFloorAction;
	}



    public virtual void PerformBoss ( )
	{

	}

    protected virtual void Awake()
	{
		floors.Clear ();
        prefab_block = Resources.Load("Block") as GameObject;

		// Needs a "Dungeon/dungeonBlocks" object in the scene at Awake time; if Find returns null,
		// GetComponent throws.
		dungelotBlocksParent = GameObject.Find ("Dungeon/dungeonBlocks").GetComponent<Transform> ();

		Block.GlobalBlockOpenEvent += ShowStartEffect;

		// Each listed world replaces any inspector values with four stage counts; other world
		// types keep MonstersPerStages as set.
		switch (worldType) {
		case WORLDTYPE.undead:
			MonstersPerStages.Clear ();
			MonstersPerStages.Add (3);
			MonstersPerStages.Add (8);
			MonstersPerStages.Add (6);
			MonstersPerStages.Add (5);
			break;
		case WORLDTYPE.forest:
			MonstersPerStages.Clear ();
			MonstersPerStages.Add (3);
			MonstersPerStages.Add (9);
			MonstersPerStages.Add (7);
			MonstersPerStages.Add (5);
			break;
		case WORLDTYPE.desert:
			MonstersPerStages.Clear ();
			MonstersPerStages.Add (4);
			MonstersPerStages.Add (10);
			MonstersPerStages.Add (8);
			MonstersPerStages.Add (6);
			break;
		}
	}

	/// <summary>
	/// Plays one randomly picked appear effect at the opened block; integer Random.Range excludes
	/// its upper bound, so the index stays within the list.
	/// </summary>
	void ShowStartEffect(Block b)
	{
		if (blockAppearEffects.Count == 0) {
			return;
		}

		blockAppearEffects [UnityEngine.Random.Range (0, blockAppearEffects.Count)].PlayEffect (b.transform.position);
	}

	/// <summary>
	/// Both outcomes fade the camera to black and pass LoadMenuHandler as the callback; subclasses
	/// may override either.
	/// </summary>
	public virtual void LoadLost()
	{
		Messenger.Broadcast<System.Action>( "CameraBlackFade", GameController.Instance.LoadMenuHandler );
	}

	public virtual void LoadWin()
	{
		Messenger.Broadcast<System.Action>( "CameraBlackFade", GameController.Instance.LoadMenuHandler );
	}

	public virtual void GenerateDungeon()
	{
		// World types without a case leave blockOpenEffect unchanged.
		switch (worldType) {
		case WORLDTYPE.undead:
			blockOpenEffect = "efx_blockCrush_01";
			break;
		case WORLDTYPE.forest:
			blockOpenEffect = "efx_blockCrush_02";
			break;
		case WORLDTYPE.desert:
			blockOpenEffect = "efx_blockCrush_03";
			break;
		}

		// Creates floors numbered 1 to floorAmount-1. With floorAmount 10, bossLevel 9 and
		// tavernSequence 4, floors 4 and 8 become taverns, 9 the boss and the rest normal.
		for(int i = 1; i< floorAmount; i++)
		{
			if (i == bossLevel) {
				floors.Add (new DungeonFloor(i, DUNGEONFLOORTYPE.boss));
				continue;
			}


			if (i % tavernSequence == 0 && i != 0 && i != bossLevel) {
				floors.Add (new DungeonFloor (i, DUNGEONFLOORTYPE.tavern));
				continue;
			}

			floors.Add (new DungeonFloor (i, DUNGEONFLOORTYPE.normal));
		}
	}

	public DungeonFloor ReturnFloor()
	{
		// Returns null when no floor has currentFloor as its number.
		return floors.Find (_f => _f.num == currentFloor);
	}

	protected string[,] ReturnDungeonMask(DungeonFloor floor)
	{
		// A custom mask set by AddCustomFloors or AddGraves wins over the floor type; types with
		// no case below, such as grave, fall back to fieldMaskNormal.
		if (floor.customFieldMask != null) {
			return floor.customFieldMask;
		}

		var map = fieldMaskNormal;

		switch (floor.floorType) {
		case DUNGEONFLOORTYPE.normal:
			return fieldMaskNormal;
		case DUNGEONFLOORTYPE.tavern:
			return fieldMaskTavern;
		case DUNGEONFLOORTYPE.pit:
			return fieldMaskPit;
		case DUNGEONFLOORTYPE.pitPrep:
			return fieldMaskPitPrep;
		case DUNGEONFLOORTYPE.pitReward:
			return fieldMaskPitReward;
		case DUNGEONFLOORTYPE.boss:
				// GrandBoss floors get NoFloor, an all-"-" mask, so no blocks are spawned.
				if (!GrandBoss)
				{
					map = bossMask;
				}
				else
				{
					map = NoFloor;
				}
				break;
			default:
			break;
		}

		return map;
	}
    public virtual void GenerateFloor()
    {

        // Reads the death record for the current hero's class, parsed by name from heroID, and
        // marks each recorded floor as a grave before this floor is chosen; Enum.Parse throws if
        // heroID is not a HEROCLASS name. Floors already turned into graves are skipped by
        // AddGraves.
        List <int> floorsRecord = DataController.CurrentData.currentDungeonData.FloorDieProgress[(HEROCLASS)Enum.Parse(typeof(HEROCLASS), DataController.CurrentData.current_hero.heroID)];

        for (int i = 0; i<floorsRecord.Count; i++)
        {
            AddGraves(floorsRecord[i]);
        }
		// Clears the static block registry from the previous floor before new blocks are spawned.
		Block.allBlocks.Clear();
		_objectGenerator = null;

		floor = floors.Find (_f => _f.num == currentFloor);


 		// The ObjectGenerator constructor reads DungeonLevel.Instance.floor, so floor must be
 		// assigned first.
 		_objectGenerator = new ObjectGenerator(floor);

		var map = ReturnDungeonMask (floor);


		// Normal floors spawn from row 0 upward; every other type spawns in reverse order.
		if (floor.floorType == DUNGEONFLOORTYPE.normal) {
			
			StartCoroutine (CoGenerateFloor (map));
		} else {
			StartCoroutine (CoFlippedGenerateFloor (map));
		}

		// Chained after generation; ClearFloorEvents must later remove it.
		if (floor.StartFloorAction != null) {
			EachFloorActions += floor.StartFloorAction;
		}
	}

    public void AddGraves ( int floor)
    {
        // Copies the list, but the DungeonFloor objects are shared, so the changes below alter
        // entries in this.floors. The argument is a list index, not a floor number: a death on a
        // boss floor marks the previous entry, and tavern or grave floors are left as they are.
        var floors = new List<DungeonFloor>(this.floors);
        var floorToDie = floors[floor];

        if (floorToDie.floorType == DUNGEONFLOORTYPE.tavern || floorToDie.floorType == DUNGEONFLOORTYPE.grave)
        {
            return;
        }

        if (floorToDie.floorType == DUNGEONFLOORTYPE.boss || floorToDie.floorType == DUNGEONFLOORTYPE.bigBoss)
        {
            floorToDie = floors[floor-1];
        }

         GraveFloor floorSpec = new GraveFloor();

        floorToDie.floorType = DUNGEONFLOORTYPE.grave;
        floorToDie.AddCustomFieldMask(floorSpec.map);
        floorToDie.AddStartAction(delegate () { floorSpec.InitializeFloor(); });
    }

	public virtual void AddCustomFloorsUnlimited( int amount)
	{
		// Works in windows of 100 floor numbers for i = 1 to 97: only normal floors numbered
		// strictly between i*100-99 and i*100 qualify, so i = 1 covers 2 to 99 and i = 2 covers
		// 102 to 199. Each window gets up to amount custom floors.
		for (int i = 1; i< 98; i++) {

			var targetFloors = new List <DungeonFloor> (this.floors);

			// generate random floors with numbers * 100

			targetFloors = targetFloors.FindAll (fl => fl.floorType == DUNGEONFLOORTYPE.normal && fl.num != 1 
				&& fl.num < i*100 && fl.num > i*100-99);

			var floorSpecs = new List <CustomFloorSpec>();

			for (var j = 0; j<customFloorsListIDS.Count; j++)
			{
				// An id with no matching spec adds a null entry; a null pick below is skipped, so
				// that attempt places nothing.
				floorSpecs.Add(CustomFloorSpec.allFloorSpecs.Find(cf => cf.id == customFloorsListIDS[j]));
			}

			for (var j = 0; j<amount; j++)
			{
				var floorSpec = ExtensionMethods.ReturnRandomGeneric<CustomFloorSpec>(floorSpecs);

				if (floorSpec != null) {

					// Picked floors stay in targetFloors, so the same floor can be chosen again
					// and overwritten.
					var floor = ExtensionMethods.GetRandomFromList<DungeonFloor> (targetFloors);

					floor.floorType = DUNGEONFLOORTYPE.custom;

					floor.AddCustomFieldMask (floorSpec.map);
					// floorSpec is declared inside the loop, so each delegate keeps its own spec.
					floor.AddStartAction (delegate() {
						floorSpec.InitializeFloor ();
					});

				}
			}
		}
	}

	public virtual void AddCustomFloors( int amount)
	{
		var targetFloors = new List <DungeonFloor> (this.floors);

		// Single-pass version over all normal floors except floor 1.
		targetFloors = targetFloors.FindAll (fl => fl.floorType == DUNGEONFLOORTYPE.normal && fl.num != 1);

		var floorSpecs = new List <CustomFloorSpec>();

		for (var i = 0; i<customFloorsListIDS.Count; i++)
		{
			floorSpecs.Add(CustomFloorSpec.allFloorSpecs.Find(cf => cf.id == customFloorsListIDS[i]));
		}

		for (var i = 0; i<amount; i++)
		{
			var floorSpec = ExtensionMethods.ReturnRandomGeneric<CustomFloorSpec>(floorSpecs);

			if (floorSpec != null) {

				var floor = ExtensionMethods.GetRandomFromList<DungeonFloor> (targetFloors);

				floor.floorType = DUNGEONFLOORTYPE.custom;

				floor.AddCustomFieldMask (floorSpec.map);
				floor.AddStartAction (delegate() {
					floorSpec.InitializeFloor ();
				});

			}


		}
	}

	/// <summary>
	/// Always uses the reversed build order, like non-normal floors.
	/// </summary>
	public virtual void GenerateCustomFloor( string[,] map )
	{			
		StartCoroutine (CoFlippedGenerateFloor (map));
	}


	public virtual void ShowUpFloor(string[,] _map = null) {
		// Without a mask it reuses the current floor's mask; it opens blocks already stored in
		// Block.fieldBlocks, so it only works after the matching generation.
		if (_map == null)
			_map = ReturnDungeonMask (floor);
		StartCoroutine (ShowUpBlocks (_map));
	}

	public virtual string ReturnReward()
	{
		return string.Empty;
	}


	/// <summary>
	/// All blocks are spawned synchronously in the coroutine's first step; the 0.1 s wait only
	/// delays its completion.
	/// </summary>
	IEnumerator CoGenerateFloor (string[,] map)
	{
		for (int y = 0; y < YSIZE; y++)
		{
			for (int x = 0; x < XSIZE; x++)
			{	
				if(map[y, x] == "-")
				continue;
				
				
				var block = PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Spawn("block", new Vector3 (XOFFSET + x * XHEIGHT, YOFFSET + y * YHEIGHT, 0), Quaternion.identity);
				block.name = "block_" + x + "_" + y; 
				Block.fieldBlocks[y, x] = block.GetComponent<Block>();
				Block.fieldBlocks[y, x].INI(new Vector2(x, y), map[y, x]);  
				
				// Sorting order falls by 4 per row: row 0 gets 30 and row 4 gets 14, so rows
				// placed higher on screen draw behind lower ones.
				Block.fieldBlocks[y, x].currentLayerOrder = y * -4 + 30;
				
				
				block.parent = dungelotBlocksParent;
				block.GetComponent<LayerOrderManager>().ChangeLayer(0, y * -4 + 30);
			}
		}
		
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Same spawning as CoGenerateFloor, visiting from row YSIZE-1 and column XSIZE-1 back to 0;
	/// only the order of spawns and Block.INI calls differs.
	/// </summary>
	IEnumerator CoFlippedGenerateFloor (string[,] map)
	{	
		for (int y = YSIZE-1; y > -1; y--)
		{	
			for (int x = XSIZE-1; x > -1; x--)

			{	
				if(map[y, x] == "-")
					continue;
				
				
				var block = PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Spawn("block", new Vector3 (XOFFSET + x * XHEIGHT, YOFFSET + y * YHEIGHT, 0), Quaternion.identity);
				block.name = "block_" + x + "_" + y; 
				Block.fieldBlocks[y, x] = block.GetComponent<Block>();
				Block.fieldBlocks[y, x].INI(new Vector2(x, y), map[y, x]);  
				
				Block.fieldBlocks[y, x].currentLayerOrder = y * -4 + 30;
				
				
				block.parent = dungelotBlocksParent;
				block.GetComponent<LayerOrderManager>().ChangeLayer(0, y * -4 + 30);
			}
		}
		
		yield return new WaitForSeconds(0.1f);
	}

	public IEnumerator ShowUpBlocks( string[,] map)
	{
		for (int y = YSIZE-1; y > -1; y--)
		{
			for (int x = XSIZE-1; x > -1 ; x--)
			{
				if(map[y, x] != "-")
				   Block.fieldBlocks[y, x].INIOPEN();
				
				// The delayTime pause follows every cell whose code does not start with 'x' or
				// 'X', "-" cells included, so 'x'/'X' cells open in the same step as the next
				// cell. Every mask string must be non-empty, or indexing [0] throws.
				if (map[y, x][0] != 'x' && map[y, x][0] != 'X') {
					yield return new WaitForSeconds(delayTime);
				}
			}
		}

	}

}
