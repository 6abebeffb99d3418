/*
 * Sets up one endless undead dungeon level. Awake fills in the level's tileset, level range, floor
 * and boss indices, event, custom-floor and quest pools, and registers per-floor callbacks; each
 * callback checks the current floor's type before acting, so only tavern or boss floors trigger
 * anything. GenerateDungeon lets the base class build the floors, then scatters extra object
 * symbols before calling GenerateFloor. On the boss floor the chain is BossEvent, PerformBoss,
 * BossWait, SpawnBoss, and SpawnBoss uses the GUI and creature objects that Awake creates inactive
 * only when the isPax flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Undead_7 : DungeonLevel
{
    /// <summary>
    /// Boss GUI instance. It is created inactive in Awake only when isPax is true and stays null
    /// otherwise; SpawnBoss activates it.
    /// </summary>
    private GameObject oBoss;
    private GameObject oBossCreature;

    public Undead_7()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_0");
        worldType = WORLDTYPE.undead;
        // floorAmount and bossLevel are assigned again below, so the values that remain are 101
        // floors with the boss index at 100.
        floorAmount = 9999;
        minLevel = 6;
        maxLevel = 12;
        monsterLevel = 6;
        reward = "TomeOfKnowledge";
        tavernSequence = 5;
        bossLevel = 9998;
        eliteLevel = -10;
        floorAmount = 101;
        bossLevel = 100;
        StartActions += GameController.ShowHeroGuiWrapper;
        EachFloorActions += GameController.StartDungeon;
        GameController.Instance.GameModeType = GameController.GAMEMODETYPE.endless;
        _defaultMeatValue = 1;
        rawSymbolDataList.Add(new ObjectSymbolRawData('o', new Vector2(1f, 4f),
            new List<int[,]> {ObjectGenerator.bitMask}, new[] {'x', 'o'}, 0.5f));
        rawSymbolDataList.Add(new ObjectSymbolRawData('r', new Vector2(0f, 2f),
            new List<int[,]> {ObjectGenerator.bitMask2}, new[] {'m'}, 0.5f));
        Instance = this;
        EachFloorActions += StartTavernEvent;
        // isPax picks the handler that runs when the dungeon finishes: the regular win handler, or
        // the endless-mode win handler.
        if (AdvanceSingleton<GlobalController>.Instance.isPax == false)
            DungeonFinished += GameController.Instance.event_GameOverWin;
        else
            DungeonFinished += GameController.Instance.event_GameOverWinEndless;
        nameID = "Undead_7";
        bossMask = fieldMaskBoss;
        GrandBoss = false;
        // Under isPax the boss creature is cloned from a monster reference and kept inactive until
        // SpawnBoss passes it to the boss scene manager. BossEvent is added to the per-floor
        // actions only in this branch.
        if (AdvanceSingleton<GlobalController>.Instance.isPax == true)
        {
            GrandBoss = true;
            GameObject oCreature = DungeonObjectManager.Instance.GetMonsterRef("BigUndeadCow");
            prefab_boss = Resources.Load("BigUndeadCow") as GameObject;
            oBossCreature = (GameObject)Instantiate(oCreature);
            oBossCreature.SetActive(false);
            EachFloorActions += BossEvent;
            oBoss =
                Instantiate(Resources.Load("BossGuiController"), new Vector3(0f, 0f, 0f), Quaternion.identity) as
                    GameObject;
            oBoss.SetActive(false);
        }

        GameController.Instance.GameEndWinEvent += LoadWin;
        GameController.Instance.GameEndLostEvent += LoadLost;
        blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));
        dungeonEventIdList = new List<string>()
        {
            "dEvent_dark",
            "dEvent_stones",
            "dEvent_dragonGas",
            "dEvent_ancientCoins",
            "dEvent_antiMage",
            "dEvent_healPool",
            "dEvent_BlackOverlord"
        };

        customFloorsListIDS = new List<string>()
        {
            "BlackSmithFloorEvent",
            "AlchemistFloorEvent",
            "SharperFloorEvent",
            "SingingStonesFloorEvent",
            "MushroomFloorEvent"
        };

        // Clearing first discards any entries already in the list, so exactly these four stage
        // counts apply.
        MonstersPerStages.Clear();
        MonstersPerStages.Add(5);
        MonstersPerStages.Add(11);
        MonstersPerStages.Add(9);
        MonstersPerStages.Add(7);
        // QuestLost requires Meat_VALUE >= 2 and QuestStorehouse requires it to be below 2, so at
        // most one of the two is eligible at any moment; the other quests are always eligible.
        QuestManager.Instance.AddQuestContainers(new List<QuestContainer>
        {
            new QuestContainer("QuestInjuredTraveller", 24, () => true),
            new QuestContainer("QuestLost", 33, () => ObjectHero.Instance.Meat_VALUE >= 2 == true),
            new QuestContainer("QuestCave", 40, () => true),
            new QuestContainer("QuestStorehouse", 25, () => ObjectHero.Instance.Meat_VALUE >= 2 == false),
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
            new QuestContainer("QuestAncientTomb", 30, () => true)
        });
    }

    public override void GenerateDungeon()
    {
        base.GenerateDungeon();
        // With isPax one custom floor is added, otherwise three.
        if (AdvanceSingleton<GlobalController>.Instance.isPax == false)
            AddCustomFloors(3);
        else
            AddCustomFloors(1);
        List<DungeonFloor> floorList =
            new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);
        // Only floors of normal type are candidates for the 'E' and 'p' symbols below.
        floorList = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);
        // Four random picks from the normal floors each receive an 'E' symbol.
        for (int i = 0; i < 4; i++)
        {
            DungeonFloor fl = floorList.GetRandomFromList();
            fl.AddData(new ObjectSymbolRawData('E', new Vector2(1f, 2f),
                new List<int[,]> {ObjectGenerator.bitMask2}, new[] { 'x', 'p', 'm' }, 100, isGlobal: true,
                globalVals: 5));
        }

        // The number of 'p' additions equals the number of normal floors; for example, 90 normal
        // floors get 90 random 'p' additions.
        for (int i = 0; i < floorList.Count; i++)
        {
            DungeonFloor fl = floorList.GetRandomFromList();
            fl.AddData(new ObjectSymbolRawData('p', new Vector2(1f, 3f),
                new List<int[,]> { ObjectGenerator.bitMask2 }, new[] { 'x', 'p' }, 1f, isGlobal: true,
                globalVals: 5));
        }

        // Random.value lies in [0, 1], so this branch runs about one time in four. Its single 'c'
        // symbol can land on any floor type, because the list is rebuilt from all floors.
        if (UnityEngine.Random.value >= 0.75f)
        {
            floorList = new List<DungeonFloor>(floors);
            for (int i = 0; i < 1; i++)
            {
                DungeonFloor fl = floorList.GetRandomFromList();
                fl.AddData(new ObjectSymbolRawData('c', new Vector2(1f, 1f),
                    new List<int[,]> { ObjectGenerator.bitMask2 }, new[] { 'x', 'p' }, 1f, isGlobal: true,
                    globalVals: 5));
            }
        }

        // GenerateFloor runs only after every symbol has been attached, so the generated floor
        // includes them.
        GenerateFloor();
    }

    private void BossEvent()
    {
        // This runs for every floor through EachFloorActions and does nothing unless the current
        // floor is the boss floor.
        if (floor.floorType != DUNGEONFLOORTYPE.boss)
            return;
        PerformBoss();
    }

    private void StartTavernEvent()
    {
        if (floor.floorType != DUNGEONFLOORTYPE.tavern)
            return;
        TavernController.Instance.INI();
    }

    private void Update()
    {
        // Pressing B creates a separate BossGuiController instance that is not tied to oBoss.
        if (Input.GetKeyDown(KeyCode.B))
            Instantiate(Resources.Load("BossGuiController"), new Vector3(0f, 0f, 0f), Quaternion.identity);
    }

    public override void PerformBoss()
    {
        // Two 0.1-second waits in sequence: the first leads to BossWait, which hides the floor,
        // and the second leads to SpawnBoss. The floor is therefore hidden before the boss GUI
        // appears.
        Go.Wait(this, 0.1f, delegate { BossWait(); });
    }

    private void BossWait()
    {
        GameController.Instance.HideFloor();
        Go.Wait(this, 0.1f, delegate { SpawnBoss(); });
    }

    private void SpawnBoss()
    {
        oBoss.gameObject.SetActive(true);
        oBoss.GetComponent<SceneManagerBoss>().INI(oBossCreature, 1f, 0.6f);
    }

    public override void ShowUpFloor(string[,] _map = null)
    {
        // When no map is passed, the current floor's mask is used; the blocks are then revealed by
        // the ShowUpBlocks coroutine.
        if (_map == null)
            _map = ReturnDungeonMask(floor);
        StartCoroutine(ShowUpBlocks(_map));
    }

    private void ShowUnholyBell()
    {
        // Acts only on the boss floor, then waits 6 seconds before checking the bell.
        if (floor.floorType != DUNGEONFLOORTYPE.boss)
            return;

        Go.Wait(this, 6, delegate { ProceedShowUnholyBell(); });
    }

    private void ProceedShowUnholyBell()
    {
        UnholyBell unh = RawGameItem.ReturnItem("UnholyBell") as UnholyBell;
        // Nothing happens unless the player has found the bell.
        if (unh.isFound == false)
            return;

        // WeakenCowEvent is subscribed on every call that gets past the isFound check.
        GameController.Instance.GameEventInformerCallBack += unh.WeakenCowEvent;

        Hashtable ht = new Hashtable();
        GameObject Describable =
            Instantiate(Resources.Load("DescribableItem"), new Vector3(0f, 85, 0f), Quaternion.identity) as GameObject;
        Describable.GetComponent<IconDescription>()
            .INI(unh, unh.colors, unh.spriteID, string.Empty, false);
        // The menu receives the describable item object under the "item" key.
        ht.Add("item", Describable);
        AdvanceSingleton<GlobalController>.Instance.AddMenu("LightInformer", ht, true, "Menus");
    }
}
