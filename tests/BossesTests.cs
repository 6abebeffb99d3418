using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class BossesTests
{
	static GameObject Part(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static T Part<T>(GameObject parent, string name) where T : Component
	{
		return Part(parent, name).AddComponent<T>();
	}

	// The dungeon scene at a grand boss level (the hero and bags of Host's Dungeon, the camera, the top GUI bar, the
	// skill book, the floor's blocks and fader) and the assets the level loads in its Awake: "BossGuiController" (the
	// fight's manager with two element spawn points and a hit button taken with the space key), the boss creature
	// (kept inactive as its prefab is) with its bar prefab and its body under it, "BossTutorial" and the "Objects"
	// pool's "BossElement".
	class BossScene
	{
		public DungeonLevel level;
		public BossHitButton button;

		public BossScene(Type levelType, string creatureId, Type bossType, bool tutorialSeen)
		{
			// A new scene: the last run's GameController cleared the battle turn listeners when it was disabled.
			GameController.BattleTurnEvent = delegate { };
			new Dungeon(HEROCLASS.Paladin).hero.gameObject.AddComponent<AttackCreatureBehaviour>();
			Host.DialogBlob();
			GameObject icon = new GameObject("ModifierRenderer");
			icon.SetActive(false);
			Host.EffectIcon(icon);
			Host.Prefab(icon);
			foreach (string id in new[] { "DamageText", "EffectText" })
			{
				GameObject text = Dungeon.Prefab(id);
				text.AddComponent<tk2dTextMesh>();
				text.AddComponent<ObjectPoolHandler>();
				PoolManager.Pools["DungeonMisc_pool"].prefabs[id] = text.transform;
			}
			Dungeon.Menu<MenuTip>("tip_armor").tmesh_list = new List<tk2dTextMesh>();
			DataController.CurrentData.SetGameState("boss_tutorial", !tutorialSeen);
			Camera camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			camera.orthographicSize = 384;
			camera.transform.position = new Vector3(0, 0, -500);
			new GameObject("guiUpBar") { tag = "guiUpBar" };
			new GameObject("skills").AddComponent<ControllerSkills>();
			new GameObject("objects").AddComponent<DungeonObjectManager>();
			Part(new GameObject("Dungeon"), "dungeonBlocks");
			Host.Set(GameController.Instance, "spr_dungeonFader", new GameObject("fader").AddComponent<tk2dSprite>());

			GameObject gui = new GameObject("BossGuiController");
			gui.SetActive(false);
			SceneManagerBoss manager = gui.AddComponent<SceneManagerBoss>();
			Host.Set(manager, "spawnPoints", new List<Transform> { Part(gui, "spawn0").transform, Part(gui, "spawn1").transform });
			GameObject hit = Part(gui, "hitButton");
			BossHitButton b = hit.AddComponent<BossHitButton>();
			Host.Set(b, "box", hit.AddComponent<BoxCollider>());
			Host.Set(b, "_keyCode", KeyCode.Space);
			Engine.SetResource("BossGuiController", gui);

			GameObject bar = new GameObject("BossBar");
			bar.SetActive(false);
			BossBarHandler handler = bar.AddComponent<BossBarHandler>();
			tk2dSlicedSprite fill = Part<tk2dSlicedSprite>(bar, "fill");
			Host.Set(handler, "sprites", new List<tk2dBaseSprite> { fill });
			Host.Set(handler, "sprite_bar", fill);
			Host.Set(handler, "spr_bgModifier", Part<tk2dSprite>(bar, "bgMod"));
			Host.Set(handler, "txt_mods", new List<tk2dTextMesh> { Part<tk2dTextMesh>(bar, "mod0"), Part<tk2dTextMesh>(bar, "mod1") });
			Host.Set(handler, "tMesh_name", Part<tk2dTextMesh>(bar, "name"));
			Host.Prefab(bar);

			GameObject creature = new GameObject(creatureId);
			creature.SetActive(false);
			ObjectMonster monster = creature.AddComponent<ObjectMonster>();
			monster.monsterType = MONSTERTYPE.boss;
			monster.ObjectData.creature_id = creatureId;
			monster.ObjectData.HP = 20;
			monster.ObjectData.AT = 3;
			monster.CenterPointTransform = Part(creature, "center").transform;
			creature.AddComponent<BoxCollider>().size = new Vector3(200, 200, 200);
			UiMonsterBehaviour ui = creature.AddComponent<UiMonsterBehaviour>();
			ui.SetUiPrefab(bar);
			Host.Set(ui, "nameID", creatureId);
			creature.AddComponent<LayerBehaviourMonster>();
			creature.AddComponent<InputBossCow>();
			creature.AddComponent<AttackCreatureBehaviour>();
			GameObject body = Part(creature, "body");
			BaseBossGameObject boss = (BaseBossGameObject)body.AddComponent(bossType);
			boss.bossAnimator = body.AddComponent<Animator>();
			boss.BossHpBarHandler = handler;
			Host.Set(boss, "shadow", Part<EasySprite_Circle_Fade>(creature, "shadow"));
			Host.Set(boss, "bossDataObject", monster);
			if (boss is BossGoblinGameObject)
				Host.Set(boss, "extraSpritesNose", new List<SpriteRenderer> { Part<SpriteRenderer>(body, "nose") });
			Engine.SetResource(creatureId, creature);

			GameObject tutorial = new GameObject("BossTutorial");
			tutorial.SetActive(false);
			BossTutorial pages = tutorial.AddComponent<BossTutorial>();
			GameObject mobile = Part(tutorial, "page_mobile");
			Host.Set(pages, "obj_pc", Part(tutorial, "page_pc"));
			Host.Set(pages, "obj_mobile", mobile);
			Host.Set(pages, "tutors", new[] { mobile, Part(tutorial, "page_1"), Part(tutorial, "page_2") });
			Host.Set(pages, "bg", Part(tutorial, "bg").transform);
			for (int i = 0; i < tutorial.transform.childCount; i++)
				tutorial.transform.GetChild(i).gameObject.SetActive(false);
			Host.Prefab(tutorial);

			GameObject element = new GameObject("BossElement") { tag = "BossElement" };
			element.SetActive(false);
			Host.Set(element.AddComponent<BossElement>(), "spr_element", element.AddComponent<tk2dSprite>());
			element.AddComponent<BoxCollider>();
			PoolManager.Pools.Create("Objects").prefabs["BossElement"] = element.transform;

			level = (DungeonLevel)new GameObject("level").AddComponent(levelType);
		}

		public GameObject Creature { get { return GameObject.Find(CreatureName); } }
		string CreatureName { get { return level is Forest_6 ? "BigGoblinKing(Clone)" : level is Desert_6 ? "BigBossPharaoh(Clone)" : "BigUndeadCow(Clone)"; } }
		public ObjectMonster Monster { get { return Creature.GetComponent<ObjectMonster>(); } }
		public Animator Animator { get { return Creature.transform.Find("body").GetComponent<Animator>(); } }

		// The boss floor starts: the level's BossEvent calls PerformBoss, and the intro runs until the boss can be hit.
		public void Fight()
		{
			level.PerformBoss();
			Host.RunUntil(() => false, 5f);
			button = GameObject.Find("BossGuiController(Clone)").GetComponentInChildren<BossHitButton>();
		}

		public List<BossElement> Falling()
		{
			Transform pool = PoolManager.Pools["Objects"].transform;
			List<BossElement> list = new List<BossElement>();
			for (int i = 0; i < pool.childCount; i++)
				if (pool.GetChild(i).gameObject.activeSelf)
					list.Add(pool.GetChild(i).GetComponent<BossElement>());
			return list;
		}
	}

	static void Click()
	{
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Host.RunUntil(() => false, 0.3f);
	}

	static void Turns(int n)
	{
		for (int i = 0; i < n; i++)
			GameController.BattleTurnEvent();
		Host.RunUntil(() => false, 0.5f);
	}

	// Forest_6 on its boss floor: the goblin king rises, gets its bar, the hero speaks, then, the first time, the
	// tutorial pages are turned and the elements start to fall from the spawn points.
	[Fact]
	public void GoblinKingRisesWithItsBarThenItsTutorialLetsTheElementsFall()
	{
		Host.Fresh();
		BossScene scene = new BossScene(typeof(Forest_6), "BigGoblinKing", typeof(BossGoblinGameObject), false);
		scene.level.PerformBoss();
		Host.RunUntil(() => false, 1f);
		Assert.Equal(GAMEMODE.bossLevel, GameController.Instance.gameMode);
		Assert.True(ControllerItemsMenu.Instance.isButtonBlocked);
		Assert.Equal(new Vector3(0, 85, 0), scene.Creature.transform.position);
		Assert.Null(scene.Creature.GetComponentInChildren<BossBarHandler>());

		Host.RunUntil(() => false, 0.6f);
		Assert.Equal("Goblin King", scene.Creature.GetComponentInChildren<BossBarHandler>().transform.Find("name").GetComponent<tk2dTextMesh>().text);
		Assert.Contains(scene.Monster, ObjectMonster.ActiveMonster_list);

		Assert.True(Host.RunUntil(() => GameObject.Find("BossTutorial(Clone)") != null, 3f));
		Assert.False(ControllerItemsMenu.Instance.isButtonBlocked);
		Assert.False(ControllerSkills.Instance.isButtonBlocked);
		Assert.False(DataController.CurrentData.GetGameState("boss_tutorial", true));
		Input.mousePosition = new Vector3(5000, 5000, 0);
		Click();
		Click();
		Assert.Empty(scene.Falling());
		Click();
		Assert.True(Host.RunUntil(() => scene.Falling().Count > 0, 1.5f));
		BossElement first = scene.Falling()[0];
		Assert.Equal(0f, first.transform.position.y);
		Host.RunUntil(() => false, 0.9f);
		Assert.Equal(-600f, first.transform.position.y, 1);
		Assert.Equal(20f, scene.Monster.HP_VALUE);
		Assert.Empty(Engine.Exceptions);
	}

	// The zombie cow's fight, tutorial seen: an element falls into the hit button's zone (the physics would send
	// OnTriggerEnter), then it is tapped with the button's key or it leaves untapped (OnTriggerExit). A heart heals
	// the hero by 5% of his base HP, a tapped skull or a tap on nothing makes the boss attack, an element let pass
	// makes the boss attack unless it is a skull.
	[Theory]
	[InlineData(TYPEBOSSELEMENT.heart, true, true, false)]
	[InlineData(TYPEBOSSELEMENT.skull, true, false, true)]
	[InlineData(null, true, false, true)]
	[InlineData(TYPEBOSSELEMENT.sword, false, false, true)]
	[InlineData(TYPEBOSSELEMENT.skull, false, false, false)]
	public void HitButtonResolvesWhatFallsIntoItsZone(TYPEBOSSELEMENT? kind, bool tapped, bool heals, bool bossAttacks)
	{
		Host.Fresh();
		BossScene scene = new BossScene(typeof(Undead_6), "BigUndeadCow", typeof(BossCowGameObject), true);
		scene.Fight();
		Assert.Null(GameObject.Find("BossTutorial(Clone)"));
		Assert.True(Host.RunUntil(() => scene.Falling().Count > 0, 1f));
		ObjectHero.Instance.HP_VAL = 20;

		BossElement element = scene.Falling()[0];
		if (kind != null)
		{
			element.element = kind.Value;
			scene.button.SendMessage("OnTriggerEnter", element.GetComponent<Collider>(), SendMessageOptions.RequireReceiver);
		}
		if (tapped)
		{
			Input.PressKey(KeyCode.Space);
			Engine.Frame();
		}
		else
			scene.button.SendMessage("OnTriggerExit", element.GetComponent<Collider>(), SendMessageOptions.RequireReceiver);
		Host.RunUntil(() => false, 0.2f);

		Assert.Equal(heals ? Mathf.Round(20f + ObjectHero.Instance.ReturnVital("HP").BaseValue * 0.05f) : 20f, ObjectHero.Instance.HP_VAL);
		Assert.Equal(bossAttacks, scene.Animator.triggersSet.Contains("attack"));
		Assert.Equal(kind == null, element.gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	// The goblin king roars on every fourth battle turn, silencing the hero; a dead king counts no turns.
	[Fact]
	public void GoblinKingRoarsEveryFourthTurnWhileAlive()
	{
		Host.Fresh();
		BossScene scene = new BossScene(typeof(Forest_6), "BigGoblinKing", typeof(BossGoblinGameObject), true);
		scene.Fight();
		// A roar lifts the nose over the boss (sorting layer 5) and sets it back to layer 2 a quarter second later.
		SpriteRenderer nose = scene.Creature.transform.Find("body/nose").GetComponent<SpriteRenderer>();
		Turns(3);
		Assert.Equal(0, nose.sortingLayerID);
		Assert.DoesNotContain("attack2", scene.Animator.triggersSet);
		Turns(1);
		Assert.Equal(2, nose.sortingLayerID);
		Assert.Contains("attack2", scene.Animator.triggersSet);
		Assert.NotNull(ObjectHero.Instance.GetComponent<Silence>());
		nose.sortingLayerID = 0;
		Turns(3);
		Assert.Equal(0, nose.sortingLayerID);
		Turns(1);
		Assert.Equal(2, nose.sortingLayerID);

		nose.sortingLayerID = 0;
		scene.Monster.ReturnObjectData().VitalParameteres.Params["HP"].CurrentValue = 0;
		Turns(8);
		Assert.Equal(0, nose.sortingLayerID);
		Assert.Empty(Engine.Exceptions);
	}

	// The pharaoh turns into Apophis once, when a hit leaves it at half its base HP or less, with a white blink of
	// the screen that fades away; only then do its roars start, on every fourth turn.
	[Fact]
	public void PharaohBecomesApophisAtHalfHealthAndOnlyThenRoars()
	{
		Host.Fresh();
		GameObject flash = new GameObject("Flash");
		tk2dSprite overlay = Host.Child<tk2dSprite>(flash, "bg_flash");
		Host.Set(flash.AddComponent<CameraFlash>(), "bg_flash", overlay);
		BossScene scene = new BossScene(typeof(Desert_6), "BigBossPharaoh", typeof(BossPharaonGameObject), true);
		scene.Fight();
		tk2dTextMesh name = scene.Creature.GetComponentInChildren<BossBarHandler>().transform.Find("name").GetComponent<tk2dTextMesh>();
		Assert.Equal("Pharaoh", name.text);
		scene.Monster.HP_VALUE = 11;
		Turns(4);
		Assert.Equal("Pharaoh", name.text);
		Assert.DoesNotContain("attack3", scene.Animator.triggersSet);

		scene.Monster.HP_VALUE = 10;
		Host.RunUntil(() => false, 0.5f);
		Assert.Equal("Apophis", name.text);
		Assert.Equal(0f, overlay.color.a);
		Assert.Contains("idle2", scene.Animator.triggersSet);
		Assert.Contains("grim", scene.Animator.triggersSet);
		Assert.Equal(3, scene.Creature.GetComponent<AttackCreatureBehaviour>().fx_attack.Length);
		Turns(3);
		Assert.DoesNotContain("attack3", scene.Animator.triggersSet);
		Turns(1);
		Assert.Contains("attack3", scene.Animator.triggersSet);
		Assert.Empty(Engine.Exceptions);
	}

	// The boss falls: the zombie cow to the hero's blows from the hit button (it rears up as its health passes two
	// thirds), the goblin king as its monster dies. No more elements fall, the hero's descriptions come back, and
	// the floor of coins rises around a portal that ends the dungeon.
	[Theory]
	[InlineData(typeof(Undead_6), "BigUndeadCow", typeof(BossCowGameObject))]
	[InlineData(typeof(Forest_6), "BigGoblinKing", typeof(BossGoblinGameObject))]
	public void FallenBossLeavesThePortalThatEndsTheDungeon(Type levelType, string creatureId, Type bossType)
	{
		Host.Fresh();
		BossScene scene = new BossScene(levelType, creatureId, bossType, true);
		DungeonRun.Floor();
		PoolManager.Pools["Menus"].prefabs["MenuGameOverWin"] = DungeonRun.Asset("MenuGameOverWin").transform;
		// The run stands on its boss floor.
		scene.level.floors.Add(scene.level.floor = new DungeonFloor(1, DUNGEONFLOORTYPE.boss));
		GameController.Instance.dungeonLevel = scene.level;
		PoolManager.Pools["pool_fx"].prefabs["efx_mobDeath"] = DungeonRun.Asset("efx_mobDeath").transform;
		scene.Fight();
		System.Reflection.FieldInfo described = typeof(HeroGui).GetField("isDescriptionAllowed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		Assert.False((bool)described.GetValue(HeroGui.use));
		if (bossType == typeof(BossCowGameObject))
		{
			tk2dSlicedSprite fill = scene.Creature.GetComponentInChildren<BaseBossGameObject>().BossHpBarHandler.transform.Find("fill").GetComponent<tk2dSlicedSprite>();
			for (int hit = 1; hit <= 20; hit++)
			{
				SceneManagerBoss.Instance.HeroAttackEvent();
				Host.RunUntil(() => false, 0.3f);
				Assert.Equal(hit >= 7, scene.Animator.triggersSet.Contains("attack2"));
				if (hit == 7)
					Assert.Equal(485f * 13 / 20, fill.dimensions.x, 1);
			}
			Assert.Contains("die", scene.Animator.triggersSet);
		}
		else
			scene.Monster.HP_VALUE = 0;
		Assert.False(SceneManagerBoss.Instance.SpawnElements);
		Assert.True((bool)described.GetValue(HeroGui.use));

		Assert.True(Host.RunUntil(() => Block.fieldBlocks[2, 2] != null && Block.fieldBlocks[2, 2].childObject != null, 2f));
		Host.RunUntil(() => false, 2f);
		Assert.Equal(8, Block.allBlocks.Count(b => b.gameObject.activeSelf && b.childObject != null && b.childObject.name.StartsWith("block_bigGold")));
		Block.fieldBlocks[2, 2].childObject.GetComponent<HexPortal>().ClickEvent();
		Host.RunUntil(() => false, 0.5f);
		Assert.NotNull(GameObject.Find("MenuGameOverWin(Clone)"));
		Assert.Empty(Engine.Exceptions);
	}
}
