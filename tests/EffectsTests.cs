using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job 8, effects and traits: timed modifiers counted down by the game's turns (a fight, a strike on a block), and the
// traits a monster's prefab names, which take hold when the block places the monster (tests/Host.cs Arena).
public class EffectsTests
{
	// Shock, as the shock bomb puts it on a monster: -50 accuracy and its icon over the monster; a shocked
	// defender strikes after the hero; three turns later it wears off.
	[Fact]
	public void ShockedMonsterIsStruckFirstAndRecoversAfterThreeTurns()
	{
		Host.Fresh();
		Arena arena = new Arena();
		ObjectHero hero = arena.dungeon.hero;
		ObjectMonster monster = arena.Monster("Scarab", 30, 1);
		arena.Open();
		List<string> struck = new List<string>();
		monster.GetHit += a => struck.Add("monster");
		monster.GetMissed += a => struck.Add("monster");
		hero.RecieveDamageActionEnd += a => struck.Add("hero");
		hero.GetMissed += a => struck.Add("hero");

		Modifier shock = monster.AddEffect("Shock", 100, -1);
		Vital accuracy = monster.ObjectData.VitalParameteres.Params["ACCURACY"];
		Assert.Equal(50, accuracy.CurrentValue);
		Assert.Contains(MODIFIERTYPE.Shock, monster.ObjectData.EffectStatusList);
		ModifierRenderer icon = shock.modifierRenderer;
		Assert.Same(monster.transform, icon.transform.parent);
		Engine.Frame();
		Assert.Equal("Shock!", PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].transform.Find("EffectText(Clone)").GetComponent<tk2dTextMesh>().text);

		arena.Strike(monster);
		Assert.Equal(new[] { "monster", "hero" }, struck);
		Assert.Equal(2, shock.timeRemaining);
		arena.Turn();
		arena.Turn();
		Engine.Frame();

		Assert.True(shock == null);
		Assert.True(icon == null);
		Assert.Equal(100, accuracy.CurrentValue);
		Assert.DoesNotContain(MODIFIERTYPE.Shock, monster.ObjectData.EffectStatusList);
		Assert.DoesNotContain(shock, monster.ObjectCoreEffects);
		Assert.Empty(Engine.Exceptions);
	}

	// Bleeding, burning and poison take 1 HP a turn for their steps and then end; a bloodless monster does not bleed.
	[Theory]
	[InlineData("Bleed", 2, "", 18f)]
	[InlineData("Burn", 3, "", 17f)]
	[InlineData("Blight", 4, "", 16f)]
	[InlineData("Bleed", 2, "Bloodless", 20f)]
	public void DamageOverTimeRunsForItsSteps(string effect, int steps, string trait, float hpLeft)
	{
		Host.Fresh();
		Arena arena = new Arena();
		ObjectMonster monster = arena.Monster("Mummy", 20, 1, trait == "" ? null : new[] { trait });
		arena.Open();

		Modifier mod = monster.AddEffect(effect, 100, steps);
		for (int i = 0; i < steps + 2; i++)
			arena.Turn();

		Assert.Equal(hpLeft, monster.HP_VALUE);
		Assert.True(mod == null);
		Assert.Empty(monster.ObjectCoreEffects);
		Assert.Empty(Engine.Exceptions);
	}

	// The icons of a creature's effects sit in a row over it; when one ends the others close up.
	[Fact]
	public void EffectIconsCloseUpWhenOneEnds()
	{
		Host.Fresh();
		Arena arena = new Arena();
		ObjectMonster monster = arena.Monster("Scorpion", 20, 1);
		arena.Open();

		Modifier burn = monster.AddEffect("Burn", 100, 1);
		Modifier shock = monster.AddEffect("Shock", 100, -1);
		Assert.Equal(-40, burn.modifierRenderer.transform.localPosition.x);
		Assert.Equal(0, shock.modifierRenderer.transform.localPosition.x);
		arena.Turn();

		Assert.True(burn == null || burn.modifierRenderer == null);
		Assert.Equal(-40, shock.modifierRenderer.transform.localPosition.x);
		Assert.Equal(150, shock.modifierRenderer.transform.localPosition.y);
		Assert.Empty(Engine.Exceptions);
	}

	// The monster's AT after bomb hits of 3 on a monster of HP 10 and AT 2: Rage gives 1 for every hit it survives,
	// VitalPower 2 while its HP is above half.
	[Theory]
	[InlineData("Rage", 1, 3f)]
	[InlineData("Rage", 2, 4f)]
	[InlineData("VitalPower", 0, 4f)]
	[InlineData("VitalPower", 2, 2f)]
	public void TraitsChangeTheMonstersAttack(string trait, int hits, float at)
	{
		Host.Fresh();
		Arena arena = new Arena();
		ObjectMonster monster = arena.Monster("Kobold", 10, 2, new[] { trait });
		arena.Open();

		for (int i = 0; i < hits; i++)
			monster.RecieveDamageAction(new AttackData(3, ELEMENT.phys, 0, new List<MODIFIERTYPE> { MODIFIERTYPE.Bomb }));

		Assert.Equal(10 - 3 * hits, monster.HP_VALUE);
		Assert.Equal(at, monster.TakeRawDamage());
		Assert.Empty(Engine.Exceptions);
	}

	// DeathMark marks the hero while the opened monster lives (hits on the hero deal 2 more); an Explosive monster
	// blows up on death and its AT hits the hero as fire, still marked, before the mark goes.
	[Fact]
	public void ExplosiveMonsterBurstsOnTheMarkedHeroWhenKilled()
	{
		Host.Fresh();
		Arena arena = new Arena();
		ObjectHero hero = arena.dungeon.hero;
		GameObject blast = new GameObject("Bomb_Fire");
		blast.SetActive(false);
		Host.Prefab(blast);
		ObjectMonster monster = arena.Monster("Goblin", 10, 5, new[] { "Explosive", "DeathMark" });
		Assert.DoesNotContain(MODIFIERTYPE.DeathMark, hero.ObjectData.EffectStatusList);
		arena.Open();
		Assert.Contains(MODIFIERTYPE.DeathMark, hero.ObjectData.EffectStatusList);

		monster.RecieveDamageAction(new AttackData(50, ELEMENT.phys, 0, new List<MODIFIERTYPE> { MODIFIERTYPE.Bomb }));

		Assert.True(monster.ObjectData.isKilled);
		Assert.Equal(30 - (5 + 2 - 2), hero.HP_VAL);
		Assert.DoesNotContain(MODIFIERTYPE.DeathMark, hero.ObjectData.EffectStatusList);
		Host.RunUntil(() => false, 1.5f);
		Assert.Empty(Engine.Exceptions);
	}
}
