// Test helpers: what the engine would do for a test (fresh engine state, scene fields, running frames).
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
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
		// A story dialog queued by an earlier run's level would otherwise open on this test's map.
		GlobalController.DialogMapEvent = delegate { };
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

	// The "ModifierRenderer" prefab: the icon an effect shows over its creature, with its value and sprites.
	public static void EffectIcon(GameObject icon)
	{
		ModifierRenderer r = icon.AddComponent<ModifierRenderer>();
		Set(r, "textmesh_val", Child<tk2dTextMesh>(icon, "val"));
		Set(r, "sprite_modifier", Child<tk2dSprite>(icon, "icon"));
		Set(r, "sprite_back", Child<tk2dSprite>(icon, "back"));
	}

	public static T Child<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	// The persistent objects of the first scenes: the controller, the main camera, the fading overlay and
	// the cursor prefab the hero's class sets.
	public static void StartGame()
	{
		new GameObject("GlobalController").AddComponent<GlobalController>();
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0f, 0f, -1000f);
		GameObject flash = new GameObject("Flash");
		Set(flash.AddComponent<CameraFlash>(), "bg_flash", Child<tk2dSprite>(flash, "bg_flash"));
		GameObject cursor = new GameObject("Cursor");
		cursor.SetActive(false);
		cursor.AddComponent<tk2dSprite>();
		Prefab(cursor);
		Engine.Frame();
	}

	// A hero as Resources holds it under the spec's loadResourceID: the model's sprite and animator, its
	// layers and the hero's object with its data.
	public static GameObject HeroPrefab(string id)
	{
		GameObject hero = new GameObject(id);
		hero.SetActive(false);
		SpriteRenderer body = Child<SpriteRenderer>(hero, "body");
		body.gameObject.AddComponent<Animator>();
		hero.AddComponent<LayerBehaviourHero>();
		ObjectHero objectHero = hero.AddComponent<ObjectHero>();
		objectHero.CenterPointTransform = body.transform;
		objectHero.ObjectData = new ObjectDataHero { creature_id = id };
		hero.AddComponent<BoxCollider>();
		return Prefab(hero);
	}

	// The speech bubble prefab, Resources "DialogBlob", that maps, heroes and menus say their lines in;
	// BlobText is the line of the one shown.
	public static void DialogBlob()
	{
		GameObject blob = new GameObject("DialogBlob");
		blob.SetActive(false);
		BlobController c = blob.AddComponent<BlobController>();
		Set(c, "t_pointer", Child<Transform>(blob, "pointer"));
		Set(c, "spr_base", Child<tk2dSlicedSprite>(blob, "base"));
		Set(c, "baseTexts", new List<tk2dTextMesh> { Child<tk2dTextMesh>(blob, "text") });
		Prefab(blob);
	}

	public static string BlobText()
	{
		GameObject blob = GameObject.Find("DialogBlob(Clone)");
		return blob == null ? null : blob.GetComponentInChildren<tk2dTextMesh>().text;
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
	public tk2dTextMesh title, text, charges, tipTitle, tipText;
	public TMPro.TextMeshPro skillTitle, skillText;
	public readonly List<ButtonGameSkill> skillSlots = new List<ButtonGameSkill>();
	public GameObject skillUse;

	public Dungeon(HEROCLASS heroClass, SACKTYPE sack = SACKTYPE.big)
	{
		// The statics the last run's GameController cleared as it went (OnDisable) and a new one's Awake resets.
		Block.GlobalBlockOpenEvent = delegate { };
		GameController.BattleTurnEvent = delegate { };
		new GameObject("GlobalController").AddComponent<GlobalController>();
		Engine.Frame();
		DataController.CurrentData = new DataController(0).CreateData();
		GlobalController.Instance.AddSkillSpecs();
		DataController.CurrentData.current_hero = HeroSpec.heroSpecs[(int)heroClass];
		DataController.CurrentData.gameStatistics.data.sackType = sack;

		PoolManager.Pools.Create("pool_fx");
		PoolManager.Pools.Create("Menus");
		PoolManager.Pools.Create("DungeonMisc_pool");
		PoolPrefab("DungeonMisc_pool", "item_dummy").AddComponent<tk2dSprite>();
		foreach (string id in new[] { "DamageText", "EffectText" })
			PoolPrefab("DungeonMisc_pool", id).AddComponent<tk2dTextMesh>();
		foreach (string id in new[] { "efx_yellowFlow", "efx_redFlow", "efx_blueFlow", "efx_greenFlow" })
			PoolPrefab("pool_fx", id);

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
		// the run's first floor, as GenerateDungeon lists it (monsters count themselves on it)
		DungeonLevel.Instance.floors.Add(new DungeonFloor(1, DUNGEONFLOORTYPE.normal));

		GameObject barObj = Prefab("bar");
		bar = barObj.AddComponent<PaladinBar>();
		List<tk2dBaseSprite> pips = new List<tk2dBaseSprite>();
		for (int i = 0; i < 5; i++)
			pips.Add(new GameObject("charge" + i).AddComponent<tk2dSprite>());
		Host.Set(bar, "chargesSpriteList", pips);
		Host.Set(bar, "ps1", barObj.AddComponent<ParticleSystem>());
		Host.Set(bar, "ps2", new GameObject("ps2").AddComponent<ParticleSystem>());
		Host.Set(bar, "fill_bar", barObj.AddComponent<tk2dSlicedSprite>());
		bar.energyEmitterPosition = bar.transform;
		barObj.SetActive(true);

		// The tip a first found item opens.
		NewItemMenu tip = Menu<NewItemMenu>("tipNewItem");
		Host.Set(tip, "tMesh_leib", tipTitle = new GameObject("tip_title").AddComponent<tk2dTextMesh>());
		Host.Set(tip, "tMesh_descr", tipText = new GameObject("tip_text").AddComponent<tk2dTextMesh>());
		Host.Set(tip, "spr_icon", new GameObject("icon").AddComponent<tk2dSprite>());
		Host.Set(tip, "psNewItem", tip.gameObject.AddComponent<ParticleSystem>());
		// The tips the bag shows once: for the first big item, artifact and salvage.
		foreach (string id in new[] { "tip_bigItemsStack", "tip_artifact", "tip_charging" })
			Menu<MenuTip>(id).tmesh_list = new List<tk2dTextMesh>();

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
			bag.buttons.Add(Button("button" + i));
		for (int i = 0; i < 10; i++)
			(i < 6 ? slots : equip).Add(Slot(i, i < 6 ? EQUIPTYPE.Backpack : (EQUIPTYPE)(i - 5)));
		bag.list_btnItems = slots;
		bag.list_btnEquipItems = equip;
		bagRoot.SetActive(true);

		// The skill book, with a slot for each active skill of the hero (buttons numbered from 1).
		GameObject bookRoot = new GameObject("menu_skills");
		bookRoot.SetActive(false);
		book = bookRoot.AddComponent<ControllerSkills>();
		skillTitle = new GameObject("title").AddComponent<TMPro.TextMeshPro>();
		skillText = new GameObject("text").AddComponent<TMPro.TextMeshPro>();
		Host.Set(book, "list_menuTextMeshes", new List<TMPro.TextMeshPro> { skillTitle, skillText });
		Host.Set(book, "list_shadowSprites", new List<tk2dBaseSprite> { new GameObject("shadow0").AddComponent<tk2dSprite>(), new GameObject("shadow1").AddComponent<tk2dSprite>() });
		Host.Set(book, "shadowSpritePC", new GameObject("shadowPC").AddComponent<tk2dSprite>());
		GameObject bookMenu = new GameObject("obj_menu");
		new GameObject("bg").transform.parent = bookMenu.transform;
		Host.Set(book, "obj_menu", bookMenu);
		Host.Set(book, "obj_type", new GameObject("obj_type"));
		Host.Set(book, "spr_type", new GameObject("spr_type").AddComponent<tk2dSprite>());
		Host.Set(book, "tMesh_selectTarget", new GameObject("selectTarget").AddComponent<tk2dTextMesh>());
		charges = new GameObject("charges").AddComponent<tk2dTextMesh>();
		Host.Set(book, "tMesh_valsAmountIOS", charges);
		Host.Set(book, "tMesh_valsAmountPC", charges);
		GameObject pcBar = new GameObject("pc_description");
		SkillDescriptionBar description = pcBar.AddComponent<SkillDescriptionBar>();
		Host.Set(description, "spr_type", new GameObject("type").AddComponent<tk2dSprite>());
		Host.Set(description, "tm_leib", new GameObject("leib").AddComponent<TMPro.TextMeshPro>());
		Host.Set(description, "tm_description", new GameObject("description").AddComponent<TMPro.TextMeshPro>());
		Host.Set(book, "PcDescriptionBar", description);
		Button_listener skillUse = Button("use_skill");
		Host.Set(book, "buttons", new List<Button_listener> { Button("close_skills"), skillUse });
		this.skillUse = skillUse.gameObject;
		foreach (SkillData skill in DataController.CurrentData.current_hero.ReturnSkills().FindAll(sk => sk.skillType == SKILLTYPE.active))
			skillSlots.Add(SkillSlot(skillSlots.Count + 1));
		book.list_btnSkillsMobile = book.list_btnSkillsPC = skillSlots;
		bookRoot.SetActive(true);

		GameObject heroObj = new GameObject(DataController.CurrentData.current_hero.loadResourceID);
		heroObj.SetActive(false);
		hero = heroObj.AddComponent<ObjectHero>();
		hero.ObjectData = new ObjectDataHero();
		hero.ObjectData.creature_id = DataController.CurrentData.current_hero.heroID;
		hero.CenterPointTransform = new GameObject("center").transform;
		hero.HeroEffects = new List<Modifier>();
		heroObj.AddComponent<SkillReciever>();
		heroObj.AddComponent<UiHeroBehaviour>();
		heroObj.AddComponent<LayerBehaviourHero>();
		heroObj.AddComponent<DestructableBehaviour>();
		heroObj.AddComponent<AttackCreatureBehaviour>();
		new GameObject("animator").AddComponent<Animator>().transform.parent = heroObj.transform;
		foreach (string tag in new[] { "UI_hero_hp", "UI_hero_at", "UI_hero_sh" })
			new GameObject(tag) { tag = tag }.AddComponent<tk2dTextMesh>();
		heroObj.SetActive(true);
		heroObj.AddComponent<HeroDummy>().INI(hero.ObjectData.creature_id);
		hero.INITIALIZE();
		HeroGui.use.InitializeSkillsGui();
		Engine.Frame();
	}

	static Button_listener Button(string name)
	{
		GameObject b = new GameObject(name);
		b.AddComponent<tk2dUIItem>();
		return b.AddComponent<Button_listener>();
	}

	ButtonGameSkill SkillSlot(int id)
	{
		GameObject go = Prefab("skill" + id);
		ButtonGameSkill slot = go.AddComponent<ButtonGameSkill>();
		Host.Set(slot, "btnID", id);
		GameObject question = new GameObject("question");
		question.transform.parent = go.transform;
		Host.Set(slot, "questionMarkObj", question);
		Host.Set(slot, "icon_sprite", go.AddComponent<tk2dSprite>());
		Host.Set(slot, "obj_selecter", new GameObject("selecter"));
		Host.Set(slot, "icon_fade", new GameObject("fade").AddComponent<tk2dSprite>());
		GameObject glyph = new GameObject("glyph_based");
		glyph.transform.parent = go.transform;
		GameObject value = new GameObject("value");
		value.transform.parent = glyph.transform;
		value.AddComponent<tk2dTextMesh>();
		go.SetActive(true);
		return slot;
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

	// The menu prefab AddMenu spawns for id: the menu class with the backdrop and body every Menu_base has.
	public static T Menu<T>(string id) where T : Menu_base
	{
		GameObject prefab = Prefab(id);
		T menu = prefab.AddComponent<T>();
		Host.Set(menu, "obj_black", new GameObject("black").AddComponent<tk2dSlicedSprite>().gameObject);
		Host.Set(menu, "obj_menu", new GameObject("menu"));
		PoolManager.Pools["Menus"].prefabs[id] = prefab.transform;
		return menu;
	}

	// A prefab the pool holds under id, which returns itself to that pool.
	public static GameObject PoolPrefab(string pool, string id)
	{
		GameObject prefab = Prefab(id);
		ObjectPoolHandler handler = prefab.AddComponent<ObjectPoolHandler>();
		Host.Set(handler, "isManual", true);
		Host.Set(handler, "id", pool);
		PoolManager.Pools[pool].prefabs[id] = prefab.transform;
		return prefab;
	}

	public static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}
}

