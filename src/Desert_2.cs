/*
 * Sets up a desert dungeon level in two stages. Awake fills in the level's settings, event IDs,
 * custom floor IDs and quest pool, hooks handlers into the level and GameController events, and
 * then picks the reward by hero class. GenerateDungeon lets the base class build the floors and
 * adds two custom floors. It then queues extra symbol data onto random normal floors and calls
 * GenerateFloor last. StartTavernEvent runs through EachFloorActions on every floor and acts only
 * on tavern floors.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

	public class Desert_2 : DungeonLevel
	{

		protected override void Awake()
		{
				// base.Awake runs first, so the assignments below win over any values it gives
				// these same fields.
				base.Awake();

		sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_3");

		YHEIGHT = 118;
		worldType = WORLDTYPE.desert;
		floorAmount = 26;
		monsterLevel = 11;
		reward = "TomeOfKnowledge";
		tavernSequence = 10;

		// bossLevel is one less than floorAmount here: 25 against 26.
		bossLevel = 25;
		eliteLevel = -10;

		StartActions += GameController.ShowHeroGuiWrapper;
		// Multicast delegates run in subscription order, so on each floor
		// GameController.StartDungeon runs before StartTavernEvent, which is added below.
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

		nameID = "desert_2";

		// These subscriptions go through GameController.Instance, so that instance must already
		// exist when this Awake runs.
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

		// The two lambdas that read Meat_VALUE split on the same threshold. With Meat_VALUE 1 only
		// the QuestStorehouse one returns true, and with 2 or more only the QuestLost one does.
		// All the others always return true.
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


		// reward keeps "TomeOfKnowledge" for any class not listed. In this level all six listed
		// classes get "DungeonTreasureItem".
		switch (DataController.CurrentData.current_hero.heroclass)
		{
			case HEROCLASS.Paladin:
				reward = "DungeonTreasureItem";
				break;
			case HEROCLASS.Vampire:
				reward = "DungeonTreasureItem";
				break;
			case HEROCLASS.Witch:
				reward = "DungeonTreasureItem";
				break;
			case HEROCLASS.Bard:
				reward = "DungeonTreasureItem";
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

				// Custom floors are added before the normal-floor filter below, so the filter sees
				// floor types as they stand after this call.
				AddCustomFloors(2);

				List<DungeonFloor> normalFloors = new List<DungeonFloor>(floors);
				normalFloors = new List<DungeonFloor>(floors).FindAll((DungeonFloor fl) => fl.floorType==DUNGEONFLOORTYPE.normal);

				// Only floors whose type is normal remain in normalFloors. Both loops below pick
				// from this list.
				normalFloors = new List<DungeonFloor>(floors).FindAll((DungeonFloor fl) => fl.floorType == DUNGEONFLOORTYPE.normal);

				int element_cout = 2;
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

				// This loop makes one pick per normal floor; 20 normal floors give 20 picks. Each
				// pick comes at random from the whole list.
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

				// GenerateFloor comes after every AddData call, so it runs once all the extra data
				// has been queued.
				GenerateFloor();
		}


		#endregion

		/// <summary>
		/// Reads the base class's current floor. TavernController.Instance.INI is called only when
		/// that floor's type is tavern.
		/// </summary>
		private void StartTavernEvent(){
		if (floor.floorType == DUNGEONFLOORTYPE.tavern){
			TavernController.Instance.INI();
		}
		}
	}
