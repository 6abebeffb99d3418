/*
 * Configures the second undead dungeon level. Awake sets its floor count, boss floor, monster
 * counts per stage, map symbols, dungeon events, quests and a reward that depends on the hero
 * class, and hooks per-floor and end-of-game handlers into GameController. GenerateDungeon lets
 * the base class build the floors, adds one custom floor, puts one extra 'E' entry on a normal
 * floor and then calls GenerateFloor. StartTavernEvent runs on every floor through
 * EachFloorActions and starts the tavern only on tavern floors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Undead_2 : DungeonLevel
{
	protected override void Awake()
	{
		// Base setup runs before the level-specific assignments below, so these values are applied
		// after it.
		base.Awake();
		DungeonLevel.sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_0");
		this.worldType = WORLDTYPE.undead;
		this.floorAmount = 11;
		this.monsterLevel = 2;
		this.reward = "HpBonus";
		this.tavernSequence = 5;
		this.bossLevel = 10;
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
		// Makes this object the shared static level before the GameController handlers below are
		// subscribed.
		DungeonLevel.Instance = this;
		// Added after StartDungeon, so on each floor the multicast delegate calls StartDungeon
		// first and StartTavernEvent second.
		this.EachFloorActions += new Action(this.StartTavernEvent);
		this.DungeonFinished += new Action(GameController.Instance.event_GameOverWin);
		this.nameID = "undead_2";
		GameController.Instance.GameEndLostEvent += new Action(this.LoadLost);
		GameController.Instance.GameEndWinEvent += new Action(this.LoadWin);
		this.blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));
		this.dungeonEventIdList = new List<string>
		{
			"dEvent_dark",
			"dEvent_stones"
		};
		this.customFloorsListIDS = new List<string>
		{
			"SharperFloorEvent"
		};
		QuestManager.Instance.AddQuestContainers(new List<QuestContainer>
		{
			new QuestContainer("QuestInjuredTraveller", 24f, () => true),
			new QuestContainer("QuestLost", 33f, delegate
			{
				// QuestLost is offered only when Meat_VALUE is 2 or more. QuestStorehouse below
				// uses the opposite test, so exactly one of the two passes its condition at any
				// moment.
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
		// Replaces the default "HpBonus" by hero class. Paladin gets craftRecipe_fireBomb, while
		// Vampire, Witch, Bard, Werewolf and Demoness get DungeonTreasureItem. Any other class
		// keeps HpBonus.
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
			this.reward = "craftRecipe_fireBomb";
		}
		// The list is cleared before adding, so it holds exactly 3, 8, 6 and 4 whatever base.Awake
		// left in it.
		this.MonstersPerStages.Clear();
		this.MonstersPerStages.Add(3);
		this.MonstersPerStages.Add(8);
		this.MonstersPerStages.Add(6);
		this.MonstersPerStages.Add(4);
	}

	public override void GenerateDungeon()
	{
		base.GenerateDungeon();
		this.AddCustomFloors(1);
		// Filters a copy of base.floors down to normal floors, so the extra entry never goes to a
		// floor of another type.
		List<DungeonFloor> list = new List<DungeonFloor>(base.floors).FindAll((DungeonFloor fl) => fl.floorType == DUNGEONFLOORTYPE.normal);
		// A single pass, so one 'E' entry is added to one floor drawn from list.
		for (int i = 0; i < 1; i++)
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
		// Called after every AddData call, so the added entries are already attached to their
		// floors.
		this.GenerateFloor();
	}

	private void StartTavernEvent()
	{
		// Invoked for every floor. On floors that are not taverns it does nothing.
		if (this.floor.floorType == DUNGEONFLOORTYPE.tavern)
		{
			TavernController.Instance.INI();
		}
	}
}
