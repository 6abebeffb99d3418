/*
 * Configures one desert dungeon level and adds extra content when its floors are generated. Awake
 * sets the tileset and numeric level settings and subscribes handlers to level and GameController
 * events. It also registers a block-appear effect, dungeon event IDs, custom floor IDs and quest
 * containers, then picks the reward by hero class. GenerateDungeon lets the base build the floors,
 * adds four custom floors, attaches extra 'E', 'p' and 'c' symbol data to randomly chosen floors,
 * and only then calls GenerateFloor. StartTavernEvent is subscribed to EachFloorActions and acts
 * only on tavern floors.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

public class Desert_5 : DungeonLevel
{
    protected override void Awake()
    {
        base.Awake();
        sprCollectionData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>("collection_tileset_3");
        worldType = WORLDTYPE.desert;
        floorAmount = 41;
        monsterLevel = 14;
        reward = "HpBonus";
        tavernSequence = 10;
        bossLevel = 40;
        eliteLevel = -10;
        // Delegates run in subscription order, so on each floor GameController.StartDungeon runs
        // before StartTavernEvent, which is added further down.
        StartActions += GameController.ShowHeroGuiWrapper;
        EachFloorActions += GameController.StartDungeon;
        _defaultMeatValue = 1;
        rawSymbolDataList.Add(new ObjectSymbolRawData('o',  new Vector2(1, 4), new List<int[,]>() { ObjectGenerator.bitMask }, new char[] { 'x', 'o' }, 0.5f));
        rawSymbolDataList.Add(new ObjectSymbolRawData('r', new Vector2(0, 2),  new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'm' }, 0.5f));

        // Static reference: the level whose Awake runs last is the one reached through
        // DungeonLevel.Instance.
        DungeonLevel.Instance = this;
        EachFloorActions += StartTavernEvent;
        DungeonFinished += GameController.Instance.event_GameOverWin;
        nameID = "desert_5";

        GameController.Instance.GameEndLostEvent += LoadLost;
        GameController.Instance.GameEndWinEvent += LoadWin;
        // PlayEffect spawns bat_fly with a 0.15 chance per call, so roughly 15 of every 100 calls.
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

        // Each container pairs a quest ID and a number with a predicate. The QuestLost and
        // QuestStorehouse predicates test Meat_VALUE against 2 in opposite ways, so exactly one of
        // them returns true. With Meat_VALUE 1 only QuestStorehouse passes; with 2 or more only
        // QuestLost passes.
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
        // Overrides the HpBonus set above for the six listed classes, with Werewolf and Demoness
        // both getting TomeOfKnowledge; any other class keeps HpBonus.
        switch (DataController.CurrentData.current_hero.heroclass)
        {
            case HEROCLASS.Paladin: reward = "CrusaderArmorGlobalItem"; break;
            case HEROCLASS.Vampire: reward = "VampireSuit1GlobalItem"; break;
            case HEROCLASS.Witch: reward = "WitchSuit1GlobalItem"; break;
            case HEROCLASS.Bard: reward = "BardSuit1GlobalItem"; break;
            case HEROCLASS.Werewolf: reward = "TomeOfKnowledge"; break;
            case HEROCLASS.Demoness: reward = "TomeOfKnowledge"; break;
            default:
                break;
        }
    }

    public override void GenerateDungeon()
    {
        base.GenerateDungeon();

        AddCustomFloors(4);

        // FindAll returns a new list holding only floors whose type is normal, taken after the
        // custom floors have been added.
        List<DungeonFloor> fls = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);

        fls = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);
        // Five draws, each attaching one 'E' entry to a randomly picked normal floor.
        for (int i = 0; i < 5; i++)
        {
            DungeonFloor fl = fls.GetRandomFromList();
            fl.AddData(new ObjectSymbolRawData('E', new Vector2(1, 2), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p', 'm' }, 100, true, 5));
        }

        // Draws as many times as there are normal floors, so 30 normal floors give 30 'p' entries
        // placed by random picks.
        for (int i = 0; i < fls.Count; i++)
        {
            DungeonFloor fl = fls.GetRandomFromList();
            fl.AddData(new ObjectSymbolRawData('p', new Vector2(1, 3), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1, true, 5));
        }


        // Random.value lies between 0 and 1, so this branch runs about 65% of the time. It then
        // draws from all floors, not only normal ones.
        if (UnityEngine.Random.value >= 0.35f)
        {
            fls = new List<DungeonFloor>(floors);
            for (int i = 0; i < 2; i++)
            {
                DungeonFloor fl = fls.GetRandomFromList();
                fl.AddData(new ObjectSymbolRawData('c', new Vector2(1, 1), new List<int[,]>() { ObjectGenerator.bitMask2 }, new char[] { 'x', 'p' }, 1, true, 5));
            }
        }
     
        // Called after every AddData above, so the extra symbol data is already attached when
        // floor generation starts.
        GenerateFloor();
    }

    void StartTavernEvent()
    {
        if (floor.floorType == DUNGEONFLOORTYPE.tavern)
            TavernController.Instance.INI();

    }
}