// The act map of the desert (or the first act's) as its scene holds it: the map controller with its gold bar and menu buttons,
// the map's events, the curtains (MapBgHandler) that open it and its blocks, each inactive until the map
// wakes it. The "Menus" pool holds the dungeon menu; the finished-dungeon menu, another job's, stands as an
// empty object.
class ActMap
{
	public GameObject root = new GameObject("globalmap");
	public MapEvents events;
	public ControllerGlobalMap controller;
	public readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
	readonly List<MapBlock> all = new List<MapBlock>();

	public ActMap(WORLDTYPE world = WORLDTYPE.desert)
	{
		root.SetActive(false);
		controller = Part<ControllerGlobalMap>(root, "controller");
		BarController gold = Part<BarController>(controller.gameObject, "bar_gold");
		Host.Set(gold, "tmesh_value", Part<tk2dTextMesh>(gold.gameObject, "value"));
		Host.Set(controller, "bar_gold", gold);
		Host.Set(controller, "tr_buttonsParent", Part(root, "buttons").transform);
		Host.Set(controller, "btn_heroSprite", Part<tk2dSprite>(root, "btn_hero"));
		foreach (string id in new[] { "hr", "ar", "ms", "sk" })
		{
			buttons[id] = Part<tk2dUIItem>(root, "btn_" + id).gameObject;
			controller.globalButtons.Add(buttons[id].AddComponent<Button_listener>());
			controller.globalButtons[controller.globalButtons.Count - 1].SelfID = id;
		}
		Part<DungeonObjectManager>(root, "objects");
		events = world == WORLDTYPE.undead ? Part<MapEventsUndead>(root, "mapEvents") : Part<MapEventsDesert>(root, "mapEvents");
		events.worldType = world;
		events.tr_startMap = Part(root, "startMap").transform;
		events.bossAnimator = Part<Animator>(root, "boss");
		Host.Set(events, "boss_sprites", new List<SpriteRenderer>());

		MapBgHandler bg = Part<MapBgHandler>(root, "background");
		Host.Set(bg, "mapEvents", events);
		foreach (string f in new[] { "toScale", "tr_tentacles" })
			Host.Set(bg, f, Part(root, f).transform);
		foreach (string f in new[] { "trTOP_01", "trTOP_02", "tr_01", "tr_02", "tr_11", "tr_12" })
			Host.Set(bg, f, Part<tk2dSprite>(root, f));
		foreach (string f in new[] { "ps_stars", "ps_clouds", "ps_clouds2", "ps_skulls" })
			Host.Set(bg, f, Part<ParticleSystem>(root, f));

		GameObject prefab = new GameObject("menu_chooseDungeon");
		prefab.SetActive(false);
		MenuChooseDungeon m = prefab.AddComponent<MenuChooseDungeon>();
		Host.Set(m, "obj_black", Part<tk2dSlicedSprite>(prefab, "black").gameObject);
		Host.Set(m, "obj_menu", Part(prefab, "menu"));
		Host.Set(m, "heroPoint", Part(prefab, "heroPoint").transform);
		List<tk2dBaseSprite> icons = new List<tk2dBaseSprite>();
		for (int i = 0; i < 6; i++)
			icons.Add(Part<tk2dSprite>(prefab, "icon_" + i));
		Host.Set(m, "spr_heroIcons", icons);
		foreach (string f in new[] { "spr_reward", "spr_cursor", "spr_bgDialog" })
			Host.Set(m, f, Part<tk2dSprite>(prefab, f));
		Host.Set(m, "spr_progressBar", Part<tk2dSlicedSprite>(prefab, "spr_progressBar"));
		foreach (string f in new[] { "tmesh_progressLevel", "tMesh_dLeib", "tMesh_dLevel", "tmesh_description", "tmesh_dungeonAmount" })
			Host.Set(m, f, Part<tk2dTextMesh>(prefab, f));
		SpawnPool menus = PoolManager.Pools.Create("Menus");
		menus.prefabs["menu_chooseDungeon"] = prefab.transform;
		menus.prefabs["menu_finishedDungeon"] = new GameObject("menu_finishedDungeon").transform;
		menus.prefabs["menu_finishedDungeon"].gameObject.SetActive(false);
	}

