/*
 * Configures the grand-boss desert level and stages its boss encounter. Awake sets the level
 * settings and chooses the win handler from the saved DungeonData for this level. It also
 * instantiates the boss GUI controller and the boss creature up front, both inactive. On each
 * floor BossEvent checks for the boss floor and calls PerformBoss, which chains two 0.2 second
 * waits: the first hides the floor and plays the boss track, the second activates the GUI and
 * hands it the creature. GenerateDungeon follows the other desert levels, then hooks ShowScarab
 * onto the boss floor, which shows the scarab item six seconds later if it has been found.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

public class Desert_6 : DungeonLevel
{
    /// <summary>
    /// Boss GUI instance made in Awake and kept inactive until SpawnBoss enables and initialises
    /// it.
    /// </summary>
    GameObject oBoss;
    /// <summary>
    /// Inactive copy of the BigBossPharaoh monster reference, passed to SceneManagerBoss.INI when
    /// the boss spawns.
    /// </summary>
    GameObject oBossCreature;
    protected override void Awake()
    {
        base.Awake();
        sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_3");
        worldType = WORLDTYPE.desert;
        floorAmount = 51;
        monsterLevel = 16;
        reward = "TomeOfKnowledge";
        tavernSequence = 10;
        bossLevel = 50;
        eliteLevel = -10;
        StartActions += GameController.ShowHeroGuiWrapper;
        EachFloorActions += GameController.StartDungeon;
        _defaultMeatValue = 1;
        rawSymbolDataList.Add(new ObjectSymbolRawData('o', new Vector2(1, 4), new List<int[,]>() { ObjectGenerator.bitMask }, new char[] { 'x', 'o' }, 0.5f));
        rawSymbolDataList.Add(new ObjectSymbolRawData('r', new Vector2(0, 2), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'm' }, 0.5f));

        DungeonLevel.Instance = this;
        EachFloorActions += StartTavernEvent;
        // Added after StartTavernEvent, so on each floor the tavern check runs before the boss
        // check.
        EachFloorActions += BossEvent;
        DungeonFinished += GameController.Instance.event_GameOverWin;
        nameID = "Desert_6";


        bossMask = DungeonLevel.fieldMaskBoss;
        prefab_boss = Resources.Load("BigBossPharaoh") as GameObject;

        GrandBoss = true;


        // Requires a DungeonData entry for worldType whose nameID matches "Desert_6" exactly,
        // because == is case-sensitive. If Find returns null, the isFinished read below throws.
        DungeonData dUN = DungeonData.dungeonDatasDict[worldType].Find(_d => _d.nameID == nameID);
        // Until the level is marked finished, a win goes to LoadWithActFinishedGame; once it is
        // finished, a win uses LoadWin.
        if (!dUN.isFinished)
            GameController.Instance.GameEndWinEvent += GameController.Instance.LoadWithActFinishedGame;
        else
            GameController.Instance.GameEndWinEvent += LoadWin;
        GameController.Instance.GameEndLostEvent += LoadLost;
        blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));
        oBoss = Instantiate(Resources.Load("BossGuiController"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        oBoss.SetActive(false);
        GameObject oMon = DungeonObjectManager.Instance.GetMonsterRef("BigBossPharaoh");


        oBossCreature = (GameObject)Instantiate(oMon);
        oBossCreature.SetActive(false);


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


        QuestManager.Instance.AddQuestContainers(new List<QuestContainer>() {
            new QuestContainer("QuestInjuredTraveller", 24, () => {return true;}),
new QuestContainer("QuestLost", 33, () => {if (ObjectHero.Instance.Meat_VALUE>= 2) return true; return false; }),
new QuestContainer("QuestCave", 40, () => {return true;}),
new QuestContainer("QuestStorehouse", 25, () => {if (ObjectHero.Instance.Meat_VALUE >= 2) return false; return true; }),
new QuestContainer("QuestRockBand", 14, () => {return true;}),
new QuestContainer("QuestWitch", 10, () => {return true;}),
new QuestContainer("QuestWitchKids", 10, () => {return true;}),
new QuestContainer("QuestHolyGrail", 8, () => {return true;}),
new QuestContainer("QuestAbyssChest", 15, () => {return true;}),
new QuestContainer("QuestTravelers", 35, () => {return true;}),
new QuestContainer("QuestDwarvenExpedition", 35, () => {return true;}),
new QuestContainer("QuestLuckFountain", 20, () => {return true; }),
new QuestContainer("QuestCultists", 20, () => {return true;}),
new QuestContainer("QuestBlacksmith", 20, () => {return true;}),
new QuestContainer("QuestAncientTomb", 30, () => {return true;})
        });
    }
    public override void GenerateDungeon()
    {
        base.GenerateDungeon();

        AddCustomFloors(4);

        List<DungeonFloor> fls = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);

        fls = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);
        for (int i = 0; i < 5; i++)
        {
            DungeonFloor fl = fls.GetRandomFromList();
            fl.AddData(new ObjectSymbolRawData('E', new Vector2(1, 2), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p', 'm' }, 100, true, 5));
        }

        for (int i = 0; i < fls.Count; i++)
        {
            DungeonFloor fl = fls.GetRandomFromList();
            fl.AddData(new ObjectSymbolRawData('p', new Vector2(1, 3), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1, true, 5));
        }


        if (UnityEngine.Random.value >= 0.35f)
        {
            fls = new List<DungeonFloor>(floors);
            // Three 'c' draws here, one more than in Desert_5 and Desert_7.
            for (int i = 0; i < 3; i++)
            {
                DungeonFloor fl = fls.GetRandomFromList();
                fl.AddData(new ObjectSymbolRawData('c', new Vector2(1, 1), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1, true, 5));
            }
        }
     
        GenerateFloor();

        // Looked up after GenerateFloor. Find returns null if no floor has the boss type, and the
        // next line would then throw.
        DungeonFloor flLAST = floors.Find(fl => fl.floorType == DUNGEONFLOORTYPE.boss);
        // ShowScarab re-checks the current floor type itself, so it does nothing if this action
        // fires while another floor is current.
        flLAST.StartFloorAction += ShowScarab;
    }


    void BossEvent()
    {
        if (floor.floorType != DUNGEONFLOORTYPE.boss)
            return;
        PerformBoss();
    }

    void StartTavernEvent()
    {
        if (floor.floorType == DUNGEONFLOORTYPE.tavern)
            TavernController.Instance.INI();

    }

    void Update()
    {
    }

    /// <summary>
    /// After 0.2 s BossWait hides the floor and starts the boss track, and after another 0.2 s
    /// SpawnBoss runs, so the boss appears about 0.4 s after this call.
    /// </summary>
    public override void PerformBoss()
    {

        Go.Wait(this, 0.2f, obj => BossWait());
    }

    void BossWait()
    {
        GameController.Instance.HideFloor();
        AudioClip clip = SoundManager.LoadByPath("A3 Boss new");
        SoundManager.PlayImmediately(clip);
        Go.Wait(this, 0.2f, obj => SpawnBoss());
    }

    void SpawnBoss()
    {
        oBoss.gameObject.SetActive(true);
        // Enables the GUI first, then passes the pre-built creature and the two fixed numbers to
        // its SceneManagerBoss component.
        oBoss.GetComponent<SceneManagerBoss>().INI(oBossCreature, 1, 1.6f);
    }


    /// <summary>
    /// With no map passed, builds the mask for the current floor; a supplied map is shown as it is.
    /// Blocks appear through the ShowUpBlocks coroutine, so this method returns before they finish.
    /// </summary>
    public override void ShowUpFloor(string[,] _map = null)
    {
        if (_map == null)
            _map = ReturnDungeonMask(floor);
        StartCoroutine(ShowUpBlocks(_map));
    }


    void  ShowScarab()
    {
        if (floor.floorType != DUNGEONFLOORTYPE.boss)
            return;
        // Waits six seconds after the boss floor starts before checking for the scarab.
        Go.Wait(this, 6, obj => ProceedShowScarab());
    }


    void ProceedShowScarab()
    {
            // ReturnItem must give a BossScarab; with the as cast any other result becomes null,
            // and the isFound read then throws.
            BossScarab scarab = RawGameItem.ReturnItem("BossScarab") as BossScarab;
            if (!scarab.isFound)
                return;
            // Weaken is subscribed only when the scarab has been found, and before the informer
            // menu opens.
            GameController.Instance.GameEventInformerCallBack += scarab.Weaken;
            // The LightInformer menu gets its content through this table, with the icon object
            // stored under the key "item".
            Hashtable menuData = new Hashtable();
            GameObject item = Instantiate(Resources.Load("DescribableItem"), new Vector3(0, 85, 0), Quaternion.identity) as GameObject;
            item.GetComponent<IconDescription>().INI(scarab,scarab.colors,scarab.spriteID);
            menuData.Add("item", item);
            GlobalController.Instance.AddMenu("LightInformer", menuData);
    }
}
