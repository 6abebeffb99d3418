using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class HeroesTests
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

	// A hero as the project's Resources folder holds it under the spec's loadResourceID: the model's
	// sprites and animator, its layers and the hero's object with its data.
	public static GameObject HeroPrefab(string id)
	{
		GameObject hero = new GameObject(id);
		hero.SetActive(false);
		GameObject body = Part(hero, "body");
		body.AddComponent<SpriteRenderer>();
		body.AddComponent<Animator>();
		hero.AddComponent<LayerBehaviourHero>();
		ObjectHero objectHero = hero.AddComponent<ObjectHero>();
		objectHero.CenterPointTransform = body.transform;
		objectHero.ObjectData = new ObjectDataHero { creature_id = id };
		hero.AddComponent<BoxCollider>();
		return Host.Prefab(hero);
	}

	// The persistent objects the first scenes hold: the controller, the main camera and the fading overlay.
	public static void StartGame()
	{
		new GameObject("GlobalController").AddComponent<GlobalController>();
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0f, 0f, -1000f);
		GameObject flash = new GameObject("Flash");
		Host.Set(flash.AddComponent<CameraFlash>(), "bg_flash", Part<tk2dSprite>(flash, "bg_flash"));
		GameObject cursor = new GameObject("Cursor");
		cursor.SetActive(false);
		cursor.AddComponent<tk2dSprite>();
		Host.Prefab(cursor);
		Engine.Frame();
	}

	// What GameSaveSlot.ClickSlot does for an empty slot before it shows the hero choice.
	static void NewGame()
	{
		new DataController(0).CreateData();
		GlobalController.Instance.AddSkillSpecs();
		DataController.CurrentData.SaveGame();
	}

	// The hero choice of the main menu as the scene holds it: the arrows, the buttons, the labels,
	// the stats panel and the tower prefab; MainMenu's first menu is this screen.
	class ChooseScreen
	{
		public GameObject root, stats, btnChoose, btnProceed;
		public Transform notAllowed, left, right;
		public tk2dTextMesh name, notAvailable, hp, heroName;
		public Controller_menuChooseHero menu;

		public ChooseScreen()
		{
			foreach (string id in new[] { "Paladin", "Vampire", "Witch", "Bard" })
				HeroPrefab(id);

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
			Host.Set(menu, "objMenu", root);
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
			MainMenu.Instance.obj_menus = new List<GameObject> { root };
			root.SetActive(true);
		}

		public HeroTower Tower(int i) { return HeroTower.heroTowerList[i]; }
	}

	// A new game shows the four towers with the Paladin in front; the Vampire is still locked, so
	// choosing shows his requirement instead; the Paladin is chosen, his stats open and proceeding takes
	// him into the tutorial dungeon.
	[Fact]
	public void ChosenHeroOpensHisStatsAndGoesIntoTheTutorial()
	{
		Host.Fresh();
		StartGame();
		HeroTower.heroTowerList.Clear();
		Controller_menuChooseHero.heroID = 0;
		ChooseScreen screen = new ChooseScreen();
		NewGame();
		Controller_menuChooseHero.Instance.INITIALIZE();
		Controller_menuChooseHero.Instance.ReSetHeroes();
		Host.RunUntil(() => false, 0.5f);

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
}
