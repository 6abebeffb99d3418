using UnityEngine;
using System.Collections.Generic;
using DungelotDataClassLibrary;

/// <summary>
/// The game's content. Every definition registers itself in its own class's registry when made;
/// the registries are emptied first, so a slot loaded after another gets fresh definitions in the
/// same order (saved heroes and dungeons are matched to them by position).
/// </summary>
public partial class GlobalController
{
	/// <summary>
	/// Weapon ids shown in the armory; a hero may map one to a unique weapon of its own.
	/// </summary>
	public string[] allWeaponsId = new string[] {"Dagger", "CrossBow"};

	static readonly string[] undeadMonsters = {"Bat", "Zombie", "Slime", "Ghost", "SkeletonArcher", "Ghoul", "Lich"};
	static readonly string[] forestMonsters = {"Goblin", "Kobold", "GoblinThief", "Orc", "GoblinThrower", "Shaman", "Beholder", "Ogr"};
	static readonly string[] desertMonsters = {"Scarab", "Scorpion", "Mummy", "SandMan", "Anubis", "SandWorm"};

	public void InitializeSpecs()
	{
		TradeItemsData.TradeData.Clear();
		ItemData.ItemDatasList.Clear();
		RawGameItem.allItems.Clear();
		MansionItem.MansionItemsDict.Clear();
		HeroSpec.heroSpecs.Clear();
		MonsterSpec.monster_specs.Clear();
		MonsterSpec.monster_specsList.Clear();
		DungeonSpec.dungeons.Clear();
		DungeonSpec.dungeonsList.Clear();
		DungeonData.dungeonDatasDict.Clear();
		DungeonTileSpec.DungeonTileSpecDictionary.Clear();
		WorldActInfo.WorldActInfos.Clear();
		Trait.traitsDictionary.Clear();
		Trait.TraitsList.Clear();
		CustomFloorSpec.allFloorSpecs.Clear();
		DialogNodeRes.Dialogs.Clear();

		AddTradeSpecs();
		AddRawItems();
		AddHeroSpecs();
		AddMonsterSpecs();
		AddDungeonSpecs();
		AddTraits();

		new WorldActInfo(WORLDTYPE.undead, "globalmap", "acts/act_1", "acts/act_1_description");
		new WorldActInfo(WORLDTYPE.forest, "globalmap", "acts/act_2", "acts/act_2_description");
		new WorldActInfo(WORLDTYPE.desert, "globalmap", "acts/act_3", "acts/act_3_description");

		// The intro on the map of the acts (CinematicWorldMap): the lands break after line 3 and the
		// portals show with line 4.
		for (int i = 0; i < 8; i++)
			new DialogNodeRes("intro", i, "intro/intro_" + i);

		new DungeonTileSpec(WORLDTYPE.undead, 2, 2, 2, 2, 2);
		new DungeonTileSpec(WORLDTYPE.forest, 2, 2, 2, 2, 2);
		new DungeonTileSpec(WORLDTYPE.desert, 2, 2, 2, 2, 2);

		// The special floors the levels list by id; the grave floor is made by DungeonLevel itself.
		new BlackSmithFloor();
		new AlchemistFloor();
		new SharperFloor();
		new SingingStoneFloor();
		new MushroomFloor();
	}

	/// <summary>
	/// Skills are registered for a new game only; a loaded game takes them from its save.
	/// </summary>
	public void AddSkillSpecs()
	{
		SkillData.SkillDatas.Clear();

		new SkillData("BatsRush", 1, 100, SKILLTYPE.active, ELEMENT.phys, false).AddChanceToDrop(1f);
	}

