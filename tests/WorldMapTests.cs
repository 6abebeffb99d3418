using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class WorldMapTests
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

	// A monster as Resources holds it: its sprites with a shadow, its layers and its object.
	static void MonsterPrefab(string id)
	{
		GameObject monster = new GameObject(id);
		monster.SetActive(false);
		LayerBehaviourMonster layers = monster.AddComponent<LayerBehaviourMonster>();
		Part<SpriteRenderer>(monster, "body");
		layers.ShadowRenderer = Part<SpriteRenderer>(monster, "shadow");
		monster.AddComponent<ObjectMonster>().CenterPointTransform = monster.transform.Find("body");
		Host.Prefab(monster);
	}

	// The act map of the desert as its scene holds it: the map controller with its gold bar and menu
	// buttons, the map's events, the curtains that open it and its blocks, each block inactive until
	// the map wakes it; the dungeon's menu is the "Menus" pool's prefab.
	class MapScene
	{
		public GameObject root;
		public MapEventsDesert events;
		public ControllerGlobalMap controller;
		public readonly Dictionary<string, MapBlock> blocks = new Dictionary<string, MapBlock>();
		public readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
		readonly List<MapBlock> all = new List<MapBlock>();

		public MapScene()
		{
			root = new GameObject("globalmap");
			root.SetActive(false);
			GameObject map = Part(root, "controller");
			controller = map.AddComponent<ControllerGlobalMap>();
			BarController gold = Part<BarController>(map, "bar_gold");
			Host.Set(gold, "tmesh_value", Part<tk2dTextMesh>(gold.gameObject, "value"));
			Host.Set(controller, "bar_gold", gold);
			Host.Set(controller, "tr_buttonsParent", Part(map, "buttons").transform);
			Host.Set(controller, "btn_heroSprite", Part<tk2dSprite>(map, "btn_hero"));
			foreach (string id in new[] { "hr", "ar", "ms", "sk" })
			{
				GameObject b = Part(map, "btn_" + id);
				b.AddComponent<tk2dUIItem>();
				b.AddComponent<Button_listener>().SelfID = id;
				controller.globalButtons.Add(b.GetComponent<Button_listener>());
				buttons[id] = b;
			}
			Part<DungeonObjectManager>(root, "objects");

			GameObject ev = Part(root, "mapEvents");
			events = ev.AddComponent<MapEventsDesert>();
			events.worldType = WORLDTYPE.desert;
			events.tr_startMap = Part(ev, "startMap").transform;
			events.bossAnimator = Part<Animator>(ev, "boss");
			Host.Set(events, "boss_sprites", new List<SpriteRenderer>());

			MapBgHandler bg = Part<MapBgHandler>(root, "background");
			Host.Set(bg, "mapEvents", events);
			Host.Set(bg, "toScale", Part(bg.gameObject, "toScale").transform);
			Host.Set(bg, "tr_tentacles", Part(bg.gameObject, "tentacles").transform);
			foreach (string f in new[] { "trTOP_01", "trTOP_02", "tr_01", "tr_02", "tr_11", "tr_12" })
				Host.Set(bg, f, Part<tk2dSprite>(bg.gameObject, f));
			foreach (string f in new[] { "ps_stars", "ps_clouds", "ps_clouds2", "ps_skulls" })
			{
				ParticleSystem ps = Part<ParticleSystem>(bg.gameObject, f);
				ps.gameObject.SetActive(false);
				Host.Set(bg, f, ps);
			}
			MenuPrefab();
		}

		// A block at x, its sprites, its collider for taps and the blocks it opens.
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
			blocks[name] = block;
			all.Add(block);
			return block;
		}

		public MapBlockTower Tower(string dungeon, float x)
		{
			MapBlockTower tower = Block<MapBlockTower>(dungeon, x, 2);
			tower.dungeonNameID = dungeon;
			return tower;
		}

		public void Link(MapBlock from, params MapBlock[] to)
		{
			Host.Set(from, "linkedBlocks", new List<MapBlock>(to));
		}

		// The scene loads: the map starts with the first blocks given and its curtains open it.
		public void Open(params MapBlock[] first)
		{
			events.AllBlocks = all;
			Host.Set(events, "firstBlocksToOpen", new List<MapBlock>(first));
			root.SetActive(true);
		}

		// A tap on the block, as the mouse gives it.
		public void Tap(Component block)
		{
			Input.mousePosition = Camera.main.WorldToScreenPoint(block.transform.position);
			Input.SetMouseButton(0, true);
			Engine.Frame();
			Input.SetMouseButton(0, false);
			Engine.Frame();
		}

		// The dungeon's menu: the backdrop and panel any menu has, the hero icons, the labels and bar.
		public Transform menu;
		void MenuPrefab()
		{
			GameObject prefab = new GameObject("menu_chooseDungeon");
			prefab.SetActive(false);
			MenuChooseDungeon m = prefab.AddComponent<MenuChooseDungeon>();
			Host.Set(m, "obj_black", Part<tk2dSlicedSprite>(prefab, "black").gameObject);
			Host.Set(m, "obj_menu", Part(prefab, "menu"));
			List<tk2dBaseSprite> icons = new List<tk2dBaseSprite>();
			for (int i = 0; i < 6; i++)
				icons.Add(Part<tk2dSprite>(prefab, "icon_" + i));
			Host.Set(m, "spr_heroIcons", icons);
			foreach (string f in new[] { "spr_reward", "spr_cursor", "spr_bgDialog" })
				Host.Set(m, f, Part<tk2dSprite>(prefab, f));
			Host.Set(m, "spr_progressBar", Part<tk2dSlicedSprite>(prefab, "spr_progressBar"));
			foreach (string f in new[] { "tmesh_progressLevel", "tMesh_dLeib", "tMesh_dLevel", "tmesh_description", "tmesh_dungeonAmount" })
				Host.Set(m, f, Part<tk2dTextMesh>(prefab, f));
			Host.Set(m, "heroPoint", Part(prefab, "heroPoint").transform);
			PoolManager.Pools.Create("Menus").prefabs["menu_chooseDungeon"] = prefab.transform;
		}

		public Transform Menu(string id)
		{
			Transform t = PoolManager.Pools["Menus"].transform.Find(id + "(Clone)");
			return t != null && t.gameObject.activeSelf ? t : null;
		}
	}

	// A new game whose hero is the Paladin and who has seen the desert's intro, so its map opens the usual way.
	static void NewGame()
	{
		HeroesTests.StartGame();
		new DataController(0).CreateData();
		DataController.CurrentData.current_hero = HeroSpec.heroSpecs[0];
		HeroesTests.HeroPrefab("Paladin");
		foreach (string id in new[] { "Scarab", "Scorpion" })
			MonsterPrefab(id);
		DataController.CurrentData.maps.Add(new MapEventSpec(WORLDTYPE.desert, true, new List<MapBlockData>(), "NormalMapOpening"));
	}

	// The map opens, its first tower flies in and is saved as shown; a tap on it opens the dungeon's
	// menu with the dungeon's floors, name and strength; starting takes the hero into the desert run.
	[Fact]
	public void TowerOnTheActMapLeadsIntoItsDungeon()
	{
		Host.Fresh();
		NewGame();
		MapScene scene = new MapScene();
		MapBlockTower tower = scene.Tower("Desert_1", 0f);
		scene.Open(tower);

		Assert.True(Host.RunUntil(() => tower.gameObject.activeSelf, 5f));
		Host.RunUntil(() => false, 1f);
		Assert.Equal(WORLDTYPE.desert, DataController.CurrentData.currentWorldType);
		Assert.Equal(0f, tower.transform.position.y, 1);
		Assert.Equal("block_Tower", ((tk2dSprite)tower.GetComponentInChildren<tk2dSprite>()).CurrentSpriteName);
		MapEventSpec saved = DataController.CurrentData.maps.Find(m => m.worldType == WORLDTYPE.desert);
		Assert.True(saved.allBlocksData.Find(d => d.id == tower._id).isActivated);

		scene.Tap(tower);
		Transform menu = scene.Menu("menu_chooseDungeon");
		Assert.NotNull(menu);
		Assert.Equal("21", menu.Find("tmesh_dungeonAmount").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("0/21", menu.Find("tmesh_progressLevel").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("Scarab Dunes", menu.Find("tMesh_dLeib").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("Monsters: average", menu.Find("tMesh_dLevel").GetComponent<tk2dTextMesh>().text);
		Assert.Same(tower, GlobalController.Instance.selectedDungeon);

		Messenger.Broadcast("ClickStartGame");
		Assert.True(Host.RunUntil(() => Engine.RequestedLevel != null, 2f));
		Assert.Equal("game_desert", Engine.RequestedLevel);
		Assert.Equal("Desert_1", DataController.CurrentData.currentDungeonData.nameID);
		Assert.Equal(1, DataController.CurrentData.gameStatistics.data.BestHero[0]);
		Assert.Empty(Engine.Exceptions);
	}
}
