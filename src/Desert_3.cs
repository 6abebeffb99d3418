/*
 * Sets up a desert dungeon level in the same way as its sibling levels, with 31 floors and monster
 * level 12. Awake sets the level fields, event and custom floor IDs and the quest pool, wires up
 * event handlers, and picks a class-specific reward. GenerateDungeon builds the base floors and
 * adds three custom floors. It then queues symbol data on random normal floors, with a 25 percent
 * chance of two more 'c' entries, and calls GenerateFloor last. StartTavernEvent starts the tavern
 * only on tavern floors.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

	public class Desert_3 : DungeonLevel
	{


		protected override void Awake()
		{
				// Running base.Awake first lets the assignments below override any values it sets
				// for these fields.
				base.Awake();

		sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_3");

		YHEIGHT = 118;
		worldType = WORLDTYPE.desert;
		floorAmount = 31;
		monsterLevel = 12;
		reward = "TomeOfKnowledge";
		tavernSequence = 10;

		// bossLevel stays one less than floorAmount: 30 against 31.
		bossLevel = 30;
		eliteLevel = -10;

		StartActions += GameController.ShowHeroGuiWrapper;
		// Handlers run in subscription order, so StartDungeon runs before StartTavernEvent on each
		// floor.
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

		nameID = "desert_3";

		// GameController.Instance must exist before this Awake, because these handlers are
		// attached through it.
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


		// QuestLost and QuestStorehouse use complementary conditions on Meat_VALUE at 2. For any
		// meat value exactly one of the two lambdas returns true.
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


		// Classes not listed keep "TomeOfKnowledge". Paladin gets "AxeGlobalItem", Bard gets
		// "craftRecipe_AgilePotion", and the other four get "DungeonTreasureItem".
		switch (DataController.CurrentData.current_hero.heroclass)
		{
			case HEROCLASS.Paladin:
				reward = "AxeGlobalItem";
				break;
			case HEROCLASS.Vampire:
				reward = "DungeonTreasureItem";
				break;
			case HEROCLASS.Witch:
				reward = "DungeonTreasureItem";
				break;
			case HEROCLASS.Bard:
				reward = "craftRecipe_AgilePotion";
				break;
			case HEROCLASS.Werewolf:
				reward = "DungeonTreasureItem";
				break;
			case HEROCLASS.Demoness:
				reward = "DungeonTreasureItem";
				break;
		}



		}

		#region Dungeon generation

		public override void GenerateDungeon()
		{
				base.GenerateDungeon();

				// Three custom floors are added before the filter, so normalFloors reflects floor
				// types after they are placed.
				AddCustomFloors(3);

				List<DungeonFloor> normalFloors = new List<DungeonFloor>(floors);
				normalFloors = new List<DungeonFloor>(floors).FindAll((DungeonFloor fl) => fl.floorType==DUNGEONFLOORTYPE.normal);

				normalFloors = new List<DungeonFloor>(floors).FindAll((DungeonFloor fl) => fl.floorType==DUNGEONFLOORTYPE.normal);

				// Makes three picks from the normal floors.
				int element_cout = 3;
				for (int i = 0; i < element_cout; i++) {
						var floor = normalFloors.GetRandomFromList();
						floor.AddData(new ObjectSymbolRawData('E', new Vector2(1f, 2f), new List<int[,]>()
						{
								ObjectGenerator.bitMask2
						}, new char[3]
						{
								'x', 'p', 'm'
						}, 100f, true, 5));
				}

				// There is one pick per normal floor; 25 normal floors give 25 picks.
				for (int i = 0; i < normalFloors.Count; i++) {
						DungeonFloor randomFloor = normalFloors.GetRandomFromList();
						randomFloor.AddData(new ObjectSymbolRawData('p', new Vector2(1f, 3f), new List<int[,]>()
						{
								ObjectGenerator.bitMask2
						}, new char[2]
						{
								'x', 'p'
						}, 1f, true, 5));
				}



				// UnityEngine.Random.value lies in [0, 1], so hp_cout is 2 about 25 percent of the
				// time and 0 otherwise.
				int hp_cout = UnityEngine.Random.value >= 0.75f ? 2 : 0;
				if (hp_cout > 0){
						// This list is rebuilt from all floors with no type filter, so the 'c'
						// entries can go onto custom or other non-normal floors.
						normalFloors = new List<DungeonFloor>(floors);
						for (int i = 0; i < hp_cout; i++) {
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


				// GenerateFloor runs only after all the AddData calls above.
				GenerateFloor();
		}


		#endregion

		/// <summary>
		/// Acts only when the current floor's type is tavern; on every other floor this handler
		/// does nothing.
		/// </summary>
		private void StartTavernEvent(){
		if (floor.floorType == DUNGEONFLOORTYPE.tavern){
			TavernController.Instance.INI();
		}
		}
	}
