/*
 * Configures the third undead dungeon level, which has 16 floors and a boss setting of 15. Awake
 * sets stage monster counts, symbols, events, quests and a reward, and hooks per-floor and
 * end-of-game handlers into GameController. One of those handlers queues a one-time story dialog
 * that opens the mansion after the first win. GenerateDungeon builds the floors, adds a custom
 * floor, places two 'E' entries and one 'p' entry per normal floor on normal floors, and then
 * calls GenerateFloor. StartTavernEvent runs on every floor and acts only on tavern floors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Undead_3 : DungeonLevel
{
	protected override void Awake()
	{
		// Base setup runs first, and the level-specific values below are applied after it.
		base.Awake();
		DungeonLevel.sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_0");
		this.worldType = WORLDTYPE.undead;
		this.floorAmount = 16;
		this.minLevel = 3;
		this.maxLevel = 7;
		this.monsterLevel = 3;
		this.reward = "HpBonus";
		this.tavernSequence = 5;
		this.bossLevel = 15;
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
		// Because StartDungeon was added earlier, each floor runs StartDungeon before
		// StartTavernEvent.
		this.EachFloorActions += new Action(this.StartTavernEvent);
		this.DungeonFinished += new Action(GameController.Instance.event_GameOverWin);
		this.nameID = "undead_3";
		GameController.Instance.GameEndLostEvent += new Action(this.LoadLost);
		GameController.Instance.GameEndWinEvent += new Action(this.LoadWin);
		// Subscribed after LoadWin, so on a win it runs after LoadWin. HoldMapOpenning is set on
		// every win. The dialog is queued only while the "ms" flag is false, and the flag is set
		// to true just before queuing, so later wins skip it.
		GameController.Instance.GameEndWinEvent += new Action(delegate()
		{
			MapEvents.HoldMapOpenning = true;
			if (!DataController.CurrentData.gameStatistics.data.menuButtonsActivated["ms"])
			{
				DataController.CurrentData.gameStatistics.data.menuButtonsActivated["ms"] = true;
				// The queued callback ignores its WORLDTYPE argument. It waits 0.5 seconds, then
				// activates story dialog 2 and passes event_openMansion as its action.
				AdvanceSingleton<GlobalController>.Instance.AddStartDialogEvent(delegate(WORLDTYPE _obj)
				{
					Go.Wait(AdvanceSingleton<GlobalController>.Instance, 0.5f, delegate(AbstractGoTween obj)
					{
						MapEvents.Instance.ActivateStoryDialog(2, new Action(ControllerGlobalMap.Instance.event_openMansion));
					});
				});
			}
		});
		this.blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));
		this.dungeonEventIdList = new List<string>
		{
			"dEvent_dark",
			"dEvent_stones",
			"dEvent_dragonGas"
		};
		this.customFloorsListIDS = new List<string>
		{
			"SharperFloorEvent",
			"SingingStonesFloorEvent"
		};
		QuestManager.Instance.AddQuestContainers(new List<QuestContainer>
		{
			new QuestContainer("QuestInjuredTraveller", 24f, () => true),
			new QuestContainer("QuestLost", 33f, delegate
			{
				// Meat_VALUE of 2 or more enables QuestLost. QuestStorehouse below requires less
				// than 2, so the two conditions are never true together.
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
		// Each of the six classes tested here gets TomeOfKnowledge. Any other class keeps the
		// default HpBonus.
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
								this.reward = "TomeOfKnowledge";
							}
						}
						else
						{
							this.reward = "TomeOfKnowledge";
						}
					}
					else
					{
						this.reward = "TomeOfKnowledge";
					}
				}
				else
				{
					this.reward = "TomeOfKnowledge";
				}
			}
			else
			{
				this.reward = "TomeOfKnowledge";
			}
		}
		else
		{
			this.reward = "TomeOfKnowledge";
		}
		// Cleared before adding, so the list ends up as exactly 4, 9, 7 and 5.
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
		// Only floors whose type is normal are candidates for the extra entries.
		List<DungeonFloor> list = new List<DungeonFloor>(base.floors).FindAll((DungeonFloor fl) => fl.floorType == DUNGEONFLOORTYPE.normal);
		list = new List<DungeonFloor>(base.floors).FindAll((DungeonFloor fl) => fl.floorType == DUNGEONFLOORTYPE.normal);
		// Two passes, each adding one 'E' entry to a floor drawn from list.
		for (int i = 0; i < 2; i++)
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
		// Runs once per normal floor. For example, 10 normal floors give 10 'p' entries, each on a
		// floor drawn from list. An empty list skips the loop.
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
		// Runs after all AddData calls, so the extra entries are in place when it is called.
		this.GenerateFloor();
	}

	private void StartTavernEvent()
	{
		// Only tavern floors start the tavern. Every other floor returns without action.
		if (this.floor.floorType == DUNGEONFLOORTYPE.tavern)
		{
			TavernController.Instance.INI();
		}
	}
}