	// A story dialog of the map (MapEvents.dialogsList); it has no lines, so it ends once its bar is in.
	public void Dialog()
	{
		DialogControllerViewer viewer = Part<DialogControllerViewer>(root, "dialog");
		Host.Set(viewer, "obj_textBar", Part(viewer.gameObject, "bar").transform);
		Host.Set(viewer, "obj_arrow", Part(viewer.gameObject, "arrow"));
		Host.Set(viewer, "tmesh", Part<TMPro.TextMeshPro>(viewer.gameObject, "text"));
		events.dialogsList.Add(viewer);
	}

	// A block at x with its sprites and a collider for taps.
	public T Block<T>(string name, float x, int sprites = 1) where T : MapBlock
	{
		GameObject go = Part(root, name);
		go.SetActive(false);
		go.transform.position = new Vector3(x, 0f, 0f);
		go.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 100f);
		T block = go.AddComponent<T>();
		Host.Set(block, "_selfTransform", go.transform);
		List<tk2dBaseSprite> list = new List<tk2dBaseSprite>();
		for (int i = 0; i < sprites; i++)
			list.Add(Part<tk2dSprite>(go, "spr_" + i));
		Host.Set(block, "blockSprites", list);
		all.Add(block);
		return block;
	}

	public MapBlockTower Tower(string dungeon, float x, params MapBlock[] linked)
	{
		MapBlockTower tower = Block<MapBlockTower>(dungeon, x, 2);
		tower.dungeonNameID = dungeon;
		Host.Set(tower, "linkedBlocks", new List<MapBlock>(linked));
		return tower;
	}

	// The scene loads with these first blocks; its curtains then open the map.
	public void Open(params MapBlock[] first)
	{
		events.AllBlocks = all;
		Host.Set(events, "firstBlocksToOpen", new List<MapBlock>(first));
		root.SetActive(true);
		Xunit.Assert.True(Host.RunUntil(() => first[first.Length - 1].gameObject.activeSelf, 5f));
		Host.RunUntil(() => false, 1f);
	}

	public static void Tap(Component at)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(at.transform.position);
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Engine.Frame();
	}

	public static Transform Menu(string id)
	{
		Transform t = PoolManager.Pools["Menus"].transform.Find(id + "(Clone)");
		return t != null && t.gameObject.activeSelf ? t : null;
	}

	// A new game whose hero is the Paladin and who has seen the desert's intro, so its map opens the usual
	// way; Resources hold the hero and the desert's monsters.
	public static void NewGame()
	{
		Host.Fresh();
		Host.StartGame();
		Host.DialogBlob();
		new DataController(0).CreateData();
		DataController.CurrentData.current_hero = HeroSpec.heroSpecs[0];
		DataController.CurrentData.maps.Add(new MapEventSpec(WORLDTYPE.desert, true, new List<MapBlockData>(), "NormalMapOpening"));
		Host.HeroPrefab("Paladin");
		foreach (string id in new[] { "Scarab", "Scorpion", "Mummy", "SandMan", "Anubis", "SandWorm" })
		{
			GameObject monster = new GameObject(id);
			monster.SetActive(false);
			monster.AddComponent<LayerBehaviourMonster>().ShadowRenderer = Part<SpriteRenderer>(monster, "shadow");
			monster.AddComponent<ObjectMonster>().CenterPointTransform = monster.transform;
			Host.Prefab(monster);
		}
	}

	static GameObject Part(GameObject parent, string name) { return Host.Child<Transform>(parent, name).gameObject; }
	static T Part<T>(GameObject parent, string name) where T : Component { return Host.Child<T>(parent, name); }
}

