using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using Xunit;

// What the town's menus and the run's payments stand on, built as the scenes and prefabs would hold it.
static class TownHost
{
	// A new game on slot 1: the persistent controller and the slot's data with all content registered.
	public static void NewGame(int coins)
	{
		new GameObject("GlobalController").AddComponent<GlobalController>();
		DataController.CurrentData = new DataController(1).CreateData();
		DataController.CurrentData.gameStatistics.data.coins = coins;
	}

	public static SpawnPool Pool(string name)
	{
		return PoolManager.Pools.ContainsKey(name) ? PoolManager.Pools[name] : PoolManager.Pools.Create(name);
	}

	// A prefab the pool holds under id (a plain object unless the test adds to it).
	public static GameObject PoolPrefab(string pool, string id)
	{
		GameObject prefab = new GameObject(id);
		prefab.SetActive(false);
		prefab.transform.parent = Pool(pool).transform;
		Pool(pool).prefabs[id] = prefab.transform;
		return prefab;
	}

	// The menu prefab AddMenu spawns for id: the menu class with the backdrop and body every Menu_base has.
	public static T MenuPrefab<T>(string id) where T : Menu_base
	{
		GameObject prefab = PoolPrefab("Menus", id);
		T menu = prefab.AddComponent<T>();
		Host.Set(menu, "obj_black", Child(prefab, "black").AddComponent<tk2dSlicedSprite>().gameObject);
		Host.Set(menu, "obj_menu", Child(prefab, "menu"));
		return menu;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// A button that sends method to target when lifted.
	public static tk2dUIItem Button(GameObject parent, string name, GameObject target, string method)
	{
		tk2dUIItem b = Child(parent, name).AddComponent<tk2dUIItem>();
		b.sendMessageTarget = target;
		b.SendMessageOnUpMethodName = method;
		return b;
	}

	// The live copy of a menu spawned from the Menus pool.
	public static T Shown<T>() where T : Menu_base
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	public static void Wait(float seconds)
	{
		Host.RunUntil(() => false, seconds);
	}

	// The dungeon scene as it stands once the run has started: the controller, the hero's gui
	// ("skillGuiHandler") and the hero. The run's start (GameController.Start, ObjectHero.INITIALIZE)
	// is the dungeon's job; here their Instance fields are handed as that start leaves them.
	public static GameController Run(WORLDTYPE world = WORLDTYPE.undead)
	{
		Pool("pool_fx");
		PoolPrefab("pool_fx", "eff_sparkGold");
		PoolPrefab("pool_fx", "efx_meatSparks");
		GameObject gui = new GameObject("skillGuiHandler");
		gui.SetActive(false);
		HeroGui heroGui = gui.AddComponent<HeroGui>();
		Host.Set(heroGui, "obj_guiMobile", Child(gui, "mobile"));
		Host.Set(heroGui, "obj_guiPC", Child(gui, "pc"));
		Host.Set(heroGui, "tmesh_gold", Child(gui, "gold").AddComponent<tk2dTextMesh>());
		Host.Set(heroGui, "tmesh_meat", Child(gui, "meat").AddComponent<tk2dTextMesh>());
		gui.SetActive(true);

		GameObject controller = new GameObject("GameController");
		controller.SetActive(false);
		GameController.Instance = controller.AddComponent<GameController>();
		GameController.Instance.dungeonLevel = controller.AddComponent<DungeonLevel>();
		GameController.Instance.dungeonLevel.worldType = world;
		GameController.Instance.dungeonLevel.currentFloor = 1;

		GameObject hero = new GameObject("hero");
		hero.SetActive(false);
		ObjectHero.Instance = hero.AddComponent<ObjectHero>();
		return GameController.Instance;
	}
}

public class TownTests
{
	// The mansion scene: the gold bar and one piece of furniture, tapped to open its buy menu.
	class Mansion
	{
		public tk2dTextMesh gold;
		public tk2dSprite pieceSprite;
		public tk2dUIItem piece;

		public Mansion(string itemID)
		{
			TownHost.PoolPrefab("pool_fx", "efx_pickItem");
			MansionNewItem menu = TownHost.MenuPrefab<MansionNewItem>("BuyMansionItem");
			foreach (string f in new[] { "tMesh_leib", "tMesh_descr", "tMesh_priceTxt" })
				Host.Set(menu, f, TownHost.Child(menu.gameObject, f).AddComponent<tk2dTextMesh>());
			Host.Set(menu, "obj_buyBtn", TownHost.Button(menu.gameObject, "btn_buy", menu.gameObject, "Buy").gameObject);

			GameObject scene = new GameObject("mansion");
			scene.SetActive(false);
			BarController bar = TownHost.Child(scene, "bar_gold").AddComponent<BarController>();
			gold = TownHost.Child(bar.gameObject, "value").AddComponent<tk2dTextMesh>();
			Host.Set(bar, "tmesh_value", gold);

			GameObject pieceObj = TownHost.Child(scene, itemID);
			pieceSprite = pieceObj.AddComponent<tk2dSprite>();
			MansionGameItem item = pieceObj.AddComponent<MansionGameItem>();
			Host.Set(item, "mansionItemID", itemID);
			Host.Set(item, "sprites", new List<tk2dBaseSprite> { pieceSprite });
			Host.Set(item, "spritesRenderer", new List<SpriteRenderer>());
			piece = TownHost.Button(pieceObj, "tap", pieceObj, "TryToBuy");

			MansionController controller = scene.AddComponent<MansionController>();
			Host.Set(controller, "bar_gold", bar);
			Host.Set(controller, "pieces", new List<MansionController.MansionPiece> { new MansionController.MansionPiece { mansionItemID = itemID, piece = item } });
			scene.SetActive(true);
			Engine.Frame();
		}
	}

	[Fact]
	public void AMansionPieceIsBoughtWithGoldAndStaysBought()
	{
		Host.Fresh();
		TownHost.NewGame(150);
		Mansion mansion = new Mansion("MansionBooks");
		Assert.Equal("150", mansion.gold.text);
		Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1f), mansion.pieceSprite.color);

		mansion.piece.RaiseUp();
		MansionNewItem menu = TownHost.Shown<MansionNewItem>();
		Assert.Equal("100", ((tk2dTextMesh)Field(menu, "tMesh_priceTxt")).text);
		Assert.Equal("Bookshelf", ((tk2dTextMesh)Field(menu, "tMesh_leib")).text);

		TownHost.Wait(0.7f);
		((GameObject)Field(menu, "obj_buyBtn")).GetComponent<tk2dUIItem>().RaiseUp();
		Assert.Equal(50, DataController.CurrentData.gameStatistics.data.coins);
		Assert.Equal("50", mansion.gold.text);
		Assert.Equal(MANSIONITEMSTATUS.alreadyHave, MansionItem.MansionItemsDict["MansionBooks"].MansionItemStatus);

		Assert.True(Host.RunUntil(() => mansion.pieceSprite.color == Color.white, 2f));
		Assert.False(menu.gameObject.activeSelf);

		// The next time the content is registered (a new start of the same slot) the piece is owned.
		AdvanceSingleton<GlobalController>.Instance.InitializeSpecs();
		Assert.Equal(MANSIONITEMSTATUS.alreadyHave, MansionItem.MansionItemsDict["MansionBooks"].MansionItemStatus);
		Assert.Empty(Engine.Exceptions);
	}

	static object Field(object target, string name)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue(target);
		}
		throw new MissingFieldException(name);
	}
}
