using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job 7, combat: the Paladin of a dungeon run (tests/Host.cs Dungeon, Arena) against monsters the home block spawns
// from their prefabs; the player taps the block open and taps the monster to fight it.
public class CombatTests
{
	[Fact]
	public void HeroAndMonsterFightUntilTheMonsterDiesAndLeavesItsLoot()
	{
		Host.Fresh();
		Arena arena = new Arena();
		ObjectHero hero = arena.dungeon.hero;
		ObjectMonster monster = arena.Monster("Zombie", 6, 5, new[] { "Immune" });
		List<float> monsterHpAtHits = new List<float>();
		monster.GetHit += a => monsterHpAtHits.Add(monster.HP_VALUE);
		int heroHit = 0;
		hero.RecieveDamageActionEnd += a => heroHit++;

		arena.Open();
		Assert.Equal(DUNGEONBLOCKSTATE.opened, arena.home.BLOCKSTATE);
		Assert.True(monster.gameObject.activeSelf);
		Assert.Contains(monster, ObjectMonster.ActiveMonster_list);
		Assert.NotNull(monster.uiBehaviour.currentUi);
		Assert.Equal(DUNGEONBLOCKSTATE.blocked, arena.far.BLOCKSTATE);
		Assert.NotNull(arena.far.cross);
		Assert.Contains(MODIFIERTYPE.HolyShield, monster.ObjectData.EffectStatusList);

		for (int i = 0; i < 10 && !monster.ObjectData.isKilled; i++)
			arena.Strike(monster);

		Assert.True(monster.ObjectData.isKilled);
		// the Immune trait's holy shield took the first blow that landed, the next ones hurt
		Assert.Equal(6, monsterHpAtHits[0]);
		Assert.True(monsterHpAtHits.Count >= 2);
		Assert.DoesNotContain(MODIFIERTYPE.HolyShield, monster.ObjectData.EffectStatusList);
		Assert.Equal(0, monster.HP_VALUE);
		// the monster struck back through the hero's armour of 2
		Assert.True(heroHit > 0);
		Assert.InRange(hero.HP_VAL, 30 - 5 * heroHit, 30 - 3 * heroHit);

		Assert.Equal(1, DataController.CurrentData.gameStatistics.data.monstersKilled);
		Assert.Equal(0, DungeonLevel.Instance.floors[0].monsterAmount);
		Assert.DoesNotContain(monster, ObjectMonster.ActiveMonster_list);
		Assert.Equal(DUNGEONBLOCKSTATE.undiscovered, arena.far.BLOCKSTATE);
		Assert.Null(arena.far.cross);
		Assert.True(Host.RunUntil(() => monster == null, 2f));
		Assert.Equal("block_ash(Clone)", arena.home.childObject.name);
		Assert.Equal(DUNGEONBLOCKTYPE.empty, arena.home.BLOCKTYPE);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MonsterKillsTheHeroAndTheRunIsLost()
	{
		Host.Fresh();
		Arena arena = new Arena();
		ObjectMonster monster = arena.Monster("Ogr", 50, 99);
		int gameOver = 0, deathEvents = 0;
		Messenger.AddListener("event_gameOver", () => gameOver++);
		arena.dungeon.hero.Death_Event += () => deathEvents++;
		arena.Open();

		for (int i = 0; i < 10 && arena.dungeon.hero.HP_VAL > 0; i++)
			arena.Strike(monster);

		Assert.Equal(0, arena.dungeon.hero.HP_VAL);
		Assert.Equal(1, deathEvents);
		Assert.Equal(1, gameOver);
		Assert.Equal("Ogr", GameController.Instance.stats_killedBy);
		Assert.Equal(1, DataController.CurrentData.gameStatistics.data.deaths);
		Assert.Equal(1, DataController.CurrentData.currentDungeonData.amount_deaths);
		Assert.False(HeroDummy.Instance != null && HeroDummy.Instance.gameObject.activeSelf);
		Assert.NotNull(GlobalController.Instance.GameOverPic);
		Assert.False(monster.ObjectData.isKilled);
		Assert.Empty(Engine.Exceptions);
	}

	// Every monster but an ally counts on its floor when the block places it and as a kill when slain (here by a bomb
	// before its block opened, so it leaves no loot); a boss's death is also reported as a boss kill.
	[Theory]
	[InlineData(MONSTERTYPE.normal, 1, 0)]
	[InlineData(MONSTERTYPE.boss, 1, 1)]
	[InlineData(MONSTERTYPE.ally, 0, 0)]
	public void SlainMonstersAreCountedByTheirKind(MONSTERTYPE type, int counted, int bossKills)
	{
		Host.Fresh();
		Arena arena = new Arena();
		int bosses = 0;
		GameController.Instance.KillBossEvent += () => bosses++;
		ObjectMonster monster = arena.Monster("Ghost", 5, 1, null, null, type);
		Assert.Equal(counted, DungeonLevel.Instance.floors[0].monsterAmount);

		monster.RecieveDamageAction(new AttackData(50, ELEMENT.phys, 0, new List<MODIFIERTYPE> { MODIFIERTYPE.Bomb }));
		Host.RunUntil(() => false, 1.5f);

		Assert.True(monster == null);
		Assert.Equal(counted, DataController.CurrentData.gameStatistics.data.monstersKilled);
		Assert.Equal(0, DungeonLevel.Instance.floors[0].monsterAmount);
		Assert.Equal(bossKills, bosses);
		Assert.True(arena.home.childObject == null);
		Assert.Empty(Engine.Exceptions);
	}

	// Hits dealt to a monster as bombs, spells and traps deal them (its RecieveDamageAction), on a monster of HP 20:
	// element protection resists whole hits of its element, blocks take off flat amounts (PHYSBLOCK for physical
	// hits, ELEMENTBLOCK for the rest), a crit doubles the hit and cannot be dodged, DeathMark adds 2.
	[Theory]
	[InlineData(ELEMENT.phys, 0f, "", 16f)]
	[InlineData(ELEMENT.phys, 0f, "physBlock", 17f)]
	[InlineData(ELEMENT.fire, 0f, "physBlock elementBlock", 19f)]
	[InlineData(ELEMENT.phys, 0f, "bigBlock", 20f)]
	[InlineData(ELEMENT.fire, 0f, "fireResist", 20f)]
	[InlineData(ELEMENT.venom, 0f, "fireResist", 16f)]
	[InlineData(ELEMENT.phys, 100f, "dodge", 12f)]
	[InlineData(ELEMENT.phys, 0f, "deathMark", 14f)]
	public void HitsOnAMonsterFollowItsDefences(ELEMENT element, float critChance, string defences, float hpLeft)
	{
		Host.Fresh();
		Arena arena = new Arena();
		ObjectMonster monster = arena.Monster("Ghoul", 20, 1, null, d =>
		{
			if (defences.Contains("physBlock")) d.PHYSBLOCK = 1;
			if (defences.Contains("elementBlock")) d.ELEMENTBLOCK = 3;
			if (defences.Contains("bigBlock")) d.PHYSBLOCK = 9;
			if (defences.Contains("fireResist")) d.FireElement.val = 100;
			if (defences.Contains("dodge")) d.Dodge = 100;
			if (defences.Contains("deathMark")) d.EffectStatusList.Add(MODIFIERTYPE.DeathMark);
		});
		arena.Open();

		monster.RecieveDamageAction(new AttackData(4, element, critChance, new List<MODIFIERTYPE> { MODIFIERTYPE.Bomb }));

		Assert.Equal(hpLeft, monster.HP_VALUE);
		Assert.Equal(element != ELEMENT.fire, monster.ObjectData.FireElement.isHidden);
		Assert.Empty(Engine.Exceptions);
	}

	// Hits on the hero (HP 30, armour 2, element block 3): armour soaks up to its points unless the hit is a crit,
	// piercing or starvation; the element block only an elemental hit; the holy shield stops everything; DeathMark
	// adds 2.
	[Theory]
	[InlineData(5f, ELEMENT.phys, 0f, MODIFIERTYPE.Weapon, MODIFIERTYPE.none, 27f)]
	[InlineData(1f, ELEMENT.phys, 0f, MODIFIERTYPE.Weapon, MODIFIERTYPE.none, 30f)]
	[InlineData(5f, ELEMENT.phys, 100f, MODIFIERTYPE.Weapon, MODIFIERTYPE.none, 20f)]
	[InlineData(5f, ELEMENT.phys, 0f, MODIFIERTYPE.Piercing, MODIFIERTYPE.none, 25f)]
	[InlineData(5f, ELEMENT.phys, 0f, MODIFIERTYPE.Starvation, MODIFIERTYPE.none, 25f)]
	[InlineData(5f, ELEMENT.phys, 0f, MODIFIERTYPE.Weapon, MODIFIERTYPE.HolyShield, 30f)]
	[InlineData(5f, ELEMENT.phys, 0f, MODIFIERTYPE.Weapon, MODIFIERTYPE.DeathMark, 25f)]
	[InlineData(8f, ELEMENT.ice, 0f, MODIFIERTYPE.Weapon, MODIFIERTYPE.none, 27f)]
	public void HitsOnTheHeroFollowItsArmour(float damage, ELEMENT element, float critChance, MODIFIERTYPE kind, MODIFIERTYPE heroStatus, float hpLeft)
	{
		Host.Fresh();
		Arena arena = new Arena();
		ObjectHero hero = arena.dungeon.hero;
		if (heroStatus != MODIFIERTYPE.none)
			hero.ObjectData.EffectStatusList.Add(heroStatus);
		hero.ReturnVital("ELEMENTBLOCK").AddBuff(new VitalBuff("test", 3f));

		hero.RecieveDamageAction(new AttackData(damage, element, critChance, new List<MODIFIERTYPE> { kind }));

		Assert.Equal(hpLeft, hero.HP_VAL);
		Host.RunUntil(() => false, 1f);
		Assert.Empty(Engine.Exceptions);
	}

	// A monster without accuracy misses every strike: the hero is untouched and told of each miss, while the
	// hero's own strikes land.
	[Fact]
	public void MonsterWithoutAccuracyMissesEveryStrike()
	{
		Host.Fresh();
		Arena arena = new Arena();
		ObjectMonster monster = arena.Monster("Bat", 30, 9, null, d => d.ACCURACY = 0);
		int missed = 0, failed = 0, landed = 0;
		arena.dungeon.hero.GetMissed += a => missed++;
		monster.AttackActionFailedRaw += () => failed++;
		monster.GetHit += a => landed++;
		arena.Open();

		for (int i = 0; i < 3; i++)
			arena.Strike(monster);

		Assert.Equal(3, missed);
		Assert.Equal(3, failed);
		Assert.Equal(30, arena.dungeon.hero.HP_VAL);
		Assert.True(landed > 0);
		Assert.True(monster.HP_VALUE < 30);
		Assert.Empty(Engine.Exceptions);
	}
}
