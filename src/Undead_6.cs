/*
 * Sets up the undead level that ends in the BigUndeadCow boss fight. Awake configures the level
 * and preloads the boss GUI controller and the boss creature as inactive objects. It also picks
 * the win handler by whether this dungeon's saved entry is finished. GenerateDungeon builds floors
 * and symbol data, then hooks ShowUnholyBell onto the boss floor's start. On the boss floor,
 * BossEvent starts two chained 0.1-second waits: the first hides the floor, and the second plays
 * the boss sound and activates the boss GUI with the creature.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
#pragma warning disable 414
#pragma warning disable 109

public class Undead_6 : DungeonLevel {

  protected override void Awake() {
    base.Awake();
    DungeonLevel.sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_0");
    worldType = WORLDTYPE.undead;

    floorAmount = 31;
    this.minLevel = 6;
    this.maxLevel = 12;

    monsterLevel = 6;
    reward = "TomeOfKnowledge";
    tavernSequence = 5;
    bossLevel = 30;
    this.eliteLevel = -10;
    StartActions += GameController.ShowHeroGuiWrapper;
    EachFloorActions += GameController.StartDungeon;
    _defaultMeatValue = 1;
    rawSymbolDataList.Add(new ObjectSymbolRawData('o', new Vector2(1f, 4f), new List<int[,]> { ObjectGenerator.bitMask }, new char[] { 'x', 'o' }, 0.5f));
    rawSymbolDataList.Add(new ObjectSymbolRawData('r', new Vector2(0f, 2f), new List<int[,]> { ObjectGenerator.bitMask2 }, new char[] { 'm' }, 0.5f));
    DungeonLevel.Instance = this;
    EachFloorActions += StartTavernEvent;
    EachFloorActions += BossEvent;
    DungeonFinished += GameController.Instance.event_GameOverWin;
    nameID = "Undead_6";

    bossMask = DungeonLevel.fieldMaskBoss;
    prefab_boss = Resources.Load("BigUndeadCow") as GameObject;
    GrandBoss = true;

    // Looks up this level's saved entry by nameID in the world's list. While it is unfinished a
    // win goes to LoadWithActFinished, and after that to LoadWin.
    DungeonData dd = DungeonData.dungeonDatasDict[worldType].Find(_d => _d.nameID == nameID);
    if (!dd.isFinished) {
      GameController.Instance.GameEndWinEvent += GameController.Instance.LoadWithActFinished;
    } else {
      GameController.Instance.GameEndWinEvent += LoadWin;
    }
    
    GameController.Instance.GameEndLostEvent += LoadLost;
    blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));

    // The GUI and creature are created inactive here and switched on only in SpawnBoss, so both
    // exist before the boss floor is reached.
    oBoss = Instantiate(Resources.Load("BossGuiController"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
    oBoss.SetActive(false);

    GameObject oBossRef = DungeonObjectManager.Instance.GetMonsterRef("BigUndeadCow");
    oBossCreature = (GameObject)Instantiate(oBossRef);
    oBossCreature.SetActive(false);

    dungeonEventIdList = new List<string> { "dEvent_dark", "dEvent_stones", "dEvent_dragonGas", "dEvent_ancientCoins",
      "dEvent_antiMage", "dEvent_healPool", "dEvent_BlackOverlord" };

    customFloorsListIDS = new List<string> { "BlackSmithFloorEvent", "AlchemistFloorEvent", "SharperFloorEvent", "SingingStonesFloorEvent"};
    // Clears whatever MonstersPerStages held and fills it with four entries, 3, 8, 7 and 5, which
    // is 23 in total.
    MonstersPerStages.Clear();
    MonstersPerStages.Add(3);
    MonstersPerStages.Add(8);
    MonstersPerStages.Add(7);
    MonstersPerStages.Add(5);

    QuestManager.Instance.AddQuestContainers(
      new List<QuestContainer> { 
      new QuestContainer("QuestInjuredTraveller",24,
          delegate {return true;}),
      new QuestContainer("QuestLost",33,
          delegate {return (ObjectHero.Instance.Meat_VALUE>=2) ?  true : false;}),
      new QuestContainer("QuestCave",40),
      new QuestContainer("QuestStorehouse",25,
          delegate {return (ObjectHero.Instance.Meat_VALUE<2) ?  true : false;}),
      new QuestContainer("QuestRockBand",14),
      new QuestContainer("QuestWitch",10),
      new QuestContainer("QuestWitchKids",10),
      new QuestContainer("QuestHolyGrail",8),
      new QuestContainer("QuestAbyssChest",15),
      new QuestContainer("QuestTravelers",35),
      new QuestContainer("QuestDwarvenExpedition",35),
      new QuestContainer("QuestLuckFountain",20),
      new QuestContainer("QuestCultists",20),
      new QuestContainer("QuestBlacksmith",20),
      new QuestContainer("QuestAncientTomb",30)
    });
  }
  /// <summary>
  /// Boss GUI controller instance, created in Awake and activated in SpawnBoss.
  /// </summary>
  private GameObject oBoss;
  /// <summary>
  /// Boss creature instance, created inactive in Awake and handed to SceneManagerBoss.INI when the
  /// boss spawns.
  /// </summary>
  private GameObject oBossCreature;
  public override void GenerateDungeon() {
    base.GenerateDungeon();

    AddCustomFloors(2);
    List<DungeonFloor> lFloors = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);
 
    for (var i = 0; i < 4; i++) {
      DungeonFloor df = lFloors.GetRandomFromList<DungeonFloor>();
      df.AddData(new ObjectSymbolRawData('E', new Vector2(1f, 2f), new List<int[,]> { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p', 'm' }, 100f, true, 5));
    }

    for (var i = 0; i < lFloors.Count; i++) {
      DungeonFloor dfp = lFloors.GetRandomFromList<DungeonFloor>();
      dfp.AddData(new ObjectSymbolRawData('p', new Vector2(1f, 3f), new List<int[,]> { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1f, true, 5));
    }

    if (UnityEngine.Random.value >= 0.75f) {
      lFloors = new List<DungeonFloor>(floors);
      for (var i = 0; i < 1; i++) {
        DungeonFloor df = lFloors.GetRandomFromList<DungeonFloor>();
        df.AddData(new ObjectSymbolRawData('c', new Vector2(1f, 1f), new List<int[,]> { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1f, true, 5));
      }
    }
    GenerateFloor();

    // Runs after GenerateFloor so the boss floor is already in floors, and its start action then
    // triggers ShowUnholyBell.
    DungeonFloor dfBoss = floors.Find(fl => fl.floorType == DUNGEONFLOORTYPE.boss);
    dfBoss.StartFloorAction += ShowUnholyBell;
  }

  void BossEvent() {
    // Registered in EachFloorActions, so it runs on every floor and returns unless the current
    // floor is the boss floor.
    if (floor.floorType != DUNGEONFLOORTYPE.boss) return;
    PerformBoss();

  }
  private void StartTavernEvent() {
    if (floor.floorType == DUNGEONFLOORTYPE.tavern) TavernController.Instance.INI();
  }

  void Update() {

  }

  public override void PerformBoss() {
    // BossWait hides the floor after 0.1 seconds, and SpawnBoss runs only after a second
    // 0.1-second wait.
    Go.Wait(this, 0.1f, delegate(AbstractGoTween obj) {
      BossWait();
    });
  }
	
  private void BossWait() {
    GameController.Instance.HideFloor(); 
    Go.Wait(this, 0.1f, delegate(AbstractGoTween _obj) {
      SpawnBoss();
    });
  }

  private void SpawnBoss() {
    AudioClip audClip = SoundManager.Load("undead_boss_01");
    SoundManager.PlayImmediately(audClip);

    oBoss.gameObject.SetActive(true);
    oBoss.GetComponent<SceneManagerBoss>().INI(oBossCreature, 1f, 0.6f);
  }

  public override void ShowUpFloor(string[,] _map=null) {
    // With no map given, the current floor's mask from ReturnDungeonMask is used, and the
    // ShowUpBlocks coroutine then reveals the blocks.
    if (_map == null) _map = ReturnDungeonMask(floor);
    StartCoroutine(ShowUpBlocks(_map));
  }

  private void ShowUnholyBell() {
    if (floor.floorType != DUNGEONFLOORTYPE.boss) return;
    // The bell check is delayed by 6 seconds after the boss floor starts.
    Go.Wait(this, 6, delegate(AbstractGoTween _obj) {
      ProceedShowUnholyBell();
    });
  }

  private void ProceedShowUnholyBell() {
    UnholyBell ub = RawGameItem.ReturnItem("UnholyBell") as UnholyBell;
    // Stops here unless the UnholyBell item has been found. Otherwise WeakenCowEvent joins the
    // game event callback and the item is shown in the LightInformer menu.
    if (!ub.isFound) return;
    GameController.Instance.GameEventInformerCallBack += ub.WeakenCowEvent;
    Hashtable ht = new Hashtable();
    var uiItem = Instantiate(Resources.Load("DescribableItem"), new Vector3(0, 85, 0), Quaternion.identity) as GameObject;
    uiItem.GetComponent<IconDescription>().INI(ub, ub.colors, ub.spriteID, string.Empty, false);
    // The menu gets the spawned item UI under the "item" key of the Hashtable.
    ht.Add("item", uiItem);
    AdvanceSingleton<GlobalController>.Instance.AddMenu("LightInformer", ht, true, "Menus");
  }
}
