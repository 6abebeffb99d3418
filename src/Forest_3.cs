/*
 * Builds a 26-floor forest level. Awake sets its parameters, hooks handlers into the start,
 * per-floor, finish and game-end callbacks, registers quest containers and picks the reward by
 * hero class. GenerateDungeon runs the base generation, adds three custom floors and spreads extra
 * 'E' and 'p' symbol data over normal floors before GenerateFloor. StartTavernEvent runs with the
 * per-floor actions.
 */
using UnityEngine;
using System.Collections.Generic;

#region Level_3

public class Forest_3 : DungeonLevel
{

    protected override void Awake()
    {
        base.Awake();
        sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_2");
        worldType = WORLDTYPE.forest;
        floorAmount = 26;
        minLevel = 1;
        maxLevel = 3;
        monsterLevel = 8;

		// Default reward; the switch below overrides it for the listed classes, and any other
		// class keeps this value.
		reward = "TomeOfKnowledge";
        tavernSequence = 5;
        // One less than floorAmount: 26 floors give bossLevel 25.
        bossLevel = 25;
        eliteLevel = -10;
        StartActions += GameController.ShowHeroGuiWrapper;
        EachFloorActions += GameController.StartDungeon;
        _defaultMeatValue = 1;
        rawSymbolDataList.Add(new ObjectSymbolRawData('o', new Vector2(1, 4), new List<int[,]>() { ObjectGenerator.bitMask }, new char[] { 'x', 'o' }, 0.5f, false, 0));
        Instance = this;
        // Added after StartDungeon, so on each floor the tavern check is invoked after it.
        EachFloorActions += StartTavernEvent;
        DungeonFinished += GameController.Instance.event_GameOverWin;

        nameID = "forest_3";

        GameController.Instance.GameEndLostEvent += LoadLost;
        GameController.Instance.GameEndWinEvent += LoadWin;


        blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));
        dungeonEventIdList = new List<string>{"dEvent_dark", "dEvent_stones", "dEvent_dragonGas", "dEvent_ancientCoins", "dEvent_antiMage", "dEvent_healPool", "dEvent_BlackOverlord", "dEvent_evilBlacksmith" };
        customFloorsListIDS = new List<string> {"BlackSmithFloorEvent", "AlchemistFloorEvent", "SharperFloorEvent", "SingingStonesFloorEvent", "MushroomFloorEvent"};

        // QuestLost passes only while Meat_VALUE is at least 2 and QuestStorehouse only while it
        // is below 2, so exactly one of the two qualifies at any check; with Meat_VALUE 1,
        // Storehouse passes and Lost fails. All other containers always pass.
        QuestManager.Instance.AddQuestContainers(
            new List<QuestContainer> {
                new QuestContainer("QuestInjuredTraveller", 24, () => true),
                new QuestContainer("QuestAnimals", 20, () => true),
                new QuestContainer("QuestGoblinCamp", 25, () => true),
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
        // Paladin, Werewolf and Demoness get the same item.
        switch (DataController.CurrentData.current_hero.heroclass)
        {
             case HEROCLASS.Paladin:
                reward = "DungeonTreasureItem";
                break;
            case HEROCLASS.Vampire:
                reward = "craftRecipe_RagePotion";
                break;
            case HEROCLASS.Witch:
                reward = "craftRecipe_iceBomb";
                break;
            case HEROCLASS.Bard:
                reward = "NinjasuitGlobalItem";
                break;
            case HEROCLASS.Werewolf:
                reward = "DungeonTreasureItem";
                break;
            case HEROCLASS.Demoness:
                reward = "DungeonTreasureItem";
                break;
        }
    }

    public override void GenerateDungeon()
    {
        base.GenerateDungeon();

        // Custom floors are added before filtering, so the floor types they set are already in
        // place when normal floors are picked below.
        AddCustomFloors(3);
        // Copies floors and keeps only those of type normal; both loops below draw from this list.
        var badChestFloors = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);
        // Four draws, each adding one 'E' entry to a randomly picked normal floor.
        for (var i = 0; i < 4; i++)
        {
            var f = badChestFloors.GetRandomFromList();
            f.AddData(new ObjectSymbolRawData('E', new Vector2(1, 2), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p', 'm' }, 100f, true, 5));
        }

        // The number of draws equals the number of normal floors: 20 normal floors give 20 'p'
        // entries.
        for (var i = 0; i < badChestFloors.Count; i++)
        {
            var f = badChestFloors.GetRandomFromList();
            f.AddData(new ObjectSymbolRawData('p', new Vector2(1, 3), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1, true, 5));
        }


        // Runs after every AddData call, so the added entries exist when the floor is generated.
        GenerateFloor();
    }

    private void StartTavernEvent()
    {
        // Only a tavern floor initialises TavernController; other floor types do nothing here.
        if (floor.floorType == DUNGEONFLOORTYPE.tavern)
        {
            TavernController.Instance.INI();
        }
    }
}
#endregion
