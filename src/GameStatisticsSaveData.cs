/*
 * Stores one save slot's statistics and progress, and builds the catalogue of achievements and
 * item data that track that progress. AddData is the entry point. It sets the per-act and
 * best-hero lists, builds every Achievement and ItemDataDescription in code, loads any JSON stored
 * for the current DataController on top of them, and fills RanksData from localized text. The two
 * private lists are stored apart from the rest of the object, under ES2 keys built from the
 * current data's id. Their Save and Load methods use the same tag strings, so a change to a tag on
 * one side must also be made on the other. Loading only combines stored data with lists that are
 * already built, so the Initialize methods must build the definitions before their Load calls run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

/// <summary>
/// Marked [Serializable] for whole-object serialization. The Achievements and ItemDatas lists have
/// their own JSON save and load paths further down.
/// </summary>
[Serializable]
public class GameStatisticsSaveData
{
    public bool isCraftAvailable;
    public int collected_stars;
    public int collected_chests;
    public int collected_greedyDoors;
    public int coins;
    public int ignots;
    public int craftTomes;
    public int bombDamage;
    public int GoldBonus;
    /// <summary>
    /// A float chance, kept apart from the integer counters around it.
    /// </summary>
    public float chanceToGetBuffGrave;
    public bool isMilitiaEnabled;
    public int deaths;
    public int dungeonsFinished;
    public int floorsCleared;
    public int monstersKilled;
    public int goldEarnedTotal;
    public int currentScore;
    public int finalScore;
    public int spoilsFound;
    /// <summary>
    /// Null until AddData replaces it with eight zero entries. Anything that indexes it before then
    /// will fail.
    /// </summary>
    public List<int> BestHero;
    public int redCrystals;
    public int greenCrystals;
    public int yellowCrystals;
    public int currentAct;
    public int actlevel;
    /// <summary>
    /// Holds one flag per world, and all three start false. WORLDTYPE also has ice and all, but
    /// neither has a key here, so reading bossKeys[WORLDTYPE.ice] with the indexer throws
    /// KeyNotFoundException unless that key is added first.
    /// </summary>
    public Dictionary<WORLDTYPE, bool> bossKeys = new System.Collections.Generic.Dictionary<WORLDTYPE, bool>()
    {
      {
        WORLDTYPE.undead,
        false
      },
      {
        WORLDTYPE.forest,
        false
      },
      {
        WORLDTYPE.desert,
        false
      }
    };
    public bool isGameFinished = false;
    /// <summary>
    /// The current blacksmith and tool levels start at 1. Their caps of 4 and 5 are stored next to
    /// them, and no member of this class clamps one against the other.
    /// </summary>
    public int BlackSmithLevel = 1;
    public int BlackSmithLevelMax = 4;
    public int BlackSmithToolLevel = 1;
    public int BlackSmithToolLevelMax = 5;
    /// <summary>
    /// Filled by InitializePrivateVars from one localized string. It stays empty until that runs,
    /// and GetRankData reads it by index.
    /// </summary>
    public List<string> RanksData = new List<string>();
    public List<string> ActiveGlobalBuffs = new List<string>();
    /// <summary>
    /// Both act lists start empty and get four entries each in AddData, one per act, with index 0
    /// as the first act.
    /// </summary>
    public List<bool> ActIsFinished = new List<bool>();
    public List<bool> ActAvailibity = new List<bool>();
    public MansionItem LastFoundMansionItem;
    public SACKTYPE sackType;
    /// <summary>
    /// These two lists are private. Other code reaches them through GetAchievementList and
    /// GetItemsData, and the constructors called in the Initialize methods fill them through their
    /// ref argument.
    /// </summary>
    private List<Achievement> Achievements = new List<Achievement>();
    private List<ItemDataDescription> ItemDatas = new List<ItemDataDescription>();
    /// <summary>
    /// Keyed by plain strings. No key is added here, so lookups must allow for missing entries.
    /// </summary>
    public Dictionary<string, bool> menuButtonsActivated = new Dictionary<string, bool>();
    public Dictionary<string, bool> miscGameStates = new Dictionary<string, bool>();
    public Dictionary<string, bool> isMonsterTypeDiscovered = new Dictionary<string, bool>();
    public List<string> MapEventIds = new List<string>();
    /// <summary>
    /// Both start true on a fresh object. A stored copy keeps whatever value was saved.
    /// </summary>
    public bool isTutorialEnabled = true;
    public bool isFirstCinematicEnabled = true;

    /// <summary>
    /// Indexes RanksData directly, with no bounds check. An index below zero or at least
    /// RanksData.Count throws ArgumentOutOfRangeException, and so does any index before
    /// InitializePrivateVars has filled the list.
    /// </summary>
    public string GetRankData(int currentProgress)
    {
      return this.RanksData[currentProgress];
    }

    /// <summary>
    /// Returns the field's own list instance. Callers who add, remove or change entries change the
    /// state that SaveAchievements later writes.
    /// </summary>
    public List<Achievement> GetAchievementList()
    {
      return this.Achievements;
    }

    /// <summary>
    /// Returns the live ItemDatas list, not a copy. Edits made through it are what SaveItemDataS
    /// serializes.
    /// </summary>
    public List<ItemDataDescription> GetItemsData()
    {
      return this.ItemDatas;
    }

    /// <summary>
    /// Rebuilds RanksData from the localized "Achievements/Ranks" term. The term is split on '#',
    /// so a value of "A#B#C" gives three ranks, and GetRankData(0) then returns "A".
    /// </summary>
    public void InitializePrivateVars()
    {
      // Split keeps empty pieces, so a trailing '#' adds an empty rank at the end.
      List<string> list = new List<string>((IEnumerable<string>) I2.Loc.ScriptLocalization.Get("Achievements/Ranks", false).Split('#'));
      // Clearing first lets the method run again, for example after a language change, without
      // appending a second set of ranks.
      this.RanksData.Clear();
      for (int index = 0; index < list.Count; ++index)
        this.RanksData.Add(list[index]);
    }

    /// <summary>
    /// Defines every achievement in a fixed order, grouped as undead, forest and desert, with the
    /// hero-class entries using WORLDTYPE.all. The result of each new is not kept here; the entry
    /// reaches Achievements only through the ref argument. Each chain attaches one progress tracker
    /// with SetAction. It then adds two reward actions: AddGold for TYPEREWARD.gold or
    /// AddRedCrystal for TYPEREWARD.redCrystal, plus a flat AddScore(1000). The list order matters
    /// for whatever LoadAchievements combines from stored JSON.
    /// </summary>
    public void InitializeAchievements()
    {
      // A typical entry: key "Newbie", the numbers 50 and 10 around the gold reward type, the
      // undead world, and a block-exploring tracker. Its rewards are AddGold followed by 1000
      // score.
      new Achievement("Newbie", 50, TYPEREWARD.gold, 10, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementExploringBlocks()).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("PocketMoney", 25, TYPEREWARD.redCrystal, 1, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementGathering("GoldCoin")).SetRewardAction(new Action<Achievement>(AchievementManager.AddRedCrystal)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("DummySlayer", 10, TYPEREWARD.gold, 10, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Dummy)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("NoviceArmorer", 20, TYPEREWARD.gold, 20, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementGathering("IronIngot")).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("Sanctuary", 1, TYPEREWARD.gold, 10, WORLDTYPE.undead, ref Achievements).SetAction(new AchievementExploringDungeon(5)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("BatSlayer", 12, TYPEREWARD.gold, 10, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Bat)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("Disciple", 10, TYPEREWARD.gold, 10, WORLDTYPE.undead, ref Achievements).SetAction(new AchievementScrollUsing()).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      // This gathering tracker is built with an empty item name and then given an Except list
      // holding "GoldCoin". That sets it apart from the "GoldCoin" and "IronIngot" trackers, which
      // name one item.
      new Achievement("NoviceCollector", 25, TYPEREWARD.gold, 10, WORLDTYPE.undead, ref this.Achievements).SetAction(new AchivementGathering(string.Empty).Except(new List<string>()
      {
        "GoldCoin"
      })).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      // MONSTERNAME.None is passed instead of a specific monster. The same tracker form appears
      // again at the forest and desert tiers with larger numbers (30, 120, 300).
      new Achievement("Rookie", 30, TYPEREWARD.gold, 10, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.None)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      // This tracker is keyed on MONSTERTYPE.elite rather than a monster name. It recurs at the
      // forest and desert tiers.
      new Achievement("BountyHunter", 1, TYPEREWARD.gold, 25, WORLDTYPE.undead, ref Achievements).SetAction(new AchievementKillingType(MONSTERTYPE.elite)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      // This tracker uses the hunger AchievementType rather than one of the kill, gather or
      // explore trackers.
      new Achievement("Diet", 1, TYPEREWARD.redCrystal, 1, WORLDTYPE.undead, ref Achievements).SetAction(new AchievementCustomType(AchievementType.hunger)).SetRewardAction(new Action<Achievement>(AchievementManager.AddRedCrystal)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("ZombieSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Zombie)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("LichSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Lich)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("GhostSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Ghost)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("NewbieCraftsMan", 30, TYPEREWARD.gold, 20, WORLDTYPE.undead, ref Achievements).SetAction(new AchievementCraft()).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("GhoulSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Ghoul)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("SkeletonArcherSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.SkeletonArcher)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("SlimeSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Slime)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      // SetHide is chained after the reward actions. Only the entries with this call are marked
      // hidden; the others are left as they are.
      new Achievement("RatClicker", 1, TYPEREWARD.gold, 10, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementTapingRat()).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000))).SetHide();
      new Achievement("FirstDungeon", 1, TYPEREWARD.gold, 20, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementFinishDungeon()).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000))).SetHide();
      // Uses the same finish-dungeon tracker as FirstDungeon, with 6 in place of 1. The same 6
      // appears in the forest and desert versions.
      new Achievement("AllDungeonsUndead", 6, TYPEREWARD.gold, 100, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementFinishDungeon()).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000))).SetHide();
      new Achievement("SlayCowBoss", 1, TYPEREWARD.redCrystal, 1, WORLDTYPE.undead, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.BigUndeadCow)).SetRewardAction(new Action<Achievement>(AchievementManager.AddRedCrystal)).SetRewardAction((obj => AchievementManager.AddScore(1000))).SetHide();
      // WORLDTYPE.all is used only by the three hero-class entries: Vampire, Witch and Bard.
      new Achievement("FindVampire", 1, TYPEREWARD.redCrystal, 1, WORLDTYPE.all, ref Achievements).SetAction(new AchievementPlayHero(HEROCLASS.Vampire)).SetRewardAction(new Action<Achievement>(AchievementManager.AddRedCrystal)).SetRewardAction((obj => AchievementManager.AddScore(1000))).SetHide();
      // The forest group starts here and reuses the undead tracker kinds with their own numbers,
      // such as 200 explored blocks against 50 for Newbie.
      new Achievement("ExplorerBlocks", 200, TYPEREWARD.gold, 20, WORLDTYPE.forest, ref Achievements).SetAction(new AchivementExploringBlocks()).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("Fortune", 100, TYPEREWARD.redCrystal, 1, WORLDTYPE.forest, ref Achievements).SetAction(new AchivementGathering("GoldCoin")).SetRewardAction(new Action<Achievement>(AchievementManager.AddRedCrystal)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("GoblinSlayer", 15, TYPEREWARD.gold, 10, WORLDTYPE.forest, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Goblin)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("OrcSlayer", 15, TYPEREWARD.gold, 10, WORLDTYPE.forest, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Orc)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("BeholderSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.forest, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Beholder)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("Mage", 30, TYPEREWARD.gold, 10, WORLDTYPE.forest, ref Achievements).SetAction(new AchievementScrollUsing()).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("Veteran", 120, TYPEREWARD.gold, 10, WORLDTYPE.forest, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.None)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("Famousbountyhunter", 15, TYPEREWARD.gold, 25, WORLDTYPE.forest, ref Achievements).SetAction(new AchievementKillingType(MONSTERTYPE.elite)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("GoblinThiefSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.forest, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.GoblinThief)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("ApprenticeCraftsMan", 60, TYPEREWARD.gold, 20, WORLDTYPE.forest, ref Achievements).SetAction(new AchievementCraft()).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("GoblinThrowerSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.forest, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.GoblinThrower)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("ShamanSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.forest, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Shaman)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("ApprenticeArmorer", 40, TYPEREWARD.gold, 20, WORLDTYPE.forest, ref Achievements).SetAction(new AchivementGathering("IronIngot")).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("RatSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.forest, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Kobold)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("OgrSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.forest, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Ogr)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("AllDungeonsForest", 6, TYPEREWARD.gold, 100, WORLDTYPE.forest, ref Achievements).SetAction(new AchivementFinishDungeon()).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000))).SetHide();
      new Achievement("SlayGobBoss", 1, TYPEREWARD.redCrystal, 1, WORLDTYPE.forest, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.BigGoblinKing)).SetRewardAction(new Action<Achievement>(AchievementManager.AddRedCrystal)).SetRewardAction((obj => AchievementManager.AddScore(1000))).SetHide();
      new Achievement("FindWitch", 1, TYPEREWARD.redCrystal, 1, WORLDTYPE.all, ref Achievements).SetAction(new AchievementPlayHero(HEROCLASS.Witch)).SetRewardAction(new Action<Achievement>(AchievementManager.AddRedCrystal)).SetRewardAction((obj => AchievementManager.AddScore(1000))).SetHide();
      // The desert group starts here. Several of its entries pass the same MONSTERNAME values as
      // forest entries, so a kill of that monster feeds trackers in both groups.
      new Achievement("MasterBlocks", 500, TYPEREWARD.gold, 20, WORLDTYPE.desert, ref Achievements).SetAction(new AchivementExploringBlocks()).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("Wealth", 300, TYPEREWARD.redCrystal, 1, WORLDTYPE.desert, ref Achievements).SetAction(new AchivementGathering("GoldCoin")).SetRewardAction(new Action<Achievement>(AchievementManager.AddRedCrystal)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("ScarabSlayer", 30, TYPEREWARD.gold, 10, WORLDTYPE.desert, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Goblin)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("MummySlayer", 30, TYPEREWARD.gold, 10, WORLDTYPE.desert, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Orc)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("Wizard", 60, TYPEREWARD.gold, 10, WORLDTYPE.desert, ref Achievements).SetAction(new AchievementScrollUsing()).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("ScorpionSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.desert, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Kobold)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("MasterArmorer", 80, TYPEREWARD.gold, 20, WORLDTYPE.desert, ref Achievements).SetAction(new AchivementGathering("IronIngot")).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("MonsterSlayer", 300, TYPEREWARD.gold, 10, WORLDTYPE.desert, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.None)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("Legendarybountyhunter", 30, TYPEREWARD.gold, 25, WORLDTYPE.desert, ref Achievements).SetAction(new AchievementKillingType(MONSTERTYPE.elite)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("SandManSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.desert, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.GoblinThief)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("LegendaryCraftsMan", 90, TYPEREWARD.gold, 20, WORLDTYPE.forest, ref Achievements).SetAction(new AchievementCraft()).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("AnubisSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.desert, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.GoblinThrower)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("SandWormSlayer", 30, TYPEREWARD.gold, 15, WORLDTYPE.desert, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.Shaman)).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000)));
      new Achievement("AllDungeonsDesert", 6, TYPEREWARD.gold, 100, WORLDTYPE.desert, ref Achievements).SetAction(new AchivementFinishDungeon()).SetRewardAction(new Action<Achievement>(AchievementManager.AddGold)).SetRewardAction((obj => AchievementManager.AddScore(1000))).SetHide();
      new Achievement("SlayPharaohBoss", 1, TYPEREWARD.redCrystal, 1, WORLDTYPE.desert, ref Achievements).SetAction(new AchivementKilling(MONSTERNAME.BigPharaon)).SetRewardAction(new Action<Achievement>(AchievementManager.AddRedCrystal)).SetRewardAction((obj => AchievementManager.AddScore(1000))).SetHide();
      new Achievement("FindBard", 1, TYPEREWARD.redCrystal, 1, WORLDTYPE.all, ref Achievements).SetAction(new AchievementPlayHero(HEROCLASS.Bard)).SetRewardAction(new Action<Achievement>(AchievementManager.AddRedCrystal)).SetRewardAction((obj => AchievementManager.AddScore(1000))).SetHide();
      // Runs last so that stored progress is applied to the finished list. Loading before the
      // definitions exist would leave nothing to combine with.
      this.LoadAchievements();
    }

    /// <summary>
    /// Clears the manager's registered conditions, then builds fifteen artifact descriptions, all
    /// tagged WORLDTYPE.ice. Each description except BloodStone gets a condition through SetAction,
    /// and the method finishes by loading stored item data.
    /// </summary>
    public void InitializeItemDatas()
    {
      // Runs before any new condition is created, so the conditions passed to SetAction below are
      // not left beside any that an earlier call registered.
      ItemDataDescriptionManager.Instance.UnregisterConditions();
      // BloodStone is the only entry built with true and the only one with no SetAction condition.
      new ItemDataDescription("BloodStone", true, 20f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 1, ref ItemDatas);
      new ItemDataDescription("Medallion", false, 20f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 15, ref ItemDatas).SetAction(new ItemDataKillingMonstersTypeCondition(MONSTERTYPE.ally));
      new ItemDataDescription("BootsWing", false, 10f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 60, ref ItemDatas).SetAction(new ItemDataExploreCondition());
      // ItemUsedCondition takes an item name. This one watches "IronIngot" and FarmerHat's watches
      // "Flower".
      new ItemDataDescription("BlacksmithTools", false, 35f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 25, ref ItemDatas).SetAction(new ItemUsedCondition("IronIngot"));
      new ItemDataDescription("BloodCup", false, 25f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 150, ref ItemDatas).SetAction(new HeroHealedCondition());
      new ItemDataDescription("Demonsheart", false, 5f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 30, ref ItemDatas).SetAction(new HeroDeathCondition());
      new ItemDataDescription("Discount", false, 30f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 1000, ref ItemDatas).SetAction(new HeroSpendCashCondition());
      new ItemDataDescription("Fork", false, 20f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 200, ref ItemDatas).SetAction(new HeroEatCondition());
      new ItemDataDescription("SummonBook", false, 10f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 300, ref ItemDatas).SetAction(new ItemDataKillingMonstersTypeCondition(MONSTERTYPE.normal));
      new ItemDataDescription("Vodoodoll", false, 10f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 1200, ref ItemDatas).SetAction(new HeroHurtCondition());
      new ItemDataDescription("WickedEye", false, 15f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 75, ref ItemDatas).SetAction(new HeroCritCondition());
      // MisticCape and Vodoodoll both use HeroHurtCondition, but with different numbers (600 and
      // 1200) and different float values.
      new ItemDataDescription("MisticCape", false, 30f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 600, ref ItemDatas).SetAction(new HeroHurtCondition());
      new ItemDataDescription("InkFlask", false, 20f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 100, ref ItemDatas).SetAction(new HeroUseSpellCondition());
      new ItemDataDescription("NeutralMask", false, 15f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 60, ref ItemDatas).SetAction(new HeroMoodCondition());
      new ItemDataDescription("FarmerHat", false, 35f, WORLDTYPE.ice, DUNGEONITEMTYPE.artifact, 25, ref ItemDatas).SetAction(new ItemUsedCondition("Flower"));
      // Runs after all fifteen entries exist, for the same reason LoadAchievements runs last in
      // InitializeAchievements.
      this.LoadItemDatas();
    }

    /// <summary>
    /// Sets up a new statistics object and returns the same instance, so creation and setup can be
    /// chained in one expression.
    /// </summary>
    public GameStatisticsSaveData AddData()
    {
      // One zero slot per entry, eight in all, replacing any earlier list.
      this.BestHero = new List<int>()
      {
        0,
        0,
        0,
        0,
        0,
        0,
        0,
        0
      };
     
      // Four acts, none finished at the start. This list and ActAvailibity use the same index for
      // each act.
      this.ActIsFinished = new List<bool>()
      {
        false,
        false,
        false,
        false
      };
      // Only the first act is open at the start.
      this.ActAvailibity = new List<bool>()
      {
        true,
        false,
        false,
        false
      };
      // When the GlobalController singleton reports debugging, all four acts are opened. This
      // replaces the list built just above.
      if (AdvanceSingleton<GlobalController>.Instance.isDebugging)
        this.ActAvailibity = new List<bool>()
        {
          true,
          true,
          true,
          true
        };
      // Achievements and item data must be rebuilt on each call, because their Load steps need
      // DataController.CurrentData. If that is null, they keep their default, unloaded state.
      this.InitializeAchievements();
      this.InitializeItemDatas();
      this.InitializePrivateVars();
      return this;
    }

    /// <summary>
    /// Writes the whole Achievements list as one JSON string to an ES2 entry for the current save.
    /// It reads DataController.CurrentData without a null check, so a null CurrentData throws
    /// NullReferenceException.
    /// </summary>
    public void SaveAchievements()
    {
      string str = JsonConvert.SerializeObject(this.Achievements);
      // The key joins the data id and a tag. An id of 3 gives
      // "saveFile_3.rw?tag=DataStatisticsAchievements", the same string that LoadAchievements
      // checks and reads.
      ES2.Save<string>(str, "saveFile_" + DataController.CurrentData.id + ".rw?tag=DataStatisticsAchievements");
    }

    /// <summary>
    /// Returns without changes if there is no current data or no stored entry, so the built
    /// definitions keep their initial state.
    /// </summary>
    public void LoadAchievements()
    {
      DataController currentData = DataController.CurrentData;
      if (currentData == null)
        return;
      // The starting value is always overwritten before use, because the method returns early when
      // the entry is missing.
      string str = string.Empty;
      if (!ES2.Exists("saveFile_" + currentData.id + ".rw?tag=DataStatisticsAchievements"))
        return;
      str = ES2.Load<string>("saveFile_" + currentData.id + ".rw?tag=DataStatisticsAchievements");
      // Deserializes the stored list and passes it to ReturnMergedListDataManual on the built
      // list. Malformed JSON would make DeserializeObject throw here.
      this.Achievements.ReturnMergedListDataManual<Achievement>(JsonConvert.DeserializeObject<List<Achievement>>(str));
    }

    /// <summary>
    /// Same scheme as SaveAchievements, with the "DataStatisticsItemDatas" tag. It also needs a
    /// non-null CurrentData.
    /// </summary>
    public void SaveItemDataS()
    {
      string str = JsonConvert.SerializeObject(this.ItemDatas);
      ES2.Save<string>(str, "saveFile_" + DataController.CurrentData.id + ".rw?tag=DataStatisticsItemDatas");
    }

    /// <summary>
    /// Reads stored item data from one of two sources and combines it into the built ItemDatas
    /// list.
    /// </summary>
    public void LoadItemDatas()
    {
      DataController currentData = DataController.CurrentData;
      if (currentData == null)
        return;
      string toDeserialize = string.Empty;
      // First choice: the ES2Data object held by the current data. It is used only when it exists
      // and contains the "DataStatisticsItemDatas" tag.
      ES2Data es2DaTa = currentData.GetES2DATA();
      if (es2DaTa != null && es2DaTa.TagExists("DataStatisticsItemDatas"))
      {
        toDeserialize = es2DaTa.Load<string>("DataStatisticsItemDatas");
        this.ItemDatas.ReturnMergedListDataManual<ItemDataDescription>(JsonConvert.DeserializeObject<List<ItemDataDescription>>(toDeserialize));
      }
      else
      {
        // Fallback: the per-slot ES2 key that SaveItemDataS writes. If that entry is also missing,
        // ItemDatas keeps its built definitions.
        if (!ES2.Exists("saveFile_" + currentData.id + ".rw?tag=DataStatisticsItemDatas"))
          return;
        toDeserialize = ES2.Load<string>("saveFile_" + currentData.id + ".rw?tag=DataStatisticsItemDatas");
        this.ItemDatas.ReturnMergedListDataManual<ItemDataDescription>(JsonConvert.DeserializeObject<List<ItemDataDescription>>(toDeserialize));
      }
    }
}
