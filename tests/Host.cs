// Test helpers: what the engine would do for a test (fresh engine state, scene fields, running frames).
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using PathologicalGames;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
	// A fresh engine with its own save folder, as on a new device.
	public static void Fresh()
	{
		Engine.Reset();
		Messenger.Cleanup();
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Engine.PersistentDataPath = dir;
	}

	// Hands a component the value the scene would have serialized into its field.
	public static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	// Makes a GameObject built while inactive into a prefab, an asset under its name as in the project's
	// Resources folder: the asset never wakes, its copies are active and wake when made.
	public static GameObject Prefab(GameObject built)
	{
		Engine.SetResource(built.name, built);
		built.SetActive(true);
		return built;
	}

	// Runs frames until the condition holds; false if it never did.
	public static bool RunUntil(Func<bool> done, float seconds = 10f)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++)
			Engine.Frame(1f / 60f);
		return done();
	}
}

// The dungeon scene as the hero's gear and spells need it: the persistent GlobalController, a new save slot playing the
// hero, the pools, the hero's GUI, the bag and skill book menus, the charge bar and the hero made as GameController.GenerateHero
// makes it (the run's GameController itself stays asleep: its Start would build the whole floor).
class Dungeon
{
	public ObjectHero hero;
	public ControllerItemsMenu bag;
	public ControllerSkills book;
	public PaladinBar bar;
	public readonly List<ButtonGameItem> slots = new List<ButtonGameItem>(), equip = new List<ButtonGameItem>();
	public tk2dTextMesh title, text;

	public Dungeon(HEROCLASS heroClass)
	{
		new GameObject("GlobalController").AddComponent<GlobalController>();
		Engine.Frame();
		DataController.CurrentData = new DataController(0).CreateData();
		GlobalController.Instance.AddSkillSpecs();
		DataController.CurrentData.current_hero = HeroSpec.heroSpecs[(int)heroClass];

		PoolManager.Pools.Create("pool_fx");
		PoolManager.Pools.Create("Menus");
		GameObject dummy = Prefab("item_dummy");
		dummy.AddComponent<tk2dSprite>();
		Host.Set(dummy.AddComponent<ObjectPoolHandler>(), "isManual", true);
		PoolManager.Pools.Create("DungeonMisc_pool").prefabs["item_dummy"] = dummy.transform;

		GameObject gui = new GameObject("skillGuiHandler");
		gui.SetActive(false);
		HeroGui heroGui = gui.AddComponent<HeroGui>();
		Host.Set(heroGui, "obj_guiPC", new GameObject("gui_pc"));
		Host.Set(heroGui, "obj_guiMobile", new GameObject("gui_mobile"));
		Host.Set(heroGui, "hero_bag", new GameObject("bag").AddComponent<tk2dSprite>().transform);
		Host.Set(heroGui, "hero_book", new GameObject("book").AddComponent<tk2dSprite>().transform);
		heroGui.hero_place = new GameObject("hero_place").transform;
		foreach (string f in new[] { "tmesh_hp", "tmesh_sh", "tmesh_meat", "tmesh_gold" })
			Host.Set(heroGui, f, new GameObject(f).AddComponent<tk2dTextMesh>());
		Host.Set(heroGui, "bar_hp", new GameObject("bar_hp").AddComponent<tk2dClippedSprite>());
		gui.SetActive(true);

		GameObject game = new GameObject("game");
		game.SetActive(false);
		GameController.Instance = game.AddComponent<GameController>();
		DungeonLevel.Instance = GameController.Instance.dungeonLevel = game.AddComponent<Undead_1>();
		DungeonLevel.Instance.nameID = "Undead_1";

		bar = new GameObject("bar").AddComponent<PaladinBar>();
		Host.Set(bar, "chargesSpriteList", new List<tk2dBaseSprite>());
		bar.energyEmitterPosition = bar.transform;

		GameObject bagRoot = new GameObject("menu_items");
		bagRoot.SetActive(false);
		bag = bagRoot.AddComponent<ControllerItemsMenu>();
		title = new GameObject("title").AddComponent<tk2dTextMesh>();
		text = new GameObject("text").AddComponent<tk2dTextMesh>();
		Host.Set(bag, "list_menuTextMeshes", new List<tk2dTextMesh> { title, text });
		Host.Set(bag, "list_shadowSprites", new List<tk2dBaseSprite> { new GameObject("shadow0").AddComponent<tk2dSprite>(), new GameObject("shadow1").AddComponent<tk2dSprite>() });
		Host.Set(bag, "btn_craft", new GameObject("btn_craft"));
		Host.Set(bag, "obj_menu", new GameObject("obj_menu"));
		Host.Set(bag, "obj_type", new GameObject("obj_type"));
		Host.Set(bag, "spr_type", new GameObject("spr_type").AddComponent<tk2dSprite>());
		Host.Set(bag, "tMesh_selectTarget", new GameObject("selectTarget").AddComponent<tk2dTextMesh>());
		Host.Set(bag, "boxCollider", bagRoot.AddComponent<BoxCollider>());
		bag.buttons = new List<Button_listener>();
		for (int i = 0; i < 3; i++)
			bag.buttons.Add(new GameObject("button" + i).AddComponent<Button_listener>());
		for (int i = 0; i < 10; i++)
			(i < 6 ? slots : equip).Add(Slot(i, i < 6 ? EQUIPTYPE.Backpack : (EQUIPTYPE)(i - 5)));
		bag.list_btnItems = slots;
		bag.list_btnEquipItems = equip;
		bagRoot.SetActive(true);

		GameObject heroObj = new GameObject(DataController.CurrentData.current_hero.loadResourceID);
		heroObj.SetActive(false);
		hero = heroObj.AddComponent<ObjectHero>();
		hero.ObjectData = new ObjectDataHero();
		hero.ObjectData.creature_id = DataController.CurrentData.current_hero.heroID;
		hero.CenterPointTransform = new GameObject("center").transform;
		heroObj.AddComponent<SkillReciever>();
		heroObj.AddComponent<UiHeroBehaviour>();
		heroObj.AddComponent<LayerBehaviourHero>();
		heroObj.AddComponent<DestructableBehaviour>();
		new GameObject("animator").AddComponent<Animator>().transform.parent = heroObj.transform;
		foreach (string tag in new[] { "UI_hero_hp", "UI_hero_at", "UI_hero_sh" })
			new GameObject(tag) { tag = tag }.AddComponent<tk2dTextMesh>();
		heroObj.SetActive(true);
		heroObj.AddComponent<HeroDummy>().INI(hero.ObjectData.creature_id);
		hero.INITIALIZE();
		Engine.Frame();
	}

	ButtonGameItem Slot(int id, EQUIPTYPE type)
	{
		GameObject go = new GameObject("slot" + id);
		go.SetActive(false);
		ButtonGameItem slot = go.AddComponent<ButtonGameItem>();
		Host.Set(slot, "btnID", id);
		slot.equipType = type;
		Host.Set(slot, "icon_sprite", go.AddComponent<tk2dSprite>());
		Host.Set(slot, "obj_selecter", new GameObject("selecter"));
		Host.Set(slot, "obj_sprite", new GameObject("sprite").AddComponent<tk2dSprite>());
		GameObject value = new GameObject("value");
		Host.Set(slot, "obj_value", value);
		Host.Set(slot, "tMesh_value", value.AddComponent<tk2dTextMesh>());
		go.SetActive(true);
		return slot;
	}

	public static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}
}
