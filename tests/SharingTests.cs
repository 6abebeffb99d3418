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

public class SharingTests
{
	// Stand-in for the beta-key server: listens on this machine and refuses every key it is offered or asked about.
	sealed class RefusingKeyServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		public readonly string Url;
		public readonly List<string> Asked = new List<string>();

		public RefusingKeyServer()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			listener.Prefixes.Add(Url);
			listener.Start();
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext c;
					try { c = listener.GetContext(); } catch (Exception) { return; }
					lock (Asked) Asked.Add(c.Request.Url.AbsolutePath);
					byte[] answer = Encoding.UTF8.GetBytes("REFUSED");
					c.Response.StatusCode = 403;
					c.Response.OutputStream.Write(answer, 0, answer.Length);
					c.Response.Close();
				}
			}) { IsBackground = true }.Start();
		}

		public int Count { get { lock (Asked) return Asked.Count; } }
		public void Dispose() { listener.Close(); }
	}

	static GlobalController StartGame()
	{
		new GameObject("GlobalController").AddComponent<GlobalController>();
		Engine.Frame();
		return GlobalController.Instance;
	}

	// The dungeon scene's GameController with its level at a floor (the scene holds it; it is not started here).
	static DungeonLevel Dungeon(int floor, int floors)
	{
		GameObject run = new GameObject("game");
		run.SetActive(false);
		GameController.Instance = run.AddComponent<GameController>();
		GameController.Instance.dungeonLevel = run.AddComponent<Undead_1>();
		GameController.Instance.dungeonLevel.currentFloor = floor;
		GameController.Instance.dungeonLevel.floorAmount = floors;
		return GameController.Instance.dungeonLevel;
	}

	// The progress bar with its fill and key text, enabled.
	static GameObject ProgressBar(out tk2dSlicedSprite fill, out tk2dTextMesh key)
	{
		GameObject bar = new GameObject("pcprogressbar");
		bar.SetActive(false);
		pcprogressbar progress = bar.AddComponent<pcprogressbar>();
		fill = new GameObject("fill").AddComponent<tk2dSlicedSprite>();
		key = new GameObject("key").AddComponent<tk2dTextMesh>();
		fill.transform.parent = key.transform.parent = bar.transform;
		Host.Set(progress, "spr_progress", fill);
		Host.Set(progress, "tmesh_key", key);
		bar.SetActive(true);
		return bar;
	}

	[Fact]
	public void StoredBetaKeysAreCheckedWithTheKeyServerWhichRefusesThem()
	{
		Host.Fresh();
		using RefusingKeyServer server = new RefusingKeyServer();
		GlobalController game = StartGame();
		game.isBetaKeys = true;
		game.keyServerUrl = server.Url;
		GlobalData.Instance.betaKeys.AddRange(new[] { "123456", "654321" });
		GlobalData.Instance.uploadedBetaKeys = true;
		GlobalData.Instance.Save();

		// A new key offered (the debug key of GameController), and the kept ones checked (MainMenu.ContinueStart).
		game.StartCoroutine(game.PostKey(777777));
		game.StartCoroutine(game.CoUpdateKeys());
		for (int i = 0; i < 2000 && (server.Count < 3 || GlobalData.Instance.uploadedBetaKeys); i++)
		{
			Engine.Frame();
			Thread.Sleep(5);
		}
		Host.RunUntil(() => false, 0.1f);

		Assert.Equal(new[] { "/AddKey.php", "/CheckKey.php", "/CheckKey.php" }, server.Asked.OrderBy(p => p, StringComparer.Ordinal));
		Assert.Empty(GlobalData.Instance.betaKeys);
		Assert.False(GlobalData.Instance.uploadedBetaKeys);
		new GlobalData().Load();
		Assert.Empty(GlobalData.Instance.betaKeys);
		Assert.False(GlobalData.Instance.uploadedBetaKeys);
		Assert.Empty(Engine.Exceptions);
	}

	// The bar of a key build fills with the floors gone and counts the floors left to the next key (five a key).
	[Fact]
	public void ProgressBarCountsTheFloorsLeftUntilTheyAreDone()
	{
		Host.Fresh();
		StartGame().isBetaKeys = true;
		GlobalData.Instance.keysNeed = 2;
		GlobalData.Instance.betaKeys.Add("123456");
		DungeonLevel level = Dungeon(5, 20);
		tk2dSlicedSprite fill;
		tk2dTextMesh key;
		ProgressBar(out fill, out key);

		Host.RunUntil(() => false, 0.9f);
		Assert.Equal("", key.text);
		Host.RunUntil(() => false, 0.5f);
		Assert.Equal("Floors left\n\n5", key.text);
		Assert.Equal(new Vector2(65, 110), fill.dimensions);

		level.currentFloor = 11;
		level.StartActions();
		Host.RunUntil(() => false, 0.3f);
		Assert.False(key.gameObject.activeSelf);
		Assert.Equal(new Vector2(65, 242), fill.dimensions);
		Assert.Empty(Engine.Exceptions);
	}

	// Without keys the count is hidden; a build without keys hides the whole bar.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ProgressBarHidesWhatHasNoKeys(bool isBetaKeys)
	{
		Host.Fresh();
		StartGame().isBetaKeys = isBetaKeys;
		Dungeon(1, 20);
		tk2dSlicedSprite fill;
		tk2dTextMesh key;
		GameObject bar = ProgressBar(out fill, out key);
		Host.RunUntil(() => false, 1.5f);

		Assert.Equal(isBetaKeys, bar.activeSelf);
		Assert.False(key.gameObject.activeInHierarchy);
		Assert.Equal(isBetaKeys ? "Floors left\n\n4" : "", key.text);
		Assert.Empty(Engine.Exceptions);
	}

	// The hero's death asks for a picture around where it fell; the camera takes it after its next frame is drawn.
	[Fact]
	public void ScreenshotOfTheDeathIsTakenAfterTheNextRenderedFrame()
	{
		Host.Fresh();
		GlobalController game = StartGame();
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<MakeScreenShot>();

		MakeScreenShot.Instance.MakeShot(new Vector3(120f, -40f, 0f));
		Assert.Null(game.GameOverPic);
		Engine.Frame();
		Assert.NotNull(game.GameOverPic);
		Assert.Equal(120, game.GameOverPic.width);
		Assert.Equal(120, game.GameOverPic.height);
		Assert.False(MakeScreenShot.Instance.grab);

		cam.SetActive(false);
		Assert.Null(MakeScreenShot.Instance);
		Assert.Empty(Engine.Exceptions);
	}

	// A new best floor of an endless run opens the key tip; the same floor again does not.
	[Fact]
	public void NewBestFloorOpensTheKeyTipOnce()
	{
		Host.Fresh();
		GlobalController game = StartGame();
		Dungeon(6, 20);
		GameObject tip = new GameObject("TipBetaKey");
		tip.SetActive(false);
		MenuBetaKey menu = tip.AddComponent<MenuBetaKey>();
		GameObject black = new GameObject("black");
		black.transform.parent = tip.transform;
		black.AddComponent<tk2dSlicedSprite>();
		GameObject inner = new GameObject("menu");
		inner.transform.parent = tip.transform;
		Host.Set(menu, "obj_black", black);
		Host.Set(menu, "obj_menu", inner);
		SpawnPool menus = PoolManager.Pools.Create("Menus");
		menus.prefabs["TipBetaKey"] = tip.transform;

		GameObject door = new GameObject("portal");
		door.SetActive(false);
		HexPortal portal = door.AddComponent<HexPortal>();
		foreach (string f in new[] { "spr_blink", "spr_self", "spr_shadow", "spr_active" })
		{
			GameObject s = new GameObject(f);
			s.transform.parent = door.transform;
			Host.Set(portal, f, s.AddComponent<tk2dSprite>());
		}

		portal.ActivatePortalEndlessMode();
		Assert.Equal(6, GlobalData.Instance.previousRunProgression);
		Assert.Single(menus.transform.GetComponentsInChildren<MenuBetaKey>());
		portal.ActivatePortalEndlessMode();
		Assert.Single(menus.transform.GetComponentsInChildren<MenuBetaKey>());
		Assert.Empty(Engine.Exceptions);
	}

	// A second notice finishes the first one's pulse, so the text always comes back to its size; the notice
	// fades and then hides.
	[Fact]
	public void CloudNoticesPulseWithoutGrowingAndHideWhenDone()
	{
		Host.Fresh();
		StartGame();
		GameObject box = new GameObject("CloudNotify");
		box.SetActive(false);
		CloudNotify notify = box.AddComponent<CloudNotify>();
		tk2dSprite back = new GameObject("back").AddComponent<tk2dSprite>();
		tk2dTextMesh text = new GameObject("text").AddComponent<tk2dTextMesh>();
		Host.Set(notify, "spr_back", back);
		Host.Set(notify, "tmesh_text", text);
		box.SetActive(true);

		CloudNotify.Instance.SendNotify("Saving to the cloud...");
		Host.RunUntil(() => false, 0.05f);
		CloudNotify.Instance.SendNotify("Saved to the cloud");
		Host.RunUntil(() => false, 0.5f);
		Assert.Equal("Saved to the cloud", text.text);
		Assert.Equal(Vector3.one, text.transform.localScale);
		Assert.True(text.gameObject.activeSelf && back.gameObject.activeSelf);

		CloudNotify.Instance.KillNotify();
		Host.RunUntil(() => false, 0.3f);
		Assert.True(text.gameObject.activeSelf);
		Host.RunUntil(() => false, 0.1f);
		Assert.False(text.gameObject.activeSelf || back.gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}
}
