/*
 * Plays three tutorials through the game code: the ghost's first-floor lesson, a tip with coloured
 * text and an end action, and the boss fight's page tutorial. Each test resets with Host.Fresh and
 * starts a GlobalController, then builds each prefab as a GameObject registered under its
 * Resources path or in the Menus pool. The tutorials are then driven by simulated clicks, block
 * open events and button releases, with time advanced through Host.RunUntil. Said reads the live
 * speech bubble's text, which is how the ghost's lesson is followed.
 */
using System;
using System.Collections;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static void StartGame()
	{
		new GameObject("GlobalController").AddComponent<GlobalController>();
		// One frame lets the controller start up before tests use GlobalController.Instance.
		Engine.Frame();
	}

	static GameObject Part(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// A prefab of the project's Resources folder.
	static GameObject Asset(string path)
	{
		GameObject go = new GameObject(path);
		// After this call, Resources.Load(path) returns go.
		Engine.SetResource(path, go);
		return go;
	}

	static void Click()
	{
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		// Pressed for one frame, then released; the 0.3 s lets the click's response finish.
		Host.RunUntil(() => false, 0.3f);
	}

	// The speech bubble the tutorial loads: a sliced back, its pointer and one text.
	static void DialogBlobAsset()
	{
		GameObject blob = Asset("DialogBlob");
		BlobController controller = blob.AddComponent<BlobController>();
		tk2dSlicedSprite back = Part(blob, "base").AddComponent<tk2dSlicedSprite>();
		Host.Set(controller, "t_pointer", Part(blob, "pointer").transform);
		Host.Set(controller, "spr_base", back);
		Host.Set(controller, "baseSprites", new System.Collections.Generic.List<tk2dBaseSprite> { back });
		Host.Set(controller, "baseTexts", new System.Collections.Generic.List<tk2dTextMesh> { Part(blob, "text").AddComponent<tk2dTextMesh>() });
	}

	static string Said()
	{
		GameObject blob = GameObject.Find("DialogBlob(Clone)");
		// Null while no bubble has been instantiated, so callers can wait for one to appear.
		return blob == null ? null : blob.transform.Find("text").GetComponent<tk2dTextMesh>().text;
	}

	// Undead_0.GenerateDungeon instantiates the "TutorialController" prefab on the first tutorial floor. The floor's
	// blocks, the hero's GUI ("skillGuiHandler") and the prefabs it loads stand in for the dungeon scene and assets.
	[Fact]
	public void GhostGreetsTheHeroAndTeachesTheFirstMonsterWhenItsBlockOpens()
	{
		Host.Fresh();
		StartGame();
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		GameObject gui = new GameObject("skillGuiHandler");
		// The GUI is wired while inactive and activated afterwards, so it wakes with its fields
		// already set.
		gui.SetActive(false);
		HeroGui heroGui = gui.AddComponent<HeroGui>();
		GameObject spells = new GameObject("spellsArea");
		Host.Set(heroGui, "obj_spellsArea", spells);
		Host.Set(heroGui, "obj_guiPC", new GameObject("gui_pc"));
		Host.Set(heroGui, "obj_guiMobile", new GameObject("gui_mobile"));
		Host.Set(heroGui, "hero_bag", new GameObject("bag").transform);
		gui.SetActive(true);
		// The grid is indexed [y, x]; the three blocks sit at (x 2, y 2), (x 2, y 1) and (x 3, y
		// 3), each 100 units per cell.
		Block.fieldBlocks = new Block[DungeonLevel.YSIZE, DungeonLevel.XSIZE];
		Block.allBlocks.Clear();
		foreach (int[] yx in new[] { new[] { 2, 2 }, new[] { 1, 2 }, new[] { 3, 3 } })
		{
			Block block = new GameObject("block_" + yx[1] + "_" + yx[0]).AddComponent<Block>();
			block.transform.position = new Vector3(yx[1] * 100, yx[0] * 100, 0);
			Block.fieldBlocks[yx[0], yx[1]] = block;
			Block.allBlocks.Add(block);
		}

		GameObject ghost = Asset("ghost");
		ghost.AddComponent<HeroPieces>();
		Part(ghost, "body");
		GameObject tutorial = Asset("TutorialController");
		TutorialController controller = tutorial.AddComponent<TutorialController>();
		// The field's name as the controller declares it.
		Host.Set(controller, "prafab_ghost", ghost);
		Host.Set(controller, "boxCollider", tutorial.AddComponent<BoxCollider>());
		DialogBlobAsset();
		Asset("obj_arrow");

		GameObject shown = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("TutorialController"), Vector3.zero, Quaternion.identity);
		BoxCollider shield = shown.GetComponent<BoxCollider>();
		// At 5.9 s the spells area is hidden and no ghost exists yet; within 1.5 s more the ghost
		// stands near x 260 and greets.
		Host.RunUntil(() => false, 5.9f);
		Assert.False(spells.activeSelf);
		Assert.Null(GameObject.Find("ghost(Clone)"));
		Assert.True(Host.RunUntil(() => Said() != null, 1.5f));
		Assert.InRange(GameObject.Find("ghost(Clone)").transform.position.x, 259f, 261f);
		Assert.Equal("Hello, adventurer! I am the ghost of this dungeon.", Said());

		// Three clicks step the greeting up to the prompt, with no arrow shown yet.
		Click();
		Click();
		Click();
		Assert.Equal("Go on, try it!", Said());
		Assert.Null(GameObject.Find("obj_arrow(Clone)"));
		// The fourth click shows the arrow and disables the tutorial's collider, so clicks reach
		// the dungeon.
		Click();
		GameObject arrow = GameObject.Find("obj_arrow(Clone)");
		Assert.Equal(5f, arrow.transform.position.x);
		Assert.InRange(arrow.transform.position.y, 220f, 270f);
		Assert.False(shield.enabled);

		// Opening the block at y 1, x 2 removes the arrow.
		Block.fieldBlocks[1, 2].TriggerOpenEvent();
		Engine.Frame();
		Assert.True(arrow == null);
		Host.RunUntil(() => false, 1f);
		// Opening the block at y 2, x 2 teaches the monster and re-enables the collider.
		Block.fieldBlocks[2, 2].TriggerOpenEvent();
		Engine.Frame();
		Assert.Equal("A monster! Tap it to attack.", Said());
		Assert.True(shield.enabled);
		UnityEngine.Object.Destroy(GameObject.Find("DialogBlob(Clone)"));
		Engine.Frame();
		// With the bubble gone, opening the same block again brings no new bubble.
		Block.fieldBlocks[2, 2].TriggerOpenEvent();
		Assert.Null(Said());
		Assert.Empty(Engine.Exceptions);
	}

	// A tip as the tutorial and the dungeon open it ("tip_food" with its end action): the pool holds the tip's prefab
	// as the scene does, with its close button sending Exit.
	[Theory]
	[InlineData(HEXCOLORBASE.dark, "Eat ^CB30000FFmeat^C321900FF to heal.")]
	[InlineData(HEXCOLORBASE.light, "Eat ^CFF4D4DFFmeat^CFFFFFFFF to heal.")]
	public void TipColoursItsTextAndRunsItsEndActionOnceWhenClosed(HEXCOLORBASE palette, string coloured)
	{
		Host.Fresh();
		StartGame();
		GameObject prefab = new GameObject("tip_food");
		// Kept inactive as a pooled prefab, so the copy the pool spawns is what gets shown.
		prefab.SetActive(false);
		MenuTip tip = prefab.AddComponent<MenuTip>();
		Part(prefab, "black").AddComponent<tk2dSlicedSprite>();
		tk2dTextMesh text = Part(prefab, "text").AddComponent<tk2dTextMesh>();
		// Markup the tip rewrites into the palette's colour codes, as the two data rows show.
		text.text = "Eat [red]meat[/c] to heal.";
		tk2dUIItem close = Part(prefab, "btn_close").AddComponent<tk2dUIItem>();
		close.sendMessageTarget = prefab;
		close.SendMessageOnUpMethodName = "Exit";
		Host.Set(tip, "obj_black", prefab.transform.Find("black").gameObject);
		Host.Set(tip, "obj_menu", Part(prefab, "menu"));
		Host.Set(tip, "tmesh_list", new System.Collections.Generic.List<tk2dTextMesh> { text });
		Host.Set(tip, "colorBase", palette);
		SpawnPool menus = PoolManager.Pools.Create("Menus");
		menus.prefabs["tip_food"] = prefab.transform;

		int ended = 0;
		Hashtable h = new Hashtable();
		// The tip reads its end action from the "endAction" key.
		h.Add("endAction", (Action)(() => ended++));
		GlobalController.Instance.AddMenu("tip_food", h);
		Transform shown = menus.transform.Find("tip_food(Clone)");
		Assert.Equal(coloured, shown.Find("text").GetComponent<tk2dTextMesh>().text);

		shown.Find("btn_close").GetComponent<tk2dUIItem>().RaiseUp();
		// The close button sends Exit; the tip hides within a second and runs the end action once.
		Assert.True(Host.RunUntil(() => !shown.gameObject.activeSelf, 1f));
		Assert.Equal(1, ended);

		// Shown again without an end action, the pooled tip does not run the old one.
		GlobalController.Instance.AddMenu("tip_food");
		Assert.True(shown.gameObject.activeSelf);
		shown.Find("btn_close").GetComponent<tk2dUIItem>().RaiseUp();
		Assert.True(Host.RunUntil(() => !shown.gameObject.activeSelf, 1f));
		Assert.Equal(1, ended);
		Assert.Empty(Engine.Exceptions);
	}

	// The boss fight's tutorial (SceneManagerBoss loads "BossTutorial" and hands it what to start after it): a
	// click turns each page, the third page's click ends it.
	[Fact]
	public void BossTutorialTurnsItsPagesThenStartsTheFight()
	{
		Host.Fresh();
		StartGame();
		GameObject prefab = Asset("BossTutorial");
		BossTutorial tutorial = prefab.AddComponent<BossTutorial>();
		GameObject pc = Part(prefab, "page_pc"), page1 = Part(prefab, "page_1"), page2 = Part(prefab, "page_2"), mobile = Part(prefab, "page_mobile");
		foreach (GameObject page in new[] { pc, page1, page2, mobile })
			page.SetActive(false);
		Host.Set(tutorial, "obj_pc", pc);
		Host.Set(tutorial, "obj_mobile", mobile);
		// The page order the tutorial steps through; the PC page is held separately in obj_pc.
		Host.Set(tutorial, "tutors", new[] { mobile, page1, page2 });
		Host.Set(tutorial, "bg", Part(prefab, "bg").transform);

		GameObject shown = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("BossTutorial"), new Vector3(0, 0, -10), Quaternion.identity);
		int started = 0;
		shown.GetComponent<BossTutorial>().INI(() => started++);
		// After 0.6 s the host shows the PC page, not the mobile one.
		Host.RunUntil(() => false, 0.6f);
		Assert.True(shown.transform.Find("page_pc").gameObject.activeSelf);
		Assert.False(shown.transform.Find("page_mobile").gameObject.activeSelf);

		Click();
		Assert.False(shown.transform.Find("page_pc").gameObject.activeSelf);
		Assert.True(shown.transform.Find("page_1").gameObject.activeSelf);
		Click();
		Assert.True(shown.transform.Find("page_2").gameObject.activeSelf);
		Assert.Equal(0, started);
		// The third click runs the start action once and the tutorial destroys itself within a
		// second, with no second run.
		Click();
		Assert.Equal(1, started);
		Assert.True(Host.RunUntil(() => shown == null, 1f));
		Assert.Equal(1, started);
		Assert.Empty(Engine.Exceptions);
	}
}
