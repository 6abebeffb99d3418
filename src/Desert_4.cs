/*
 * Sets up a desert dungeon level with 36 floors and monster level 13, following the same pattern
 * as its sibling levels. Awake assigns the level fields, event IDs, custom floor IDs and quests,
 * and subscribes handlers. GenerateDungeon builds the base floors and inserts three custom floors.
 * It then puts symbol data onto random normal floors, adds two 'c' entries about 65 percent of the
 * time, and finally calls GenerateFloor. StartTavernEvent starts the tavern on tavern floors.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

	public class Desert_4 : DungeonLevel
	{


		protected override void Awake()
		{
				// base.Awake comes first, so the values set below take precedence for these
				// fields.
				base.Awake();

		sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_3");

		YHEIGHT = 118;
		worldType = WORLDTYPE.desert;
		floorAmount = 36;
		monsterLevel = 13;
		reward = "TomeOfKnowledge";
		tavernSequence = 10;

		// bossLevel is one below floorAmount: 35 against 36.
		bossLevel = 35;
		eliteLevel = -10;

		StartActions += GameController.ShowHeroGuiWrapper;
		// Because of subscription order, GameController.StartDungeon runs before StartTavernEvent
		// on each floor.
		EachFloorActions += GameController.StartDungeon;
		//настройки спавна жрачки
		_defaultMeatValue = 1;
		rawSymbolDataList.Add(new ObjectSymbolRawData('o', new Vector2(1f, 4f), new List<int[,]>()
	   {
		ObjectGenerator.bitMask
	   }, new char[2]
	   {
		'x',
		'o'
	   }, 0.5f));

		Instance = this;
		EachFloorActions += StartTavernEvent;
		DungeonFinished += GameController.Instance.event_GameOverWin;

		nameID = "desert_4";

		// This needs GameController.Instance to be set before this Awake runs.
		GameController.Instance.GameEndLostEvent += LoadLost;

		GameController.Instance.GameEndWinEvent += LoadWin;

		blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));



		dungeonEventIdList = new List<string>()
		{
			"dEvent_dark",
			"dEvent_stones",
			"dEvent_dragonGas",
			"dEvent_ancientCoins",
			"dEvent_antiMage",
			"dEvent_healPool",
			"dEvent_BlackOverlord",
			"dEvent_evilBlacksmith",
		};

		customFloorsListIDS = new List<string>()
		{
			"BlackSmithFloorEvent",
			"AlchemistFloorEvent",
			"SharperFloorEvent",
			"SingingStonesFloorEvent",
			"MushroomFloorEvent",
		};

		// The Meat_VALUE conditions are complementary at 2, so QuestLost and QuestStorehouse are
		// never eligible at the same moment.
		QuestManager.Instance.AddQuestContainers(new List<QuestContainer>()
		{
			new QuestContainer("QuestInjuredTraveller", 24f, () => true),
			new QuestContainer("QuestLost", 33f, () => ObjectHero.Instance.Meat_VALUE >= 2),
			new QuestContainer("QuestCave", 40f, () => true),
			new QuestContainer("QuestStorehouse", 25f, () => ObjectHero.Instance.Meat_VALUE < 2),
			new QuestContainer("QuestRockBand", 14f, () => true),
			new QuestContainer("QuestWitch", 10f, () => true),
			new QuestContainer("QuestWitchKids", 10f, () => true),
			new QuestContainer("QuestHolyGrail", 8f, () => true),
			new QuestContainer("QuestAbyssChest", 15f, () => true),
			new QuestContainer("QuestTravelers", 35f, () => true),
			new QuestContainer("QuestDwarvenExpedition", 35f, () => true),
			new QuestContainer("QuestLuckFountain", 20f, () => true),
			new QuestContainer("QuestCultists", 20f, () => true),
			new QuestContainer("QuestBlacksmith", 20f, () => true),
			new QuestContainer("QuestAncientTomb", 30f, () => true),
		});


		// Every listed class gets "TomeOfKnowledge", the same as the default set above, so the
		// result does not depend on hero class.
		switch (DataController.CurrentData.current_hero.heroclass)
		{
			case HEROCLASS.Paladin:
				reward = "TomeOfKnowledge";
				break;
			case HEROCLASS.Vampire:
				reward = "TomeOfKnowledge";
				break;
			case HEROCLASS.Witch:
				reward = "TomeOfKnowledge";
				break;
			case HEROCLASS.Bard:
				reward = "TomeOfKnowledge";
				break;
			case HEROCLASS.Werewolf:
				reward = "TomeOfKnowledge";
				break;
			case HEROCLASS.Demoness:
				reward = "TomeOfKnowledge";
				break;
		}



		}

		#region Dungeon generation

		public override void GenerateDungeon()
		{
				base.GenerateDungeon();

				// The three custom floors are placed before filtering, so the filter sees their
				// types.
				AddCustomFloors(3);

				List<DungeonFloor> normalFloors = new List<DungeonFloor>(floors);
				normalFloors = new List<DungeonFloor>(floors).FindAll((DungeonFloor fl) => fl.floorType==DUNGEONFLOORTYPE.normal);

				normalFloors = new List<DungeonFloor>(floors).FindAll((DungeonFloor fl) => fl.floorType==DUNGEONFLOORTYPE.normal);

				// Four picks here, compared with two and three in the sibling levels.
				int element_cout = 4;
				for (int i = 0; i < element_cout; i++)
				{
						var floor = normalFloors.GetRandomFromList();
						floor.AddData(new ObjectSymbolRawData('E', new Vector2(1f, 2f), new List<int[,]>()
						{
								ObjectGenerator.bitMask2
						}, new char[3]
						{
								'x', 'p', 'm'
						}, 100f, true, 5));
				}

				// One pick per normal floor, drawn at random from the list.
				for (int i = 0; i < normalFloors.Count; i++)
				{
						DungeonFloor randomFloor = normalFloors.GetRandomFromList();
						randomFloor.AddData(new ObjectSymbolRawData('p', new Vector2(1f, 3f), new List<int[,]>()
						{
								ObjectGenerator.bitMask2
						}, new char[2]
						{
								'x', 'p'
						}, 1f, true, 5));
				}


				// With Random.value in [0, 1], a value of 0.35 or more happens about 65 percent of
				// the time, which gives hp_cout 2.
				int hp_cout = UnityEngine.Random.value >= 0.35f ? 2 : 0;
				if (hp_cout > 0)
				{
						// Rebuilt from all floors without the normal-type filter, so non-normal
						// floors can also receive 'c' entries.
						normalFloors = new List<DungeonFloor>(floors);
						for (int i = 0; i < hp_cout; i++)
						{
								var floor = normalFloors.GetRandomFromList();
								floor.AddData(new ObjectSymbolRawData('c', new Vector2(1f, 1f), new List<int[,]>()
								{
										ObjectGenerator.bitMask2
								}, new char[2]
								{
										'x', 'p'
								}, 1f, true, 5));
						}
				}


				// GenerateFloor is called once all data has been added.
				GenerateFloor();
		}


		#endregion

		/// <summary>
		/// Only a current floor of type tavern triggers TavernController.Instance.INI.
		/// </summary>
		private void StartTavernEvent(){
		if (floor.floorType == DUNGEONFLOORTYPE.tavern){
			TavernController.Instance.INI();
		}
		}
	}
