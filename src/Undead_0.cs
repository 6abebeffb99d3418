/*
 * Tutorial dungeon for the undead world. Awake sets the level's parameters, runs
 * GameController.StartDungeon on each floor, and fades into the globalmapIntro scene when the
 * dungeon ends. GenerateDungeon adds two tutorial floors with fixed field masks, spawns the
 * tutorial controller and builds the current floor. GenerateFloor clears the previous blocks and
 * starts a coroutine that spawns one pooled block per non-empty map cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class Undead_0 : DungeonLevel 
{
	protected override void Awake()
	{
		base.Awake();
		
		sprCollectionData  = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData >("collection_tileset_0");
		DungeonLevel.Instance = this;
		
		worldType = WORLDTYPE.undead;
		floorAmount = 3;
		minLevel = 1;
		maxLevel = 1;
		_defaultMeatValue = 1;
		reward = "DungeonTreasureItem";
		
		EachFloorActions += GameController.StartDungeon;
		DungeonFinished += LoadToCinematic;
		
		// Every listed class gets the same reward as the default set above.
		switch(DataController.CurrentData.current_hero.heroclass)
		{
		case HEROCLASS.Paladin : reward = "DungeonTreasureItem"; break;
		case HEROCLASS.Vampire : reward = "DungeonTreasureItem"; break;
		case HEROCLASS.Witch : reward = "DungeonTreasureItem"; break;
		case HEROCLASS.Bard : reward = "DungeonTreasureItem"; break;
		case HEROCLASS.Werewolf : reward = "DungeonTreasureItem"; break;
		case HEROCLASS.Demoness : reward = "DungeonTreasureItem"; break;
		}
		
		blockAppearEffects.Add(new BlockEffects("bat_fly",0.15f));
	}

	void LoadToCinematic()
	{
		Messenger.Broadcast<System.Action>("CameraBlackFade", delegate { Application.LoadLevel("globalmapIntro"); });
	}
	
	public override void GenerateDungeon()
	{
		blockOpenEffect = "efx_blockCrush_01";
		
		floors.Add(new DungeonFloor(1,DUNGEONFLOORTYPE.tutorial).AddCustomFieldMask(fieldMaskTutorial));
		
		floors.Add(new DungeonFloor(2,DUNGEONFLOORTYPE.tutorial).AddCustomFieldMask(fieldMaskTutorial2));
		
		Instantiate(Resources.Load("TutorialController"),new Vector3(0,0,0), Quaternion.identity);
		
		GenerateFloor();
	}

	public override void GenerateFloor()
	{
		Block.allBlocks.Clear();
		_objectGenerator = null;
		
		
		// Uses the floor whose num equals currentFloor.
		floor = floors.Find(_f => _f.num == currentFloor);
		
		string[,] map = ReturnDungeonMask(floor);

		StartCoroutine(CoFlippedGenerateFloor(map));
	}

	private IEnumerator CoFlippedGenerateFloor(string[,] map)
	{
		// Rows and columns run from the highest index down; cells marked '-' get no block.
		for (int y = YSIZE - 1; y > -1; y--)
		{
			for (int x = XSIZE - 1; x > -1; x--)
			{
				if (map[y, x] == "-")
					continue;
				
				Transform block = (PoolManager.Pools["DungeonMisc_pool"].Spawn("block", new Vector3(XOFFSET + x * XHEIGHT, YOFFSET + y * YHEIGHT, 0), Quaternion.identity));
				block.name = "block_" + x  + "_" + y;
				Block.fieldBlocks[y, x] = block.GetComponent<Block>();
				Block.fieldBlocks[y, x].INI(new Vector2(x, y), map[y, x]);
				// Draw order drops by 4 per row: row 0 gets 30 and row 2 gets 22, so higher rows
				// sort behind lower ones.
				Block.fieldBlocks[y, x].currentLayerOrder = y * -4 + 30;
				block.parent = dungelotBlocksParent;
				block.GetComponent<LayerOrderManager>().ChangeLayer(0, y * -4 + 30);
			}
		}
		yield return new WaitForSeconds(0.1f);
	}
}
