/*
 * Endless-mode game-over screen. INI fills the run statistics from GameController and hides the
 * proceed button, and Update reveals the button once a name is typed. The "gameover_proceed" event
 * erases the saved run, posts the score under that name and fades to the HighScoreTablet scene.
 */
using UnityEngine;
using System.Collections;
using System;
using I2.Loc;

public class GameOverEndless : Menu_base {

    [SerializeField]
	UnityEngine.UI.InputField field;

    [SerializeField]
    tk2dTextMesh tmesh_dungeonName;

    [SerializeField]
    tk2dTextMesh tmesh_floors;
    [SerializeField]
    tk2dTextMesh tmesh_monstersKilled;
    [SerializeField]
    tk2dTextMesh tmesh_goldEarned;
	[SerializeField]
	tk2dTextMesh tmesh_stepsMade;

    [SerializeField]
    GameObject obj_proceed;

    [SerializeField]
    string HeroName = string.Empty;

    /// <summary>
    /// The name is copied from the input field every frame. The button is only ever shown here, so
    /// clearing the field afterwards leaves it visible.
    /// </summary>
    void Update() {
        HeroName = field.text;
        if (HeroName != string.Empty && !obj_proceed.activeSelf) {
            obj_proceed.SetActive(true);
        }
    }

    protected override void INI (Hashtable h)
    {
        obj_proceed.SetActive(false);

        tmesh_dungeonName.text = "The Twitch Dungeon of Doom";
        
        tmesh_floors.text = GameController.Instance.stats_floorCleared.ToString();
        tmesh_monstersKilled.text = GameController.Instance.stats_monstersKilled.ToString();
        tmesh_goldEarned.text = GameController.Instance.stats_coinsEarned.ToString();
        tmesh_stepsMade.text = GameController.Instance.stats_steps.ToString();
    }

    protected override void OnEnable() {
        base.OnEnable();
        Messenger.AddListener("gameover_proceed", Proceed);
    }

    protected override void OnDisable() {
        base.OnDisable();
        Messenger.RemoveListener("gameover_proceed", Proceed);
    }

    void Proceed() {

        GlobalController.Instance.LevelSaveController.KillGameProgress();
        // The score coroutine is started on GlobalController rather than on this menu, and the
        // HighScoreTablet load runs as the fade's callback.
        GlobalController.Instance.StartCoroutine(GlobalController.Instance.PostScore(HeroName));
        Messenger.Broadcast<Action>("CameraBlackFade", () => Application.LoadLevel("HighScoreTablet"));
    }

}
