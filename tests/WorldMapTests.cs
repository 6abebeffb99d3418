using Newtonsoft.Json;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class WorldMapTests
{
	static GameObject Part(GameObject parent, string name) { return Host.Child<Transform>(parent, name).gameObject; }
	static T Part<T>(GameObject parent, string name) where T : Component { return Host.Child<T>(parent, name); }
	static string Sprite(Component c, string part = "spr_0") { return c.transform.Find(part).GetComponent<tk2dSprite>().CurrentSpriteName; }
	static string Text(Transform t, string part) { return t.Find(part).GetComponent<tk2dTextMesh>().text; }

	static DungeonData Dungeon(string id)
	{
		return DungeonData.dungeonDatasDict[WORLDTYPE.desert].Find(d => d.nameID == id);
	}

	// The map opens and its first tower flies in, saved as shown; a tap on it opens the dungeon's menu
	// with the dungeon's floors, name and strength; starting takes the hero into the desert run.
	[Fact]
	public void TowerOnTheActMapLeadsIntoItsDungeon()
	{
		ActMap.NewGame();
		ActMap scene = new ActMap();
		MapBlockTower tower = scene.Tower("Desert_1", 0f);
		scene.Open(tower);
		Assert.Equal(WORLDTYPE.desert, DataController.CurrentData.currentWorldType);
		Assert.Equal(0f, tower.transform.position.y, 1);
		Assert.Equal("block_Tower", Sprite(tower));
		Assert.True(DataController.CurrentData.maps[0].allBlocksData.Find(d => d.id == tower._id).isActivated);

		ActMap.Tap(tower);
		Transform menu = ActMap.Menu("menu_chooseDungeon");
		Assert.Equal("21", Text(menu, "tmesh_dungeonAmount"));
		Assert.Equal("0/21", Text(menu, "tmesh_progressLevel"));
		Assert.Equal("Scarab Dunes", Text(menu, "tMesh_dLeib"));
		Assert.Equal("Monsters: average", Text(menu, "tMesh_dLevel"));
		Assert.Same(tower, GlobalController.Instance.selectedDungeon);

		Messenger.Broadcast("ClickStartGame");
		Assert.True(Host.RunUntil(() => Engine.RequestedLevel != null, 2f));
		Assert.Equal("game_desert", Engine.RequestedLevel);
		Assert.Equal("Desert_1", DataController.CurrentData.currentDungeonData.nameID);
		Assert.Equal(1, DataController.CurrentData.gameStatistics.data.BestHero[0]);
		Assert.Empty(Engine.Exceptions);
	}

	// Each dungeon's menu shows the reward its list holds for the chosen hero (picked by heroOrder, as
	// MenuChooseDungeon.INI picks it): for every dungeon and every hero it is a registered item with a
	// picture, and a reward of gear gives an item that exists.
	[Fact]
	public void EveryDungeonsRewardIsFoundForEveryHero()
	{
		ActMap.NewGame();
		foreach (List<DungeonData> act in DungeonData.dungeonDatasDict.Values)
			foreach (DungeonData dungeon in act)
				foreach (HeroSpec hero in HeroSpec.heroSpecs)
				{
					string id = dungeon.ReturnRewardDescription()[hero.heroOrder];
					RawGameItem reward = GlobalController.Instance.ReturnNewItemRaw(id);
					Assert.True(reward != null, dungeon.nameID + ", " + hero.heroclass + ": " + id);
					Assert.NotEmpty(reward.spriteID);
					if (reward is UniqueGlobalItem)
						Assert.NotNull(GlobalController.Instance.ReturnNewItem(reward.itemName));
				}
	}

	// The boss's tower asks for the act's boss key: without it the boss turns the hero away and no menu
	// opens; with it the tower shows open and leads to the boss dungeon's menu.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BossTowerOpensOnlyWithTheActsKey(bool hasKey)
	{
		ActMap.NewGame();
		DataController.CurrentData.gameStatistics.data.bossKeys[WORLDTYPE.desert] = hasKey;
		ActMap scene = new ActMap();
		MapBlockTower tower = scene.Tower("Desert_6", 0f);
		tower.OpenActionString = "OpenBossLevel";
		tower.OpenAfterLoadActionString = "RenderBossTower";
		Host.Set(tower, "obj_boss", Part(tower.gameObject, "boss"));
		scene.Open(tower);
		Assert.Equal(hasKey ? "block_bossTower_Opened" : "block_bossTower", Sprite(tower));

		ActMap.Tap(tower);
		Transform menu = ActMap.Menu("menu_chooseDungeon");
		Assert.Equal(hasKey ? "Pharaoh's Pyramid" : null, menu == null ? null : Text(menu, "tMesh_dLeib"));
		Assert.Equal(hasKey ? null : "You need the key to enter my pyramid!", Host.BlobText());
		Assert.Equal(!hasKey, new List<string>(scene.events.bossAnimator.triggersSet).Contains("idle2"));
		Assert.Empty(Engine.Exceptions);
	}

	// Back from a finished dungeon with a story dialog queued by the run: the map holds its opening for
	// the dialog; when it ends the armory button shows, then the finished tower's lands open and the
	// map's start event runs once. The broken tower now leads to the finished-dungeon menu.
	[Fact]
	public void QueuedStoryDialogHoldsTheMapUntilItEnds()
	{
		ActMap.NewGame();
		Dungeon("Desert_1").isFinished = true;
		Dungeon("Desert_1").heroesProgress[HEROCLASS.Paladin] = true;
		int starts = 0;
		GlobalController.Instance.AddStartMapEvent(w => starts++);
		MapEvents.HoldMapOpenning = true;
		GlobalController.Instance.AddStartDialogEvent(w => MapEvents.Instance.ActivateStoryDialog(0, ControllerGlobalMap.Instance.ev_openArmoryMenuButton));
		ActMap scene = new ActMap();
		scene.Dialog();
		MapBlockTower next = scene.Tower("Desert_2", 200f);
		MapBlockTower tower = scene.Tower("Desert_1", 0f, next);
		scene.Open(tower);

		Assert.False(MapEvents.HoldMapOpenning);
		Assert.True(Host.RunUntil(() => scene.buttons["ar"].activeSelf, 2f));
		Assert.False(next.gameObject.activeSelf);
		Assert.Equal(0, starts);
		Assert.True(Host.RunUntil(() => next.gameObject.activeSelf, 4f));
		Host.RunUntil(() => false, 2f);
		Assert.Equal(1, starts);
		Assert.True(DataController.CurrentData.maps[0].allBlocksData.Find(d => d.id == next._id).isActivated);

		Assert.Equal("block_TowerBroken", Sprite(tower));
		ActMap.Tap(tower);
		Assert.NotNull(ActMap.Menu("menu_finishedDungeon"));
		Assert.Null(ActMap.Menu("menu_chooseDungeon"));
		Assert.Empty(Engine.Exceptions);
	}

	// The map's informer that shows what a chest gives, with its banner, and the pooled item and sparks.
	static GameObject Informer(ActMap scene)
	{
		GetObjectInformer informer = Part<GetObjectInformer>(scene.root, "informer");
		Host.Set(informer, "bg_blackSpr", Part<tk2dSlicedSprite>(informer.gameObject, "black"));
		GameObject banner = Part(informer.gameObject, "banner");
		Host.Set(informer, "object_banner", banner);
		Host.Set(informer, "tMesh_leibName", Part<tk2dTextMesh>(banner, "name"));
		Host.Set(informer, "tMesh_description", Part<tk2dTextMesh>(informer.gameObject, "descr"));
		banner.SetActive(false);
		foreach (string[] p in new[] { new[] { "Objects", "dummyItem" }, new[] { "pool_fx", "eff_sparkGold" } })
		{
			GameObject prefab = new GameObject(p[1]);
			prefab.SetActive(false);
			prefab.AddComponent<tk2dSprite>();
			PoolManager.Pools.Create(p[0]).prefabs[p[1]] = prefab.transform;
		}
		return banner;
	}

	// A boss relic from a chest (the desert's scarab, the forest's totem, the first act's bell) is found and stays
	// found in the slot's save, which the relic reads back as the game loads.
	[Theory]
	[InlineData("BossScarab")]
	[InlineData("BossTotem")]
	[InlineData("UnholyBell")]
	public void BossRelicFromAChestIsKeptFound(string relic)
	{
		ActMap.NewGame();
		ActMap scene = new ActMap();
		GameObject banner = Informer(scene);
		MapBlockChest chest = scene.Block<MapBlockChest>("chest", 0f, 3);
		Host.Set(chest, "itemId", relic);
		scene.Open(chest);
		ActMap.Tap(chest);
		Assert.True(Host.RunUntil(() => banner.activeSelf, 2f));
		Host.RunUntil(() => false, 0.5f);
		ActMap.Tap(scene.events.tr_startMap);
		Host.RunUntil(() => false, 2f);
		Assert.True(((dynamic)RawGameItem.ReturnItem(relic)).isFound);
		Assert.True(JsonConvert.DeserializeObject<HeroItem>(ES2.Load<string>("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + relic)).isFound);
		Assert.Empty(Engine.Exceptions);
	}

	// A chest shows its item; when the player taps it away it is given (200 gold), the chest stays open
	// and its lands open, also on the next visit; on the desert's map, and on the first act's beside the desert's saved map.
	[Theory]
	[InlineData(WORLDTYPE.desert)]
	[InlineData(WORLDTYPE.undead)]
	public void MapChestGivesItsItemOnceAndOpensItsLands(WORLDTYPE world)
	{
		ActMap.NewGame();
		ActMap scene = new ActMap(world);
		GameObject banner = Informer(scene);
		MapBlockChest chest = scene.Block<MapBlockChest>("chest", 0f, 3);
		Host.Set(chest, "itemId", "MedChestReward");
		MapBlockTower tower = scene.Tower(world == WORLDTYPE.undead ? "Undead_1" : "Desert_1", 200f);
		Host.Set(chest, "linkedBlocks", new List<MapBlock> { tower });
		scene.Open(chest);
		ActMap.Tap(chest);
		Assert.Equal("chest_opened", Sprite(chest, "spr_2"));
		Assert.True(Host.RunUntil(() => banner.activeSelf, 2f));
		Assert.Equal("Small chest", banner.GetComponentInChildren<tk2dTextMesh>().text);
		Host.RunUntil(() => false, 0.5f);
		Assert.False(tower.gameObject.activeSelf);
		ActMap.Tap(scene.events.tr_startMap);
		Assert.True(Host.RunUntil(() => tower.gameObject.activeSelf, 3f));
		Assert.Equal("200", Text(scene.controller.transform, "bar_gold/value"));
		Assert.True(chest._mapBlockData.isChestOpened && chest._mapBlockData.landsOpen);
		Host.RunUntil(() => false, 1f);
		ActMap.Tap(chest);
		Host.RunUntil(() => false, 2f);
		Assert.False(banner.activeSelf);
		Assert.Equal(200, DataController.CurrentData.gameStatistics.data.coins);

		// The next visit shows the chest as it was left.
		Object.Destroy(scene.root);
		Engine.Frame();
		scene = new ActMap(world);
		chest = scene.Block<MapBlockChest>("chest", 0f, 3);
		scene.Open(chest);
		Assert.Equal("chest_opened", Sprite(chest, "spr_2"));
		Assert.Empty(Engine.Exceptions);
	}

	// The first visit of the map of the acts plays the intro: the camera comes up, the wizard tells of
	// the world line by line (a tap for each), the lands break and the portals show; at its end the first
	// act's land is lit, the intro is marked seen and only a tap on that land leads to its map.
	[Fact]
	public void IntroBreaksTheLandsAndLeadsToTheFirstAct()
	{
		ActMap.NewGame();
		GameObject root = new GameObject("globalmapIntro");
		root.SetActive(false);
		CinematicWorldMap intro = Part<CinematicWorldMap>(root, "camera");
		Host.Set(intro, "_2dCamera", Part<tk2dCamera>(root, "tk2dCamera"));
		tk2dSprite flash = Part<tk2dSprite>(root, "flash");
		Host.Set(intro, "spr_flash", flash);
		GameObject introLands = Part(root, "introLands"), mapLands = Part(root, "mapLands"), portal = Part(root, "portal");
		Host.Set(intro, "obj_introLands", introLands);
		Host.Set(intro, "obj_mapLands", mapLands);
		Host.Set(intro, "obj_portals", new List<GameObject> { portal });
		WorldMapController acts = mapLands.AddComponent<WorldMapController>();
		acts.enabled = false;
		List<tk2dBaseSprite> lands = new List<tk2dBaseSprite>();
		for (int i = 0; i < 3; i++)
		{
			lands.Add(Part<tk2dSprite>(mapLands, "act" + i));
			lands[i].transform.position = new Vector3(-300f + 300f * i, 0f, 0f);
			lands[i].gameObject.AddComponent<BoxCollider>().size = new Vector3(200f, 200f, 100f);
		}
		Host.Set(acts, "actLands", lands);
		DialogController dialog = Part<DialogController>(root, "dialog");
		tk2dTextMesh text = Part<tk2dTextMesh>(dialog.gameObject, "text");
		Host.Set(dialog, "tmesh_text", text);
		Host.Set(intro, "_DialogController", dialog);
		Host.Set(intro, "fader", Part<EasySprite_Circle_Fade>(root, "fader"));
		foreach (GameObject hidden in new[] { flash.gameObject, mapLands, portal })
			hidden.SetActive(false);
		root.SetActive(true);

		for (int i = 0; i < 8; i++)
		{
			string line = I2.Loc.ScriptLocalization.Get("intro/intro_" + i);
			Assert.True(Host.RunUntil(() => text.text == line, 10f), "line " + i);
			Host.RunUntil(() => false, 0.1f);
			Assert.Equal(i >= 4, portal.activeSelf && mapLands.activeSelf && !introLands.activeSelf);
			ActMap.Tap(root.transform);
		}
		Host.RunUntil(() => false, 1f);
		Assert.False(DataController.CurrentData.gameStatistics.data.isFirstCinematicEnabled);
		Assert.Equal(new[] { 1f, 0.5f }, new[] { lands[0].color.r, lands[1].color.r });
		ActMap.Tap(lands[1]);
		Host.RunUntil(() => false, 1f);
		Assert.Null(Engine.RequestedLevel);
		ActMap.Tap(lands[0]);
		Assert.True(Host.RunUntil(() => Engine.RequestedLevel != null, 1f));
		Assert.Equal("globalmap", Engine.RequestedLevel);
		Assert.Empty(Engine.Exceptions);
	}

	// The wizard and the quest block tap into their menus once (until their menu gives the tap back);
	// the endless tower into the endless mode; the portal leads on only once the act's end activated it.
	[Theory]
	[InlineData("wisdom", "TipNewSkill")]
	[InlineData("quest", "QuestCamp")]
	[InlineData("endless", "menu_chooseEndlessMode")]
	[InlineData("portal", null)]
	public void OtherBlocksOpenTheirMenus(string kind, string menuID)
	{
		ActMap.NewGame();
		ActMap scene = new ActMap();
		if (menuID != null)
			PoolManager.Pools["Menus"].prefabs[menuID] = new GameObject(menuID).transform;
		MapBlock block;
		switch (kind)
		{
			case "wisdom":
				block = scene.Block<MapBlockWisdom>(kind, 0f);
				Host.Set(block, "objWiz", Part(block.gameObject, "wizard"));
				Host.Set(block, "spr_shadow", Part<tk2dSprite>(block.gameObject, "shadow"));
				break;
			case "quest":
				block = scene.Block<MapBlockQuest>(kind, 0f);
				Host.Set(block, "objScroll", Part(block.gameObject, "scroll"));
				Host.Set(block, "questId", menuID);
				break;
			case "endless":
				MapBlockInfinite endless = scene.Block<MapBlockInfinite>(kind, 0f, 2);
				endless.dungeonNameID = "Desert_7";
				endless.OpenActionString = "OpenInfiniteLevel";
				block = endless;
				break;
			default:
				block = scene.Block<MapBlockPortal>(kind, 0f, 3);
				Host.Set(scene.events, "bPortal", block);
				break;
		}
		scene.Open(block);
		if (kind == "wisdom")
			Assert.Equal("I can teach you a new spell.", Host.BlobText());

		for (int tap = 0; tap < 2; tap++)
		{
			ActMap.Tap(block);
			Host.RunUntil(() => false, 0.6f);
			if (kind == "portal")
			{
				Assert.Null(Engine.RequestedLevel);
				MapEvents.Instance.ActivatePortal();
				Assert.True(block._mapBlockData.isPortalOpened);
				ActMap.Tap(block);
				Assert.True(Host.RunUntil(() => Engine.RequestedLevel == "globalmap", 1f));
				break;
			}
		}
		if (menuID != null)
		{
			Transform pool = PoolManager.Pools["Menus"].transform;
			int shown = 0;
			for (int i = 0; i < pool.childCount; i++)
				shown += pool.GetChild(i).name == menuID + "(Clone)" ? 1 : 0;
			Assert.Equal(1, shown);
		}
		Assert.Empty(Engine.Exceptions);
	}
}
