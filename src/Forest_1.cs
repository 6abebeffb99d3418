/*
 * Sets up a forest dungeon level with 16 floors. Awake loads the tileset and sets the level
 * numbers, start and per-floor actions, base symbol data, event and custom-floor ID lists, and
 * per-stage monster counts. It also registers quest containers, each with a number and a condition
 * delegate. GenerateDungeon builds the floors through the base class, adds two custom floors,
 * spreads 'E' and 'p' symbol data over the normal floors, and then calls GenerateFloor.
 * StartTavernEvent runs on each floor start and starts the tavern only on tavern floors.
 */
using System.Collections.Generic;
using UnityEngine;

public class Forest_1 : DungeonLevel{

	protected override void Awake () {
		base.Awake ();

		// sprCollectionData is static on DungeonLevel, so this tileset is shared by every level,
		// and the last Awake that sets it wins.
		DungeonLevel.sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_2");
		
		worldType = WORLDTYPE.forest;
		floorAmount = 16;
		monsterLevel = 6;
		
		reward = "TomeOfKnowledge";
		
		tavernSequence = 5;
		bossLevel = 15;
		eliteLevel = -10;	
		
		// These use += so that handlers already attached by base.Awake stay in place.
		StartActions += GameController.ShowHeroGuiWrapper;
		EachFloorActions += GameController.StartDungeon;
		
		_defaultMeatValue = 1;
		
		rawSymbolDataList.Add(new ObjectSymbolRawData('o', new Vector2(1f, 4f), new List<int[,]>(){ObjectGenerator.bitMask}, new char[]{'x', 'o'}, 0.5f, false, 0));
		
		// The static Instance now points at this level and overwrites any earlier level object.
		DungeonLevel.Instance = this;
		
		EachFloorActions += StartTavernEvent;
		DungeonFinished += GameController.Instance.event_GameOverWin;
		
		nameID = "forest_1";
		
		GameController.Instance.GameEndLostEvent += LoadLost;
		GameController.Instance.GameEndWinEvent += LoadWin;
		
		blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));

		dungeonEventIdList = new List<string>{"dEvent_dark", "dEvent_stones", "dEvent_dragonGas", "dEvent_ancientCoins", "dEvent_antiMage", "dEvent_healPool", "dEvent_BlackOverlord", "dEvent_evilBlacksmith"};

		customFloorsListIDS = new List<string>{"BlackSmithFloorEvent", "AlchemistFloorEvent", "SharperFloorEvent", "SingingStonesFloorEvent", "MushroomFloorEvent"};
		

		// The list is cleared first so counts left by base.Awake are dropped, which leaves four
		// stages of 4, 7, 5 and 4 monsters.
		MonstersPerStages.Clear();
		MonstersPerStages.Add(4);
		MonstersPerStages.Add(7);
		MonstersPerStages.Add(5);
		MonstersPerStages.Add(4);

		QuestManager.Instance.AddQuestContainers(new List<QuestContainer>(){
			new QuestContainer("QuestInjuredTraveller", 24, delegate {
				return true;
			}),
			new QuestContainer("QuestGoblinCamp", 14, delegate {
				return true;
			}),
			new QuestContainer("QuestLost", 33, delegate {
				// QuestLost passes only when the hero has 2 or more meat. QuestStorehouse uses the
				// opposite test, so for a given meat value exactly one of the two returns true.
				if(ObjectHero.Instance.Meat_VALUE >= 2){
					return true;
				}
				return false;
			}),
			new QuestContainer("QuestCave", 40, delegate {
				return true;
			}),
			new QuestContainer("QuestAnimals", 20, delegate {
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

		// Every case sets the same reward that was assigned above, and unlisted classes keep it,
		// so hero class does not change the reward on this level.
		switch (DataController.CurrentData.current_hero.heroclass) {
		case  HEROCLASS.Paladin:
			reward = "TomeOfKnowledge";
			break;
		case  HEROCLASS.Vampire:
			reward = "TomeOfKnowledge";
			break;
		case  HEROCLASS.Witch:
			reward = "TomeOfKnowledge";
			break;
		case  HEROCLASS.Bard:
			reward = "TomeOfKnowledge";
			break;
		case  HEROCLASS.Werewolf:
			reward = "TomeOfKnowledge";
			break;
		case  HEROCLASS.Demoness:
			reward = "TomeOfKnowledge";
			break;
		}
	}

	public override void GenerateDungeon(){
		base.GenerateDungeon();
		// The normal-floor filter runs after this call, so it reflects whatever floors this call
		// adds or retypes.
		AddCustomFloors(2);

		// Filtering a copy gives a separate list, but it holds the same DungeonFloor objects, so
		// AddData below changes the level's real floors.
		var _nFloors = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);

		_nFloors = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);

		// Two 'E' entries are added to normal floors chosen at random.
		for(int i = 0; i < 2; i++){
			DungeonFloor _fl = _nFloors.GetRandomFromList();
			_fl.AddData(new ObjectSymbolRawData('E', new Vector2(1, 2), new List<int[,]>(){ObjectGenerator.bitMask2}, new char[]{'x', 'p', 'm'}, 100, true, 5));
		}

		// The loop count is fixed at the number of normal floors, so 10 normal floors give 10 'p'
		// entries. Because each pass picks at random, the entries are not spread one per floor.
		for(int i = 0; i < _nFloors.Count; i++){
			DungeonFloor _fl = _nFloors.GetRandomFromList();
			_fl.AddData(new ObjectSymbolRawData('p', new Vector2(1, 3), new List<int[,]>(){ObjectGenerator.bitMask2}, new char[]{'x', 'p'}, 1, true, 5));
		}

		// GenerateFloor runs last so it sees the symbol data added above.
		GenerateFloor();
	}

	private void StartTavernEvent(){
		// This is hooked into EachFloorActions, so it runs on every floor, but only tavern floors
		// call TavernController.Instance.INI.
		if(this.floor.floorType == DUNGEONFLOORTYPE.tavern){
			TavernController.Instance.INI();
		}
	}
}
