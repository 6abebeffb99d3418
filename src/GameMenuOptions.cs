/*
 * Pause menu for a run in progress. OnEnable hides HeroGui's mask and descriptions, shows or hides
 * debug and dungeon buttons, writes the floor label and subscribes each button handler to its
 * Messenger event name; OnDisable undoes the HeroGui changes and the subscriptions. The handlers
 * change sound and music levels (saved to GlobalData at once), jump floors, save and quit, give up
 * with stat and gold penalties, add coins or open the win screen. CoEnable slides the panel in,
 * and Exit slides it out and despawns it into the "Menus" pool after 0.5 s. The close, floor and
 * win handlers each end by calling Exit.
 */
using UnityEngine;
using System.Collections;
using System;
using PathologicalGames;

public class GameMenuOptions : StartMenuHandler {

    [SerializeField]
    tk2dBaseSprite bg;
    [SerializeField]
    Transform menu;
    [SerializeField]
    tk2dBaseSprite bg_shadow;

    [SerializeField]
    tk2dTextMesh tmesh_soundVolume;
    [SerializeField]
    tk2dTextMesh tmesh_musVolume;
    [SerializeField]
    tk2dTextMesh tmesh_floor;

    [SerializeField]
    Button_renderer[] btns;
    [SerializeField]
    GameObject[] obj_btns;

    [SerializeField]
    System.Collections.Generic.List<GameObject> objBtnsDeb = new System.Collections.Generic.List<GameObject>();

    /// <summary>
    /// The four volume handlers share one pattern: step the level by one, clamp it to 0–10, show
    /// it, save, and pass level * 10 * 0.01 to SoundManager. Level 7 therefore becomes 0.7, and the
    /// whole range maps to 0.0–1.0.
    /// </summary>
    void event_soundLower() {
        GlobalData.Instance.soundPower -= 1;
        GlobalData.Instance.soundPower = Mathf.Clamp(GlobalData.Instance.soundPower, 0, 10);
        tmesh_soundVolume.text = GlobalData.Instance.soundPower.ToString();
        GlobalData.Instance.Save();
        SoundManager.SetVolumeSFX(GlobalData.Instance.soundPower * 10 * 0.01f);
    }

    void event_soundHigher() {
        GlobalData.Instance.soundPower += 1;
        GlobalData.Instance.soundPower = Mathf.Clamp(GlobalData.Instance.soundPower, 0, 10);
        tmesh_soundVolume.text = GlobalData.Instance.soundPower.ToString();
        GlobalData.Instance.Save();
        SoundManager.SetVolumeSFX(GlobalData.Instance.soundPower * 10 * 0.01f);
    }

    void event_musicLower() {
        GlobalData.Instance.musicPower -= 1;
        GlobalData.Instance.musicPower = Mathf.Clamp(GlobalData.Instance.musicPower, 0, 10);
        tmesh_musVolume.text = GlobalData.Instance.musicPower.ToString();
        GlobalData.Instance.Save();
        SoundManager.SetVolumeMusic(GlobalData.Instance.musicPower * 10 * 0.01f);
    }

    void event_musicHigher() {
        GlobalData.Instance.musicPower += 1;
        GlobalData.Instance.musicPower = Mathf.Clamp(GlobalData.Instance.musicPower, 0, 10);
        tmesh_musVolume.text = GlobalData.Instance.musicPower.ToString();
        GlobalData.Instance.Save();
        SoundManager.SetVolumeMusic(GlobalData.Instance.musicPower * 10 * 0.01f);
    }