	/// <summary>
	/// One entry per item class, keyed by its class name. Only items with a shop chance are sold by
	/// the trader; big items are stocked one at a time and food three.
	/// </summary>
	void AddTradeSpecs()
	{
		new TradeItemsData("HealPotion", 10, 5, 1f);
		new TradeItemsData("HealPotionAlchemist", 20, 10);
		new TradeItemsData("ManaPotion", 10, 5, 1f);
		new TradeItemsData("AgilePotion", 15, 7, 0.5f);
		new TradeItemsData("BerserkerPotion", 15, 7, 0.5f);
		new TradeItemsData("PurifyPotion", 15, 7, 0.5f);
		new TradeItemsData("Beer", 5, 2, 1f, false, true);
		new TradeItemsData("MeatPortion", 5, 2, 1f, false, true);
		new TradeItemsData("BombShock", 15, 7, 0.5f);
		new TradeItemsData("BombShockEnchanted", 25, 12);
		new TradeItemsData("BombPoisonEnchanted", 25, 12);
		new TradeItemsData("BombFire", 15, 7, 0.5f);
		new TradeItemsData("BombIce", 15, 7, 0.5f);
		new TradeItemsData("BombPoison", 15, 7, 0.5f);
		new TradeItemsData("Lantern", 10, 5, 0.5f);
		new TradeItemsData("LuckyCoin", 10, 5, 0.5f);
		new TradeItemsData("Amber", 10, 5, 0.5f);
		new TradeItemsData("Bucket", 5, 2);
		new TradeItemsData("Flower", 4, 2);
		new TradeItemsData("IronIngot", 6, 3);
		new TradeItemsData("StoneShock", 8, 4);
		new TradeItemsData("StoneSharp", 8, 4);
		new TradeItemsData("StoneFire", 8, 4);
		new TradeItemsData("StoneIce", 8, 4);
		new TradeItemsData("StonePoison", 8, 4);
		new TradeItemsData("ElementalStone", 8, 4);
		new TradeItemsData("Sera", 4, 2);
		new TradeItemsData("GoldenCoin", 0, 0);
		new TradeItemsData("LargeGoldenCoin", 0, 0);
		new TradeItemsData("GreenCrystall", 0, 0);
		new TradeItemsData("HpBonus", 0, 0);
		new TradeItemsData("Dagger", 40, 20, 0f, true);
		new TradeItemsData("CrossBow", 40, 20, 0f, true);
		new TradeItemsData("WitchWeapon0", 40, 20, 0f, true);
		new TradeItemsData("WitchWeapon_0", 40, 20, 0f, true);
		new TradeItemsData("LeatherArmor", 40, 20, 0f, true);
		new TradeItemsData("IronShield", 40, 20, 0.25f, true);
		new TradeItemsData("MagicWand", 40, 20, 0.25f, true);
		new TradeItemsData("Artifact", 50, 25, 0f, true);
		new TradeItemsData("BlacksmithTools", 50, 25, 0.1f, true);
		new TradeItemsData("BootsWing", 50, 25, 0.1f, true);
		new TradeItemsData("Demonsheart", 50, 25, 0.1f, true);
		new TradeItemsData("Medallion", 50, 25, 0.1f, true);
		new TradeItemsData("MisticCape", 50, 25, 0.1f, true);
		new TradeItemsData("NeutralMask", 50, 25, 0.1f, true);
		new TradeItemsData("BloodStone", 50, 25, 0.1f, true);
		new TradeItemsData("BloodCup", 50, 25, 0.1f, true);
		new TradeItemsData("Discount", 50, 25, 0.1f, true);
		new TradeItemsData("Fork", 50, 25, 0.1f, true);
		new TradeItemsData("SummonBook", 50, 25, 0.1f, true);
		new TradeItemsData("Vodoodoll", 50, 25, 0.1f, true);
		new TradeItemsData("WickedEye", 50, 25, 0.1f, true);
		new TradeItemsData("InkFlask", 50, 25, 0.1f, true);
		new TradeItemsData("FarmerHat", 50, 25, 0.1f, true);
		// Quest rewards: food, thrown weapons and shields; the trader does not sell them.
		new TradeItemsData("Bread", 4, 2, 0f, false, true);
		new TradeItemsData("Cheese", 4, 2, 0f, false, true);
		new TradeItemsData("Chocolate", 6, 3, 0f, false, true);
		new TradeItemsData("Fish", 4, 2, 0f, false, true);
		new TradeItemsData("RottenMeat", 2, 1, 0f, false, true);
		new TradeItemsData("BlueMushroom", 10, 5);
		new TradeItemsData("TreasureMap", 10, 5);
		new TradeItemsData("ThrowingKnife", 15, 7, 0f, true);
		new TradeItemsData("ThrowingAxe", 20, 10, 0f, true);
		new TradeItemsData("Pistol", 30, 15, 0f, true);
		new TradeItemsData("SmallBuckler", 30, 15, 0f, true);
		new TradeItemsData("ShieldSpike", 40, 20, 0f, true);
		new TradeItemsData("ShieldElemental", 40, 20, 0f, true);
	}