// A floor of the dungeon scene around Dungeon's Paladin, as combat needs it: a row of blocks (the opened one the hero
// reaches from, the discovered one a monster stands on, a closed one behind it, and a protected block further off whose
// strikes pass turns), the camera taps go through (it takes the game-over shot), and the prefabs a fight spawns: the
// monster bar, the modifier icon, the cross, the holy shield, the floating texts and the ash a monster leaves. Monsters
// come from their prefab in Resources as the level spawns them (Block.SpawnMonster, through DungeonObjectManager).
class Arena
{
	public readonly Dungeon dungeon;
	public readonly Block near, home, far, wall;

	public Arena(HEROCLASS heroClass = HEROCLASS.Paladin)
	{
		// the game's static events as a dungeon scene starts with them: the last run's GameController cleared them in
		// OnDisable, the new one in Awake (the scene's GameController stays asleep here)
		GameController.BattleTurnEvent = delegate { };
		ObjectCore.OpenActionGlobal = delegate { };
		ObjectCore.GetDestroyedGlobal = delegate { };
		ObjectCore.AttackActionGlobal = delegate { };
		ObjectCore.AttackActionEvent = delegate { };
		Block.GlobalBlockOpenEvent = delegate { };
		Creature.CreatureCreatEvent = delegate { };
		dungeon = new Dungeon(heroClass);
		// a new floor, as GameController begins one
		Block.allBlocks.Clear();
		ObjectMonster.AllMonsterList.Clear();
		ObjectMonster.ActiveMonster_list.Clear();
		DataController.CurrentData.currentDungeonData = DungeonData.dungeonDatasDict[WORLDTYPE.undead][1];
		DataController.CurrentData.SetGameState("tip_armor", true);
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 0, -100);
		cam.AddComponent<Camera>().orthographicSize = 400;
		cam.AddComponent<MakeScreenShot>();
		Host.Set(HeroGui.use, "objs_shadows", new List<GameObject> { new GameObject("shadow"), new GameObject("shadow_dead") });
		new GameObject("DungeonObjectManager").AddComponent<DungeonObjectManager>();

		Asset("monster_bar").AddComponent<HpBarBase>();
		Host.EffectIcon(Asset("ModifierRenderer"));
		GameObject cross = Asset("cross");
		Host.Set(cross.AddComponent<CrossScript>(), "spr", cross.AddComponent<tk2dSprite>());
		PoolManager.Pools["DungeonMisc_pool"].prefabs["cross"] = cross.transform;
		foreach (string id in new[] { "DamageText", "EffectText" })
		{
			GameObject text = Asset(id);
			text.AddComponent<tk2dTextMesh>();
			Host.Set(text.AddComponent<ObjectPoolHandler>(), "isManual", true);
			PoolManager.Pools["DungeonMisc_pool"].prefabs[id] = text.transform;
		}
		GameObject shield = Asset("Holy_shield");
		Host.Child<Animator>(shield, "anim");
		PoolManager.Pools["pool_fx"].prefabs["Holy_shield"] = shield.transform;
		GameObject ash = Asset("block_ash");
		ash.AddComponent<ParentObject>();
		Host.Set(ash.AddComponent<LayerOrderManager>(), "spriteList", new List<Renderer> { ash.AddComponent<SpriteRenderer>() });

