/*
 * Drives the settings screens through their buttons and broadcasts. It checks that volume, mute,
 * full screen, alternative UI and language reach SoundManager, GlobalData, the localization
 * manager and the screen's labels. OptionsScreen builds the main-menu options screen inactive and
 * fills its controller's fields, then the test activates it. StartGame creates the global
 * controller and runs one frame before any screen is built. The first test destroys and recreates
 * the controller to show the settings come back from the save. The pause-menu test registers its
 * menu in the "Menus" pool and opens it through GlobalController.AddMenu.
 */
using System.Collections.Generic;
using I2.Loc;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class SettingsTests
{
	// The main menu's options screen as the scene holds it: the two volume labels, five toggle buttons (the
	// alternative UI one under a parent of its own), the language flag, and buttons that broadcast the
	// screen's events through Button_listener. Opened the way MainMenu.GameMenu_Options opens it.
	class OptionsScreen
	{
		public GameObject root;
		public tk2dTextMesh music, sound;
		public tk2dSprite flag;
		public tk2dUIItem flagButton;
		/// <summary>
		/// Keyed by action id; each button also gets a Button_listener holding the same id, so a
		/// press broadcasts that id.
		/// </summary>
		public readonly Dictionary<string, tk2dUIItem> buttons = new Dictionary<string, tk2dUIItem>();

		public OptionsScreen()
		{
			root = new GameObject("menu_options");
			// Kept inactive while components are added and filled, so none of them starts until
			// the test activates root.
			root.SetActive(false);
			ControllerMenuOptions options = root.AddComponent<ControllerMenuOptions>();
			music = Child("tmesh_music").AddComponent<tk2dTextMesh>();
			sound = Child("tmesh_sound").AddComponent<tk2dTextMesh>();
			Button_renderer[] toggles = new Button_renderer[5];
			for (int i = 0; i < toggles.Length; i++)
				toggles[i] = Child("toggle_" + i).AddComponent<Button_renderer>();
			toggles[4].transform.parent = Child("alternativeUI").transform;
			Host.Set(options, "btns", toggles);
			Host.Set(options, "objMenu", root);
			Host.Set(options, "tmesh_musVolume", music);
			Host.Set(options, "tmesh_soundVolume", sound);

			foreach (string id in new[] { "event_MusicLower", "event_MusicHigher", "event_SoundLower", "event_SoundHigher", "event_opResolution", "event_opAlternativeUI", "event_opMusic", "event_opSound" })
			{
				GameObject b = Child(id);
				buttons[id] = b.AddComponent<tk2dUIItem>();
				Host.Set(b.AddComponent<Button_listener>(), "actionID", id);
			}

			// The flag button sends ChangeLang to the language switcher when lifted.
			GameObject lang = Child("language");
			flag = lang.AddComponent<tk2dSprite>();
			Host.Set(lang.AddComponent<ControllerLanguage>(), "iconSpr", flag);
			flagButton = Child("btn_flag").AddComponent<tk2dUIItem>();
			flagButton.sendMessageTarget = lang;
			flagButton.SendMessageOnUpMethodName = "ChangeLang";
		}

		GameObject Child(string name)
		{
			GameObject go = new GameObject(name);
			// Every part hangs under root, so destroying root removes the whole screen at once.
			go.transform.parent = root.transform;
			return go;
		}

		// A press; the button takes the next one after its 0.2 s lock.
		public void Press(string id)
		{
			buttons[id].RaiseDown();
			// The condition never holds, so this always runs the full 0.25 s, just past the
			// button's lock.
			Host.RunUntil(() => false, 0.25f);
		}
	}

	static void StartGame()
	{
		new GameObject("GlobalController").AddComponent<GlobalController>();
		// One frame lets the new controller start before anything reads its instance.
		Engine.Frame();
	}

	[Fact]
	public void OptionsChangedOnTheScreenAreAppliedSavedAndBackOnTheNextStart()
	{
		Host.Fresh();
		// Starting windowed makes the single resolution press below show up as a switch to full
		// screen.
		Screen.fullScreen = false;
		StartGame();
		OptionsScreen screen = new OptionsScreen();
		screen.root.SetActive(true);
		Engine.Frame();
		Assert.Equal("10", screen.music.text);
		Assert.Equal("English", LocalizationManager.CurrentLanguage);
		Assert.Equal("english_flag", screen.flag.CurrentSpriteName);

		// Three lowers take music from 10 to 7 (volume 0.7) and one takes sound to 9 (0.9).
		// opMusic mutes music, two opSound presses mute sound and unmute it, and opResolution
		// turns the windowed start to full screen.
		screen.Press("event_MusicLower");
		screen.Press("event_MusicLower");
		screen.Press("event_MusicLower");
		screen.Press("event_SoundLower");
		screen.Press("event_opResolution");
		screen.Press("event_opAlternativeUI");
		screen.Press("event_opMusic");
		screen.Press("event_opSound");
		screen.Press("event_opSound");
		// The flag button has no lock wait; lifting it calls ChangeLang, and the frame after lets
		// the screen catch up.
		screen.flagButton.RaiseUp();
		Engine.Frame();

		Assert.Equal("7", screen.music.text);
		Assert.Equal("9", screen.sound.text);
		Assert.Equal(0.7f, SoundManager.volumeMusic, 3);
		Assert.Equal(0.9f, SoundManager.volumeSFX, 3);
		Assert.True(SoundManager.musicMuted && GlobalData.Instance.isMusicMute);
		Assert.False(SoundManager.sfxMuted || GlobalData.Instance.isSoundMute);
		Assert.True(Screen.fullScreen);
		Assert.True(GlobalController.Instance.isAlternativeGui);
		Assert.Equal("Russian", LocalizationManager.CurrentLanguage);
		Assert.Equal("russia_flag", screen.flag.CurrentSpriteName);
		Assert.Equal("Осталось этажей", ScriptLocalization.Get("Twitch/MovesLeft"));

		// The next start: a new process with its own sound device, language and controller.
		Object.Destroy(GlobalController.Instance.gameObject);
		Object.Destroy(screen.root);
		Engine.Frame();
		// Puts the sound device and language back to their defaults, so anything the restarted
		// controller shows can only come from the saved settings.
		SoundManager.SetVolumeMusic(1f);
		SoundManager.SetVolumeSFX(1f);
		SoundManager.MuteMusic(false);
		LocalizationManager.CurrentLanguage = "English";
		StartGame();
		Assert.True(SoundManager.musicMuted);
		Assert.False(SoundManager.sfxMuted);

		Assert.Equal(0.7f, SoundManager.volumeMusic, 3);
		Assert.Equal(0.9f, SoundManager.volumeSFX, 3);
		Assert.Equal("Russian", LocalizationManager.CurrentLanguage);
		Assert.True(GlobalData.Instance.isFullScreen);
		Assert.True(GlobalData.Instance.isAlternativeUI);
		// A new screen must read 7 and the Russian flag from the restored settings alone.
		screen = new OptionsScreen();
		screen.root.SetActive(true);
		Engine.Frame();
		Assert.Equal("7", screen.music.text);
		Assert.Equal("russia_flag", screen.flag.CurrentSpriteName);
		// Restores the language and window mode this test started from.
		LocalizationManager.CurrentLanguage = "English";
		Screen.fullScreen = false;
		Assert.Empty(Engine.Exceptions);
	}

	// Volume runs in steps of 0 to 10; a step below 0 stays at 0, which mutes, and the next step up unmutes.
	[Theory]
	[InlineData("event_MusicLower", "event_MusicHigher", true)]
	[InlineData("event_SoundLower", "event_SoundHigher", false)]
	public void VolumeStaysWithinItsStepsAndZeroMutes(string lower, string higher, bool music)
	{
		Host.Fresh();
		StartGame();
		OptionsScreen screen = new OptionsScreen();
		screen.root.SetActive(true);
		tk2dTextMesh label = music ? screen.music : screen.sound;

		// Broadcasting the ids directly skips the buttons and their lock; at 10, a step up stays
		// at 10.
		Messenger.Broadcast(higher);
		Assert.Equal("10", label.text);
		// Eleven steps down from 10 would reach -1, so the last one proves the floor holds at 0.
		for (int i = 0; i < 11; i++)
			Messenger.Broadcast(lower);
		Assert.Equal("0", label.text);
		Assert.True(music ? SoundManager.musicMuted : SoundManager.sfxMuted);
		Assert.True(music ? GlobalData.Instance.isMusicMute : GlobalData.Instance.isSoundMute);
		Assert.Equal(0f, music ? SoundManager.volumeMusic : SoundManager.volumeSFX);

		// From 0, one step up gives 1 and volume 0.1, and lifts the mute.
		Messenger.Broadcast(higher);
		Assert.Equal("1", label.text);
		Assert.False(music ? SoundManager.musicMuted : SoundManager.sfxMuted);
		Assert.Equal(0.1f, music ? SoundManager.volumeMusic : SoundManager.volumeSFX, 3);

		// Closing the screen stops it from hearing the buttons.
		screen.root.SetActive(false);
		Messenger.Broadcast(higher);
		// The power stays at 1 because the inactive screen missed the broadcast.
		Assert.Equal(1, music ? GlobalData.Instance.musicPower : GlobalData.Instance.soundPower);
		Assert.Empty(Engine.Exceptions);
	}

	// Past its last language the flag comes back to English.
	[Fact]
	public void LanguageFlagGoesRoundTheLanguages()
	{
		Host.Fresh();
		StartGame();
		int changes = 0;
		// Counts the controller's language events from here on; three arrive across the screen's
		// opening and two flag lifts.
		GlobalController.Instance.GlobalLangEvent += () => changes++;
		OptionsScreen screen = new OptionsScreen();
		screen.root.SetActive(true);
		Engine.Frame();

		// Russian follows English, and one more lift wraps back to English.
		screen.flagButton.RaiseUp();
		Assert.Equal(LANGS.russian, GlobalData.Instance.CurrentLanguage);
		screen.flagButton.RaiseUp();
		Assert.Equal(LANGS.english, GlobalData.Instance.CurrentLanguage);
		Assert.Equal("English", LocalizationManager.CurrentLanguage);
		Assert.Equal("english_flag", screen.flag.CurrentSpriteName);
		Assert.Equal(3, changes);
		Assert.Empty(Engine.Exceptions);
	}

	// The pause menu of a dungeon run as GameController opens it ("GamePauseMenu"): the pool holds the menu
	// as the scene's prefab does; the run's GameController and the hero's GUI are the scene's.
	[Fact]
	public void PauseMenuMutesAndLeavesOnlyWhileOpen()
	{
		Host.Fresh();
		StartGame();
		// Built inactive so HeroGui starts only once its GUI objects and bag are set.
		GameObject gui = new GameObject("skillGuiHandler");
		gui.SetActive(false);
		HeroGui heroGui = gui.AddComponent<HeroGui>();
		Host.Set(heroGui, "obj_guiPC", new GameObject("gui_pc"));
		Host.Set(heroGui, "obj_guiMobile", new GameObject("gui_mobile"));
		Host.Set(heroGui, "hero_bag", new GameObject("bag").transform);
		gui.SetActive(true);
		GameObject run = new GameObject("game");
		run.SetActive(false);
		// The run stays inactive, so GameController never starts; it only supplies the level the
		// menu reads.
		GameController.Instance = run.AddComponent<GameController>();
		DungeonLevel level = run.AddComponent<Undead_1>();
		GameController.Instance.dungeonLevel = level;
		level.nameID = "Undead_1";
		level.currentFloor = 3;
		level.floorAmount = 11;
		// floorAmount (11) and bossLevel (10) differ, so the label's "3 / 10" shows it reads
		// bossLevel.
		level.bossLevel = 10;

		GameObject prefab = new GameObject("GamePauseMenu");
		prefab.SetActive(false);
		GameMenuOptions menu = prefab.AddComponent<GameMenuOptions>();
		foreach (string f in new[] { "bg", "bg_shadow" })
			Host.Set(menu, f, Part(prefab, f).AddComponent<tk2dSprite>());
		foreach (string f in new[] { "tmesh_soundVolume", "tmesh_musVolume", "tmesh_floor" })
			Host.Set(menu, f, Part(prefab, f).AddComponent<tk2dTextMesh>());
		Host.Set(menu, "menu", Part(prefab, "menu").transform);
		Host.Set(menu, "btns", new Button_renderer[0]);
		Host.Set(menu, "obj_btns", new[] { Part(prefab, "btn_save"), Part(prefab, "btn_nextFloor") });
		// With the prefab in the pool, AddMenu spawns "GamePauseMenu(Clone)" under the pool's
		// transform.
		PoolManager.Pools.Create("Menus").prefabs["GamePauseMenu"] = prefab.transform;

		GlobalController.Instance.AddMenu("GamePauseMenu");
		Transform shown = PoolManager.Pools["Menus"].transform.Find("GamePauseMenu(Clone)");
		Assert.True(shown.gameObject.activeSelf);
		Assert.Equal("Floor: 3 / 10", shown.Find("tmesh_floor").GetComponent<tk2dTextMesh>().text);
		// While the menu is open the hero's bag sits at z 150; closing puts it back at 0.
		Assert.Equal(150f, heroGui.hero_bag.position.z);

		// One step down from the full 10 shows 9.
		Messenger.Broadcast("event_musicLowerr");
		Assert.Equal("9", shown.Find("tmesh_musVolume").GetComponent<tk2dTextMesh>().text);
		// Each option broadcast flips one mute, so the second sound broadcast below unmutes it
		// again.
		Messenger.Broadcast("event_musicOption");
		Messenger.Broadcast("event_soundOption");
		Assert.True(SoundManager.musicMuted && SoundManager.sfxMuted);
		Assert.True(GlobalData.Instance.isMusicMute && GlobalData.Instance.isSoundMute);
		Messenger.Broadcast("event_soundOption");
		Assert.False(SoundManager.sfxMuted || GlobalData.Instance.isSoundMute);

		Messenger.Broadcast("CloseMenuEvent");
		// Closing takes time; RunUntil reports whether the menu hid within 1 s.
		Assert.True(Host.RunUntil(() => !shown.gameObject.activeSelf, 1f));
		Assert.Equal(0f, heroGui.hero_bag.position.z);
		// The closed menu no longer hears the broadcast, so sound stays unmuted.
		Messenger.Broadcast("event_soundOption");
		Assert.False(GlobalData.Instance.isSoundMute);
		// Reloading from the save shows the lowered music power of 9 was written.
		new GlobalData().Load();
		Assert.Equal(9, GlobalData.Instance.musicPower);
		Assert.Empty(Engine.Exceptions);
	}

	static GameObject Part(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
