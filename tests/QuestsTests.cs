using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class QuestsTests : IDisposable
{
	// The run's scene is left as a level change leaves it: its objects go with their OnDisable/OnDestroy (GameController
	// resets the static events), so no handler of this test reaches the next one.
	public void Dispose()
	{
		Application.LoadLevel("mainMenu");
		Engine.Frame();
	}

	// The quest menu prefab: QuestMenu with the handler and the quest's helpers beside it, the plot text, the fader
	// and the choice button prefab. The prefab sends StartQuest to itself once the quest is added, and is destroyed on
	// exit so the next quest starts on a fresh menu.
	static void QuestMenuPrefab()
	{
		QuestMenu menu = Dungeon.Menu<QuestMenu>("QuestMenu");
		GameObject go = menu.gameObject;
		Host.Set(menu, "tr_barell", Host.Child<Transform>(go, "barell"));
		Host.Set(menu, "tr_stoneWall", Host.Child<Transform>(go, "stoneWall"));
		Host.Set(menu, "isDestroy", true);
		menu.sendMessageTarget = go;
		menu.methodName = "StartQuest";
		go.AddComponent<ComponentHandler>().componentIDs = new List<string>();
		go.AddComponent<QuestActions>();
		QuestRenderer renderer = go.AddComponent<QuestRenderer>();
		GameObject button = DungeonRun.Asset("quest_button", b =>
		{
			b.AddComponent<tk2dUIItem>();
			Button_renderer look = b.AddComponent<Button_renderer>();
			Host.Set(look, "tMesh_leib", Host.Child<tk2dTextMesh>(b, "leib"));
			Button_listener listener = b.AddComponent<Button_listener>();
			listener.btn_renderer = look;
			Host.Set(listener, "actionID", "");
		});
		Host.Set(renderer, "prefab_btn", button);
		Host.Set(renderer, "parentQuest", Host.Child<Transform>(go, "buttons"));
		Host.Set(renderer, "tMesh_questSubject", Host.Child<tk2dTextMesh>(go, "subject"));
		Host.Set(renderer, "bg_fader", Host.Child<tk2dSprite>(go, "fader"));
	}

	static QuestMenu Shown() { return UnityEngine.Object.FindObjectOfType<QuestMenu>(); }
	static string Plot(QuestMenu m) { return m.transform.Find("subject").GetComponent<tk2dTextMesh>().text; }
	static List<string> Choices(QuestMenu m) { return m.GetComponent<QuestRenderer>().dialog_buttons.Where(b => b.gameObject.activeSelf).Select(b => b.btn_renderer.transform.Find("leib").GetComponent<tk2dTextMesh>().text).ToList(); }
	static string Text(string id) { return I2.Loc.ScriptLocalization.Get("dungeonQuests/" + id); }

	static void Choose(QuestMenu m, int i)
	{
		m.GetComponent<QuestRenderer>().dialog_buttons.Where(b => b.gameObject.activeSelf).ElementAt(i).GetComponent<tk2dUIItem>().RaiseDown();
		Host.RunUntil(() => false, 1f);
	}

	static void Open(string quest)
	{
		GlobalController.Instance.AddMenu("QuestMenu", new Hashtable { { "_questID", quest } }, true, "Menus");
		Host.RunUntil(() => false, 1.5f);
	}

	// On a normal floor the quest manager draws a quest from the level's pool: the menu opens on its first plot with
	// its choices while the bag and book wait; leaving the quest gives the buttons back.
	[Fact]
	public void NextFloorOpensAQuestFromTheLevelsPoolAndLeavingGivesTheButtonsBack()
	{
		Host.Fresh();
		DungeonRun run = new DungeonRun("Undead_2", 1f);
		QuestMenuPrefab();
		DungeonRun.Started();
		Assert.Null(Shown());
		run.game.OpenNextFloor(run.game.dungeonLevel.floors.First(f => f.num > 1 && f.floorType == DUNGEONFLOORTYPE.normal).num - 1);
		Assert.True(Host.RunUntil(() => Shown() != null, 3f));
		Host.RunUntil(() => false, 1.5f);
		QuestMenu menu = Shown();
		QuestParent quest = menu.GetComponent<QuestParent>();
		Assert.Contains(quest.GetType().Name, new[] { "QuestInjuredTraveller", "QuestLost", "QuestCave", "QuestStorehouse", "QuestRockBand", "QuestWitch", "QuestWitchKids", "QuestHolyGrail", "QuestAbyssChest", "QuestTravelers", "QuestDwarvenExpedition", "QuestLuckFountain", "QuestCultists", "QuestBlacksmith", "QuestAncientTomb" });
		Assert.Equal(quest.ReturnPlotNodes(0, 0).ReturnRenderedValue(), Plot(menu));
		Assert.Equal(quest.ReturnDialogNodes(0, 0).Select(n => n.ReturnRenderedValue()), Choices(menu));
		Assert.True(ControllerItemsMenu.Instance.isButtonBlocked);
		Assert.True(ControllerSkills.Instance.isButtonBlocked);

		menu.GetComponent<QuestActions>().ExitQuest();
		Host.RunUntil(() => false, 1f);
		Assert.Null(Shown());
		Assert.False(ControllerItemsMenu.Instance.isButtonBlocked);
		Assert.False(ControllerSkills.Instance.isButtonBlocked);
		Assert.Empty(Engine.Exceptions);
	}

	// Each quest of the pools opens on its plot and leads out along the choices given (indexes of the offered ones;
	// ways without item rewards).
	[Theory]
	[InlineData("QuestAbyssChest", "2")][InlineData("QuestAncientTomb", "1")][InlineData("QuestAnimals", "0,0")][InlineData("QuestBlacksmith", "0")]
	[InlineData("QuestCave", "1")][InlineData("QuestCultists", "1,0")][InlineData("QuestHolyGrail", "3")][InlineData("QuestInjuredTraveller", "2")]
	[InlineData("QuestLost", "0")][InlineData("QuestLuckFountain", "0,0")][InlineData("QuestRockBand", "0,0")][InlineData("QuestStorehouse", "1")]
	[InlineData("QuestTravelers", "1")][InlineData("QuestWitch", "0,0")][InlineData("QuestWitchKids", "0,1,0")][InlineData("QuestGoblinCamp", "0")]
	[InlineData("QuestDwarvenExpedition", "0")]
	public void EveryPoolQuestOpensAndLeadsOut(string id, string way)
	{
		Host.Fresh();
		new DungeonRun("Forest_1");
		QuestMenuPrefab();
		DungeonRun.Started();
		Open(id);
		QuestMenu menu = Shown();
		Assert.Equal(id, menu.GetComponent<QuestParent>().GetType().Name);
		Assert.NotEmpty(Plot(menu));
		foreach (string choice in way.Split(','))
		{
			Assert.NotNull(Shown());
			Choose(menu, int.Parse(choice));
		}
		Assert.Null(Shown());
		Assert.Empty(Engine.Exceptions);
	}

	// A choice runs its node's action and reward and shows the outcome with the values the rewards wrote; choices
	// whose requirement the hero misses are not offered.
	[Fact]
	public void ChoicesPayTheirRewardsAndNeedTheirRequirements()
	{
		Host.Fresh();
		DungeonRun run = new DungeonRun("Forest_1");
		QuestMenuPrefab();
		DungeonRun.Started();
		ObjectHero hero = ObjectHero.Instance;

		Open("QuestCultists");
		QuestMenu menu = Shown();
		Assert.Equal(Text("qCultists_plot_0_0"), Plot(menu));
		Assert.Equal(new[] { Text("qCultists_choice_0_0"), Text("qCultists_choice_0_1") }, Choices(menu));
		float hp = hero.HP_VAL;
		int morale = (int)hero.HeroMorale;
		Choose(menu, 0);
		// Join: the blood price grows with the floor (1 of 15 at difficulty 1: one point) and morale rises by 3.
		Assert.Equal(hp - 1, hero.HP_VAL);
		Assert.Equal(Math.Min(morale + 3, 4), (int)hero.HeroMorale);
		Assert.Contains("-1", Plot(menu));
		Assert.DoesNotContain("@val", Plot(menu));
		Assert.Equal(new[] { Text("Continue") }, Choices(menu));
		Choose(menu, 0);
		Assert.Null(Shown());

		// The paid song needs 25 gold and the Bard's part a Bard: the Vampire without gold is offered neither.
		Open("QuestRockBand");
		menu = Shown();
		Assert.Equal(new[] { Text("qRockBand_choice_0_0"), Text("Leave") }, Choices(menu));
		Choose(menu, 1);
		Assert.Null(Shown());
		hero.Gold_VALUE = 25;
		Open("QuestRockBand");
		Assert.Equal(new[] { Text("qRockBand_choice_0_0"), Text("qRockBand_choice_0_1"), Text("Leave") }, Choices(Shown()));
		Assert.Empty(Engine.Exceptions);
	}

	// An item reward through the quest's own path: the smith takes an iron ingot and rolls one of his wares (any of
	// them), which lands in the bag while the outcome names it.
	[Fact]
	public void QuestItemRewardLandsInTheBag()
	{
		Host.Fresh();
		new DungeonRun("Forest_1");
		QuestMenuPrefab();
		// The scene's tips for a first found item and a first big item.
		NewItemMenu tip = Dungeon.Menu<NewItemMenu>("tipNewItem");
		foreach (string f in new[] { "tMesh_leib", "tMesh_descr" })
			Host.Set(tip, f, Host.Child<tk2dTextMesh>(tip.gameObject, f));
		Host.Set(tip, "spr_icon", Host.Child<tk2dSprite>(tip.gameObject, "icon"));
		Host.Set(tip, "psNewItem", tip.gameObject.AddComponent<ParticleSystem>());
		Dungeon.Menu<MenuTip>("tip_bigItemsStack").tmesh_list = new List<tk2dTextMesh>();
		DungeonRun.Started();
		List<ButtonGameItem> slots = ControllerItemsMenu.Instance.list_btnItems;
		slots.First(b => b.item == null).AddItem(new IronIngot { isDiscovered = true }, 1);
		List<ItemData> before = slots.Select(b => b.item).ToList();

		Open("QuestBlacksmith");
		QuestMenu menu = Shown();
		Choose(menu, 0);
		ItemData reward = slots.Select(b => b.item).Where(i => i != null && !before.Contains(i)).Single();
		Assert.Contains(reward.id, new[] { "ShieldElemental", "ThrowingKnife", "MagicWand", "IronShield", "SmallBuckler", "ShieldSpike" });
		string name = I2.Loc.ScriptLocalization.Get("items/" + reward.id).Split('#')[0];
		Assert.Contains(name, Plot(menu));
		Host.RunUntil(() => false, 1f);
		Assert.StartsWith(name, UnityEngine.Object.FindObjectOfType<NewItemMenu>().transform.Find("tMesh_leib").GetComponent<tk2dTextMesh>().text);
		Assert.DoesNotContain(slots, b => b.item is IronIngot);
		Assert.Empty(Engine.Exceptions);
	}

	// A dungeon event is announced by the informer; tapping it away starts the event (darkness: -20 accuracy and its
	// icon), and the floor's end lifts it again.
	[Fact]
	public void DungeonEventIsAnnouncedRunsOnItsFloorAndEndsWithIt()
	{
		Host.Fresh();
		DungeonRun run = new DungeonRun("Undead_1");
		DungeonRun.Started();
		float accuracy = ObjectHero.Instance.ReturnVital("ACCURACY").CurrentValue;
		DungeonEventsManager.Instance.AddEvent("dEvent_dark");
		Host.RunUntil(() => false, 1f);
		GameEventInformer informer = UnityEngine.Object.FindObjectOfType<GameEventInformer>();
		Assert.Equal("Eternal Darkness", informer.transform.Find("name").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(accuracy, ObjectHero.Instance.ReturnVital("ACCURACY").CurrentValue);

		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Host.RunUntil(() => false, 1.5f);
		Assert.Equal(accuracy - 20, ObjectHero.Instance.ReturnVital("ACCURACY").CurrentValue);
		Assert.Single(DungeonEventsManager.Instance.icons, i => i.ID == "dEvent_dark");
		Assert.NotNull(GameObject.Find("darkdungeonfade"));

		run.game.OpenNextFloor();
		Host.RunUntil(() => false, 1.5f);
		Assert.Equal(accuracy, ObjectHero.Instance.ReturnVital("ACCURACY").CurrentValue);
		Assert.Empty(DungeonEventsManager.Instance.icons);
		Assert.Empty(Engine.Exceptions);
	}

	static void Tap()
	{
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Host.RunUntil(() => false, 1f);
	}

	// A story dialog (the map's DialogControllerViewer): the bar slides in and the lines are typed one per tap with
	// their speaker's portrait on their side; each tap raises the line's action, and after the last the bar leaves,
	// the text clears and the end action and handler run.
	[Fact]
	public void StoryDialogShowsItsLinesOnePerTapAndEnds()
	{
		Host.Fresh();
		new GameObject("GlobalController").AddComponent<GlobalController>();
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		Engine.Frame();
		GameObject root = new GameObject("dialog");
		root.SetActive(false);
		DialogControllerViewer viewer = root.AddComponent<DialogControllerViewer>();
		Transform bar = Host.Child<Transform>(root, "bar");
		TMPro.TextMeshPro text = Host.Child<TMPro.TextMeshPro>(root, "text");
		text.gameObject.AddComponent<TextType>();
		List<Transform> heroes = new[] { "paladin", "vampire", "witch", "bard" }.Select(n => Host.Child<Transform>(root, n)).ToList();
		heroes.ForEach(h => h.gameObject.SetActive(false));
		Host.Set(viewer, "obj_textBar", bar);
		Host.Set(viewer, "obj_arrow", Host.Child<Transform>(root, "arrow").gameObject);
		Host.Set(viewer, "tmesh", text);
		Host.Set(viewer, "heroes", heroes);
		Host.Set(viewer, "tr_left", Host.Child<Transform>(root, "left"));
		Host.Set(viewer, "tr_right", Host.Child<Transform>(root, "right"));
		viewer.transform.Find("left").position = new Vector3(-300, 0, 0);
		viewer.transform.Find("right").position = new Vector3(300, 0, 0);
		Host.Set(viewer, "dialogList", new List<DialogNode> {
			new DialogNode { heroClass = HEROCLASS.Paladin, locID = "Dialogs", txtID = "dialog_GobKing1", ActionID = "event_line" },
			new DialogNode { heroClass = HEROCLASS.Vampire, otherSide = true, locID = "Dialogs", txtID = "dialog_Pharaon1", ActionID = "event_line" } });
		Host.Set(viewer, "EndDialogAction", "event_dialogEnd");
		root.SetActive(true);
		int lines = 0, ends = 0, handled = 0;
		Messenger.AddListener("event_line", () => lines++);
		Messenger.AddListener("event_dialogEnd", () => ends++);
		viewer.EndActionEvent = () => handled++;

		viewer.StartDialog();
		Host.RunUntil(() => false, 3f);
		Assert.Equal(450f, bar.position.y, 1);
		Assert.Equal(I2.Loc.ScriptLocalization.Get("Dialogs/dialog_GobKing1"), text.text);
		Assert.True(heroes[0].gameObject.activeSelf);
		Assert.Equal(300f, heroes[0].position.x);
		Assert.Equal(0, lines);

		Tap();
		Host.RunUntil(() => false, 2f);
		Assert.Equal(1, lines);
		Assert.Equal(I2.Loc.ScriptLocalization.Get("Dialogs/dialog_Pharaon1"), text.text);
		Assert.False(heroes[0].gameObject.activeSelf);
		Assert.True(heroes[1].gameObject.activeSelf);
		Assert.Equal(-300f, heroes[1].position.x);
		Assert.True(heroes[1].localScale.x < 0);

		Tap();
		Assert.Equal(2, lines);
		Assert.Equal(1, ends);
		Assert.Equal(1, handled);
		Assert.Equal(string.Empty, text.text);
		Assert.False(heroes[1].gameObject.activeSelf);
		Assert.Equal(-450f, bar.position.y, 1);
		Assert.Empty(Engine.Exceptions);
	}
}
