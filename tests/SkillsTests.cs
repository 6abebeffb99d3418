using UnityEngine;
using Xunit;

// The hero's skill book in a dungeon run: spell scrolls picked up charge its slots (block_spell calls
// ControllerSkills.AddSkillItem), and a charged skill is chosen and cast. The book's buttons broadcast their action
// ids (Button_listener): "event_openSkills", "useEvent_skill<button>", "event_useSkill".
public class SkillsTests
{
	static void Wait(float seconds)
	{
		Host.RunUntil(() => false, seconds);
	}

	// The vampire's arena: the effects a cast spawns, and a monster opened on its block.
	static Arena VampireArena(out ObjectMonster monster)
	{
		Arena arena = new Arena(HEROCLASS.Vampire);
		foreach (string id in new[] { "eff_cast", "eff_heal2" })
			Dungeon.PoolPrefab("pool_fx", id);
		Dungeon.PoolPrefab("pool_fx", "eff_batHit").AddComponent<ParticleSystem>().duration = 1f;
		monster = arena.Monster("Zombie", 10, 1);
		arena.Open();
		return arena;
	}

	[Fact]
	public void ChargedBatRushIsDescribedAndCastDrainingTheMonstersToHealTheHero()
	{
		Host.Fresh();
		ObjectMonster monster;
		Dungeon run = VampireArena(out monster).dungeon;
		ObjectHero hero = ObjectHero.Instance;
		hero.HP_VAL = 10;
		run.bar.AddCharge(1f);
		ControllerSkills.Instance.AddSkillItem(0, 1);
		ControllerSkills.Instance.AddSkillItem(0, 1);
		Assert.Equal(2, run.skillSlots[0].value);
		Assert.Equal("2 / 10", run.charges.text);

		Messenger.Broadcast("event_openSkills");
		Messenger.Broadcast("useEvent_skill1");
		Assert.Equal("Bat Rush", run.skillTitle.text);
		Assert.StartsWith("Bats strike every monster in sight for <#FF4D4DFF>2<#FFFFFFFF> damage (+20%", run.skillText.text);
		Messenger.Broadcast("event_useSkill");
		Wait(2.5f);

		Assert.Empty(Engine.Exceptions);
		Assert.Equal(8, monster.HP_VALUE);
		Assert.Equal(12, hero.HP_VAL);
		Assert.Equal(1, run.skillSlots[0].value);
		Assert.Equal("1 / 10", run.charges.text);
		// Each rush drains a fifth of the charge bar.
		Assert.Equal(4, run.bar.chargeAmount);
	}

	// A slot with no charge can't be cast; with one, the standard book shows the use button, which casts, and the
	// alternative one casts as the slot is chosen.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void OnlyAChargedSlotCasts(bool alternativeGui)
	{
		Host.Fresh();
		ObjectMonster monster;
		Dungeon run = VampireArena(out monster).dungeon;
		GlobalController.Instance.isAlternativeGui = alternativeGui;
		Messenger.Broadcast("event_openSkills");
		Messenger.Broadcast("useEvent_skill1");
		Wait(0.5f);
		Assert.False(run.skillUse.activeSelf);
		Assert.Equal(10, monster.HP_VALUE);

		ControllerSkills.Instance.AddSkillItem(0, 1);
		Messenger.Broadcast("useEvent_skill1");
		Wait(0.5f);
		Assert.Equal(!alternativeGui, run.skillUse.activeSelf);
		if (!alternativeGui)
			Messenger.Broadcast("event_useSkill");
		Wait(1.5f);
		Assert.Equal(9, monster.HP_VALUE);
		Assert.Equal(0, run.skillSlots[0].value);
		Assert.Empty(Engine.Exceptions);
	}

	// Charges stop at the hero's wisdom; a skill not learned yet (the slot's saved lock, read as the run sets up
	// the book) shows a question mark, takes no charge and is described as unknown.
	[Theory]
	[InlineData(false, 10)]
	[InlineData(true, 0)]
	public void ChargesStopAtWisdomAndALockedSkillTakesNone(bool locked, int charges)
	{
		Host.Fresh();
		ObjectMonster monster;
		Dungeon run = VampireArena(out monster).dungeon;
		SkillData.SkillDatas["BatsRush"].isLocked = locked;
		HeroGui.use.InitializeSkillsGui();
		for (int i = 0; i < 12; i++)
			ControllerSkills.Instance.AddSkillItem(0, 1);
		Assert.Equal(charges, run.skillSlots[0].value);
		Assert.Equal(charges < 10, ControllerSkills.Instance.CheckSpace(0));
		Assert.Equal(locked, run.skillSlots[0].transform.Find("question").gameObject.activeSelf);

		Messenger.Broadcast("event_openSkills");
		Messenger.Broadcast("useEvent_skill1");
		Assert.Equal(locked ? "Unknown skill" : "Bat Rush", run.skillTitle.text);
		Assert.Empty(Engine.Exceptions);
	}