	/// <summary>
	/// The unique items: dungeon rewards, recipes, boss items and the mansion trophies, each made
	/// once so it is found by id (the mansion ones also load their bought state).
	/// </summary>
	void AddRawItems()
	{
		new DungeonTreasureItem();
		new TomeOfKnowledge();
		new BigChestReward();
		new MedChestReward();
		new BigLeatherBag();
		new MediumLeatherBag();
		new BossKey();
		new BossTotem();
		new BossScarab();
		new UnholyBell();
		new PikeGlobalItem();
		new MaceOfPurityGlobalItem();
		new MageRobeGlobalItem();
		new NinjasuitGlobalItem();
		new CrusaderArmorGlobalItem();
		new AxeGlobalItem();
		new BowGlobalItem();
		new VampireWeapon1GlobalItem();
		new WitchWeapon1GlobalItem();
		new BardWeapon1GlobalItem();
		new VampireSuit1GlobalItem();
		new WitchSuit1GlobalItem();
		new BardSuit1GlobalItem();

		new craftRecipe_fireBomb();
		new craftRecipe_iceBomb();
		new craftRecipe_poisonBomb();
		new craftRecipe_shockBomb();
		new craftRecipe_AgilePotion();
		new craftRecipe_ManaPotion();
		new craftRecipe_PurifyPotion();
		new craftRecipe_RagePotion();

		new MansionCowHead();
		new MansionGoblinHead();
		new MansionPharaonHead();
		new MansionBooks().AddPrice(100);
		new MansionClockItem().AddPrice(100);
		new MansionBoardGame().AddPrice(100);
		new MansionGuitar().AddPrice(100);
		new MansionSword().AddPrice(100);
		new MansionBear().AddPrice(100);
		new MansionAmulet().AddPrice(100);
		new MansionClever().AddPrice(100);
		new MansionBanner().AddPrice(100);
		new MansionCheese().AddPrice(100);
		new MansionBread().AddPrice(100);
		new MansionRoastedBird().AddPrice(100);
		new Mansionshield().AddPrice(100);
		new MansionPlant().AddPrice(100);
		new MansionCouldron().AddPrice(100);
		new MansionHoadricCube().AddPrice(100);
		new MansionOrb().AddPrice(100);
		new MansionPodkova().AddPrice(100);

		// The bomb bottles trophy has no class of its own; GameStatics reads its bought state.
		MansionItem bottles = new MansionItem();
		bottles.itemName = "MansionBottles";
		bottles.MansionItemPrice = 100;
		RawGameItem.allItems.Add(bottles.itemName, bottles);
		MansionItem.MansionItemsDict.Add(bottles.itemName, bottles);
		bottles.LoadItem();
	}

	/// <summary>
	/// The six heroes in HEROCLASS order, which is also their heroOrder and their index in
	/// heroSpecs. Only the Paladin is free at the start; the others are freed from prisons.
	/// BatsRush is the one skill written, and every hero carries it: the floors place spell scrolls
	/// for a hero's skills, so a hero with none could not pick one up.
	/// </summary>
	void AddHeroSpecs()
	{
		AddHero(HEROCLASS.Paladin, true, new string[] {"BatsRush"}, "Dagger");
		AddHero(HEROCLASS.Vampire, false, new string[] {"BatsRush"}, "Dagger");
		AddHero(HEROCLASS.Witch, false, new string[] {"BatsRush"}, "WitchWeapon_0")
			.AddSpecificItems(new Dictionary<string, string> {{"Dagger", "WitchWeapon_0"}});
		AddHero(HEROCLASS.Bard, false, new string[] {"BatsRush"}, "Dagger");
		AddHero(HEROCLASS.Demoness, false, new string[] {"BatsRush"}, "Dagger");
		AddHero(HEROCLASS.Werewolf, false, new string[] {"BatsRush"}, "Dagger");
	}

	HeroSpec AddHero(HEROCLASS heroClass, bool isAvailableOnStart, string[] skills, string weaponID)
	{
		string id = heroClass.ToString();

		return new HeroSpec(id, id, 1, (int)heroClass, isAvailableOnStart)
			.AddVitals(30f, 3f, 2f, 5f, 10f, 3f)
			.AddDamageType(DAMAGETYPE.PHYSICAL)
			.AddSkills(skills, heroClass, HEROCASTTYPE.active)
			.AddStartItems(weaponID, "LeatherArmor", string.Empty)
			.AddCastEffect("eff_cast", GameEffKey.eff_cast)
			// A base price of 25 makes each upgrade cost 3 more.
			.AddSkillTrayItem("HP", 0, 5, 0f, 5f, "icon_heart", 1, 25, "descr/descr_vitality")
			.AddSkillTrayItem("AT", 1, 5, 0f, 1f, "icon_sword 1", 2, 25, "descr/descr_damage")
			.AddSkillTrayItem("SH", 2, 5, 0f, 1f, "icon_shield", 3, 25, "descr/descr_armor")
			.AddSkillTrayItem("CRIT", 3, 5, 0f, 2f, "spr_critical", 4, 25, "descr/descr_crit");
	}

