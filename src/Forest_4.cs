/*
 * Builds a 31-floor forest level. Awake sets its parameters, hooks handlers into the start,
 * per-floor, finish and game-end callbacks, registers quest containers and sets the reward.
 * GenerateDungeon runs the base generation and adds three custom floors. It then places extra 'E'
 * and 'p' symbol data on normal floors and, on about one run in four, a single 'c' entry on any
 * floor, before calling GenerateFloor. StartTavernEvent initialises the tavern on tavern floors.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

#region Level_4
public class Forest_4 : DungeonLevel
{

	protected override void Awake()
	{
        base.Awake();
        sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_2");
        worldType = WORLDTYPE.forest;  
        floorAmount = 31;
        monsterLevel = 8;

		reward = "TomeOfKnowledge";
        tavernSequence = 5;
        // One less than floorAmount: 31 floors give bossLevel 30.
        bossLevel = 30;
        eliteLevel = -10;
        StartActions += GameController.ShowHeroGuiWrapper;
		EachFloorActions += GameController.StartDungeon;
        _defaultMeatValue = 1;
		rawSymbolDataList.Add(new ObjectSymbolRawData('o',new Vector2(1,4), new List<int[,]>() { ObjectGenerator.bitMask }, new char[]  { 'x','o'}, 0.5f, false, 0));
		Instance = this;
		// Added after StartDungeon, so it is invoked after it on each floor.
		EachFloorActions += StartTavernEvent;
		DungeonFinished += GameController.Instance.event_GameOverWin;

        nameID = "forest_4";

        GameController.Instance.GameEndLostEvent += LoadLost;
        GameController.Instance.GameEndWinEvent += LoadWin;


          blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));
        dungeonEventIdList = new List<string>{"dEvent_dark", "dEvent_stones", "dEvent_dragonGas", "dEvent_ancientCoins", "dEvent_antiMage", "dEvent_healPool", "dEvent_BlackOverlord", "dEvent_evilBlacksmith"};
        customFloorsListIDS = new List<string> {"BlackSmithFloorEvent", "AlchemistFloorEvent", "SharperFloorEvent", "SingingStonesFloorEvent", "MushroomFloorEvent"};
  // QuestLost needs Meat_VALUE of at least 2 and QuestStorehouse needs it below 2, so only one of
  // the pair qualifies at a time; every other container always passes.
  QuestManager.Instance.AddQuestContainers(
            new List<QuestContainer> {
                new QuestContainer("QuestInjuredTraveller", 24, () => true),
                new QuestContainer("QuestAnimals", 20, () => true),
                new QuestContainer("QuestGoblinCamp", 14, () => true),
				new QuestContainer("QuestLost", 33, () => { if (ObjectHero.Instance.Meat_VALUE >= 2) return true; return false;}),
				new QuestContainer("QuestCave", 40, () => true),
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
        // Every branch sets the same value as the default above, so the reward is TomeOfKnowledge
        // for any class.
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

    public override void GenerateDungeon()
    {
		base.GenerateDungeon();
	 	
			// Runs before the type filters below, so they see the floor types the custom floors
			// leave.
			AddCustomFloors(3);

        // Normal floors only; feeds the four 'E' draws.
        var badChestFloors = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);
        for (var i = 0; i < 4; i++)
        {
            var f = badChestFloors.GetRandomFromList();
            f.AddData(new ObjectSymbolRawData('E', new Vector2(1, 2), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p', 'm' }, 100f, true, 5));
        }

        // A second list built with the same filter, used for the 'p' draws.
        var floorsList2 = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal); 
        // One draw per normal floor: 25 normal floors give 25 'p' entries.
        for (var i = 0; i < floorsList2.Count; i++)
        {
            var f = floorsList2.GetRandomFromList();
            f.AddData(new ObjectSymbolRawData('p', new Vector2(1, 3), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1, true, 5));
        }
		// Random.value lies in [0, 1], so this branch runs on roughly a quarter of generations.
		if (UnityEngine.Random.value >= 0.75f)
		{
			// Unfiltered copy, so the 'c' entry can land on a floor of any type, not only normal
			// ones.
			var badChestFloors2 = new List<DungeonFloor>(floors);
			// Runs exactly once, giving at most one 'c' entry per dungeon.
			for (var i = 0; i < 1; i++)
			{
				var f = badChestFloors2.GetRandomFromList();
				f.AddData(new ObjectSymbolRawData('c', new Vector2(1, 1), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1, true, 5));
			}
		}
		// Comes after all AddData calls, so every added entry is present for floor generation.
		GenerateFloor();
	}

    private void StartTavernEvent()
    {
        // Non-tavern floors skip TavernController entirely.
        if (floor.floorType == DUNGEONFLOORTYPE.tavern)
        {
            TavernController.Instance.INI();
        }
    }
}
#endregion
