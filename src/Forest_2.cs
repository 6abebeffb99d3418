/*
 * Sets up a forest dungeon level with 21 floors. Awake loads the tileset and sets the level
 * numbers, start and per-floor actions, base symbol data, event and custom-floor ID lists, and
 * quest containers. It then picks the reward by hero class. MonstersPerStages is left as
 * base.Awake set it. GenerateDungeon builds the floors through the base class, adds two custom
 * floors, puts three 'E' entries and a batch of 'p' entries on normal floors, and then calls
 * GenerateFloor. StartTavernEvent starts the tavern on tavern floors.
 */
using System.Collections.Generic;
using UnityEngine;

public class Forest_2 : DungeonLevel{

	protected override void Awake () {
		base.Awake ();
		
		// The static tileset field is shared by all levels, and the last level to run Awake
		// decides its value.
		DungeonLevel.sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_2");
		
		worldType = WORLDTYPE.forest;
		floorAmount = 21;
		monsterLevel = 7;
		
		reward = "TomeOfKnowledge";
		
		tavernSequence = 5;
		bossLevel = 20;
		eliteLevel = -10;	
		
		StartActions += GameController.ShowHeroGuiWrapper;
		EachFloorActions += GameController.StartDungeon;
		
		_defaultMeatValue = 1;
		
		rawSymbolDataList.Add(new ObjectSymbolRawData('o', new Vector2(1f, 4f), new List<int[,]>(){ObjectGenerator.bitMask}, new char[]{'x', 'o'}, 0.5f, false, 0));
		
		// This replaces whatever level the static Instance pointed to before.
		DungeonLevel.Instance = this;
		
		EachFloorActions += StartTavernEvent;
		DungeonFinished += GameController.Instance.event_GameOverWin;
		
		nameID = "forest_2";
		
		GameController.Instance.GameEndLostEvent += LoadLost;
		GameController.Instance.GameEndWinEvent += LoadWin;
		
		blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));
		
		dungeonEventIdList = new List<string>{"dEvent_dark", "dEvent_stones", "dEvent_dragonGas", "dEvent_ancientCoins", "dEvent_antiMage", "dEvent_healPool", "dEvent_BlackOverlord", "dEvent_evilBlacksmith"};

		customFloorsListIDS = new List<string>{"BlackSmithFloorEvent", "AlchemistFloorEvent", "SharperFloorEvent", "SingingStonesFloorEvent", "MushroomFloorEvent"};
		
		QuestManager.Instance.AddQuestContainers(new List<QuestContainer>(){
			new QuestContainer("QuestInjuredTraveller", 24, delegate {
				return true;
			}),
			new QuestContainer("QuestGoblinCamp", 15, delegate {
				return true;
			}),
			new QuestContainer("QuestAnimals", 20, delegate {
				return true;
			}),
			new QuestContainer("QuestLost", 33, delegate {
				// QuestLost needs 2 or more meat and QuestStorehouse needs less than 2, so only
				// one of them passes for a given meat value.
				if(ObjectHero.Instance.Meat_VALUE >= 2){
					return true;
				}
				return false;
			}),
			new QuestContainer("QuestCave", 40, delegate {
				return true;
			}),
			new QuestContainer("QuestStorehouse", 25, delegate {
				if(ObjectHero.Instance.Meat_VALUE >= 2){
					return false;
				}
				return true;
			}),
			new QuestContainer("QuestRockBand", 14, delegate {
				return true;
			}),
			new QuestContainer("QuestWitch", 10, delegate {
				return true;
			}),
			new QuestContainer("QuestWitchKids", 10, delegate {
				return true;
			}),
			new QuestContainer("QuestHolyGrail", 8, delegate {
				return true;
			}),
			new QuestContainer("QuestAbyssChest", 15, delegate {
				return true;
			}),
			new QuestContainer("QuestTravelers", 35, delegate {
				return true;
			}),
			new QuestContainer("QuestDwarvenExpedition", 35, delegate {
				return true;
			}),
			
			new QuestContainer("QuestLuckFountain", 20, delegate {
				return true;
			}),
			new QuestContainer("QuestCultists", 20, delegate {
				return true;
			}),
			new QuestContainer("QuestBlacksmith", 20, delegate {
				return true;
			}),
			new QuestContainer("QuestAncientTomb", 30, delegate {
				return true;
			})
		});
		
		// Paladin gets a recipe, Vampire a bow item, and the other four listed classes a treasure
		// item. Any unlisted class keeps TomeOfKnowledge from above.
		switch (DataController.CurrentData.current_hero.heroclass) {
		case  HEROCLASS.Paladin:
			reward = "craftRecipe_PurifyPotion";
			break;
		case  HEROCLASS.Vampire:
			reward = "BowGlobalItem";
			break;
		case  HEROCLASS.Witch:
			reward = "DungeonTreasureItem";
			break;
		case  HEROCLASS.Bard:
			reward = "DungeonTreasureItem";
			break;
		case  HEROCLASS.Werewolf:
			reward = "DungeonTreasureItem";
			break;
		case  HEROCLASS.Demoness:
			reward = "DungeonTreasureItem";
			break;
		}
	}
	
	public override void GenerateDungeon(){
		base.GenerateDungeon();
		// The normal-floor filter runs after this call, so it reflects whatever floors this call
		// adds or retypes.
		AddCustomFloors(2);
		
		// The filtered copy still refers to the level's own floor objects, so AddData below
		// changes the real floors.
		var _nFloors = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);
		
		_nFloors = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);
		
		
		// Three 'E' entries are placed here, each on a normal floor picked at random.
		for(int i = 0; i < 3; i++){
			DungeonFloor _fl = _nFloors.GetRandomFromList();
			_fl.AddData(new ObjectSymbolRawData('E', new Vector2(1, 2), new List<int[,]>(){ObjectGenerator.bitMask2}, new char[]{'x', 'p', 'm'}, 100, true, 5));
		}
		
		// The number of 'p' entries equals the number of normal floors, for example 15 floors give
		// 15 entries. Each pass picks at random, so the entries are not spread one per floor.
		for(int i = 0; i < _nFloors.Count; i++){
			DungeonFloor _fl = _nFloors.GetRandomFromList();
			_fl.AddData(new ObjectSymbolRawData('p', new Vector2(1, 3), new List<int[,]>(){ObjectGenerator.bitMask2}, new char[]{'x', 'p'}, 1, true, 5));
		}
		
		// GenerateFloor runs after all AddData calls so it sees the added symbol data.
		GenerateFloor();
	}
	
	private void StartTavernEvent(){
		// This runs on every floor through EachFloorActions, and only tavern floors initialize the
		// tavern.
		if(this.floor.floorType == DUNGEONFLOORTYPE.tavern){
			TavernController.Instance.INI();
		}
	}
}