	/// <summary>
	/// Each monster appears in one world with weight 1 from its base level on; appear_time is
	/// indexed by the world's value.
	/// </summary>
	void AddMonsterSpecs()
	{
		AddMonsters(WORLDTYPE.undead, undeadMonsters, new int[] {1, 1, 2, 3, 3, 4, 5});
		AddMonsters(WORLDTYPE.forest, forestMonsters, new int[] {6, 6, 7, 7, 8, 8, 9, 9});
		AddMonsters(WORLDTYPE.desert, desertMonsters, new int[] {10, 10, 11, 12, 13, 14});

		MonsterSpec.monster_specs["SkeletonArcher"].IsArcherMob();
		MonsterSpec.monster_specs["GoblinThrower"].IsArcherMob();
		MonsterSpec.monster_specs["Anubis"].IsArcherMob();
	}

	void AddMonsters(WORLDTYPE world, string[] ids, int[] baseLevels)
	{
		for (int i = 0; i < ids.Length; i++)
		{
			List<float> appear = new List<float> {0f, 0f, 0f};
			appear[(int)world] = 1f;
			new MonsterSpec(ids[i], baseLevels[i], appear, new List<string> {world.ToString()}, new Vector2(1f, 1f));
		}
	}

	/// <summary>
	/// One dungeon per level class: its name is the class name, the floors and monster level are
	/// the level's own, and the monster strength grows from average to deadly within each act.
	/// Rewards are listed in heroOrder.
	/// </summary>
	void AddDungeonSpecs()
	{
		const string T = "TomeOfKnowledge";
		const string D = "DungeonTreasureItem";

		AddDungeon(WORLDTYPE.undead, "Undead_0", 1, 3, 0, 1, D, D, D, D, D, D);
		AddDungeon(WORLDTYPE.undead, "Undead_1", 1, 7, 1, 1, T, T, T, T, T, T);
		AddDungeon(WORLDTYPE.undead, "Undead_2", 1, 11, 2, 2, "craftRecipe_fireBomb", D, D, D, D, D);
		AddDungeon(WORLDTYPE.undead, "Undead_3", 2, 16, 3, 3, T, T, T, T, T, T);
		AddDungeon(WORLDTYPE.undead, "Undead_4", 2, 21, 4, 4, D, D, "craftRecipe_ManaPotion", D, D, D);
		AddDungeon(WORLDTYPE.undead, "Undead_5", 3, 26, 5, 4, "PikeGlobalItem", "craftRecipe_poisonBomb", "MageRobeGlobalItem", "craftRecipe_shockBomb", D, D);
		AddDungeon(WORLDTYPE.undead, "Undead_6", 3, 31, 6, 6, T, T, T, T, T, T).AddBoss("BigUndeadCow", "BigUndeadCow");
		AddDungeon(WORLDTYPE.undead, "Undead_7", 3, 101, 7, 6, T, T, T, T, T, T);

		AddDungeon(WORLDTYPE.forest, "Forest_1", 1, 16, 0, 6, T, T, T, T, T, T);
		AddDungeon(WORLDTYPE.forest, "Forest_2", 1, 21, 1, 7, "craftRecipe_PurifyPotion", "BowGlobalItem", D, D, D, D);
		AddDungeon(WORLDTYPE.forest, "Forest_3", 2, 26, 2, 8, D, "craftRecipe_RagePotion", "craftRecipe_iceBomb", "NinjasuitGlobalItem", D, D);
		AddDungeon(WORLDTYPE.forest, "Forest_4", 2, 31, 3, 8, T, T, T, T, T, T);
		AddDungeon(WORLDTYPE.forest, "Forest_5", 3, 36, 4, 9, "MaceOfPurityGlobalItem", "VampireWeapon1GlobalItem", "WitchWeapon1GlobalItem", "BardWeapon1GlobalItem", T, T);
		AddDungeon(WORLDTYPE.forest, "Forest_6", 3, 41, 5, 10, T, T, T, T, T, T).AddBoss("BigGoblinKing", "BigGoblinKing");
		AddDungeon(WORLDTYPE.forest, "Forest_7", 3, 100, 6, 10, "MaceOfPurityGlobalItem", "VampireWeapon1GlobalItem", "WitchWeapon1GlobalItem", "BardWeapon1GlobalItem", T, T);

		AddDungeon(WORLDTYPE.desert, "Desert_1", 1, 21, 0, 10, T, T, T, T, D, D);
		AddDungeon(WORLDTYPE.desert, "Desert_2", 1, 26, 1, 11, D, D, D, D, D, D);
		AddDungeon(WORLDTYPE.desert, "Desert_3", 2, 31, 2, 12, "AxeGlobalItem", D, D, "craftRecipe_AgilePotion", D, D);
		AddDungeon(WORLDTYPE.desert, "Desert_4", 2, 36, 3, 13, T, T, T, T, T, T);
		AddDungeon(WORLDTYPE.desert, "Desert_5", 3, 41, 4, 14, "CrusaderArmorGlobalItem", "VampireSuit1GlobalItem", "WitchSuit1GlobalItem", "BardSuit1GlobalItem", T, T);
		AddDungeon(WORLDTYPE.desert, "Desert_6", 3, 51, 5, 16, T, T, T, T, T, T).AddBoss("BigBossPharaoh", "BigBossPharaoh");
		AddDungeon(WORLDTYPE.desert, "Desert_7", 3, 101, 6, 14, "CrusaderArmorGlobalItem", "VampireSuit1GlobalItem", "WitchSuit1GlobalItem", "BardSuit1GlobalItem", T, T);
	}