		near = MakeBlock(0, DUNGEONBLOCKSTATE.opened);
		home = MakeBlock(1, DUNGEONBLOCKSTATE.discovered);
		far = MakeBlock(2, DUNGEONBLOCKSTATE.undiscovered);
		wall = MakeBlock(4, DUNGEONBLOCKSTATE.discovered);
		wall.ChangeBlockToProtected(999);
	}

	static GameObject Asset(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		Engine.SetResource(name, go);
		return go;
	}

	static Block MakeBlock(int x, DUNGEONBLOCKSTATE state)
	{
		GameObject go = new GameObject("block_" + x);
		go.SetActive(false);
		go.transform.position = new Vector3(x * 150 - 300, 0, 0);
		go.AddComponent<BoxCollider>().size = new Vector3(140, 140, 1);
		Block b = go.AddComponent<Block>();
		b.x = x;
		b.BLOCKSTATE = state;
		Host.Set(b, "_layermask", (LayerMask)1);
		Host.Set(b, "sprite_block", Host.Child<tk2dSprite>(go, "sprite"));
		Host.Set(b, "sprite_shadow", Host.Child<tk2dSprite>(go, "shadow"));
		Host.Set(b, "blockSprites", new List<tk2dBaseSprite>());
		Block.fieldBlocks[0, x] = b;
		Block.allBlocks.Add(b);
		go.SetActive(true);
		return b;
	}

	// The monster's prefab (its data as set on it, its parts, ash as its only loot), spawned closed on the home block.
	public ObjectMonster Monster(string id, float hp, float at, string[] traits = null, Action<ObjectDataCreature> setup = null, MONSTERTYPE type = MONSTERTYPE.normal)
	{
		GameObject go = Asset(id);
		ObjectMonster m = go.AddComponent<ObjectMonster>();
		m.ObjectData = new ObjectDataCreature { creature_id = id, HP = hp, AT = at };
		m.ObjectData.traitsIds.AddRange(traits ?? new string[0]);
		if (setup != null)
			setup(m.ObjectData);
		m.CenterPointTransform = Host.Child<Transform>(go, "center");
		go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		go.AddComponent<UiMonsterBehaviour>().SetUiPrefab(Resources.Load("monster_bar") as GameObject);
		go.AddComponent<LayerBehaviourMonster>();
		go.AddComponent<DestructableBehaviour>();
		go.AddComponent<AttackCreatureBehaviour>();
		go.AddComponent<SkillReciever>();
		SpawnLootCreatureBehaviour loot = go.AddComponent<SpawnLootCreatureBehaviour>();
		loot.spawnOnlyFromEditor = true;
		Host.Set(loot, "NormalLoot", new List<SpawnLootContainer> { new SpawnLootContainer("block_ash", string.Empty, 100) });
		go.SetActive(true);
		return home.SpawnMonster(id, string.Empty, -100, false, type);
	}

	// A tap on the object's collider through the main camera.
	public static void Tap(GameObject target)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Engine.Frame();
	}

	// The home block tapped open; the monster's input wakes 0.81 s later.
	public void Open()
	{
		Tap(home.gameObject);
		Host.RunUntil(() => false, 1f);
	}

	// The hero taps the monster and the exchange of strikes plays out.
	public void Strike(ObjectMonster monster)
	{
		Tap(monster.gameObject);
		Host.RunUntil(() => false, 1.2f);
	}

	// A strike on the protected block: one turn passes.
	public void Turn()
	{
		Tap(wall.gameObject);
	}
}

// The run's scene ("game") for the dungeon floors: the block parent, the pools, the hero's GUI, bag and book, the rat,
// the quest manager (its questChance as the scene sets it) and the GameController, whose Start adds the level class and
// builds the floors. The prefabs it loads by name (hero, bar, blocks, their contents, monsters) stand in for Resources.
class DungeonRun
{
	public GameController game;

	// A prefab of the Resources folder: built inactive, its copies wake when made.
	public static GameObject Asset(string name, Action<GameObject> build = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		build?.Invoke(go);
		return Host.Prefab(go);
	}

	// A block's content: a ParentObject (or subclass) with a sprite its LayerOrderManager sorts.
	public static T Content<T>(string name) where T : ParentObject
	{
		return Asset(name, go =>
		{
			go.AddComponent<T>();
			Host.Set(go.AddComponent<LayerOrderManager>(), "spriteList", new List<Renderer> { go.AddComponent<tk2dSprite>().renderer });
		}).GetComponent<T>();
	}