	// A silenced hero can't open the book, and in the alternative book choosing the skill only makes the hero say
	// so: the charge stays.
	[Fact]
	public void SilenceKeepsTheBookShutAndTheChargeUnspent()
	{
		Host.Fresh();
		Host.DialogBlob();
		ObjectMonster monster;
		Dungeon run = VampireArena(out monster).dungeon;
		ControllerSkills.Instance.AddSkillItem(0, 1);
		ObjectHero.Instance.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Silence);

		Messenger.Broadcast("event_openSkills");
		Assert.False(run.book.isMenuWorking);
		GlobalController.Instance.isAlternativeGui = true;
		Messenger.Broadcast("useEvent_skill1");
		Wait(1f);
		Assert.Equal("Silence!", Host.BlobText());
		Assert.Equal(1, run.skillSlots[0].value);
		Assert.Equal(10, monster.HP_VALUE);
	}

	// The book of a level-up (opened as the tome opens it) raises one stat of four, for the run and the hero's
	// saved data: after a pick the four buttons hide, undo takes it back and shows them again.
	[Fact]
	public void LevelUpBookRaisesOneStatUntilUndoneAndSavesItForTheHero()
	{
		Host.Fresh();
		Dungeon run = new Dungeon(HEROCLASS.Paladin);
		MenuLevelUpBook prefab = Dungeon.Menu<MenuLevelUpBook>("MenuLevelUpBook");
		foreach (string f in new[] { "objUndo", "obj_button", "obj_tut" })
			Host.Set(prefab, f, new GameObject(f));
		Host.Set(prefab, "tMesh_description", new GameObject("description").AddComponent<tk2dTextMesh>());
		Host.Set(prefab, "bg_blackExtra", new GameObject("black_extra").AddComponent<tk2dSprite>());
		GameObject[] buttons = new GameObject[4];
		tk2dTextMesh[] values = new tk2dTextMesh[4];
		prefab.slots_attr = new SlotAttribute[4];
		for (int i = 0; i < 4; i++)
		{
			prefab.slots_attr[i] = new GameObject("attr" + i).AddComponent<SlotAttribute>();
			Host.Set(prefab.slots_attr[i], "txt_val", values[i] = new GameObject("val").AddComponent<tk2dTextMesh>());
			Host.Set(prefab.slots_attr[i], "obj_button", buttons[i] = new GameObject("button" + i));
		}
		ObjectHero hero = run.hero;
		HeroSpec spec = DataController.CurrentData.current_hero;
		float at = hero.AT_VAL, hp = hero.HP_VAL, specHp = spec.hVals["HP"].BaseValue;

		GlobalController.Instance.AddMenu("MenuLevelUpBook", null, true, "Menus");
		Messenger.Broadcast("atrAT_up");
		Wait(0.6f);
		Assert.Equal(at + 1, hero.AT_VAL);
		Assert.All(buttons, b => Assert.False(b.activeSelf));
		Assert.Equal((at + 1).ToString(), values[1].text);

		Messenger.Broadcast("event_UndoSkills");
		Wait(0.2f);
		Assert.Equal(at, hero.AT_VAL);
		Assert.All(buttons, b => Assert.True(b.activeSelf));
		Messenger.Broadcast("atrHP_up");
		Messenger.Broadcast("event_exitMenuSkills");
		Assert.Equal(hp + 15, hero.HP_VAL);
		// Giving up takes back only the pick that was kept.
		Assert.Equal((1, 0), (GameController.Instance.hpUp, GameController.Instance.atUp));

		// The next run reads the hero's saved data.
		GlobalController.Instance.InitializeSpecs();
		HeroSpec.Load();
		Assert.Equal(specHp + 15, HeroSpec.heroSpecs[(int)HEROCLASS.Paladin].hVals["HP"].BaseValue);
		Assert.Empty(Engine.Exceptions);
	}
}
