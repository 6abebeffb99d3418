/*
 * Builds a 36-floor forest level. Awake sets its parameters, subscribes to the start, per-floor,
 * finish and game-end callbacks, registers quest containers and picks a class-specific reward.
 * GenerateDungeon runs the base generation and adds three custom floors. It then scatters 'E' and
 * 'p' symbol data over normal floors and, on about one run in four, one 'c' entry on any floor,
 * before calling GenerateFloor. StartTavernEvent runs with the per-floor actions and acts only on
 * tavern floors.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

#region Level_5

public class Forest_5 : DungeonLevel
{
	protected override void Awake()
	{
        base.Awake();
        sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_2");
        worldType = WORLDTYPE.forest;
        floorAmount = 36;
        minLevel = 1;
        maxLevel = 3;
        monsterLevel = 9;

		reward = "TomeOfKnowledge";
        tavernSequence = 5;
        // One less than floorAmount: 36 floors give bossLevel 35.
        bossLevel = 35;
        eliteLevel = -10;
        StartActions += GameController.ShowHeroGuiWrapper;
		EachFloorActions += GameController.StartDungeon;
        _defaultMeatValue = 1;
		rawSymbolDataList.Add(new ObjectSymbolRawData('o',new Vector2(1,4), new List<int[,]>() { ObjectGenerator.bitMask }, new char[]  { 'x','o'}, 0.5f, false, 0));
		Instance = this;
		// Subscribed after StartDungeon, so it is called after it for each floor.
		EachFloorActions += StartTavernEvent;
		DungeonFinished += GameController.Instance.event_GameOverWin;

        nameID = "forest_5";

        GameController.Instance.GameEndLostEvent += LoadLost;
        GameController.Instance.GameEndWinEvent += LoadWin;


          blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));
        dungeonEventIdList = new List<string>{"dEvent_dark", "dEvent_stones", "dEvent_dragonGas", "dEvent_ancientCoins", "dEvent_antiMage", "dEvent_healPool", "dEvent_BlackOverlord", "dEvent_evilBlacksmith"};
        customFloorsListIDS = new List<string> {"BlackSmithFloorEvent", "AlchemistFloorEvent", "SharperFloorEvent", "SingingStonesFloorEvent", "MushroomFloorEvent"};
  // QuestLost needs Meat_VALUE of at least 2 and QuestStorehouse needs it below 2; with Meat_VALUE
  // 3, Lost qualifies and Storehouse does not. All other containers always pass.
  QuestManager.Instance.AddQuestContainers(
            new List<QuestContainer> {
                new QuestContainer("QuestInjuredTraveller", 24, () => true),
                new QuestContainer("QuestGoblinCamp", 14, () => true),
				new QuestContainer("QuestLost", 33, () => { if (ObjectHero.Instance.Meat_VALUE >= 2) return true; return false;}),
				new QuestContainer("QuestCave", 40, () => true),
                new QuestContainer("QuestAnimals", 20, () => true),
                new QuestContainer("QuestStorehouse", 25, () => {if (ObjectHero.Instance.Meat_VALUE >= 2) return false; return true; } ),
                new QuestContainer("QuestRockBand", 14, () => true),
                new QuestContainer("QuestWitch", 10, () => true),
                new QuestContainer("QuestWitchKids", 10, () => true),
		        new QuestContainer("QuestHolyGrail", 8, () => true),
                new QuestContainer("QuestAbyssChest", 15, () => true),
                new QuestContainer("QuestTravelers", 35, () => true),
				new QuestContainer("QuestDwarvenExpedition", 35, () => true),
				new QuestContainer("QuestLuckFountain", 20, () => true),
				new QuestContainer("QuestCultists", 20, () => true),
				new QuestContainer("QuestBlacksmith", 20, () => true),
				new QuestContainer("QuestAncientTomb", 30, () => true),
            });
        // Paladin, Vampire, Witch and Bard receive their own item. Werewolf, Demoness and any
        // unlisted class end with TomeOfKnowledge.
        switch (DataController.CurrentData.current_hero.heroclass)
        {
             case HEROCLASS.Paladin:
                reward = "MaceOfPurityGlobalItem";
                break;
            case HEROCLASS.Vampire:
                reward = "VampireWeapon1GlobalItem";
                break;
            case HEROCLASS.Witch:
                reward = "WitchWeapon1GlobalItem";
                break;
            case HEROCLASS.Bard:
                reward = "BardWeapon1GlobalItem";
                break;
            case HEROCLASS.Werewolf:
                reward = "TomeOfKnowledge";
                break;
            case HEROCLASS.Demoness:
                reward = "TomeOfKnowledge";
                break;
        }
    }

    public override void GenerateDungeon()
    {
		base.GenerateDungeon();
		
			// Added before filtering, so the normal-floor selection reflects the custom floors.
			AddCustomFloors(3);


        // Normal floors only; used by both the 'E' and 'p' loops.
        var badChestFloors = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);
        // Four draws, each adding an 'E' entry to a random normal floor.
        for (var i = 0; i < 4; i++)
        {
            var f = badChestFloors.GetRandomFromList();
            f.AddData(new ObjectSymbolRawData('E', new Vector2(1, 2), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p', 'm' }, 100f, true, 5));
        }

        // Draw count equals the normal-floor count: 30 normal floors give 30 'p' entries.
        for (var i = 0; i < badChestFloors.Count; i++)
        {
            var f = badChestFloors.GetRandomFromList();
            f.AddData(new ObjectSymbolRawData('p', new Vector2(1, 3), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1, true, 5));
        }
        // Random.value is in [0, 1], so this passes on about one generation in four.
        if (UnityEngine.Random.value >= 0.75f)
        {
		    // No type filter here, so any floor, including custom or tavern ones, may get the 'c'
		    // entry.
		    var badChestFloors2 = new List<DungeonFloor>(floors);
		    // Single iteration: at most one 'c' entry per dungeon.
		    for (var i = 0; i < 1; i++)
		    {
				var f = badChestFloors2.GetRandomFromList();
				f.AddData(new ObjectSymbolRawData('c', new Vector2(1, 1), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1, true, 5));
			}
		}

        // Called last so the floors already hold all the added symbol data.
        GenerateFloor();
		
    }

    private void StartTavernEvent()
    {
        // Only tavern floors reach TavernController.Instance.INI.
        if (floor.floorType == DUNGEONFLOORTYPE.tavern)
        {
            TavernController.Instance.INI();
        }
    }
}
#endregion
