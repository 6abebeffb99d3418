using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class SaveSlotsTests
{
	// The main menu as its scene holds it: the camera's "steam" child, the title pieces the intro slides in, the
	// hero choice, the menus ContinueStart shows and three slots. Each slot is tapped through its tk2dUIItem, which
	// sends its method to the slot (the scene's wiring): the slot itself "ClickSlot", its cloud button "SaveToiCloud",
	// its erase button "EraseSlot",
	// the confirm and cancel buttons of the erasing state "ConfirmEraseSlot" and "CancelEraseSlot".
	class MenuScene
	{
		public readonly ChooseScreen choice;
		public readonly List<GameSaveSlot> slots = new List<GameSaveSlot>();

		public MenuScene()
		{
			HeroTower.heroTowerList.Clear();
			Controller_menuChooseHero.heroID = 0;
			Part(Camera.main.gameObject, "steam");
			choice = new ChooseScreen();
			MainMenu menu = MainMenu.Instance;
			GameObject go = menu.gameObject;
			foreach (string f in new[] { "obj_menuIphone", "obj_menuOtherPlatforms", "obj_menuTwitch", "obj_slotsTwitch", "obj_slotsNormal", "obj_twitch", "obj_twitchLeib" })
				Host.Set(menu, f, Part(go, f));
			Host.Set(menu, "obj_slotsMenu", Part(go, "slots").transform);
			Host.Set(menu, "bg_leibStripe", Host.Child<tk2dSprite>(go, "stripe"));
			Host.Set(menu, "tmesh_leib", Host.Child<tk2dTextMesh>(go, "leib"));
			Host.Set(menu, "tMesh_tapToStart", Host.Child<tk2dTextMesh>(go, "tapToStart"));
			Host.Set(menu, "spr_castleWindowsGlow", Host.Child<SpriteRenderer>(go, "glow"));
			Host.Set(menu, "itemsMenu_toMove", Enumerable.Range(0, 9).Select(i => i < 3 ? Host.Child<SpriteRenderer>(go, "title" + i).transform : Part(go, "title" + i).transform).ToList());
			for (int n = 1; n <= 3; n++)
				slots.Add(Slot(n));
			Host.Set(menu, "slots", slots);
			go.SetActive(true);
		}

		// The intro plays; a tap once it is over shows the slots.
		public void TapToStart()
		{
			Host.RunUntil(() => false, 3.5f);
			Input.SetMouseButton(0, true);
			Engine.Frame();
			Input.SetMouseButton(0, false);
			Host.RunUntil(() => false, 1f);
		}

		GameSaveSlot Slot(int n)
		{
			GameObject go = new GameObject("slot" + n);
			go.SetActive(false);
			GameSaveSlot slot = go.AddComponent<GameSaveSlot>();
			Host.Set(slot, "slot_number", n);
			Host.Set(slot, "slotCollider", go.AddComponent<BoxCollider>());
			Host.Set(slot, "selfSprite", go.AddComponent<tk2dSprite>());
			Wire(go, go, "ClickSlot");
			List<GameObject> states = new List<GameObject> { Part(go, "empty"), Part(go, "filled"), Part(go, "erasing") };
			Host.Set(slot, "objs_slotStates", states);
			Host.Set(slot, "button_icloud", Button(go, "icloud", "SaveToiCloud"));
			Host.Set(slot, "button_erase", Button(go, "erase", "EraseSlot"));
			Host.Set(slot, "button_confirmErase", Button(states[2], "confirm", "ConfirmEraseSlot"));
			Host.Set(slot, "button_cancelErase", Button(states[2], "cancel", "CancelEraseSlot"));
			Host.Set(slot, "activeGameTextMeshes", new List<tk2dTextMesh> { Host.Child<tk2dTextMesh>(go, "name"), Host.Child<tk2dTextMesh>(go, "progress"), Host.Child<tk2dTextMesh>(go, "doors") });
			go.SetActive(true);
			return slot;
		}

		static Button_listener Button(GameObject slot, string name, string method)
		{
			GameObject b = Part(slot, name);
			Wire(b, slot.GetComponentInParent<GameSaveSlot>().gameObject, method);
			return b.AddComponent<Button_listener>();
		}

		static void Wire(GameObject button, GameObject target, string method)
		{
			tk2dUIItem item = button.AddComponent<tk2dUIItem>();
			item.sendMessageTarget = target;
			item.SendMessageOnUpMethodName = method;
		}

		public static void Tap(Component c, string name = null)
		{
			(name == null ? c.transform : c.transform.Find(name) ?? c.transform.Find("erasing/" + name)).GetComponent<tk2dUIItem>().RaiseUp();
			Host.RunUntil(() => false, 1.1f);
		}

		public static string State(GameSaveSlot slot)
		{
			return new[] { "empty", "filled", "erasing" }.Single(s => slot.transform.Find(s).gameObject.activeSelf);
		}

		public static string Progress(GameSaveSlot slot)
		{
			return slot.transform.Find("progress").GetComponent<tk2dTextMesh>().text;
		}
	}

	static GameObject Part(GameObject parent, string name) { return Host.Child<Transform>(parent, name).gameObject; }

	// The game started on this device as a new process: a fresh engine, the session's registries empty, the
	// persistent objects of the first scene; the save folder is the one given (the game's earlier saves) or a new one.
	static void Launch(string folder = null)
	{
		Host.Fresh();
		if (folder != null)
			Engine.PersistentDataPath = folder;
		HeroSpec.heroSpecs.Clear();
		SkillData.SkillDatas.Clear();
		DataController.saveDatasDictionary.Clear();
		DataController.CurrentData = null;
		GameSaveSlot.isClicked = false;
		Host.StartGame();
	}

	// A tap on the title screen shows the slots; an empty slot tapped starts a new game (saved at once) and opens the
	// hero choice; in the next session the slot shows it filled with its progress and a tap continues it as saved;
	// erasing asks first, then deletes the save and empties the slot.
	[Fact]
	public void SlotStartsContinuesAndErasesAGame()
	{
		Launch();
		MenuScene scene = new MenuScene();
		scene.TapToStart();
		// The slots menu is shown at full size.
		Assert.Equal(Vector3.one, MainMenu.Instance.transform.Find("slots").localScale);
		Assert.All(scene.slots, s => Assert.Equal("empty", MenuScene.State(s)));
		Assert.Equal("Slot 2", scene.slots[1].transform.Find("name").GetComponent<tk2dTextMesh>().text);

		MenuScene.Tap(scene.slots[1]);
		Assert.True(ES2.Exists("saveFile_2.rw"));
		Assert.Equal(2, DataController.CurrentData.id);
		Assert.True(scene.choice.panel.activeSelf);
		Assert.Equal(4, HeroTower.heroTowerList.Count);
		Assert.Equal("Paladin", scene.choice.name.text);
		Assert.Equal("filled", MenuScene.State(scene.slots[1]));
		Assert.Equal("0 / 18", MenuScene.Progress(scene.slots[1]));
		DataController.CurrentData.gameStatistics.data.dungeonsFinished = 3;
		DataController.CurrentData.gameStatistics.data.coins = 140;
		HeroSpec.heroSpecs[1].isAvailableToPlay = true;
		DataController.CurrentData.SaveGame();

		Launch(Application.persistentDataPath);
		scene = new MenuScene();
		scene.TapToStart();
		Assert.Equal(new[] { "empty", "filled", "empty" }, scene.slots.Select(MenuScene.State));
		Assert.Equal("3 / 18", MenuScene.Progress(scene.slots[1]));
		Assert.Null(DataController.CurrentData);

		MenuScene.Tap(scene.slots[1]);
		Assert.Equal(2, DataController.CurrentData.id);
		Assert.Equal(140, DataController.CurrentData.gameStatistics.data.coins);
		Assert.True(HeroSpec.heroSpecs[1].isAvailableToPlay);
		Assert.Equal(4, HeroTower.heroTowerList.Count);
		Assert.True(scene.choice.panel.activeSelf);

		MenuScene.Tap(scene.slots[1], "erase");
		Assert.Equal("erasing", MenuScene.State(scene.slots[1]));
		MenuScene.Tap(scene.slots[1], "confirm");
		Assert.Equal("empty", MenuScene.State(scene.slots[1]));
		Assert.False(ES2.Exists("saveFile_2.rw"));
		Assert.False(DataController.saveDatasDictionary.ContainsKey(2));
		Assert.Null(DataController.CurrentData);
		Assert.Empty(Engine.Exceptions);
	}

	// The slot's cloud button copies a filled slot's save to the cloud, with its notices; on the slot emptied it
	// brings the copy back, and the slot shows the game again.
	[Fact]
	public void CloudButtonKeepsAFilledSlotAndRestoresItWhenEmptied()
	{
		Launch();
		GameObject box = new GameObject("CloudNotify");
		box.SetActive(false);
		CloudNotify notify = box.AddComponent<CloudNotify>();
		Host.Set(notify, "spr_back", Host.Child<tk2dSprite>(box, "back"));
		tk2dTextMesh notice = Host.Child<tk2dTextMesh>(box, "text");
		Host.Set(notify, "tmesh_text", notice);
		box.SetActive(true);
		MenuScene scene = new MenuScene();
		scene.TapToStart();
		MenuScene.Tap(scene.slots[1]);
		DataController.CurrentData.gameStatistics.data.dungeonsFinished = 3;
		DataController.CurrentData.SaveGame();

		MenuScene.Tap(scene.slots[1], "icloud");
		Assert.Equal("Saved to the cloud", notice.text);
		MenuScene.Tap(scene.slots[1], "erase");
		MenuScene.Tap(scene.slots[1], "confirm");
		Assert.Equal("empty", MenuScene.State(scene.slots[1]));

		MenuScene.Tap(scene.slots[1], "icloud");
		Assert.Equal("Loaded from the cloud", notice.text);
		Assert.Equal("filled", MenuScene.State(scene.slots[1]));
		Assert.Equal("3 / 18", MenuScene.Progress(scene.slots[1]));
		Assert.True(ES2.Exists("saveFile_2.rw"));
		Assert.Empty(Engine.Exceptions);
	}

	// Slots keep their own games in one session: a new game on a second slot after the first was played starts from
	// the fresh world, the first continues as it was left (the hero choice's way back saves it); an erase asked for
	// and cancelled keeps the save, confirmed it takes only that slot's saves, the run saved in it too.
	[Fact]
	public void SlotsKeepTheirOwnGamesAndEraseOnlyTheirOwn()
	{
		Launch();
		MenuScene scene = new MenuScene();
		scene.TapToStart();
		MenuScene.Tap(scene.slots[0]);
		HeroSpec.heroSpecs[1].isAvailableToPlay = true;
		DataController.CurrentData.gameStatistics.data.dungeonsFinished = 4;
		Messenger.Broadcast("event_returntomainmenu");
		Host.RunUntil(() => false, 1.5f);
		Assert.False(scene.choice.panel.activeSelf);

		MenuScene.Tap(scene.slots[2]);
		Assert.Equal(3, DataController.CurrentData.id);
		Assert.False(HeroSpec.heroSpecs[1].isAvailableToPlay);
		Assert.Equal(0, DataController.CurrentData.gameStatistics.data.dungeonsFinished);
		Messenger.Broadcast("event_returntomainmenu");
		Host.RunUntil(() => false, 1.5f);
		MenuScene.Tap(scene.slots[0]);
		Assert.Equal(1, DataController.CurrentData.id);
		Assert.True(HeroSpec.heroSpecs[1].isAvailableToPlay);
		Assert.Equal(4, DataController.CurrentData.gameStatistics.data.dungeonsFinished);
		Assert.Equal("4 / 18", MenuScene.Progress(scene.slots[0]));

		ES2.Save("{}", "saveFileTemp_1.rw?tag=level_undead_1_Paladin");
		ES2.Save("{}", "saveFileTemp_3.rw?tag=level_undead_1_Paladin");
		MenuScene.Tap(scene.slots[0], "erase");
		MenuScene.Tap(scene.slots[0], "cancel");
		Assert.Equal("filled", MenuScene.State(scene.slots[0]));
		Assert.True(ES2.Exists("saveFile_1.rw"));
		MenuScene.Tap(scene.slots[0], "erase");
		MenuScene.Tap(scene.slots[0], "confirm");
		Assert.Equal(new[] { "empty", "empty", "filled" }, scene.slots.Select(MenuScene.State));
		Assert.False(ES2.Exists("saveFile_1.rw") || ES2.Exists("saveFileTemp_1.rw"));
		Assert.True(ES2.Exists("saveFile_3.rw") && ES2.Exists("saveFileTemp_3.rw"));
		Assert.Empty(Engine.Exceptions);
	}

	// Everything a slot keeps, as one text: the statistics with their achievements and artifacts, the heroes, the
	// dungeons, the skills, the mansion's trophies and the act maps.
	static string SavedWorld()
	{
		DataController slot = DataController.CurrentData;
		GameStatisticsSaveData d = slot.gameStatistics.data;
		return JsonConvert.SerializeObject(new object[] { d, d.GetAchievementList(), d.GetItemsData(), HeroSpec.heroSpecs,
			DungeonData.dungeonDatasDict, SkillData.SkillDatas, MansionItem.MansionItemsDict.Values.Select(m => m.MansionItemStatus), slot.maps }, Formatting.Indented);
	}

	// A new game played on, saved as the game saves it, comes back the same when the slot is continued in the next
	// session (GameSaveSlot.ClickSlot: the registries made anew, then the slot's LoadGame).
	[Fact]
	public void ContinuedSlotHoldsTheWorldAsSaved()
	{
		Launch();
		new DataController(1).CreateData();
		GlobalController.Instance.AddSkillSpecs();
		GameStatisticsSaveData d = DataController.CurrentData.gameStatistics.data;
		d.coins = 140;
		d.floorsCleared = 12;
		d.bossKeys[WORLDTYPE.forest] = true;
		d.ActIsFinished[0] = true;
		d.menuButtonsActivated["hr"] = true;
		Assert.Equal("ev_openMansion", DataController.CurrentData.gameStatistics.GetMapEvent("ev_openMansion"));
		DataController.CurrentData.SetGameState("tavernVisited", true);
		DataController.CurrentData.gameStatistics.ChangeMonsterDiscoverStatus("Bat", true);
		d.GetAchievementList().Find(a => a.id == "DummySlayer").currentValue = 10;
		d.GetItemsData().Find(i => i.id == "Medallion").progress = 4;
		d.GetItemsData().Find(i => i.id == "Fork").isDiscovered = true;
		HeroSpec.heroSpecs[1].isAvailableToPlay = true;
		HeroSpec.heroSpecs[0].HeroLevel = 3;
		HeroSpec.heroSpecs[0].hVals["HP"].BaseValue = 45f;
		DungeonData undead = DungeonData.dungeonDatasDict[WORLDTYPE.undead][1];
		undead.isFinished = true;
		undead.heroesProgress[HEROCLASS.Paladin] = true;
		undead.heroesProgressDieLevel[HEROCLASS.Paladin] = 5;
		SkillData.SkillDatas["BatsRush"].skillLevel = 2;
		SkillData.SkillDatas["BatsRush"].isLocked = false;
		MansionItem.MansionItemsDict["MansionClockItem"].MansionItemStatus = MANSIONITEMSTATUS.alreadyHave;
		MansionItem.MansionItemsDict["MansionClockItem"].SaveItem();
		DataController.CurrentData.maps.Add(new MapEventSpec(WORLDTYPE.forest, true, new List<MapBlockData> { new MapBlockData(true, 3) { stars = 2 } }, "ev_forest"));
		DataController.CurrentData.SaveGame();
		string saved = SavedWorld();

		Launch(Application.persistentDataPath);
		DataController.CurrentData = new DataController(1);
		GlobalController.Instance.InitializeSpecs();
		DataController.CurrentData.LoadGame();
		Assert.Equal(saved, SavedWorld());
		Assert.Empty(Engine.Exceptions);
	}

	// The hero as a run saves it: floor, food, morale, the bag's stacks, the HP bar and the worn shield.
	static string Hero(ObjectHero hero)
	{
		return string.Join(" ", DungeonLevel.Instance.currentFloor, hero.Meat_VALUE, hero.HeroMorale, hero.ReturnVital("HP").CurrentValue, hero.ReturnVital("HP").BaseValue,
			string.Join(",", ControllerItemsMenu.Instance.list_btnItems.Where(b => b.item != null).Select(b => b.item.id + "x" + b.amount)),
			string.Join(",", ControllerItemsMenu.Instance.list_btnEquipItems.Where(b => b.item != null && b.equipType == EQUIPTYPE.LeftHand).Select(b => b.item.id + ":" + b.item.durabilityValue)));
	}

	// In a run each new floor is saved for the slot, level and hero (SaveController, joined by GameController); the
	// game closed and the same dungeon entered again resumes it: that floor, the hero's food, morale, bag, health and
	// worn shield.
	[Fact]
	public void RunResumesFromTheLastFloorSaved()
	{
		Host.Fresh();
		new DungeonRun("Undead_1");
		Block door = DungeonRun.Started();
		ObjectHero hero = ObjectHero.Instance;
		hero.Meat_VALUE = 7;
		hero.ChangeMorale(1);
		ItemData potions = GlobalController.Instance.ReturnNewItem("HealPotion");
		potions.isDiscovered = true;
		potions.Save();
		ControllerItemsMenu.Instance.checkPossiblePlaceForItem(potions).AddItem(potions, 2);
		hero.ReturnVital("HP").CurrentValue = 9;
		ItemData shield = GlobalController.Instance.ReturnNewItem("IronShield");
		shield.InitializeItemData();
		ButtonGameItem left = ControllerItemsMenu.Instance.list_btnEquipItems.Find(b => b.equipType == EQUIPTYPE.LeftHand);
		left.AddItem(shield, 1);
		left.item.durabilityValue = 12;
		door.childObject.GetComponent<BlockStart>().SetToOpen();
		door.childObject.ClickEvent();
		Host.RunUntil(() => false, 2f);
		Assert.True(ES2.Exists("saveFileTemp_0.rw?tag=level_undead_1_Vampire"));
		string played = Hero(hero);

		string folder = Application.persistentDataPath;
		Host.Fresh();
		Engine.PersistentDataPath = folder;
		new DungeonRun("Undead_1");
		// The saved run is read back at once; the hero's morale and health follow at 5.5 s and 6 s, "game loaded" at 7.2 s.
		Host.RunUntil(() => false, 7.5f);
		Assert.Equal(played, Hero(ObjectHero.Instance));
		Assert.Empty(Engine.Exceptions);
	}

	// The floor save as the game reads it.
	static TempSaveDungeonData RunSave()
	{
		string tag = "saveFileTemp_0.rw?tag=level_undead_1_Vampire";
		return ES2.Exists(tag) ? JsonConvert.DeserializeObject<TempSaveDungeonData>(ES2.Load<string>(tag)) : null;
	}

	// The shop's and tavern's saves pass over boss and tutorial floors (a reload goes back to the floor before); the
	// boss rewards' save (SaveGameProgressBoss) does not. The run's end, won or lost (the game-over menu raises it),
	// deletes the save and gives the next run its start rewards again.
	[Theory]
	[InlineData(DUNGEONFLOORTYPE.boss, true)]
	[InlineData(DUNGEONFLOORTYPE.bigBoss, false)]
	[InlineData(DUNGEONFLOORTYPE.tutorial, true)]
	public void FloorSavesSkipBossFloorsAndTheRunsEndDeletesThem(DUNGEONFLOORTYPE type, bool won)
	{
		Host.Fresh();
		new DungeonRun("Undead_1");
		Block door = DungeonRun.Started();
		door.childObject.GetComponent<BlockStart>().SetToOpen();
		door.childObject.ClickEvent();
		Host.RunUntil(() => false, 2f);
		int food = RunSave().currentFood;
		SaveController saves = GlobalController.Instance.LevelSaveController;
		Assert.False(saves.data.giveStartRewards);

		DungeonLevel.Instance.floor.floorType = type;
		ObjectHero.Instance.Meat_VALUE = food + 3;
		saves.SaveGameProgress();
		Assert.Equal(food, RunSave().currentFood);
		saves.SaveGameProgressBoss();
		Assert.Equal(food + 3, RunSave().currentFood);

		if (won)
			GameController.Instance.GameEndWinEvent();
		else
			GameController.Instance.GameEndLostEvent();
		Assert.Null(RunSave());
		Assert.True(saves.data.giveStartRewards);
		Assert.Empty(Engine.Exceptions);
	}
}