	// The floor's blocks in the "DungeonMisc_pool" pool and their contents as Resources prefabs.
	public static void Floor()
	{
		GameObject block = Asset("block", go =>
		{
			Block b = go.AddComponent<Block>();
			tk2dSprite sprite = Host.Child<tk2dSprite>(go, "sprite");
			Host.Set(b, "sprite_block", sprite);
			Host.Set(b, "sprite_shadow", Host.Child<tk2dSprite>(go, "shadow"));
			Host.Set(b, "blockSprites", new List<tk2dBaseSprite>());
			Host.Set(go.AddComponent<LayerOrderManager>(), "spriteList", new List<Renderer> { sprite.renderer });
			go.AddComponent<BoxCollider>();
		});
		PoolManager.Pools["DungeonMisc_pool"].prefabs["block"] = block.transform;
		foreach (string fx in new[] { "efx_blockCrush_01", "efx_blockCrush_02", "efx_blockCrush_03" })
			PoolManager.Pools["DungeonMisc_pool"].prefabs[fx] = Asset(fx).transform;
		CrossScript cross = Asset("cross").AddComponent<CrossScript>();
		Host.Set(cross, "spr", cross.gameObject.AddComponent<tk2dSprite>());
		PoolManager.Pools["DungeonMisc_pool"].prefabs["cross"] = cross.transform;
		// The blocks' contents.
		BlockStart door = Content<BlockStart>("block_start");
		Host.Set(door, "spr_door", Host.Child<tk2dSprite>(door.gameObject, "door"));
		Host.Set(door, "spr_blink", Host.Child<tk2dSprite>(door.gameObject, "blink"));
		Host.Set(door, "anim_door", door.transform.Find("door").gameObject.AddComponent<tk2dSpriteAnimator>());
		Key key = Content<Key>("block_key");
		Host.Set(key, "key_transform", Host.Child<tk2dSprite>(key.gameObject, "key").transform);
		Host.Set(key, "objShadow", Host.Child<Transform>(key.gameObject, "shadow").gameObject);
		Host.Set(key, "anim", key.gameObject.AddComponent<ObjectAnimator>());
		Host.Set(key.GetComponent<ObjectAnimator>(), "_transform", key.transform.Find("key"));
		Host.Set(key, "boxCollider", key.gameObject.AddComponent<BoxCollider>());
		HexPortal portal = Content<HexPortal>("hex_dPortal");
		foreach (string f in new[] { "spr_blink", "spr_self", "spr_shadow", "spr_active" })
			Host.Set(portal, f, Host.Child<tk2dSprite>(portal.gameObject, f));
		foreach (string id in new[] { "block_meat", "block_coin", "block_bigGold", "block_bag", "block_spell0", "mortar", "chestBlueReward" })
			Content<ParentObject>(id);
		Content<BlockChasm>("block_chasm");
		Content<TrapChop>("block_chopper");
		Block_Crystall crystal = Content<Block_Crystall>("obj_crystall");
		Host.Set(crystal, "spr_item", crystal.GetComponent<tk2dSprite>());
		Host.Set(crystal, "animator", crystal.gameObject.AddComponent<tk2dSpriteAnimator>());
	}

