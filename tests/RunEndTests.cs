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

	static List<T> Parts<T>(GameObject parent, string name, int n) where T : Component
	{
		List<T> list = new List<T>();
		for (int i = 0; i < n; i++)
			list.Add(Part<T>(parent, name + i));
		return list;
	}

	// A run in the dungeon scene (Host's Dungeon: the hero, his bag, the pools) at the level named, which wakes with the
	// run's GameController; the persistent camera fader that every scene change waits on; the "icon_item" of the
	// "Objects" pool that the game over menu shows the spoils with.
	static DungeonLevel Run(Type levelType, WORLDTYPE world, string dungeon)
	{
		new Dungeon(HEROCLASS.Paladin);
		Host.DialogBlob();
		GameObject fader = new GameObject("CameraFlash");
		fader.SetActive(false);
		CameraFlash flash = fader.AddComponent<CameraFlash>();
		Host.Set(flash, "bg_flash", Part<tk2dSprite>(fader, "flash"));
		Host.Set(flash, "tmesh_loading", Part<tk2dTextMesh>(fader, "loading"));
		Host.Set(flash, "tmesh_tip", Part<tk2dTextMesh>(fader, "tip"));
		Host.Set(flash, "parent_mobPlace", Part(fader, "mobPlace").transform);
		fader.SetActive(true);
		GameObject icon = Dungeon.Prefab("icon_item");
		icon.AddComponent<tk2dSprite>();
		PoolManager.Pools.Create("Objects").prefabs["icon_item"] = icon.transform;
		Part(new GameObject("Dungeon"), "dungeonBlocks");
		new GameObject("objects").AddComponent<DungeonObjectManager>();

		DataController.CurrentData.currentWorldType = world;
		DataController.CurrentData.currentDungeonData = DungeonData.dungeonDatasDict[world].Find(d => d.nameID == dungeon);
		DungeonLevel level = (DungeonLevel)new GameObject("level").AddComponent(levelType);
		GameController.Instance.dungeonLevel = level;
		return level;
	}

	// The game over menu prefab ("MenuGameOver", or "MenuGameOverWin" with gameWin set): five stat rows (floors,
	// kills, coins, steps, killed by), the dungeon's title, the spoils row, the skull and the proceed button.
	static void GameOverMenu(string id, bool win)
	{
		Menu_GameOver menu = Dungeon.Menu<Menu_GameOver>(id);
		GameObject root = menu.gameObject;
		Host.Set(menu, "gameWin", win);
		Host.Set(menu, "parentSpoils", Part(root, "spoils").transform);
		List<GameObject> rows = Parts<Transform>(root, "row", 5).Select(t => t.gameObject).ToList();
		Host.Set(menu, "obj_stats", rows);
		Host.Set(menu, "tMesh_vals", rows.Select(r => Part<tk2dTextMesh>(r, "value")).ToList());
		Host.Set(menu, "tMesh_names", rows.Select(r => Part<tk2dTextMesh>(r, "name")).ToList());
		Host.Set(menu, "sprFlashes", rows.Select(r => (tk2dBaseSprite)Part<tk2dSprite>(r, "flash")).ToList());
		Host.Set(menu, "tMesh_dLeib", Part<tk2dTextMesh>(root, "title"));
		Host.Set(menu, "obj_button", Part(root, "btn_proceed"));
		GameObject skull = Part(root, "skull");
		Host.Set(menu, "obj_skull", skull);
		Host.Set(menu, "animSkull", skull.AddComponent<Animator>());
		Host.Set(menu, "obj_txtNoSpoils", Part(root, "noSpoils"));
		Host.Set(menu, "obj_photo", Part(root, "photo").transform);
	}

	static Transform Shown(string id)
	{
		return PoolManager.Pools["Menus"].transform.Find(id + "(Clone)");
	}

	static string Value(Transform menu, int row)
	{
		return menu.Find("row" + row + "/value").GetComponent<tk2dTextMesh>().text;
	}

	// The hero starved on the fourth floor of the crypt: the game over menu (GameController.event_gameOver opens it
	// when the hero's death is broadcast) counts up the run, sells the potion he carried, names the cause and lets
	// the skull speak; proceeding records the run in the dungeon's data and fades back to the act's map.
	[Fact]
	public void StarvedHeroSeesHisRunSellsHisSpoilsAndReturnsToTheMap()
	{
		Host.Fresh();
		DungeonLevel level = Run(typeof(Undead_1), WORLDTYPE.undead, "Undead_1");
		GameOverMenu("MenuGameOver", false);
		GameController run = GameController.Instance;
		run.stats_floorCleared = 3;
		run.stats_monstersKilled = 5;
		run.stats_coinsEarned = 10;
		run.stats_steps = 40;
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
		Assert.Equal("Crypt Halls", menu.Find("title").GetComponent<tk2dTextMesh>().text);
		Assert.False(menu.Find("btn_proceed").gameObject.activeSelf);
		Host.RunUntil(() => false, 2.8f);
		Assert.Equal("3", Value(menu, 0));
		Assert.Equal("5", Value(menu, 1));
		Assert.Equal("40", Value(menu, 3));
		Assert.Equal(ObjectHero.Instance.Gold_VALUE, gold + price);
		Assert.Equal((10 + price).ToString(), Value(menu, 2));
		Assert.Equal(1, menu.Find("spoils").childCount);
		Host.RunUntil(() => false, 1.2f);
		Assert.Equal("Died of starvation", Value(menu, 4));
		Assert.NotNull(GameObject.Find("DialogBlob(Clone)"));
		Assert.True(menu.Find("btn_proceed").gameObject.activeSelf);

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
}
