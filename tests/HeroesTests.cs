using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class HeroesTests
{
	static GameObject Part(GameObject parent, string name) { return Host.Child<Transform>(parent, name).gameObject; }
	static T Part<T>(GameObject parent, string name) where T : Component { return Host.Child<T>(parent, name); }


	static ChooseScreen OpenChoice()
	{
		Host.Fresh();
		Host.StartGame();
		// As MainMenu clears the towers before INITIALIZE; the browsed hero (static) starts at the first.
		HeroTower.heroTowerList.Clear();
		Controller_menuChooseHero.heroID = 0;
		ChooseScreen screen = new ChooseScreen();
		// What GameSaveSlot.ClickSlot does for an empty slot.
		new DataController(0).CreateData();
		GlobalController.Instance.AddSkillSpecs();
		DataController.CurrentData.SaveGame();
		Controller_menuChooseHero.Instance.INITIALIZE();
		MainMenu.Instance.OpenHeroChooseMenu(null);
		Host.RunUntil(() => false, 0.5f);
		return screen;
	}

	// A new game shows the four towers with the Paladin in front; the Vampire is still locked, so
	// choosing shows his requirement instead; the Paladin is chosen, his stats open and proceeding takes
	// him into the tutorial dungeon.
	[Fact]
	public void ChosenHeroOpensHisStatsAndGoesIntoTheTutorial()
	{
		ChooseScreen screen = OpenChoice();

		Assert.Equal(4, HeroTower.heroTowerList.Count);
		Assert.Equal("Paladin", screen.name.text);
		Assert.Equal(Vector3.one, screen.Tower(0).transform.localScale);
		Assert.Equal(0.65f, screen.Tower(1).transform.localScale.x, 2);
		Assert.False(screen.left.gameObject.activeSelf);
		Assert.True(screen.right.gameObject.activeSelf);
		Assert.Same(HeroSpec.heroSpecs[0], DataController.CurrentData.current_hero);

		Messenger.Broadcast("event_chooseHeroLeft");
		Host.RunUntil(() => false, 0.5f);
		Assert.Equal("Vampire", screen.name.text);
		Assert.Equal(5f, screen.Tower(1).transform.position.x, 1);
		Assert.Equal("Free him from the prison of the first act.", screen.notAvailable.text);
		Assert.Equal(1f, screen.notAllowed.localScale.y, 2);
		Assert.False(screen.btnChoose.activeSelf);

		Messenger.Broadcast("event_chooseHeroRight");
		Host.RunUntil(() => false, 0.5f);
		Assert.Equal("Paladin", screen.name.text);
		Assert.Equal(0f, screen.notAllowed.localScale.y, 2);
		Assert.True(screen.btnChoose.activeSelf);

		Messenger.Broadcast("event_chooseHero");
		Host.RunUntil(() => false, 0.5f);
		Assert.True(screen.stats.activeSelf);
		Assert.True(screen.btnProceed.activeSelf);
		Assert.Equal("Paladin", screen.heroName.text);
		Assert.Equal("30", screen.hp.text);

		Messenger.Broadcast("event_proceedHero");
		Assert.True(Host.RunUntil(() => Engine.RequestedLevel != null, 2f));
		Assert.Equal("game", Engine.RequestedLevel);
		Assert.Equal("Undead_0", DataController.CurrentData.currentDungeonData.nameID);
		Assert.Equal(HEROCLASS.Paladin, DataController.CurrentData.current_hero.heroclass);
		Assert.Empty(HeroTower.heroTowerList);
		Assert.Empty(Engine.Exceptions);
	}

	// Where the chosen hero goes: the tutorial comes first, then the intro of the map of the acts, then
	// that map; the fair build starts in the last undead dungeon, the debug build on the map.
	[Theory]
	[InlineData(false, true, false, false, "globalmapIntro", null)]
	[InlineData(false, false, false, false, "globalmap", null)]
	[InlineData(true, true, true, false, "game", "Undead_7")]
	[InlineData(true, true, false, true, "globalmap", null)]
	public void ProceedingGoesWhereTheGameStands(bool tutorial, bool intro, bool pax, bool debug, string level, string dungeon)
	{
		OpenChoice();
		GlobalController.Instance.isPax = pax;
		GlobalController.Instance.isDebugging = debug;
		DataController.CurrentData.gameStatistics.data.isTutorialEnabled = tutorial;
		DataController.CurrentData.gameStatistics.data.isFirstCinematicEnabled = intro;

		Messenger.Broadcast("event_proceedHero");
		Assert.True(Host.RunUntil(() => Engine.RequestedLevel != null, 2f));
		Assert.Equal(level, Engine.RequestedLevel);
		Assert.Equal(dungeon, DataController.CurrentData.currentDungeonData == null ? null : DataController.CurrentData.currentDungeonData.nameID);
		Assert.Empty(Engine.Exceptions);
	}

	// The wheel browses the towers one at a time and stops at the ends; a hero can be chosen only once
	// the towers have settled, and while one is chosen the wheel does nothing until the player goes back.
	[Fact]
	public void BrowsingStopsAtTheEndsAndWaitsForTheTowers()
	{
		ChooseScreen screen = OpenChoice();
		for (int i = 0; i < 4; i++)
			Wheel(1f);
		Assert.Equal("Bard", screen.name.text);
		Assert.Equal(3, Controller_menuChooseHero.heroID);
		Assert.Equal(-790f, screen.Tower(0).transform.position.x, 1);
		Assert.Equal(5f, screen.Tower(3).transform.position.x, 1);
		Assert.True(screen.left.gameObject.activeSelf);
		Assert.False(screen.right.gameObject.activeSelf);

		for (int i = 0; i < 3; i++)
			Wheel(-1f);
		Assert.Equal("Paladin", screen.name.text);
		Messenger.Broadcast("event_chooseHeroLeft");
		Messenger.Broadcast("event_chooseHero");
		Wheel(-1f);
		Assert.False(screen.stats.activeSelf);
		Assert.Equal("Vampire", screen.name.text);
		Messenger.Broadcast("event_chooseHeroRight");
		Host.RunUntil(() => false, 0.4f);
		Messenger.Broadcast("event_chooseHero");
		Host.RunUntil(() => false, 0.5f);
		Assert.True(screen.stats.activeSelf);
		Wheel(1f);
		Assert.Equal("Paladin", screen.name.text);

		Messenger.Broadcast("event_backToChooseHero");
		Host.RunUntil(() => false, 0.5f);
		Assert.False(screen.stats.activeSelf);
		Assert.True(screen.btnChoose.activeSelf);
		Wheel(1f);
		Assert.Equal("Vampire", screen.name.text);
		Assert.Empty(Engine.Exceptions);
	}

	static void Wheel(float value)
	{
		Input.SetAxis("Mouse ScrollWheel", value);
		Engine.Frame();
		Input.SetAxis("Mouse ScrollWheel", 0f);
		Host.RunUntil(() => false, 0.4f);
	}

	// In a run the morale tip shows the hero's morale as it stands, kept within poor and great.
	[Theory]
	[InlineData(5, "great", "Great morale")]
	[InlineData(-1, "weak", "Weak morale")]
	[InlineData(-9, "poor", "Poor morale")]
	public void MoraleTipShowsTheHerosMorale(int change, string morale, string title)
	{
		Host.Fresh();
		Dungeon run = new Dungeon(HEROCLASS.Paladin);
		MoraleMenu tip = Dungeon.Menu<MoraleMenu>("tip_currentMorale");
		foreach (string f in new[] { "tMesh_leib", "tMesh_descr" })
			Host.Set(tip, f, Part<tk2dTextMesh>(tip.gameObject, f));
		Host.Set(tip, "spr_icon", Part<tk2dSprite>(tip.gameObject, "icon"));

		run.hero.ChangeMorale(change);
		Messenger.Broadcast("event_showCurrentMorale");
		Messenger.Broadcast("event_showCurrentMorale");
		Transform shown = PoolManager.Pools["Menus"].transform.Find("tip_currentMorale(Clone)");
		Assert.Equal("morale_" + morale, shown.Find("icon").GetComponent<tk2dSprite>().CurrentSpriteName);
		Assert.Equal(title, shown.Find("tMesh_leib").GetComponent<tk2dTextMesh>().text);
		Transform pool = PoolManager.Pools["Menus"].transform;
		int shownCount = 0;
		for (int i = 0; i < pool.childCount; i++)
			if (pool.GetChild(i).name == "tip_currentMorale(Clone)")
				shownCount++;
		Assert.Equal(1, shownCount);
		Assert.Empty(Engine.Exceptions);
	}

	// A prison holds a hero: while the block it waits for is hidden the way is shut; once it shows, a tap
	// frees the hero for good (saved), the act's story dialog runs and the new hero's menu follows.
	[Fact]
	public void PrisonFreesItsHeroOnceItsWayIsOpen()
	{
		ActMap.NewGame();
		Host.HeroPrefab("Vampire");
		ActMap scene = new ActMap();
		scene.Dialog();
		scene.Dialog();
		NewHeroMenu menu = Dungeon.Menu<NewHeroMenu>("NewHero");
		Host.Set(menu, "ps", Part<ParticleSystem>(menu.gameObject, "ps"));
		Host.Set(menu, "tMesh_descr", Part<tk2dTextMesh>(menu.gameObject, "descr"));
		Host.Set(menu, "tHeroPlace", Part(menu.gameObject, "place").transform);
		Host.Set(menu, "objButton", Part(menu.gameObject, "button"));
		menu.transform.Find("button").gameObject.SetActive(false);
		MapBlockTower tower = scene.Tower("Desert_1", 0f);
		MapBlockPrison prison = scene.Block<MapBlockPrison>("prison", 200f);
		MapBlockTower way = scene.Tower("Desert_2", 400f);
		GameObject captive = Part(prison.gameObject, "hero"), gates = Part(prison.gameObject, "gates");
		Host.Set(prison, "obj_hero", captive);
		Host.Set(prison, "obj_gates", gates);
		Host.Set(prison, "anim_hero", Part<Animator>(captive, "anim"));
		Host.Set(prison, "HeroId", "Vampire");
		Host.Set(prison, "mBlock", way);
		scene.Open(tower, prison);
		Assert.True(Host.RunUntil(() => Host.BlobText() == "Help! Get me out of here!", 2f));
		Host.RunUntil(() => false, 3f);

		ActMap.Tap(prison);
		Assert.Equal("The way to the prison is still closed.", Host.BlobText());
		Assert.False(HeroSpec.heroSpecs[1].isAvailableToPlay);
		Messenger.Broadcast("RevealMapBlocks", new List<MapBlock> { way });
		Host.RunUntil(() => false, 3f);

		ActMap.Tap(prison);
		Assert.False(gates.activeSelf);
		Assert.True(prison._mapBlockData.isPortalOpened);
		HeroSpec.heroSpecs[1].isAvailableToPlay = false;
		HeroSpec.Load();
		Assert.True(HeroSpec.heroSpecs[1].isAvailableToPlay);
		Assert.True(Host.RunUntil(() => ActMap.Menu("NewHero") != null, 2f));
		Assert.Equal("An ancient vampire who feeds on the blood of foes.", ActMap.Menu("NewHero").Find("descr").GetComponent<tk2dTextMesh>().text);
		Assert.True(Host.RunUntil(() => ActMap.Menu("NewHero").Find("button").gameObject.activeSelf, 2f));
		Assert.Equal("Free at last! I will follow you.", Host.BlobText());
		Assert.Empty(Engine.Exceptions);
	}
}