	public DungeonRun(string level, float questChance = 0f, HEROCLASS heroClass = HEROCLASS.Vampire)
	{
		// The blocks and monsters of an earlier test left with their scene.
		Block.allBlocks.Clear();
		ObjectMonster.AllMonsterList.Clear();
		ObjectMonster.ActiveMonster_list.Clear();
		new GameObject("GlobalController").AddComponent<GlobalController>();
		Engine.Frame();
		new DataController(0).CreateData();
		GlobalController.Instance.AddSkillSpecs();
		DataController.CurrentData.current_hero = HeroSpec.heroSpecs[(int)heroClass];
		DataController.CurrentData.currentDungeonData = DungeonData.dungeonDatasDict.Values.SelectMany(l => l).First(d => d.nameID == level);
		DataController.CurrentData.currentWorldType = DataController.CurrentData.currentDungeonData.worldType;

		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		Host.Child<Transform>(new GameObject("Dungeon"), "dungeonBlocks");
		new GameObject("DungeonObjectManager").AddComponent<DungeonObjectManager>();
		foreach (string pool in new[] { "pool_fx", "Menus", "DungeonMisc_pool" })
			PoolManager.Pools.Create(pool);
		Floor();
		foreach (string text in new[] { "DamageText", "EffectText" })
		{
			GameObject t = Asset(text, go => { go.AddComponent<tk2dTextMesh>(); Host.Set(go.AddComponent<ObjectPoolHandler>(), "isManual", true); });
			PoolManager.Pools["DungeonMisc_pool"].prefabs[text] = t.transform;
		}
		foreach (string fx in new[] { "bat_fly", "efx_pickItem", "efx_mobDeath", "efx_meatSparks", "eff_aparkBlood", "eff_healBuff" })
			PoolManager.Pools["pool_fx"].prefabs[fx] = Asset(fx).transform;
		// The icon an effect shows over its creature (the hero's dagger makes its target bleed).
		Host.EffectIcon(Asset("ModifierRenderer"));

		foreach (MonsterSpec spec in MonsterSpec.monster_specsList)
			Asset(spec.id, go =>
			{
				ObjectMonster m = go.AddComponent<ObjectMonster>();
				m.ObjectData = new ObjectDataCreature { creature_id = spec.id, HP = 3, AT = 1 };
				m.CenterPointTransform = Host.Child<Transform>(go, "center");
				go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
				go.AddComponent<LayerBehaviourMonster>();
				go.AddComponent<DestructableBehaviour>();
				go.AddComponent<AttackCreatureBehaviour>();
				go.AddComponent<SkillReciever>();
			});

		// The hero and the GUI around it.
		Asset(DataController.CurrentData.current_hero.loadResourceID, go =>
		{
			ObjectHero hero = go.AddComponent<ObjectHero>();
			hero.ObjectData = new ObjectDataHero { creature_id = DataController.CurrentData.current_hero.heroID };
			hero.CenterPointTransform = Host.Child<Transform>(go, "center");
			go.AddComponent<SkillReciever>();
			go.AddComponent<UiHeroBehaviour>();
			go.AddComponent<LayerBehaviourHero>();
			go.AddComponent<DestructableBehaviour>();
			go.AddComponent<AttackCreatureBehaviour>();
			Host.Child<Animator>(go, "animator");
		});
		Asset("bar_vampire", go => { go.AddComponent<VampireBar>(); go.AddComponent<HeroBar>(); });
		foreach (string tag in new[] { "UI_hero_hp", "UI_hero_at", "UI_hero_sh" })
			new GameObject(tag) { tag = tag }.AddComponent<tk2dTextMesh>();
		GameObject gui = new GameObject("skillGuiHandler");
		gui.SetActive(false);
		HeroGui heroGui = gui.AddComponent<HeroGui>();
		Host.Set(heroGui, "obj_guiPC", Host.Child<Transform>(gui, "gui_pc").gameObject);
		Host.Set(heroGui, "obj_guiMobile", Host.Child<Transform>(gui, "gui_mobile").gameObject);
		Host.Set(heroGui, "hero_bag", Host.Child<tk2dSprite>(gui, "bag").transform);
		Host.Set(heroGui, "hero_book", Host.Child<tk2dSprite>(gui, "book").transform);
		Host.Set(heroGui, "hero_barsTransform", Host.Child<Transform>(gui, "bars"));
		foreach (string f in new[] { "tmesh_floor", "tmesh_hp", "tmesh_sh", "tmesh_meat", "tmesh_gold" })
			Host.Set(heroGui, f, Host.Child<tk2dTextMesh>(gui, f));
		Host.Set(heroGui, "bar_hp", Host.Child<tk2dClippedSprite>(gui, "bar_hp"));
		Host.Set(heroGui, "spr_morale", Host.Child<tk2dSprite>(gui, "morale"));
		heroGui.hero_place = Host.Child<Transform>(gui, "hero_place");
		Host.Child<Transform>(Host.Child<Transform>(gui, "Hero").gameObject, "chargeParent");
		gui.SetActive(true);

		GameObject bagRoot = new GameObject("menu_items");
		bagRoot.SetActive(false);
		ControllerItemsMenu bag = bagRoot.AddComponent<ControllerItemsMenu>();
		Host.Set(bag, "list_menuTextMeshes", new List<tk2dTextMesh> { Host.Child<tk2dTextMesh>(bagRoot, "title"), Host.Child<tk2dTextMesh>(bagRoot, "text") });
		Host.Set(bag, "list_shadowSprites", new List<tk2dBaseSprite> { Host.Child<tk2dSprite>(bagRoot, "shadow0"), Host.Child<tk2dSprite>(bagRoot, "shadow1") });
		foreach (string f in new[] { "btn_craft", "obj_menu", "obj_type" })
			Host.Set(bag, f, Host.Child<Transform>(bagRoot, f).gameObject);
		Host.Set(bag, "spr_type", Host.Child<tk2dSprite>(bagRoot, "spr_type"));
		Host.Set(bag, "tMesh_selectTarget", Host.Child<tk2dTextMesh>(bagRoot, "selectTarget"));
		Host.Set(bag, "boxCollider", bagRoot.AddComponent<BoxCollider>());
		bag.buttons = new List<Button_listener>();
		for (int i = 0; i < 10; i++)
		{
			ButtonGameItem slot = Host.Child<ButtonGameItem>(bagRoot, "slot" + i);
			Host.Set(slot, "btnID", i);
			slot.equipType = i < 6 ? EQUIPTYPE.Backpack : (EQUIPTYPE)(i - 5);
			Host.Set(slot, "icon_sprite", slot.gameObject.AddComponent<tk2dSprite>());
			Host.Set(slot, "obj_selecter", Host.Child<Transform>(slot.gameObject, "selecter").gameObject);
			Host.Set(slot, "obj_sprite", Host.Child<tk2dSprite>(slot.gameObject, "sprite"));
			tk2dTextMesh value = Host.Child<tk2dTextMesh>(slot.gameObject, "value");
			Host.Set(slot, "obj_value", value.gameObject);
			Host.Set(slot, "tMesh_value", value);
			(i < 6 ? bag.list_btnItems : bag.list_btnEquipItems).Add(slot);
		}
		bagRoot.SetActive(true);
		GameObject book = new GameObject("menu_skills");
		ControllerSkills skills = book.AddComponent<ControllerSkills>();
		Host.Set(skills, "list_menuTextMeshes", new List<TMPro.TextMeshPro> { Host.Child<TMPro.TextMeshPro>(book, "title"), Host.Child<TMPro.TextMeshPro>(book, "text") });
		Host.Set(skills, "tMesh_valsAmountIOS", Host.Child<tk2dTextMesh>(book, "amount"));

		// The tip the shut door shows, the achievement banner, the rat the achievements count and the quest manager.
		MenuTip tip = Dungeon.Menu<MenuTip>("tipKeyInfo");
		tip.tmesh_list = new List<tk2dTextMesh> { Host.Child<tk2dTextMesh>(tip.gameObject, "text") };
		AchievementHandler banner = Asset("AchievementBar").AddComponent<AchievementHandler>();
		foreach (string f in new[] { "tMesh_value", "tMesh_name", "tMesh_descr" })
			Host.Set(banner, f, Host.Child<tk2dTextMesh>(banner.gameObject, f));
		Host.Set(banner, "spr_iconReward", Host.Child<tk2dSprite>(banner.gameObject, "icon"));
		Host.Child<RatHandler>(new GameObject("rats"), "rat").gameObject.AddComponent<BoxCollider>();
		// The dungeon events' icon, the informer that shows an event and the darkness of the dark event.
		IconDescription icon = Asset("EventIcon").AddComponent<IconDescription>();
		icon.spr_icon = Host.Child<tk2dSprite>(icon.gameObject, "icon");
		GameObject informer = Dungeon.Prefab("LightInformer");
		GameEventInformer informerMenu = informer.AddComponent<GameEventInformer>();
		Host.Set(informerMenu, "spr_bg", Host.Child<tk2dSprite>(informer, "bg"));
		Host.Set(informerMenu, "tMesh_name", Host.Child<tk2dTextMesh>(informer, "name"));
		Host.Set(informerMenu, "tMesh_descr", Host.Child<tk2dTextMesh>(informer, "descr"));
		PoolManager.Pools["Menus"].prefabs["LightInformer"] = informer.transform;
		Asset("DeepDungeonShadow").AddComponent<EasySprite_Circle_Fade>();
		Host.Set(new GameObject("QuestManager").AddComponent<QuestManager>(), "questChance", questChance);

		GameObject scene = new GameObject("game");
		scene.SetActive(false);
		game = scene.AddComponent<GameController>();
		Host.Set(game, "spr_dungeonFader", Host.Child<tk2dSprite>(scene, "fader"));
		Host.Set(game, "parent_heroPlace", Host.Child<Transform>(scene, "heroPlace"));
		scene.SetActive(true);
	}

