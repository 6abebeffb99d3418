/*
 * Configures the endless desert level. Awake sets the same tileset, handlers, events, custom
 * floors and quests as the other desert levels and switches the shared GameController into endless
 * mode. It also appends four per-stage monster values and picks the reward by hero class.
 * GenerateDungeon adds three custom floors instead of four, then scatters 'E', 'p' and 'c' symbol
 * data onto random floors before calling GenerateFloor. StartTavernEvent runs with each floor
 * action and only starts the tavern controller on tavern floors.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

public class Desert_7 : DungeonLevel
{
    protected override void Awake()
    {
        base.Awake();
        sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_3");
        worldType = WORLDTYPE.desert;
        // floorAmount and bossLevel are each assigned twice. Only the later values, 101 and 100,
        // take effect, because nothing in between reads them.
        floorAmount = 9999;
        monsterLevel = 14;
        reward = "HpBonus";
        tavernSequence = 10;
        bossLevel = 9998;
        eliteLevel = -10;
        floorAmount = 101;
        bossLevel = 100;
        StartActions += GameController.ShowHeroGuiWrapper;
        EachFloorActions += GameController.StartDungeon;
        _defaultMeatValue = 1;
        rawSymbolDataList.Add(new ObjectSymbolRawData('o', new Vector2(1, 4), new List<int[,]>() { ObjectGenerator.bitMask }, new char[] { 'x', 'o' }, 0.5f));
        rawSymbolDataList.Add(new ObjectSymbolRawData('r', new Vector2(0, 2), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'm' }, 0.5f));

        DungeonLevel.Instance = this;
        EachFloorActions += StartTavernEvent;
        DungeonFinished += GameController.Instance.event_GameOverWin;
        nameID = "desert_7";
        // Writes the mode onto the GameController singleton, so it is shared state seen by other
        // code rather than a field of this level.
        GameController.Instance.GameModeType = GameController.GAMEMODETYPE.endless;
        GameController.Instance.GameEndLostEvent += LoadLost;
        GameController.Instance.GameEndWinEvent += LoadWin;
        blockAppearEffects.Add(new BlockEffects("bat_fly", 0.15f));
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

        // These are appended, not assigned, so they follow any entries already in
        // MonstersPerStages.
        MonstersPerStages.Add(4);
        MonstersPerStages.Add(9);
        MonstersPerStages.Add(7);
        MonstersPerStages.Add(6);


        
        // QuestLost needs Meat_VALUE of at least 2 and QuestStorehouse needs it below 2, so
        // exactly one of the two predicates returns true. For example, Meat_VALUE 3 passes only
        // QuestLost.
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
        // There is no default branch, so classes other than the six listed keep HpBonus; Werewolf
        // and Demoness both get TomeOfKnowledge.
        switch (DataController.CurrentData.current_hero.heroclass)
        {
            case HEROCLASS.Paladin: reward = "CrusaderArmorGlobalItem"; break;
            case HEROCLASS.Vampire: reward = "VampireSuit1GlobalItem"; break;
            case HEROCLASS.Witch: reward = "WitchSuit1GlobalItem"; break;
            case HEROCLASS.Bard: reward = "BardSuit1GlobalItem"; break;
            case HEROCLASS.Werewolf: reward = "TomeOfKnowledge"; break;
            case HEROCLASS.Demoness: reward = "TomeOfKnowledge"; break;
        }
    }
    public override void GenerateDungeon()
    {
        base.GenerateDungeon();

        // Three custom floors, one fewer than in Desert_5 and Desert_6.
        AddCustomFloors(3);

        List<DungeonFloor> fls = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);

        fls = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);
        for (int i = 0; i < 5; i++)
        {
            DungeonFloor fl = fls.GetRandomFromList();
            fl.AddData(new ObjectSymbolRawData('E', new Vector2(1, 2), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p', 'm' }, 100, true, 5));
        }

        // One 'p' draw per normal floor, so 80 normal floors give 80 draws.
        for (int i = 0; i < fls.Count; i++)
        {
            DungeonFloor fl = fls.GetRandomFromList();
            fl.AddData(new ObjectSymbolRawData('p', new Vector2(1, 3), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1, true, 5));
        }


        // Runs about 65% of the time, and then draws from every floor whatever its type.
        if (UnityEngine.Random.value >= 0.35f)
        {
            fls = new List<DungeonFloor>(floors);
            for (int i = 0; i < 2; i++)
            {
                DungeonFloor fl = fls.GetRandomFromList();
                fl.AddData(new ObjectSymbolRawData('c', new Vector2(1, 1), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1, true, 5));
            }
        }
     
        // Called only after all the symbol data above has been attached to the floors.
        GenerateFloor();
    }

    void StartTavernEvent()
    {
        if (floor.floorType == DUNGEONFLOORTYPE.tavern)
            TavernController.Instance.INI();
    }
}
