/*
 * Sets up one undead dungeon level. Awake fills in the level's fixed settings and hooks the hero
 * GUI, the dungeon start, a tavern check and the win/lose loaders into the base class's events. It
 * also registers the quest pool and picks a reward by hero class. GenerateDungeon lets the base
 * class build the floors, adds two custom floors, scatters extra object symbols over them and only
 * then calls GenerateFloor.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
#pragma warning disable 414
#pragma warning disable 109

public class Undead_5 : DungeonLevel {

  protected override void Awake() {
    base.Awake();
    DungeonLevel.sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_0");
    worldType = WORLDTYPE.undead;

    floorAmount = 26;

    monsterLevel = 4;
    reward = "HpBonus";
    tavernSequence = 5;
    bossLevel = 25;
    this.eliteLevel = -10;
    StartActions += GameController.ShowHeroGuiWrapper;
    EachFloorActions += GameController.StartDungeon;
    _defaultMeatValue = 1;
    rawSymbolDataList.Add(new ObjectSymbolRawData('o', new Vector2(1f, 4f), new List<int[,]> { ObjectGenerator.bitMask }, new char[] { 'x', 'o' }, 0.5f));
    rawSymbolDataList.Add(new ObjectSymbolRawData('r', new Vector2(0f, 2f), new List<int[,]> { ObjectGenerator.bitMask2 }, new char[] { 'm' }, 0.5f));
    // Instance is assigned after base.Awake has run, so anything reached from base.Awake still
    // sees the previous DungeonLevel.Instance.
    DungeonLevel.Instance = this;
    // StartTavernEvent is subscribed after StartDungeon, so on each floor the multicast call runs
    // the dungeon start first.
    EachFloorActions += StartTavernEvent;
    DungeonFinished += GameController.Instance.event_GameOverWin;
    nameID = "undead_5";
    GameController.Instance.GameEndLostEvent += LoadLost;
    GameController.Instance.GameEndWinEvent += LoadWin;
    blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));

    dungeonEventIdList = new List<string> { "dEvent_dark", "dEvent_stones", "dEvent_dragonGas", "dEvent_ancientCoins",
      "dEvent_antiMage", "dEvent_healPool", "dEvent_BlackOverlord" };


    customFloorsListIDS = new List<string> { "BlackSmithFloorEvent", "SharperFloorEvent", "SingingStonesFloorEvent"};

    // The integer is the quest's weight in the draw. QuestInjuredTraveller at 24 is weighed
    // alongside the other fourteen (355 together).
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

    // Replaces the "HpBonus" reward set above for six classes, and any other class keeps
    // "HpBonus". Werewolf and Demoness get the same item.
    switch (DataController.CurrentData.current_hero.heroclass) {
      case HEROCLASS.Paladin:
        reward = "PikeGlobalItem";
        break;
      case HEROCLASS.Vampire:
        reward = "craftRecipe_poisonBomb";
        break;
      case HEROCLASS.Witch:
        reward = "MageRobeGlobalItem";
        break;
      case HEROCLASS.Bard:
        reward = "craftRecipe_shockBomb";
        break;
      case HEROCLASS.Werewolf:
        reward = "DungeonTreasureItem";
        break;
      case HEROCLASS.Demoness:
        reward = "DungeonTreasureItem";
        break;
      default:
        break;
    }
  }
  public override void GenerateDungeon() {
    base.GenerateDungeon();

    AddCustomFloors(2);
    // This snapshot is taken after AddCustomFloors and keeps only floors of normal type. The loops
    // below draw from it, not from floors.
    List<DungeonFloor> lFloors = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);
 
    // Makes four AddData calls, each on a randomly drawn normal floor.
    for (var i = 0; i < 4; i++) {
      DungeonFloor df = lFloors.GetRandomFromList<DungeonFloor>();
      df.AddData(new ObjectSymbolRawData('E', new Vector2(1f, 2f), new List<int[,]> { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p', 'm' }, 100f, true, 5));
    }

    // Makes one 'p' draw per normal floor, so 20 normal floors give 20 random AddData calls.
    for (var i = 0; i < lFloors.Count; i++) {
      DungeonFloor dfp = lFloors.GetRandomFromList<DungeonFloor>();
      dfp.AddData(new ObjectSymbolRawData('p', new Vector2(1f, 3f), new List<int[,]> { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 100f, true, 5));
    }

    // Random.value lies in [0,1], so this branch runs about a quarter of the time. It adds one 'c'
    // symbol to a floor drawn from all floors, whatever their type.
    if (UnityEngine.Random.value >= 0.75f) {
      lFloors = new List<DungeonFloor>(floors);
      for (var i = 0; i < 1; i++) {
        DungeonFloor df = lFloors.GetRandomFromList<DungeonFloor>();
        df.AddData(new ObjectSymbolRawData('c', new Vector2(1f, 1f), new List<int[,]> { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1f, true, 5));
      }
    }
    // Called last so the floor is built with all the symbol data added above.
    GenerateFloor();
  }

  private void StartTavernEvent() {
    // Runs on every floor, and only a tavern floor starts TavernController.
    if (floor.floorType == DUNGEONFLOORTYPE.tavern) TavernController.Instance.INI();
  }
}
