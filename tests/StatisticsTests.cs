using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class StatisticsTests
{
	// A run of the second undead dungeon with the persistent fading overlay of the first scene, and the book (pedia)
	// prefab the "Menus" pool holds as its scene was built: under "menu" the options page (PediaOptions with its music
	// and sound buttons), the statistics page and the two tab buttons; every button broadcasts its action on a tap.
	static GameObject Run()
	{
		Host.Fresh();
		new DungeonRun("Undead_1");
		GameObject flash = new GameObject("Flash");
		Host.Set(flash.AddComponent<CameraFlash>(), "bg_flash", Host.Child<tk2dSprite>(flash, "bg_flash"));

		GameObject book = new GameObject("MenuPedia");
		book.SetActive(false);
		MenuPedia pedia = book.AddComponent<MenuPedia>();
		GameObject menu = Part(book, "menu");
		Host.Set(pedia, "obj_menu", menu);
		Host.Set(pedia, "obj_black", Host.Child<tk2dSlicedSprite>(book, "black").gameObject);
		Host.Set(pedia, "tMesh_list", Host.Child<tk2dTextMesh>(menu, "title"));
		GameObject options = Part(menu, "options");
		Host.Set(options.AddComponent<PediaOptions>(), "btns", new[] { Button(options, "music", "event_musicOption"), Button(options, "sound", "event_soundOption") });
		Button(options, "retire", "event_retire");
		Host.Child<PediaStatistics>(menu, "statistics").gameObject.SetActive(false);
		Button(menu, "button_options", "options_event");
		Button(menu, "button_heroMenu", "GameStatistics_event");
		Button(menu, "close", "closeBookEvent");
		PoolManager.Pools["Menus"].prefabs["MenuPedia"] = book.transform;
		DungeonRun.Started();
		return book;
	}

	static GameObject Part(GameObject parent, string name) { return Host.Child<Transform>(parent, name).gameObject; }

	// A button: its sprite (idle and shifted states, "<name>_on" when pressed) with a second sprite, and its listener
	// holding the renderer as the scene sets it.
	static Button_renderer Button(GameObject parent, string name, string action)
	{
		GameObject b = Part(parent, name);
		b.SetActive(false);
		b.AddComponent<tk2dUIItem>();
		Button_renderer r = b.AddComponent<Button_renderer>();
		Host.Set(r, "spriteList", new List<tk2dBaseSprite> { b.AddComponent<tk2dSprite>(), Host.Child<tk2dSprite>(b, "icon") });
		Host.Set(r, "buttonSpriteStates", new List<string> { name, name + "_on" });
		Host.Set(r, "buttonSpriteIdles", new List<string> { name, name + "_on" });
		Button_listener listener = b.AddComponent<Button_listener>();
		listener.btn_renderer = r;
		Host.Set(listener, "actionID", action);
		b.SetActive(true);
		return r;
	}

	static Transform Book() { return PoolManager.Pools["Menus"].transform.Find("MenuPedia(Clone)"); }

	static void Tap(string path)
	{
		Book().Find("menu/" + path).GetComponent<tk2dUIItem>().RaiseDown();
		Host.RunUntil(() => false, 0.5f);
	}

	static string Sprite(string path) { return Book().Find("menu/" + path).GetComponent<tk2dSprite>().CurrentSpriteName; }

	// In a run the book opens on its options page; its tabs turn to the statistics page and back; the music and sound
	// buttons mute them and save that with the global settings; the book closes, and opened again its buttons show
	// what is muted.
	[Fact]
	public void BookTurnsItsPagesAndItsOptionsAreKept()
	{
		Run();
		GlobalController.Instance.AddMenu("MenuPedia");
		Host.RunUntil(() => false, 1f);
		Assert.True(Book().Find("menu/options").gameObject.activeSelf);
		Assert.False(Book().Find("menu/statistics").gameObject.activeSelf);
		Assert.Equal("Options", Book().Find("menu/title").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("button_options_on", Sprite("button_options"));

		Tap("button_heroMenu");
		Assert.True(Book().Find("menu/statistics").gameObject.activeSelf);
		Assert.False(Book().Find("menu/options").gameObject.activeSelf);
		Assert.Equal("Progress", Book().Find("menu/title").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("button_options", Sprite("button_options"));
		Tap("button_options");
		Assert.True(Book().Find("menu/options").gameObject.activeSelf);
		Assert.Equal("Options", Book().Find("menu/title").GetComponent<tk2dTextMesh>().text);

		Tap("options/music");
		Assert.True(SoundManager.IsMusicMuted());
		Assert.False(SoundManager.IsSFXMuted());
		Tap("options/sound");
		Tap("options/sound");
		Assert.False(SoundManager.IsSFXMuted());
		JObject saved = JObject.Parse(ES2.Load<string>("global.rw?tag=DataGlobalStatistics"));
		Assert.True((bool)saved["isMusicMute"]);
		Assert.False((bool)saved["isSoundMute"]);
		// As the next start reads them back.
		new GlobalData().Load();
		Assert.True(GlobalData.Instance.isMusicMute);
		Assert.True(SoundManager.IsMusicMuted());

		Tap("close");
		Host.RunUntil(() => false, 1f);
		Assert.False(Book().gameObject.activeSelf);
		GlobalController.Instance.AddMenu("MenuPedia");
		Host.RunUntil(() => false, 1f);
		Assert.Equal("music_on", Sprite("options/music"));
		Assert.Equal("sound", Sprite("options/sound"));
		Assert.Empty(Engine.Exceptions);
	}

	// A run counts its own statistics (the game-over screen's) and the slot's lifetime ones as it goes: a slain
	// monster, a floor left behind, gold found (gold spent is no earning); retiring from the book saves the slot's
	// statistics, which the slot then reads back, and leaves for the act's map.
	[Fact]
	public void RunCountsItsStatisticsAndRetiringKeepsThemInTheSlot()
	{
		Run();
		GameStatisticsSaveData stats = DataController.CurrentData.gameStatistics.data;
		ObjectHero hero = ObjectHero.Instance;
		int coins = hero.Gold_VALUE;
		hero.Gold_VALUE += 25;
		hero.Gold_VALUE -= 10;
		ObjectMonster.AllMonsterList[0].HP_VALUE = 0;
		Host.RunUntil(() => false, 1.5f);
		Block door = Block.allBlocks.Find(b => b.blockTypeChar == 'x');
		door.childObject.GetComponent<BlockStart>().SetToOpen();
		door.childObject.ClickEvent();
		Host.RunUntil(() => false, 2f);
		Assert.Equal(1, GameController.Instance.stats_monstersKilled);
		Assert.Equal(1, GameController.Instance.stats_floorCleared);
		Assert.Equal(new[] { 1, 1, 25, coins + 15 }, new[] { stats.monstersKilled, stats.floorsCleared, stats.goldEarnedTotal, stats.coins });

		GlobalController.Instance.AddMenu("MenuPedia");
		Host.RunUntil(() => false, 1f);
		Tap("options/retire");
		Assert.True(Host.RunUntil(() => Engine.RequestedLevel != null, 2f));
		Assert.Equal("globalmap", Engine.RequestedLevel);
		DataController slot = new DataController(0);
		GameStatics.Load(slot);
		GameStatisticsSaveData kept = slot.gameStatistics.data;
		Assert.Equal(new[] { 1, 1, 25, coins + 15 }, new[] { kept.monstersKilled, kept.floorsCleared, kept.goldEarnedTotal, kept.coins });
		Assert.Empty(Engine.Exceptions);
	}

	// A continued slot's bomb damage is not the saved number: loading the statistics sets it from the mansion, 2 with
	// its bomb bottles bought, else 0.
	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 2)]
	public void LoadedBombDamageFollowsTheMansionsBottles(bool bought, int damage)
	{
		Host.Fresh();
		Host.StartGame();
		new DataController(1).CreateData();
		DataController.CurrentData.gameStatistics.data.bombDamage = 5;
		if (bought)
		{
			MansionItem.MansionItemsDict["MansionBottles"].MansionItemStatus = MANSIONITEMSTATUS.alreadyHave;
			MansionItem.MansionItemsDict["MansionBottles"].SaveItem();
		}
		DataController.CurrentData.SaveGame();

		DataController.CurrentData = new DataController(1);
		GlobalController.Instance.InitializeSpecs();
		DataController.CurrentData.LoadGame();
		Assert.Equal(damage, DataController.CurrentData.gameStatistics.data.bombDamage);
		Assert.Empty(Engine.Exceptions);
	}
}
