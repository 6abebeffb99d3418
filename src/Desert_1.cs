/*
 * Configures the first desert dungeon. Awake sets the tileset, size, floor count, levels, reward,
 * event lists, quest pool and GameController hooks, and picks the reward by hero class.
 * GenerateDungeon builds the base dungeon, adds two custom floors, places extra symbol data on
 * normal floors, and then generates the floor. Per-floor callbacks run StartDungeon and then the
 * tavern check.
 */
using System.Collections.Generic;
using UnityEngine;

public class Desert_1 : DungeonLevel {

		protected override void Awake()
		{
				// Base setup runs first, and the assignments below overwrite its values.
				base.Awake();
				// The tileset is stored in a static field shared by every DungeonLevel.
				DungeonLevel.sprCollectionData = (tk2dSpriteCollectionData)tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_3");

				YHEIGHT = 118f;
				worldType = WORLDTYPE.desert;
				floorAmount = 21;
                monsterLevel = 10;
                reward = "TomeOfKnowledge";
                tavernSequence= 10;
                bossLevel = 20;
                eliteLevel = -10;
                StartActions += GameController.ShowHeroGuiWrapper;
                // Handlers in a multicast delegate run in subscription order, so StartDungeon runs
                // before StartTavernEvent.
                EachFloorActions += GameController.StartDungeon;

                _defaultMeatValue = 1;

                rawSymbolDataList.Add(new ObjectSymbolRawData('o', new Vector2(1f, 4f), new List<int[,]> {ObjectGenerator.bitMask},             new char[]  {'x', 'o'},         0.5f,    false,  0));
                
                // This level becomes the static instance that other code reaches through
                // DungeonLevel.Instance.
                DungeonLevel.Instance = this;
                EachFloorActions += StartTavernEvent;

                DungeonFinished += GameController.Instance.event_GameOverWin;

                nameID = "desert_1";

                // This level's own load handlers react to the game ending in a loss or a win.
                GameController.Instance.GameEndLostEvent += LoadLost;
                GameController.Instance.GameEndWinEvent += LoadWin;

                blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));                

                dungeonEventIdList = new List<string>() { "dEvent_dark",
          "dEvent_stones", "dEvent_dragonGas", "dEvent_ancientCoins", "dEvent_antiMage",
          "dEvent_healPool", "dEvent_BlackOverlord", "dEvent_evilBlacksmith"  };

                customFloorsListIDS = new List<string> { "BlackSmithFloorEvent", "AlchemistFloorEvent", "SharperFloorEvent", "SingingStonesFloorEvent",
                    "MushroomFloorEvent"
                };

                // Each container has an id, a number and a condition. QuestLost and
                // QuestStorehouse never qualify together: QuestLost needs at least 2 meat, and
                // QuestStorehouse needs less than 2.
                QuestManager.Instance.AddQuestContainers(new List<QuestContainer>
                {
                    new QuestContainer("QuestInjuredTraveller", 24f, () => true),
                    new QuestContainer("QuestLost", 33f, () => ObjectHero.Instance.Meat_VALUE>=2),
                    new QuestContainer("QuestCave", 40f, () => true),
                    new QuestContainer("QuestStorehouse", 25f, () => ObjectHero.Instance.Meat_VALUE<2),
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

                // Classes not listed keep the TomeOfKnowledge set above. Only Werewolf and
                // Demoness get DungeonTreasureItem.
                switch (DataController.CurrentData.current_hero.heroclass)
                {
                    case (HEROCLASS.Paladin):
                        reward = "TomeOfKnowledge";
                        break;
                    case (HEROCLASS.Vampire):
                        reward = "TomeOfKnowledge";
                        break;
                    case (HEROCLASS.Witch):
                        reward = "TomeOfKnowledge";
                        break;
                    case (HEROCLASS.Bard):
                        reward = "TomeOfKnowledge";
                        break;
                    case (HEROCLASS.Werewolf):
                        reward = "DungeonTreasureItem";
                        break;
                    case (HEROCLASS.Demoness):
                        reward = "DungeonTreasureItem";
                        break;
                }

        }

    public override void GenerateDungeon()
		{

      base.GenerateDungeon();

        AddCustomFloors(2);

        // Filtering happens after AddCustomFloors, so only floors still marked normal get the
        // extra data below.
        List<DungeonFloor> availableFloors = new List<DungeonFloor>(floors).FindAll((fl) => fl.floorType == DUNGEONFLOORTYPE.normal);


        availableFloors = new List<DungeonFloor>(floors).FindAll((fl) => fl.floorType == DUNGEONFLOORTYPE.normal);

        // Adds 'E' data to a randomly chosen normal floor twice.
        for (int i = 0; i < 2; i++)
        {
            DungeonFloor tempFloor = availableFloors.GetRandomFromList();
            tempFloor.AddData(new ObjectSymbolRawData('E', new Vector2(1f, 2f), new List<int[,]> { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p', 'm' }, 100f, true, 5));
        }

        // The loop runs once per normal floor, so with 15 normal floors there are 15 random
        // placements of 'p' data.
        for (int i = 0; i < availableFloors.Count; i++)
        {
            DungeonFloor tewFloor = availableFloors.GetRandomFromList();
            tewFloor.AddData(new ObjectSymbolRawData('p', new Vector2(1f, 3f), new List<int[,]> { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1f, true, 5));
        }    

        // Runs last so the floor is built with all the data added above.
        GenerateFloor();
	}

    void StartTavernEvent()
    {
        // Runs on every floor but only starts the tavern on tavern floors.
        if (floor.floorType == DUNGEONFLOORTYPE.tavern)
        {
            TavernController.Instance.INI();
        }
    }

    void StartBossFloorEvent()
    {
        // Starts the boss controller only on boss floors.
        if (floor.floorType == DUNGEONFLOORTYPE.boss)
        {
            BossController.Instance.INI();
        }
    }


}
