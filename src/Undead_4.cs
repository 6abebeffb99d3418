/*
 * Configures the fourth undead dungeon level, which has 21 floors and a boss setting of 20. Awake
 * sets stage counts, symbols, five dungeon events, three custom floor IDs, quests and a reward
 * that depends on the hero class. It also hooks handlers into GameController, including one that
 * queues a rate prompt on the map after a win. GenerateDungeon builds the floors, adds a custom
 * floor, places three 'E' entries and one 'p' entry per normal floor on normal floors, and
 * sometimes adds a 'c' entry to any floor. It then calls GenerateFloor. StartTavernEvent starts
 * the tavern on tavern floors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Undead_4 : DungeonLevel
{
	protected override void Awake()
	{
		// Base setup runs before these level-specific values are assigned.
		base.Awake();
		DungeonLevel.sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_0");
		this.worldType = WORLDTYPE.undead;
		this.floorAmount = 21;
		this.minLevel = 4;
		this.maxLevel = 8;
		this.monsterLevel = 4;
		this.reward = "HpBonus";
		this.tavernSequence = 5;
		this.bossLevel = 20;
		this.eliteLevel = -10;
		this.StartActions += new Action(GameController.ShowHeroGuiWrapper);
		this.EachFloorActions += new Action(GameController.StartDungeon);
		this._defaultMeatValue = 1;
		this.rawSymbolDataList.Add(new ObjectSymbolRawData('o', new Vector2(1f, 4f), new List<int[,]>
		{
			ObjectGenerator.bitMask
		}, new char[]
		{
			'x',
			'o'
		}, 0.5f, false, 0));
		this.rawSymbolDataList.Add(new ObjectSymbolRawData('r', new Vector2(0f, 2f), new List<int[,]>
		{
			ObjectGenerator.bitMask2
		}, new char[]
		{
			'm'
		}, 0.5f, false, 0));
		DungeonLevel.Instance = this;
		// StartDungeon was subscribed earlier, so per floor it runs before StartTavernEvent.
		this.EachFloorActions += new Action(this.StartTavernEvent);
		this.DungeonFinished += new Action(GameController.Instance.event_GameOverWin);
		this.nameID = "undead_4";
		// Subscribed before LoadWin, so on a win this handler runs first. It only queues a
		// start-map callback that ignores its WORLDTYPE argument and calls RateUs when that
		// callback fires.
		GameController.Instance.GameEndWinEvent += new Action(delegate()
		{
			AdvanceSingleton<GlobalController>.Instance.AddStartMapEvent(delegate(WORLDTYPE _obj)
			{
				ControllerGlobalMap.Instance.RateUs();
			});
		});
		GameController.Instance.GameEndLostEvent += new Action(this.LoadLost);
		GameController.Instance.GameEndWinEvent += new Action(this.LoadWin);
		this.blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));
		this.dungeonEventIdList = new List<string>
		{
			"dEvent_dark",
			"dEvent_stones",
			"dEvent_dragonGas",
			"dEvent_ancientCoins",
			"dEvent_BlackOverlord"
		};
		this.customFloorsListIDS = new List<string>
		{
			"BlackSmithFloorEvent",
			"SharperFloorEvent",
			"SingingStonesFloorEvent"
		};
		QuestManager.Instance.AddQuestContainers(new List<QuestContainer>
		{
			new QuestContainer("QuestInjuredTraveller", 24f, () => true),
			new QuestContainer("QuestLost", 33f, delegate
			{
				// QuestLost needs Meat_VALUE of at least 2, and QuestStorehouse needs less than 2,
				// so only one of them is eligible at a time.
				if (ObjectHero.Instance.Meat_VALUE >= 2)
				{
					return true;
				}
				return false;
			}),
			new QuestContainer("QuestCave", 40f, () => true),
			new QuestContainer("QuestStorehouse", 25f, delegate
			{
				if (ObjectHero.Instance.Meat_VALUE >= 2)
				{
					return false;
				}
				return true;
			}),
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
			new QuestContainer("QuestAncientTomb", 30f, () => true)
		});
		// Witch gets craftRecipe_ManaPotion, while Paladin, Vampire, Bard, Werewolf and Demoness
		// get DungeonTreasureItem. Any other class keeps HpBonus.
		HEROCLASS heroclass = DataController.CurrentData.current_hero.heroclass;
		if (heroclass != HEROCLASS.Paladin)
		{
			if (heroclass != HEROCLASS.Vampire)
			{
				if (heroclass != HEROCLASS.Witch)
				{
					if (heroclass != HEROCLASS.Bard)
					{
						if (heroclass != HEROCLASS.Werewolf)
						{
							if (heroclass == HEROCLASS.Demoness)
							{
								this.reward = "DungeonTreasureItem";
							}
						}
						else
						{
							this.reward = "DungeonTreasureItem";
						}
					}
					else
					{
						this.reward = "DungeonTreasureItem";
					}
				}
				else
				{
					this.reward = "craftRecipe_ManaPotion";
				}
			}
			else
			{
				this.reward = "DungeonTreasureItem";
			}
		}
		else
		{
			this.reward = "DungeonTreasureItem";
		}
		// Cleared first, so the stage counts are exactly 4, 9, 7 and 5.
		this.MonstersPerStages.Clear();
		this.MonstersPerStages.Add(4);
		this.MonstersPerStages.Add(9);
		this.MonstersPerStages.Add(7);
		this.MonstersPerStages.Add(5);
	}

	public override void GenerateDungeon()
	{
		base.GenerateDungeon();
		this.AddCustomFloors(1);
		// Keeps only normal floors, taken from a copy of base.floors.
		List<DungeonFloor> list = new List<DungeonFloor>(base.floors).FindAll((DungeonFloor fl) => fl.floorType == DUNGEONFLOORTYPE.normal);
		list = new List<DungeonFloor>(base.floors).FindAll((DungeonFloor fl) => fl.floorType == DUNGEONFLOORTYPE.normal);
		// Three passes, each adding one 'E' entry to a floor drawn from list.
		for (int i = 0; i < 3; i++)
		{
			DungeonFloor randomFromList = list.GetRandomFromList<DungeonFloor>();
			randomFromList.AddData(new ObjectSymbolRawData('E', new Vector2(1f, 2f), new List<int[,]>
			{
				ObjectGenerator.bitMask2
			}, new char[]
			{
				'x',
				'p',
				'm'
			}, 100f, true, 5));
		}
		// One pass per normal floor. For example, 15 normal floors give 15 'p' entries. An empty
		// list adds none.
		for (int j = 0; j < list.Count; j++)
		{
			DungeonFloor randomFromList2 = list.GetRandomFromList<DungeonFloor>();
			randomFromList2.AddData(new ObjectSymbolRawData('p', new Vector2(1f, 3f), new List<int[,]>
			{
				ObjectGenerator.bitMask2
			}, new char[]
			{
				'x',
				'p'
			}, 1f, true, 5));
		}
		// UnityEngine.Random.value lies between 0 and 1 inclusive, so this branch runs about one
		// time in four. A roll of 0.8 adds the 'c' entry, while 0.6 does not.
		if (UnityEngine.Random.value >= 0.75f)
		{
			// Rebuilt from every floor rather than only normal ones, so the 'c' entry can land on
			// a floor of any type.
			list = new List<DungeonFloor>(base.floors);
			for (int k = 0; k < 1; k++)
			{
				DungeonFloor randomFromList3 = list.GetRandomFromList<DungeonFloor>();
				randomFromList3.AddData(new ObjectSymbolRawData('c', new Vector2(1f, 1f), new List<int[,]>
				{
					ObjectGenerator.bitMask2
				}, new char[]
				{
					'x',
					'p'
				}, 1f, true, 5));
			}
		}
		// Called only after all optional and fixed entries have been added to their floors.
		this.GenerateFloor();
	}

	private void StartTavernEvent()
	{
		// Runs for every floor, but only a tavern floor triggers TavernController.
		if (this.floor.floorType == DUNGEONFLOORTYPE.tavern)
		{
			TavernController.Instance.INI();
		}
	}
}