	DungeonData AddDungeon(WORLDTYPE world, string nameID, int monsterVitalLevel, int floors, int id, int monsterLevel, params string[] rewards)
	{
		string[] monsters = world == WORLDTYPE.undead ? undeadMonsters : world == WORLDTYPE.forest ? forestMonsters : desertMonsters;
		// The first dungeon of each act is open from the start.
		new DungeonSpec(nameID, id == 0 ? DungeonSpec.STATUS.opened : DungeonSpec.STATUS.canBeOpened).AddMonsters(monsters);

		return new DungeonData(world, nameID, monsterVitalLevel, floors, id, monsterLevel)
			.AddRewardsDescr(new List<string>(rewards));
	}

	/// <summary>
	/// The traits of Trait.TRAITIDLIST with their hooks. Taunt and Trapper act as the monster
	/// appears, Explosive when it dies.
	/// </summary>
	void AddTraits()
	{
		new Trait(TRAITNAMES.None, m => MonsterTraitListener.AddNone(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Bloodless, m => MonsterTraitListener.AddBLOODLESS(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Dodger, m => MonsterTraitListener.AddDodger(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Tank, m => MonsterTraitListener.AddTank(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Terrifying, m => MonsterTraitListener.AddTerrifing(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Greedy, m => MonsterTraitListener.AddGreedy(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Archer, m => MonsterTraitListener.AddArcher(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Explosive, m => MonsterTraitListener.AddExplosive(m.gameObject), TRAITTYPE.deathrattle);
		new Trait(TRAITNAMES.Barricade, m => MonsterTraitListener.AddBarricade(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Immune, m => MonsterTraitListener.AddImmune(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Bite, m => MonsterTraitListener.AddBite(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Necromancer, m => MonsterTraitListener.AddNecromancer(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Cannibalism, m => MonsterTraitListener.AddCannibalism(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Antimage, m => MonsterTraitListener.AddAntimage(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Spiked, m => MonsterTraitListener.AddSpiked(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.ManaEater, m => MonsterTraitListener.AddManaEater(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Spurt, m => MonsterTraitListener.AddSpurt(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Shaman, m => MonsterTraitListener.AddShaman(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Healer, m => MonsterTraitListener.AddHealer(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Trapper, m => MonsterTraitListener.AddTrapper(m.gameObject), TRAITTYPE.battlecry);
		new Trait(TRAITNAMES.Rage, m => MonsterTraitListener.AddRage(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Agression, m => MonsterTraitListener.AddAgression(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Bloodhunger, m => MonsterTraitListener.AddBloodhunger(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Contrattacker, m => MonsterTraitListener.AddContrattacker(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Windfury, m => MonsterTraitListener.AddWindfury(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Stealth, m => MonsterTraitListener.AddStealth(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.VitalPower, m => MonsterTraitListener.AddVitalPower(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Sniper, m => MonsterTraitListener.AddSniper(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.DeathMark, m => MonsterTraitListener.AddDeathMark(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Clumsy, m => MonsterTraitListener.AddClumsy(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Taunt, m => MonsterTraitListener.AddTaunt(m.gameObject), TRAITTYPE.battlecry);
		new Trait(TRAITNAMES.SpellEater, m => MonsterTraitListener.AddSpellEater(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Thief, m => MonsterTraitListener.AddThief(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.MotherEarth, m => MonsterTraitListener.AddMotherEarth(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Scout, m => MonsterTraitListener.AddScout(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Piercing, m => MonsterTraitListener.AddPiercing(m.gameObject), TRAITTYPE.trait);
		new Trait(TRAITNAMES.Miasma, m => MonsterTraitListener.AddMiasma(m.gameObject), TRAITTYPE.trait);
	}
}
