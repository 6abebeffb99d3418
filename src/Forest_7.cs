/*
 * Sets up an endless forest level with the forest tileset and mostly the same settings as
 * Forest_6. Awake switches the game to endless mode, ends with 101 floors and the boss level at
 * 100, subscribes floor and game-end callbacks, registers conditional quest containers and
 * per-stage monster values, and picks the reward from the current hero's class. GenerateDungeon
 * builds the floors through the base class, adds custom floors, and adds 'E', 'p' and sometimes
 * 'c' symbol data before GenerateFloor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class Forest_7 : DungeonLevel
{
    protected override void Awake()
    {
        base.Awake();
        DungeonLevel.sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_2");
        worldType = WORLDTYPE.forest;
        // floorAmount and bossLevel are assigned again further down, so 9999 and 9998 never take
        // effect, and the level runs with 101 floors and boss level 100.
        floorAmount = 9999;
        minLevel = 1;
        maxLevel = 3;
        monsterLevel = 10;
        reward = "TomeOfKnowledge";
        tavernSequence = 5;
        bossLevel = 9998;
        eliteLevel = -10;
        // 100 + 1 gives 101 floors, one more than bossLevel.
        floorAmount = 100 + 1;
        bossLevel = 100;
        StartActions += GameController.ShowHeroGuiWrapper;
        EachFloorActions += GameController.StartDungeon;
        _defaultMeatValue = 1;
        rawSymbolDataList.Add(new ObjectSymbolRawData('o', new Vector2(1f, 4f), new List<int[,]>
        {
            ObjectGenerator.bitMask
        }, new char[]
        {
            'x',
            'o'
        }, 0.5f, false, 0));
        // Marks the run as endless on the shared GameController instance.
        GameController.Instance.GameModeType = GameController.GAMEMODETYPE.endless;
        DungeonLevel.Instance = this;
        EachFloorActions += StartTavernEvent;
        DungeonFinished += GameController.Instance.event_GameOverWin;
        base.nameID = "forest_7";
        // A win always goes to LoadWin and a loss to LoadLost; no saved-data lookup chooses the
        // win handler.
        GameController.Instance.GameEndLostEvent += base.LoadLost;
        GameController.Instance.GameEndWinEvent += base.LoadWin;
        blockAppearEffects.Add(new BlockEffects("bat_fly", 15f / 100f));
        dungeonEventIdList = new List<string>
        {
            "dEvent_dark",
            "dEvent_stones",
            "dEvent_dragonGas",
            "dEvent_ancientCoins",
            "dEvent_antiMage",
            "dEvent_healPool",
            "dEvent_BlackOverlord",
            "dEvent_evilBlacksmith"
        };
        customFloorsListIDS = new List<string>
        {
            "BlackSmithFloorEvent",
            "AlchemistFloorEvent",
            "SharperFloorEvent",
            "SingingStonesFloorEvent",
            "MushroomFloorEvent"
        };
        // QuestLost needs Meat_VALUE of 2 or more and QuestStorehouse needs less than 2, so
        // exactly one of them qualifies for any meat value. For example, Meat_VALUE 1 passes only
        // QuestStorehouse.
        QuestManager.Instance.AddQuestContainers(new List<QuestContainer>
        {
			new QuestContainer("QuestInjuredTraveller", 24f, delegate
            {
                return true;
            }),
            new QuestContainer("QuestGoblinCamp", 14f, delegate
            {
                return true;
            }),
            new QuestContainer("QuestLost", 33f, delegate
            {
                if (ObjectHero.Instance.Meat_VALUE >= 2)
                {
                    return true;
                }
                return false;
            }),
            new QuestContainer("QuestCave", 40f, delegate
            {
                return true;
            }),
            new QuestContainer("QuestAnimals", 20f, delegate
            {
                return true;
            }),
            new QuestContainer("QuestStorehouse", 25f, delegate
            {
                if (ObjectHero.Instance.Meat_VALUE >= 2)
                {
                    return false;
                }
                return true;
            }),
            new QuestContainer("QuestRockBand", 14f, delegate
            {
                return true;
            }),
            new QuestContainer("QuestWitch", 10f, delegate
            {
                return true;
            }),
            new QuestContainer("QuestWitchKids", 10f, delegate
            {
                return true;
            }),
            new QuestContainer("QuestHolyGrail", 8f, delegate
            {
                return true;
            }),
            new QuestContainer("QuestAbyssChest", 15f, delegate
            {
                return true;
            }),
            new QuestContainer("QuestTravelers", 35f, delegate
            {
                return true;
            }),
            new QuestContainer("QuestDwarvenExpedition", 35f, delegate
            {
                return true;
            }),
            new QuestContainer("QuestLuckFountain", 20f, delegate
            {
                return true;
            }),
            new QuestContainer("QuestCultists", 20f, delegate
            {
                return true;
            }),
            new QuestContainer("QuestBlacksmith", 20f, delegate
            {
                return true;
            }),
            new QuestContainer("QuestAncientTomb", 30f, delegate
            {
                return true;
            })
        });
        MonstersPerStages.Add(4);
        MonstersPerStages.Add(9);
        MonstersPerStages.Add(7);
        MonstersPerStages.Add(6);
        // Every case returns and ends Awake, so code placed after this switch would not run.
        // Paladin, Vampire, Witch and Bard get their own reward ids, while Werewolf, Demoness and
        // any other class keep TomeOfKnowledge.
        switch (DataController.CurrentData.current_hero.heroclass)
        {
            case HEROCLASS.Paladin:
                reward = "MaceOfPurityGlobalItem";
                return;
            case HEROCLASS.Vampire:
                reward = "VampireWeapon1GlobalItem";
                return;
            case HEROCLASS.Witch:
                reward = "WitchWeapon1GlobalItem";
                return;
            case HEROCLASS.Bard:
                reward = "BardWeapon1GlobalItem";
                return;
            case HEROCLASS.Werewolf:
                reward = "TomeOfKnowledge";
                return;
            case HEROCLASS.Demoness:
                reward = "TomeOfKnowledge";
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Same steps as Forest_6, but with four 'E' entries and no boss-floor totem hook: the base
    /// call builds floors, AddCustomFloors(3) runs, and symbols are added before GenerateFloor.
    /// </summary>
    public override void GenerateDungeon()
    {
        base.GenerateDungeon();
        AddCustomFloors(3);
        // Filtered copy of the normal floors; only these receive the 'E' and 'p' entries.
        List<DungeonFloor> list = new List<DungeonFloor>(floors).FindAll((DungeonFloor fl) => fl.floorType == DUNGEONFLOORTYPE.normal);
        list = new List<DungeonFloor>(floors).FindAll((DungeonFloor fl) => fl.floorType == DUNGEONFLOORTYPE.normal);
        for (int i = 0; i < 4; i++)
        {
            DungeonFloor randomFromList = list.GetRandomFromList();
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
        // Adds one 'p' entry per normal floor, each on a randomly picked normal floor. For
        // example, 20 normal floors give 20 entries.
        for (int j = 0; j < list.Count; j++)
        {
            DungeonFloor randomFromList2 = list.GetRandomFromList();
            randomFromList2.AddData(new ObjectSymbolRawData('p', new Vector2(1f, 3f), new List<int[,]>
            {
                ObjectGenerator.bitMask2
            }, new char[]
            {
                'x',
                'p'
            }, 1f, true, 5));
        }
        // About a one-in-four chance, since Random.value is in [0, 1]. The single 'c' entry may
        // land on any floor because the list is rebuilt from all floors.
        if (UnityEngine.Random.value >= 0.75f)
        {
            list = new List<DungeonFloor>(floors);
            for (int k = 0; k < 1; k++)
            {
                DungeonFloor randomFromList3 = list.GetRandomFromList();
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
        GenerateFloor();
    }

    /// <summary>
    /// Runs on every floor through EachFloorActions and initializes the tavern only on tavern
    /// floors.
    /// </summary>
    private void StartTavernEvent()
    {
        if (floor.floorType == DUNGEONFLOORTYPE.tavern)
        {
            TavernController.Instance.INI();
        }
    }
}
