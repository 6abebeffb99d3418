using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementsTests
{
	// The banner prefab ("AchievementBar" from Resources) with the texts and reward icon it fills.
	class Banner
	{
		public Banner()
		{
			GameObject bar = Dungeon.Prefab("AchievementBar");
			AchievementHandler h = bar.AddComponent<AchievementHandler>();
			Host.Set(h, "tMesh_name", Host.Child<tk2dTextMesh>(bar, "name"));
			Host.Set(h, "tMesh_descr", Host.Child<tk2dTextMesh>(bar, "descr"));
			Host.Set(h, "tMesh_value", Host.Child<tk2dTextMesh>(bar, "value"));
			Host.Set(h, "spr_iconReward", Host.Child<tk2dSprite>(bar, "icon"));
			Host.Prefab(bar);
		}

		// The banner on screen, if any.
		public static AchievementHandler Shown()
		{
			return Object.FindObjectOfType<AchievementHandler>();
		}

		public static string Text(AchievementHandler h, string field)
		{
			return h.transform.Find(field).GetComponent<tk2dTextMesh>().text;
		}
	}

	// A run in a dungeon of the world (its level's Awake, asleep in the Dungeon host, would set the world)
	// with the achievements' own scene pieces: the banner prefab in Resources and the rat of the undead
	// dungeons under the main camera. The static block event is fresh as GameController.Awake leaves it.
	// Then the achievements load as GameController.Start loads them.
	static void Run(WORLDTYPE world, System.Action before = null)
	{
		Host.Fresh();
		new Dungeon(HEROCLASS.Paladin);
		GameController.Instance.dungeonLevel.worldType = world;
		Block.GlobalBlockOpenEvent = delegate { };
		new Banner();
		GameObject cam = new GameObject("camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0f, 0f, -100f);
		GameObject rat = new GameObject("rat");
		rat.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
		rat.AddComponent<RatHandler>();
		if (before != null)
			before();

		new GameObject("AchievementManager").AddComponent<AchievementManager>();
		AchievementManager.Instance.LoadAchievements();
	}

	static Achievement Get(string id)
	{
		return DataController.CurrentData.gameStatistics.data.GetAchievementList().Find(a => a.id == id);
	}

	static List<string> Active()
	{
		return AchievementManager.Instance.ActiveAchievements.Select(a => a.id).ToList();
	}

	static void OpenBlocks(int n)
	{
		for (int i = 0; i < n; i++)
			Block.GlobalBlockOpenEvent(null);
	}

	static void TapRat()
	{
		Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Engine.Frame();
	}

	[Fact]
	public void OpeningBlocksCompletesTheFirstAchievementWhoseBannerPaysItsRewardAndTheNextTakesItsPlace()
	{
		Run(WORLDTYPE.undead);
		Assert.Equal(new List<string> { "Newbie", "PocketMoney", "DummySlayer" }, Active());

		OpenBlocks(49);
		Engine.Frame();
		Assert.Null(Banner.Shown());
		OpenBlocks(1);
		Engine.Frame();
		AchievementHandler banner = Banner.Shown();
		Assert.NotNull(banner);
		Assert.Equal("Newbie", Banner.Text(banner, "name"));
		Assert.Equal("Open 50 blocks", Banner.Text(banner, "descr"));
		Assert.Equal("coin_med", banner.transform.Find("icon").GetComponent<tk2dSprite>().CurrentSpriteName);
		Assert.True(Get("Newbie").isFinished);
		Assert.Equal(new List<string> { "PocketMoney", "DummySlayer", "NoviceArmorer" }, Active());

		Assert.True(Host.RunUntil(() => ObjectHero.Instance.Gold_VALUE == 10, 4f));
		Assert.Equal(1000, DataController.CurrentData.gameStatistics.data.currentScore);
		Assert.True(Host.RunUntil(() => Banner.Shown() == null, 1f));

		// The one that took its place counts from now on.
		GameController.Instance.GatherItemEvent("IronIngot");
		Assert.Equal(1, Get("NoviceArmorer").currentValue);
		Assert.Empty(Engine.Exceptions);
	}

	[Theory]
	[InlineData(WORLDTYPE.undead, "", "Newbie,PocketMoney,DummySlayer")]
	[InlineData(WORLDTYPE.undead, "Newbie,DummySlayer", "PocketMoney,NoviceArmorer,Sanctuary")]
	[InlineData(WORLDTYPE.forest, "", "ExplorerBlocks,Fortune,GoblinSlayer")]
	public void TheThreeActiveAchievementsAreTheFirstUnfinishedOnesOfTheWorld(WORLDTYPE world, string finished, string active)
	{
		Run(world, () =>
		{
			foreach (string id in finished.Split(',').Where(s => s != ""))
				Get(id).isFinished = true;
		});
		Assert.Equal(active.Split(',').ToList(), Active());
		// Hidden ones of the world and of every world listen too, and are never among the three.
		List<string> hidden = AchievementManager.Instance.ActiveHiddenAchievements.Select(a => a.id).ToList();
		Assert.Contains("FindVampire", hidden);
		Assert.Equal(world == WORLDTYPE.undead, hidden.Contains("RatClicker"));
		Assert.DoesNotContain(hidden, id => Active().Contains(id));
	}

	[Fact]
	public void TappingTheRatCompletesTheHiddenAchievementOnceAndLeavesTheActiveOnes()
	{
		Run(WORLDTYPE.undead);
		TapRat();
		Assert.True(Get("RatClicker").isFinished);
		Assert.NotNull(Banner.Shown());
		Assert.Equal(new List<string> { "Newbie", "PocketMoney", "DummySlayer" }, Active());
		Assert.DoesNotContain("RatClicker", AchievementManager.Instance.ActiveHiddenAchievements.Select(a => a.id));

		TapRat();
		Assert.Equal(1, Get("RatClicker").currentValue);
		Assert.True(Host.RunUntil(() => ObjectHero.Instance.Gold_VALUE == 10, 4f));
		Host.RunUntil(() => false, 1f);
		Assert.Equal(10, ObjectHero.Instance.Gold_VALUE);

		// With every regular one of the world done, the hidden ones still listen.
		Run(WORLDTYPE.undead, () => DataController.CurrentData.gameStatistics.data.GetAchievementList().FindAll(a => !a.isHidden).ForEach(a => a.isFinished = true));
		Assert.Empty(Active());
		TapRat();
		Assert.True(Get("RatClicker").isFinished);
		Assert.NotNull(Banner.Shown());
		Assert.Empty(Engine.Exceptions);
	}

	// The manager turned off and on again hooks the achievements and shows their banners once more.
	[Fact]
	public void AManagerTurnedOffAndOnAgainStillCountsAndShowsBanners()
	{
		Run(WORLDTYPE.undead);
		GameObject manager = AchievementManager.Instance.gameObject;
		manager.SetActive(false);
		manager.SetActive(true);
		OpenBlocks(50);
		Engine.Frame();
		Assert.Equal("Newbie", Banner.Text(Banner.Shown(), "name"));
		Assert.Empty(Engine.Exceptions);
	}

	// The bounty hunter counts the elites struck down, not every monster.
	[Fact]
	public void BountyHunterCountsOnlyElites()
	{
		Run(WORLDTYPE.undead, () =>
		{
			foreach (string id in new[] { "Newbie", "PocketMoney", "DummySlayer", "NoviceArmorer", "Sanctuary", "BatSlayer", "Disciple", "NoviceCollector", "Rookie" })
				Get(id).isFinished = true;
		});
		Assert.Contains("BountyHunter", Active());
		foreach (MONSTERTYPE type in new[] { MONSTERTYPE.normal, MONSTERTYPE.boss, MONSTERTYPE.elite })
		{
			GameObject go = new GameObject(type.ToString());
			ObjectMonster monster = go.AddComponent<ObjectMonster>();
			monster.CenterPointTransform = go.transform;
			monster.monsterType = type;
			ObjectCore.GetDestroyedGlobal(monster);
			Assert.Equal(type == MONSTERTYPE.elite, Get("BountyHunter").isFinished);
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TwoAchievementsDoneTogetherShowOneBannerAfterTheOtherAndPayBothRewards()
	{
		Run(WORLDTYPE.undead);
		OpenBlocks(50);
		for (int i = 0; i < 25; i++)
			GameController.Instance.GatherItemEvent("GoldCoin");
		Engine.Frame();
		AchievementHandler first = Banner.Shown();
		Assert.Equal("Newbie", Banner.Text(first, "name"));

		// The second waits until the first has gone, then pays its red crystal.
		Assert.True(Host.RunUntil(() => Banner.Shown() != null && Banner.Text(Banner.Shown(), "name") == "Pocket Money", 6f));
		Assert.Equal(10, ObjectHero.Instance.Gold_VALUE);
		Assert.Equal(0, DataController.CurrentData.gameStatistics.data.redCrystals);
		Assert.Equal("item_redCrystal", Banner.Shown().transform.Find("icon").GetComponent<tk2dSprite>().CurrentSpriteName);
		Assert.True(Host.RunUntil(() => DataController.CurrentData.gameStatistics.data.redCrystals == 1, 4f));
		Assert.Equal(31f, ObjectHero.Instance.ReturnVital("HP").CurrentValue);
		Assert.Equal(2000, DataController.CurrentData.gameStatistics.data.currentScore);
		Assert.Equal(new List<string> { "DummySlayer", "NoviceArmorer", "Sanctuary" }, Active());
		Assert.Empty(Engine.Exceptions);
	}
}