    void OnEnable()
    {
        HeroGui.use.DisableMask();
        HeroGui.use.DissalowDescription();

        if (GlobalController.Instance.isIosDebug) {
            for (int i = 0; i < objBtnsDeb.Count; i++) {
                objBtnsDeb[i].SetActive(true);
            }

        } else {
            for (int i = 0; i < objBtnsDeb.Count; i++) {
                objBtnsDeb[i].SetActive(false);
            }
        }

        // Each event name must match its counterpart in OnDisable exactly, including the doubled r
        // in the two music names, or a handler stays subscribed after the menu closes.
        Messenger.AddListener("event_soundLower", event_soundLower);
        Messenger.AddListener("event_soundHigher", event_soundHigher);

        Messenger.AddListener("event_musicLowerr", event_musicLower);
        Messenger.AddListener("event_musicHigherr", event_musicHigher);

        Messenger.AddListener("CloseMenuEvent", CloseMenuEvent);
        Messenger.AddListener("GiveUpEvent", GiveUpEvent);
        Messenger.AddListener("SaveUpEvent", SaveUpEvent);
        Messenger.AddListener("NextFloorEvent", NextFloorEvent);
		Messenger.AddListener("AddCoinsEvent", AddCoinsEvent);
        Messenger.AddListener("WinGameEvent", WinGameEvent);
        Messenger.AddListener("GoToBossEvent", GoToBossEvent);

        Messenger.AddListener("event_musicOption", event_musicOption);
        Messenger.AddListener("event_soundOption", event_soundOption);

        CheckToggles();

        // A null nameID hides every dungeon button. Otherwise all are shown, and on the boss floor
        // button 1 alone is hidden again below.
        if (GameController.Instance.dungeonLevel.nameID == null)
        {
            for (int i = 0; i < obj_btns.Length; i++)
            {
                obj_btns[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < obj_btns.Length; i++)
            {
                obj_btns[i].SetActive(true);
            }
        }

        // The total shown is floorAmount - 1. With floorAmount 11 and currentFloor 3 the label
        // reads "Floor: 3 / 10", using the localized word.
        tmesh_floor.text = I2.Loc.ScriptLocalization.Get("words/words_floor") + ": " + GameController.Instance.dungeonLevel.currentFloor + " / " + (GameController.Instance.dungeonLevel.floorAmount - 1).ToString();

        if (GameController.Instance.dungeonLevel.currentFloor == GameController.Instance.dungeonLevel.bossLevel)
        {
            obj_btns[1].SetActive(false);
        }
    }



    void OnDisable()
    {
        HeroGui.use.EnableMask();
        HeroGui.use.AllowDescription();

        Messenger.RemoveListener("CloseMenuEvent", CloseMenuEvent);
        Messenger.RemoveListener("GiveUpEvent", GiveUpEvent);
        Messenger.RemoveListener("NextFloorEvent", NextFloorEvent);
        Messenger.RemoveListener("SaveUpEvent", SaveUpEvent);
		Messenger.RemoveListener("AddCoinsEvent", AddCoinsEvent);
        Messenger.RemoveListener("WinGameEvent", WinGameEvent);
        Messenger.RemoveListener("GoToBossEvent", GoToBossEvent);

        Messenger.RemoveListener("event_musicOption", event_musicOption);
        Messenger.RemoveListener("event_soundOption", event_soundOption);

        Messenger.RemoveListener("event_soundLower", event_soundLower);
        Messenger.RemoveListener("event_soundHigher", event_soundHigher);

        Messenger.RemoveListener("event_musicLowerr", event_musicLower);
        Messenger.RemoveListener("event_musicHigherr", event_musicHigher);
    }

    void NextFloorEvent()
    {
        // Passes 1 here, while GoToBossEvent passes floorAmount - 2, which is 9 when floorAmount
        // is 11.
        GameController.Instance.OpenNextFloor(1);
        Exit();
    }

    void CheckToggles() {
        tmesh_musVolume.text = GlobalData.Instance.musicPower.ToString();
        tmesh_soundVolume.text = GlobalData.Instance.soundPower.ToString();

    }

    void event_soundOption() {
        // Flips the stored flag, calls SoundManager's mute call and saves. The flag itself is
        // never passed to SoundManager.
        GlobalData.Instance.isSoundMute = GlobalData.Instance.isSoundMute ? false : true;
        SoundManager.MuteSFX();
        GlobalData.Instance.Save();
    }

    void event_musicOption() {
        GlobalData.Instance.isMusicMute = GlobalData.Instance.isMusicMute ? false : true;
        SoundManager.MuteMusic();
        GlobalData.Instance.Save();
    }

    void CloseMenuEvent()
    {
        Exit();
    }

    void SaveUpEvent()
    {
        // Progress is saved first. When isPax is false, Retire runs after a 0.15 s wait; when it
        // is true, the camera fades and the mainMenu scene loads instead. Exit is not called on
        // either path.
        GlobalController.Instance.LevelSaveController.SaveGameProgress();
        if (!GlobalController.Instance.isPax)
        {
            Go.Wait(this, 0.15f, obj =>
            {
                GameController.Instance.Retire();
            });
        }
        else
        {
            Messenger.Broadcast<Action>("CameraBlackFade", () => Application.LoadLevel("mainMenu"));
        }

    }

    void GiveUpEvent()
    {
        // Giving up strips all blessings and takes back the stat gains counted by GameController:
        // 15 HP, 1 AT, 5 SH and 2 CRIT per recorded upgrade. For example, an hpUp of 3 removes 45
        // from the HP base value.
        DataController.CurrentData.current_hero.blessingsGot = 0;
	    DataController.CurrentData.current_hero.ATBLESSING.Clear();
	    DataController.CurrentData.current_hero.HPBLESSING.Clear();
		DataController.CurrentData.current_hero.hVals["HP"].BaseValue -= 15 * GameController.Instance.hpUp;
		DataController.CurrentData.current_hero.hVals["AT"].BaseValue -= 1 * GameController.Instance.atUp;
		DataController.CurrentData.current_hero.hVals["SH"].BaseValue -= 5 * GameController.Instance.shUp;
		DataController.CurrentData.current_hero.hVals["CRIT"].BaseValue -= 2 * GameController.Instance.critUp;

		// Gold is lost only in normal mode, on a dungeon whose reward is "DungeonTreasureItem",
		// once isGameFinished is set. The loss is 50 by default and for sewer, 75 for forest and
		// 100 for desert. It is taken from the hero's gold and reported as a negative coin event.
		if (GameController.Instance.GameModeType == GameController.GAMEMODETYPE.normal && GameController.Instance.dungeonLevel.reward == "DungeonTreasureItem")
		{
			if (GameController.Instance.isGameFinished)
			{
				int coinsLoss = 50;

				if (GameController.Instance.dungeonLevel.worldType == WORLDTYPE.sewer)
					coinsLoss = 50;
				if (GameController.Instance.dungeonLevel.worldType == WORLDTYPE.forest)
					coinsLoss = 75;
				if (GameController.Instance.dungeonLevel.worldType == WORLDTYPE.desert)
					coinsLoss = 100;

				ObjectHero.Instance.Gold_VALUE -= coinsLoss;
				GameController.Instance.GetCoinsEvent(-coinsLoss);
			}
		}

		// Saved progress is erased on both branches; only the exit route differs, with Retire in
		// one and the faded load of mainMenu in the other.
		if (!GlobalController.Instance.isPax) {
		    GlobalController.Instance.LevelSaveController.KillGameProgress();
		    GameController.Instance.Retire();
		}
		else {
		    GlobalController.Instance.LevelSaveController.KillGameProgress();
		    Messenger.Broadcast<Action>("CameraBlackFade", () => Application.LoadLevel("mainMenu"));
		}



    }

    void AddCoinsEvent()
    {
        // Grants 1000 gold and reports it through the same coin event the give-up penalty uses.
        ObjectHero.Instance.Gold_VALUE += 1000;
        GameController.Instance.GetCoinsEvent(1000);
    }

    void WinGameEvent()
    {
        GlobalController.Instance.AddMenu("MenuGameOverWin");
        Exit();
    }

    void GoToBossEvent()
    {
        GameController.Instance.OpenNextFloor(GameController.Instance.dungeonLevel.floorAmount - 2);
        Exit();
    }

    public override void CoEnable (Hashtable hash)
    {
        SoundManager.PlaySFX("window_open", false);

        // Snaps the menu root to the origin. The panel then tweens from wherever it last stopped,
        // which after Exit is local y 1300.
        transform.position = new Vector3(0, 0, 0);

        Go.to(bg, 0.3f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 0.65f)).setEaseType(GoEaseType.Linear));
        Go.to(menu, 0.4f, new GoTweenConfig().localPosition(new Vector3(0, 0, 0)).setEaseType(GoEaseType.SineOut));
        Go.to(bg_shadow, 0.3f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 0.45f)).setEaseType(GoEaseType.Linear));

    }

    void Exit() {
        SoundManager.PlaySFX("window_close", false);

        Go.to(bg, 0.3f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 0f)).setEaseType(GoEaseType.Linear));
        Go.to(menu, 0.4f, new GoTweenConfig().localPosition(new Vector3(0, 1300, 0)).setEaseType(GoEaseType.SineOut));
        Go.to(bg_shadow, 0.4f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 0)).setEaseType(GoEaseType.Linear));

        // Despawn waits 0.5 s, past the longest 0.4 s closing tween, so the panel is off screen
        // before it returns to the pool.
        Go.Wait(this, 0.5f, obj => {
            PoolManager.Pools["Menus"].Despawn(transform);
        });
    }

}
