/*
 * Sets up a 41-floor forest dungeon that ends in a grand boss fight. Awake configures the level,
 * subscribes floor and game-end callbacks, registers conditional quest containers, and creates a
 * hidden boss GUI and boss creature ahead of time. GenerateDungeon lets the base class build the
 * floors, adds custom floors and extra symbol data, and hooks ShowTotem to the boss floor. On a
 * boss floor, BossEvent runs a chain of short Go.Wait delays that hides the floor, starts the boss
 * music and activates the boss GUI with the prepared creature.
 */
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Forest_6 : DungeonLevel
{
    private GameObject oBoss;

    private GameObject oBossCreature;

    protected override void Awake()
    {
        base.Awake();
        // The sprite collection is a static field on DungeonLevel, so this runs after base.Awake
        // and any level that wakes later overwrites it.
        DungeonLevel.sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_2");
        worldType = WORLDTYPE.forest;
        floorAmount = 41;
        monsterLevel = 10;
        reward = "TomeOfKnowledge";
        tavernSequence = 5;
        bossLevel = 40;
        eliteLevel = -10;
        StartActions += GameController.ShowHeroGuiWrapper;
        EachFloorActions += GameController.StartDungeon;
        _defaultMeatValue = 1;
        // Registers the 'o' object symbol for the whole level with ObjectGenerator.bitMask and the
        // chars 'x' and 'o'; GenerateDungeon adds more symbols to single floors through AddData.
        rawSymbolDataList.Add(new ObjectSymbolRawData('o', new Vector2(1f, 4f), new List<int[,]>
        {
            ObjectGenerator.bitMask
        }, new char[]
        {
            'x',
            'o'
        }, 0.5f, false, 0));
        DungeonLevel.Instance = this;
        EachFloorActions += StartTavernEvent;
        EachFloorActions += BossEvent;
        DungeonFinished += GameController.Instance.event_GameOverWin;
        base.nameID = "Forest_6";
        // Finds this level's saved record among the forest entries by the nameID set just above. A
        // matching entry must exist, because Find returns null otherwise and the next line
        // dereferences it.
        DungeonData dungeonData = DungeonData.dungeonDatasDict[base.worldType].Find((DungeonData _d) => _d.nameID == base.nameID);
        // An unfinished level sends a win to LoadWithActFinished, while a level already marked
        // finished uses the plain LoadWin handler.
        if (!dungeonData.isFinished)
        {
            GameController.Instance.GameEndWinEvent += GameController.Instance.LoadWithActFinished;
        }
        else
        {
            GameController.Instance.GameEndWinEvent += base.LoadWin;
        }
        GameController.Instance.GameEndLostEvent += base.LoadLost;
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

        // The boss GUI and the boss creature are created once here and kept inactive until
        // SpawnBoss enables the GUI and hands it the creature.
        oBoss = (UnityEngine.Object.Instantiate(Resources.Load("BossGuiController"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject);
        oBoss.SetActive(false);
        GameObject monsterRef = DungeonObjectManager.Instance.GetMonsterRef("BigGoblinKing");
        oBossCreature = (GameObject)UnityEngine.Object.Instantiate(monsterRef);
        oBossCreature.SetActive(false);
        GrandBoss = true;
        // Each container carries a quest id, a number and a condition delegate. QuestLost and
        // QuestStorehouse test the same hero value with opposite results, so exactly one of them
        // qualifies at a time: Meat_VALUE 1 passes only QuestStorehouse, while 2 or more passes
        // only QuestLost.
        QuestManager.Instance.AddQuestContainers(new List<QuestContainer>
        {
            new QuestContainer("QuestAnimals", 20f, delegate
            {
                return true;
            }),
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
    }

    /// <summary>
    /// Subscribed to EachFloorActions, so it runs on every floor but starts the boss sequence only
    /// on a boss floor.
    /// </summary>
    private void BossEvent()
    {
        if (floor.floorType != DUNGEONFLOORTYPE.boss)
        {
            return;
        }
        PerformBoss();
    }

    /// <summary>
    /// Waits 0.2 s before BossWait, which waits another 0.2 s before SpawnBoss, so the boss GUI
    /// appears about 0.4 s after this call.
    /// </summary>
    public override void PerformBoss()
    {
        Go.Wait(this, 0.2f, delegate
        {
            BossWait();
        });
    }

    private void BossWait()
    {
        GameController.Instance.HideFloor();
        AudioClip file = SoundManager.LoadByPath("A2 Boss new", "Sounds/Music");
        SoundManager.PlayImmediately(file, false);
        Go.Wait(this, 0.2f, delegate
        {
            SpawnBoss();
        });
    }

    private void SpawnBoss()
    {
        oBoss.gameObject.SetActive(true);
        oBoss.GetComponent<SceneManagerBoss>().INI(oBossCreature, 1f, 1.6f);
    }

    /// <summary>
    /// With no map given, the mask is built from the current floor, and ShowUpBlocks then runs as a
    /// coroutine.
    /// </summary>
    public override void ShowUpFloor(string[,] _map = null)
    {
        if (_map == null)
        {
            _map = ReturnDungeonMask(floor);
        }
        StartCoroutine(ShowUpBlocks(_map));
    }

    public override void GenerateDungeon()
    {
        // The base call builds floors, which everything below reads, so it must stay first.
        base.GenerateDungeon();
        AddCustomFloors(3);
        // Filtered copy of the normal floors; only these receive the 'E' and 'p' entries, and
        // floors itself is not changed.
        List<DungeonFloor> list = new List<DungeonFloor>(floors).FindAll((DungeonFloor fl) => fl.floorType == DUNGEONFLOORTYPE.normal);
        list = new List<DungeonFloor>(floors).FindAll((DungeonFloor fl) => fl.floorType == DUNGEONFLOORTYPE.normal);
        // Adds five 'E' entries, each with the number 100 and the chars 'x', 'p' and 'm', to
        // randomly picked normal floors.
        for (int i = 0; i < 5; i++)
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
        // Runs once per normal floor. For example, 30 normal floors give 30 'p' entries spread
        // over randomly picked normal floors.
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
        // Random.value lies in [0, 1], so about one generation in four adds a single 'c' entry.
        // Its list is rebuilt from all floors, so a floor of any type can receive it.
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
        // A boss floor must exist here. Its StartFloorAction runs ShowTotem when that floor
        // starts.
        DungeonFloor dungeonFloor = floors.Find((DungeonFloor fl) => fl.floorType == DUNGEONFLOORTYPE.boss);
        dungeonFloor.StartFloorAction += ShowTotem;
    }

    private void StartTavernEvent()
    {
        if (floor.floorType == DUNGEONFLOORTYPE.tavern)
        {
            TavernController.Instance.INI();
        }
    }

    /// <summary>
    /// Repeats the boss-floor check and shows the totem 6 s after the floor starts.
    /// </summary>
    private void ShowTotem()
    {
        if (floor.floorType != DUNGEONFLOORTYPE.boss)
        {
            return;
        }
        Go.Wait(this, 6f, delegate
        {
            ProceedShowTotem();
        });
    }

    private void ProceedShowTotem()
    {
        BossTotem bossTotem = RawGameItem.ReturnItem("BossTotem") as BossTotem;
        // Nothing is subscribed or shown unless the BossTotem item has been found.
        if (!bossTotem.isFound)
        {
            return;
        }
        GameController.Instance.GameEventInformerCallBack += bossTotem.Weaken;
        Hashtable objectValues = new Hashtable();
        // Creates a DescribableItem at y = 85 with the totem's colors and sprite, then passes it
        // to the LightInformer menu under the key "item".
        GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("DescribableItem"), new Vector3(0f, 85f, 0f), Quaternion.identity) as GameObject;
        gameObject.GetComponent<IconDescription>().INI(bossTotem, bossTotem.colors, bossTotem.spriteID, string.Empty, false);
        objectValues.Add("item", gameObject);
        AdvanceSingleton<GlobalController>.Instance.AddMenu("LightInformer", objectValues, true,"Menus");
    }
}