	// Runs until the floor's start block is open (the floor is up and the door shown).
	public static Block Started(float seconds = 8f)
	{
		Host.RunUntil(() => Block.allBlocks.Any(b => b.blockTypeChar == 'x' && b.BLOCKSTATE == DUNGEONBLOCKSTATE.opened && b.gameObject.activeSelf), seconds);
		Host.RunUntil(() => false, 0.5f);
		return Block.allBlocks.SingleOrDefault(b => b.blockTypeChar == 'x');
	}
}

// The hero choice of the main menu as the scene holds it: the arrows, the buttons, the labels,
// the stats panel and the tower prefab. The controller's object stays awake (it is found by name and
// its Update runs while the screen is hidden); its screen, the child "menu" the towers stand in, is
// MainMenu's first menu.
class ChooseScreen
{
	static GameObject Part(GameObject parent, string name) { return Host.Child<Transform>(parent, name).gameObject; }
	static T Part<T>(GameObject parent, string name) where T : Component { return Host.Child<T>(parent, name); }

	public GameObject root, panel, stats, btnChoose, btnProceed;
	public Transform notAllowed, left, right;
	public tk2dTextMesh name, notAvailable, hp, heroName;
	public Controller_menuChooseHero menu;

	public ChooseScreen()
	{
		foreach (string id in new[] { "Paladin", "Vampire", "Witch", "Bard" })
			Host.HeroPrefab(id);

		GameObject tower = new GameObject("prefab_tower");
		tower.SetActive(false);
		HeroTower heroTower = tower.AddComponent<HeroTower>();
		heroTower.parent_heroPlace = Part(tower, "heroPlace").transform;
		Host.Set(heroTower, "sprite_shield", Part<tk2dSprite>(tower, "shield"));
		Host.Set(heroTower, "sprite_tower", Part<tk2dSprite>(tower, "tower"));
		Host.Prefab(tower);

		root = new GameObject("menu_chooseHero");
		root.SetActive(false);
		menu = root.AddComponent<Controller_menuChooseHero>();
		left = Part(root, "arrow_left").transform;
		right = Part(root, "arrow_right").transform;
		Host.Set(menu, "ButtonsChoose", new[] { left, right });
		Host.Set(menu, "prefab_tower", tower);
		panel = Part(root, "menu");
		Host.Set(menu, "objMenu", panel);
		Host.Set(menu, "tmesh_nameLeib", name = Part<tk2dTextMesh>(root, "name"));
		btnChoose = Part(root, "btn_choose");
		btnProceed = Part(root, "btn_proceed");
		Host.Set(menu, "prefab_btnChoose", btnChoose);
		Host.Set(menu, "prefab_btnProceed", btnProceed);
		Host.Set(menu, "prefab_btnChange", Part(root, "btn_change"));
		Host.Set(menu, "prefab_mansion", Part(root, "btn_mansion"));
		Host.Set(menu, "tr_buttonBackMenu", Part(root, "btn_back").transform);
		Host.Set(menu, "audiomisc", Part<AudioSourcePro>(root, "audio"));
		menu.ObjNotAllowed = Part(root, "notAllowed").transform;
		menu.tmesh_notAvailable = Part<tk2dTextMesh>(root, "notAvailable");
		notAllowed = menu.ObjNotAllowed;
		notAvailable = menu.tmesh_notAvailable;

		// The stats panel: the hero's name and description, an HP bar and the weapon and armor buttons.
		stats = Part(root, "heroStats");
		stats.SetActive(false);
		Host.Set(menu, "obj_heroStats", stats);
		Hero_stats heroStats = stats.AddComponent<Hero_stats>();
		Host.Set(heroStats, "buttonHolder", Part(stats, "buttons").transform);
		Host.Set(heroStats, "tMesh_heroName", heroName = Part<tk2dTextMesh>(stats, "heroName"));
		Host.Set(heroStats, "tMesh_heroDescription", Part<tk2dTextMesh>(stats, "heroDescr"));
		Host.Set(heroStats, "tMesh_notify", Part<tk2dTextMesh>(Part(stats, "notify"), "text"));
		StatBarScript bar = Part<StatBarScript>(stats, "bar_hp");
		Host.Set(bar, "tMesh_value", hp = Part<tk2dTextMesh>(bar.gameObject, "value"));
		Host.Set(heroStats, "StatBars", new List<StatBarScript> { bar });
		List<ButtonSkill> items = new List<ButtonSkill>();
		foreach (string slot in new[] { "weapon", "armor" })
		{
			ButtonSkill b = Part<ButtonSkill>(stats, slot);
			Host.Set(b, "obj_lockState", Part(b.gameObject, "lock"));
			Host.Set(b, "spr_icon", Part<tk2dSprite>(b.gameObject, "icon"));
			Host.Set(b, "sprList", new List<tk2dBaseSprite>());
			Host.Set(b, "tMeshList", new List<tk2dTextMesh>());
			items.Add(b);
		}
		Host.Set(heroStats, "buttonItems", items);

		GameObject mainMenu = new GameObject("mainMenu");
		mainMenu.SetActive(false);
		MainMenu.Instance = mainMenu.AddComponent<MainMenu>();
		MainMenu.Instance.obj_menus = new List<GameObject> { panel, Part(mainMenu, "options") };
		MainMenu.Instance.obj_menus[1].SetActive(false);
		root.SetActive(true);
	}

	public HeroTower Tower(int i) { return HeroTower.heroTowerList[i]; }
}
