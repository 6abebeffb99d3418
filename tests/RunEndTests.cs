using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class RunEndTests
{
	static T Part<T>(Component parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	// Hands the prefab a child of the type for each field, named after it.
	static void Fields<T>(Component menu, params string[] fields) where T : Component
	{
		foreach (string f in fields)
			Host.Set(menu, f, Part<T>(menu, f));
	}

	static string Text(Transform menu, string path) { return menu.Find(path).GetComponent<tk2dTextMesh>().text; }

	static Transform Shown(string id) { return PoolManager.Pools["Menus"].transform.Find(id + "(Clone)"); }

	// A run in the dungeon scene (Host's Dungeon) at the level, the camera and its fader, the spoils' "icon_item".
	static DungeonLevel Run(Type levelType, string dungeon)
	{
		new Dungeon(HEROCLASS.Paladin);
		Host.DialogBlob();
		Fader();
		GameObject icon = Dungeon.Prefab("icon_item");
		icon.AddComponent<tk2dSprite>();
		PoolManager.Pools.Create("Objects").prefabs["icon_item"] = icon.transform;
		Part<Transform>(new GameObject("Dungeon").transform, "dungeonBlocks");

		DataController.CurrentData.currentWorldType = WORLDTYPE.undead;
		DataController.CurrentData.currentDungeonData = DungeonData.dungeonDatasDict[WORLDTYPE.undead].Find(d => d.nameID == dungeon);
		DungeonLevel level = (DungeonLevel)new GameObject("level").AddComponent(levelType);
		GameController.Instance.dungeonLevel = level;
		// What the run's GameController does with the level's save when it wakes (OnEnable) and starts (Start).
		GlobalController.Instance.LevelSaveController.Initialize();
		GlobalController.Instance.LevelSaveController.returnIfLoading();
		return level;
	}

	static void Fader()
	{
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		GameObject fader = new GameObject("CameraFlash");
		fader.SetActive(false);
		CameraFlash flash = fader.AddComponent<CameraFlash>();
		Fields<tk2dTextMesh>(flash, "tmesh_loading", "tmesh_tip");
		Fields<tk2dSprite>(flash, "bg_flash");
		fader.SetActive(true);
	}

	// The game over menu prefab: rows for floors, kills, coins, steps and killer; title, spoils, skull, button.
	static void GameOverMenu(string id, bool win)
	{
		Menu_GameOver menu = Dungeon.Menu<Menu_GameOver>(id);
		Host.Set(menu, "gameWin", win);
		List<Transform> rows = Enumerable.Range(0, 5).Select(i => Part<Transform>(menu, "row" + i)).ToList();
		Host.Set(menu, "obj_stats", rows.Select(r => r.gameObject).ToList());
		Host.Set(menu, "tMesh_vals", rows.Select(r => Part<tk2dTextMesh>(r, "value")).ToList());
		Host.Set(menu, "tMesh_names", rows.Select(r => Part<tk2dTextMesh>(r, "name")).ToList());
		Host.Set(menu, "sprFlashes", rows.Select(r => (tk2dBaseSprite)Part<tk2dSprite>(r, "flash")).ToList());
		Fields<tk2dTextMesh>(menu, "tMesh_dLeib");
		Fields<Transform>(menu, "parentSpoils", "obj_photo");
		foreach (string f in new[] { "obj_button", "obj_txtNoSpoils", "obj_skull" })
			Host.Set(menu, f, Part<Transform>(menu, f).gameObject);
		Host.Set(menu, "animSkull", menu.transform.Find("obj_skull").gameObject.AddComponent<Animator>());
	}

	// The hero starved on the crypt's fourth floor: the game over menu (as GameController.event_gameOver opens it)
	// counts up the run, sells his potion, names the cause, the skull speaks; proceeding records the run and fades
	// back to the act's map.
	[Fact]
	public void StarvedHeroSeesHisRunSellsHisSpoilsAndReturnsToTheMap()
	{
		Host.Fresh();
		DungeonLevel level = Run(typeof(Undead_1), "Undead_1");
		GameOverMenu("MenuGameOver", false);
		GameController run = GameController.Instance;
		run.stats_floorCleared = 3; run.stats_monstersKilled = 5; run.stats_coinsEarned = 10; run.stats_steps = 40;
		run.stats_killedBy = "Starvation";
		level.currentFloor = 4;
		run.TryAddItemToInvetory("HealPotionAlchemist");
		Host.RunUntil(() => false, 1f);
		int price = GlobalController.Instance.ReturnNewItem("HealPotionAlchemist").sell_value;
		int gold = ObjectHero.Instance.Gold_VALUE;
		DungeonData crypt = DataController.CurrentData.currentDungeonData;
		int kills = crypt.amount_monstersKilled;

		GlobalController.Instance.AddMenu("MenuGameOver", null, false, "Menus");
		Transform menu = Shown("MenuGameOver");
		Assert.Equal("Crypt Halls", Text(menu, "tMesh_dLeib"));
		Assert.False(menu.Find("obj_button").gameObject.activeSelf);
		Host.RunUntil(() => false, 2.8f);
		Assert.Equal(new[] { "3", "5", (10 + price).ToString(), "40" }, Enumerable.Range(0, 4).Select(i => Text(menu, "row" + i + "/value")));
		Assert.Equal(gold + price, ObjectHero.Instance.Gold_VALUE);
		Assert.Equal(1, menu.Find("parentSpoils").childCount);
		Host.RunUntil(() => false, 1.2f);
		Assert.Equal("Died of starvation", Text(menu, "row4/value"));
		Assert.NotNull(GameObject.Find("DialogBlob(Clone)"));
		Assert.True(menu.Find("obj_button").gameObject.activeSelf);

		Messenger.Broadcast("gameover_proceed");
		Assert.Equal(kills + 5, crypt.amount_monstersKilled);
		Assert.Equal(4, crypt.heroesProgressDieLevel[HEROCLASS.Paladin]);
		Assert.Contains(3, crypt.FloorDieProgress[HEROCLASS.Paladin]);
		Assert.False(crypt.isFinished);
		Assert.True(Host.RunUntil(() => Engine.RequestedLevel != null, 3f));
		Assert.Equal("globalmap", Engine.RequestedLevel);
		Assert.Equal(0, level.currentFloor);
		Assert.Empty(Engine.Exceptions);
	}

	// The portal's click ends the level (DungeonFinished opens "MenuGameOverWin"): no cause, no skull talk; proceeding
	// marks the dungeon finished for the hero, counted among the finished dungeons the first time only.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void FinishedDungeonIsCountedOnlyTheFirstTime(bool finishedBefore)
	{
		Host.Fresh();
		DungeonLevel level = Run(typeof(Undead_1), "Undead_1");
		GameOverMenu("MenuGameOverWin", true);
		DungeonData crypt = DataController.CurrentData.currentDungeonData;
		crypt.isFinished = finishedBefore;
		int finished = DataController.CurrentData.gameStatistics.data.dungeonsFinished;

		level.DungeonFinished();
		Transform menu = Shown("MenuGameOverWin");
		Assert.True(Host.RunUntil(() => menu.Find("obj_button").gameObject.activeSelf, 4f));
		Host.RunUntil(() => false, 1f);
		Assert.Null(GameObject.Find("DialogBlob(Clone)"));
		Assert.Equal("", Text(menu, "row4/value"));

		Messenger.Broadcast("gameover_proceed");
		Assert.True(crypt.isFinished);
		Assert.True(crypt.heroesProgress[HEROCLASS.Paladin]);
		Assert.Empty(crypt.FloorDieProgress[HEROCLASS.Paladin]);
		Assert.Equal(finishedBefore ? finished : finished + 1, DataController.CurrentData.gameStatistics.data.dungeonsFinished);
		Assert.True(Host.RunUntil(() => Engine.RequestedLevel != null, 3f));
		Assert.Empty(Engine.Exceptions);
	}

	// Undead_1 won on a new game: proceeding queues the armory's story dialog and fades to the first act's map. Its own
	// events class opens it: the dialog shows, its end shows the armory button, then the finished tower opens the land
	// it links, saved with the first act's map.
	[Fact]
	public void WonFirstDungeonOpensTheFirstActsMapWithItsStoryDialog()
	{
		Host.Fresh();
		DungeonLevel level = Run(typeof(Undead_1), "Undead_1");
		GameOverMenu("MenuGameOverWin", true);
		Host.RunUntil(() => false, 5f); // the run's first seconds: the hero settles in
		level.DungeonFinished();
		Assert.True(Host.RunUntil(() => Shown("MenuGameOverWin").Find("obj_button").gameObject.activeSelf, 4f));
		Messenger.Broadcast("gameover_proceed");
		Assert.True(Host.RunUntil(() => Engine.RequestedLevel == "globalmap", 3f));
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		Engine.Frame();

		ActMap scene = new ActMap(WORLDTYPE.undead);
		scene.Dialog();
		scene.Dialog();
		MapBlockTower next = scene.Tower("Undead_2", 200f);
		MapBlockTower tower = scene.Tower("Undead_1", 0f, next);
		scene.Open(tower);
		Assert.Same(scene.events, MapEvents.Instance);
		Assert.True(Host.RunUntil(() => scene.buttons["ar"].activeSelf, 2f));
		Assert.False(next.gameObject.activeSelf);
		Assert.True(Host.RunUntil(() => next.gameObject.activeSelf, 4f));
		MapEventSpec map = DataController.CurrentData.maps.Find(m => m.worldType == WORLDTYPE.undead);
		Assert.True(map.allBlocksData.Find(d => d.id == next._id).isActivated);
		Assert.Empty(Engine.Exceptions);
	}

	// Stand-in for the score server on this machine: SendScore.php adds name and seed, GetScore.php lists the rows.
	sealed class ScoreServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		public readonly string Url;
		public readonly List<string> Rows = new List<string>();

		public ScoreServer(IEnumerable<string> rows)
		{
			Rows.AddRange(rows);
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			listener.Prefixes.Add(Url);
			listener.Start();
			new Thread(() =>
			{
				HttpListenerContext c;
				while ((c = Next()) != null)
				{
					string answer = "OK";
					lock (Rows)
						if (c.Request.Url.AbsolutePath == "/SendScore.php")
							Rows.Add(c.Request.QueryString["name"] + "|rw_s|" + c.Request.QueryString["score"]);
						else
							answer = string.Concat(Rows.Select(r => r + "\n"));
					byte[] bytes = Encoding.UTF8.GetBytes(answer);
					c.Response.OutputStream.Write(bytes, 0, bytes.Length);
					c.Response.Close();
				}
			}) { IsBackground = true }.Start();
		}

		HttpListenerContext Next() { try { return listener.GetContext(); } catch (Exception) { return null; } }
		public void Dispose() { listener.Close(); }
	}

	// The "HighScoreTablet" scene; the tablet's server address (a field of the code) points at the stand-in.
	static TMPro.TextMeshPro Tablet(string url)
	{
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		GameObject scene = new GameObject("HighScoreTablet");
		scene.SetActive(false);
		HighScoreTabletController tablet = scene.AddComponent<HighScoreTabletController>();
		Fields<TMPro.TextMeshPro>(tablet, "tmesh_loadScoreText", "tmesh_timesText");
		Fields<Transform>(tablet, "bottomMenuTransform");
		Host.Set(tablet, "getScoreurl", url + "GetScore.php");
		scene.SetActive(true);
		return scene.transform.Find("tmesh_loadScoreText").GetComponent<TMPro.TextMeshPro>();
	}

	static bool Wait(Func<bool> done)
	{
		for (int i = 0; i < 2000 && !done(); i++)
		{
			Engine.Frame();
			Thread.Sleep(2);
		}
		return done();
	}

	// The endless run's end (the debug key's "MenuEndlessMode"): proceeding once a name is typed sends it with the
	// player's seed to the score server; the tablet scene lists the top ten and, below a divider, the player's row.
	[Fact]
	public void EndlessHeroSignsHisNameAndFindsItOnTheHighScoreTablet()
	{
		Host.Fresh();
		using ScoreServer server = new ScoreServer(Enumerable.Range(1, 11).Select(i => "Hero" + i + "|rw_s|" + i));
		Run(typeof(Undead_1), "Undead_1");
		GlobalController.Instance.addScoreUrl = server.Url + "SendScore.php?";
		GameOverEndless prefab = Dungeon.Menu<GameOverEndless>("MenuEndlessMode");
		Fields<UnityEngine.UI.InputField>(prefab, "field");
		Fields<tk2dTextMesh>(prefab, "tmesh_dungeonName", "tmesh_floors", "tmesh_monstersKilled", "tmesh_goldEarned", "tmesh_stepsMade");
		Host.Set(prefab, "obj_proceed", Part<Transform>(prefab, "proceed").gameObject);
		GameController.Instance.stats_floorCleared = 12;

		GlobalController.Instance.AddMenu("MenuEndlessMode", null, false, "Menus");
		Transform menu = Shown("MenuEndlessMode");
		Assert.Equal("12", Text(menu, "tmesh_floors"));
		Engine.Frame();
		Assert.False(menu.Find("proceed").gameObject.activeSelf);
		menu.Find("field").GetComponent<UnityEngine.UI.InputField>().text = "Ann";
		Engine.Frame();
		Assert.True(menu.Find("proceed").gameObject.activeSelf);

		Messenger.Broadcast("gameover_proceed");
		Assert.True(Wait(() => server.Rows.Count == 12 && Engine.RequestedLevel != null));
		Assert.Equal("HighScoreTablet", Engine.RequestedLevel);
		Assert.Equal("Ann|rw_s|" + GlobalData.Instance.RandomIDSeed, server.Rows[11]);

		TMPro.TextMeshPro scores = Tablet(server.Url);
		Assert.True(Wait(() => scores.text.Contains("Ann")));
		Assert.Equal(new[] { "9.  Hero9", "10.  <#c2c2c2FF>Hero10<#FFFFFFFF>", "------------------------", "12.  <#c2c2c2FF>Ann  (you)<#FFFFFFFF>", "" },
			scores.text.Split('\n').Skip(8));
		Assert.Empty(Engine.Exceptions);
	}

	// A reply without rows shows the stock names; with the server away the tablet says so.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TabletWithoutScoresSaysWhy(bool serverUp)
	{
		Host.Fresh();
		new GameObject("GlobalController").AddComponent<GlobalController>();
		Engine.Frame();
		ScoreServer server = new ScoreServer(new string[0]);
		if (!serverUp)
			server.Dispose();
		TMPro.TextMeshPro scores = Tablet(server.Url);
		Assert.True(Wait(() => scores.text != "" && scores.text != "Loading scores..."));
		server.Dispose();
		Assert.Equal(serverUp ? "1. ZombieCow\n2. Lich\n3. Ghoul\n4. Ghost\n5. Zombie\n6. Dummie\n" : "Error While loading scores", scores.text);
		Assert.Empty(Engine.Exceptions);
	}

	// A new save playing the Paladin in the world; the hero's model for the menus' previews.
	static void Save(WORLDTYPE world)
	{
		new GameObject("GlobalController").AddComponent<GlobalController>();
		Engine.Frame();
		DataController.CurrentData = new DataController(0).CreateData();
		DataController.CurrentData.current_hero = HeroSpec.heroSpecs[(int)HEROCLASS.Paladin];
		DataController.CurrentData.currentWorldType = world;
		PoolManager.Pools.Create("Menus");
		new GameObject("objects").AddComponent<DungeonObjectManager>();
		GameObject hero = new GameObject(DataController.CurrentData.current_hero.loadResourceID);
		hero.AddComponent<LayerBehaviourHero>();
		Host.Prefab(hero);
	}

	// The act summary the map opens after the act's last dungeon (GlobalController.ShowActEndMenu): the world's kills,
	// deaths and finished dungeons, the next act unlocked; proceeding opens the map's portal once the menu has closed
	// and, after the last act of a finished game, flags the game-over tip.
	[Theory]
	[InlineData(WORLDTYPE.undead, "Act I cleared!", 1)]
	[InlineData(WORLDTYPE.desert, "Act III cleared!", 3)]
	public void ActSummaryCountsTheWorldUnlocksTheNextActAndOpensThePortal(WORLDTYPE world, string title, int next)
	{
		Host.Fresh();
		Save(world);
		DataController.CurrentData.gameStatistics.data.isGameFinished = world == WORLDTYPE.desert;
		List<DungeonData> dungeons = DungeonData.dungeonDatasDict[world];
		dungeons[1].amount_monstersKilled = 10;
		dungeons[2].amount_monstersKilled = 5;
		dungeons[2].amount_deaths = 3;
		dungeons[1].isFinished = true;

		// The act's map: its events with the portal block as loaded, its controller.
		GameObject map = new GameObject("globalmap");
		map.SetActive(false);
		MapEvents.Instance = map.AddComponent<MapEvents>();
		MapEvents.Instance.worldType = world;
		MapBlockPortal portal = Part<MapBlockPortal>(map.transform, "portal");
		Host.Set(portal, "blockSprites", Enumerable.Range(0, 3).Select(i => (tk2dBaseSprite)Part<tk2dSprite>(portal, "spr" + i)).ToList());
		Host.Set(portal, "_mapBlockData", new MapBlockData());
		portal.transform.Find("spr1").gameObject.SetActive(false);
		Host.Set(MapEvents.Instance, "bPortal", portal);
		ControllerGlobalMap._Instance = map.AddComponent<ControllerGlobalMap>();

		ActOverMenu prefab = Dungeon.Menu<ActOverMenu>("ActOverMenu");
		Fields<tk2dTextMesh>(prefab, "tMesh_leib", "tMesh_descr", "tMesh_stats", "tMesh_statsVal");
		Fields<tk2dSprite>(prefab, "spr_bgSplash", "spr_bgDialog");
		Fields<Transform>(prefab, "tHeroPlace", "t_buttonContinue");
		Fields<ParticleSystem>(prefab, "ps");
		int score = DataController.CurrentData.gameStatistics.data.currentScore;

		GlobalController.Instance.ShowActEndMenu(0.5f);
		Host.RunUntil(() => false, 0.6f);
		Transform menu = Shown("ActOverMenu");
		Assert.Equal(title, Text(menu, "tMesh_leib"));
		Assert.Equal(1, menu.Find("tHeroPlace").childCount);
		Host.RunUntil(() => false, 2f);
		Assert.Equal("15\n3\n1", Text(menu, "tMesh_statsVal"));
		Assert.True(DataController.CurrentData.gameStatistics.data.ActAvailibity[next]);
		Assert.Equal(score + 100000, DataController.CurrentData.gameStatistics.data.currentScore);
		Assert.True(menu.Find("t_buttonContinue").gameObject.activeSelf);

		Messenger.Broadcast("actFinished_proceed");
		Assert.False(portal.transform.Find("spr1").gameObject.activeSelf);
		Assert.True(Host.RunUntil(() => !menu.gameObject.activeSelf, 1f));
		Assert.True(portal.transform.Find("spr1").gameObject.activeSelf);
		Assert.Equal(world == WORLDTYPE.desert, DataController.CurrentData.GetGameState("GameOverTip", false));
		Host.RunUntil(() => false, 1f);
		Assert.Empty(Engine.Exceptions);
	}

	// The endless tower's menu ("menu_chooseEndlessMode"): the last floor reached, the hero and two of the world's
	// monsters; starting (once, however often clicked) counts the hero's run and loads the world's dungeon scene.
	[Fact]
	public void EndlessMenuShowsTheLastFloorAndStartsTheWorldsDungeonOnce()
	{
		Host.Fresh();
		Save(WORLDTYPE.undead);
		Fader();
		DungeonData.dungeonDatasDict[WORLDTYPE.undead].Find(d => d.nameID == "Undead_7").floorsUnlimited = 23;
		foreach (MonsterSpec spec in MonsterSpec.monster_specsList)
		{
			GameObject monster = Dungeon.Prefab(spec.id);
			monster.AddComponent<LayerBehaviourMonster>().ShadowRenderer = Part<SpriteRenderer>(monster.transform, "shadow");
			monster.AddComponent<ObjectMonster>().CenterPointTransform = monster.transform;
			Host.Prefab(monster);
		}
		MenuChooseDungeonEndless prefab = Dungeon.Menu<MenuChooseDungeonEndless>("menu_chooseEndlessMode");
		Fields<tk2dTextMesh>(prefab, "tmesh_LastFloor", "tmesh_GoldPenalty", "tmesh_description", "tMesh_dLeib");
		Fields<tk2dSprite>(prefab, "spr_bgDialog");
		Fields<Transform>(prefab, "heroPoint");
		prefab.transform.Find("tmesh_LastFloor").GetComponent<tk2dTextMesh>().text = "Last floor:";
		int runs = DataController.CurrentData.gameStatistics.data.BestHero[DataController.CurrentData.current_hero.heroOrder];

		GlobalController.Instance.AddMenu("menu_chooseEndlessMode", new System.Collections.Hashtable { { "dIDName", "Undead_7" } }, true, "Menus");
		Transform menu = Shown("menu_chooseEndlessMode");
		Assert.Equal("Last floor: 23", Text(menu, "tmesh_LastFloor"));
		Assert.Equal(3, menu.Find("heroPoint").childCount);
		Messenger.Broadcast("ClickStartGame");
		Messenger.Broadcast("ClickStartGame");
		Assert.True(DataController.CurrentData.gameStatistics.data.menuButtonsActivated["hr"]);
		Assert.True(Host.RunUntil(() => Engine.RequestedLevel != null, 2f));
		Assert.Equal("game", Engine.RequestedLevel);
		Assert.Equal(runs + 1, DataController.CurrentData.gameStatistics.data.BestHero[DataController.CurrentData.current_hero.heroOrder]);
		Assert.Empty(Engine.Exceptions);
	}
}
