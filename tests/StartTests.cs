/*
 * Runs the first scene with a background and two logos and checks the timing. The first logo gives
 * way to the second within 2 s, and the main menu is requested within 3 s more with the background
 * opaque. The global controller and its saved statistics remain.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstSceneSwapsTheLogosAndAsksForTheMainMenu()
	{
		Host.Fresh();
		new GameObject("GlobalController").AddComponent<GlobalController>();
		GameObject scene = new GameObject("StartScene");
		// Inactive until its fields are set, so StartScene starts with them.
		scene.SetActive(false);
		tk2dSprite background = new GameObject("bg").AddComponent<tk2dSprite>();
		GameObject logo0 = new GameObject("logo_0"), logo1 = new GameObject("logo_1");
		logo1.SetActive(false);
		StartScene start = scene.AddComponent<StartScene>();
		Host.Set(start, "spr_bg", background);
		Host.Set(start, "obj_logos", new List<GameObject> { logo0, logo1 });
		scene.SetActive(true);

		Assert.True(Host.RunUntil(() => !logo0.activeSelf, 2f));
		Assert.True(logo1.activeSelf);
		Assert.Null(Engine.RequestedLevel);
		Assert.True(Host.RunUntil(() => Engine.RequestedLevel != null, 3f));
		Assert.Equal("mainMenu", Engine.RequestedLevel);
		Assert.Equal(1f, background.color.a, 2);
		// The persistent controller outlives the first scene, and the settings it loaded are kept.
		Assert.NotNull(GlobalController.Instance);
		Engine.Frame();
		// Unity's equality makes a destroyed component compare equal to null.
		Assert.True(start == null);
		Assert.True(ES2.Exists("global.rw?tag=DataGlobalStatistics"));
	}
}
