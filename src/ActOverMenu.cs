/*
 * Shows the end-of-act screen. INI places the hero model, sets the world's dialog background and
 * the localized act-cleared title. After a 1.2 s wait, ShowMenu advances act progress, totals the
 * current world's dungeon statistics, adds score and fades the splash out, and 0.75 s later
 * ShowButton pops in the continue button. While enabled, the menu listens for the
 * actFinished_proceed message, which attaches portal activation to the menu's end action, flags
 * the game-over tip after the finished desert act, schedules new map tiles to open and exits.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class ActOverMenu : Menu_base
{
  [SerializeField]
  private tk2dTextMesh tMesh_leib;
  [SerializeField]
  private tk2dTextMesh tMesh_descr;
  [SerializeField]
  private tk2dTextMesh tMesh_stats;
  [SerializeField]
  private tk2dTextMesh tMesh_statsVal;
  [SerializeField]
  private tk2dBaseSprite spr_bgSplash;
  [SerializeField]
  private Transform tHeroPlace;
  [SerializeField]
  private tk2dBaseSprite spr_bgDialog;
  [SerializeField]
  private ParticleSystem ps;
  [SerializeField]
  private Transform t_buttonContinue;
  /// <summary>
  /// CreatureDummy added to the spawned hero model so its draw layer can be set.
  /// </summary>
  private CreatureDummy d;
  /// <summary>
  /// Set only in actFinished_proceed, from the saved isGameFinished flag.
  /// </summary>
  private bool isGameOver;

  public ActOverMenu()
  {
  }

  protected override void OnEnable()
  {
    base.OnEnable();
    // Added on enable and removed on disable, so the continue message is handled only while this
    // menu is active; removing with a new Callback works because delegates compare equal by target
    // and method.
    Messenger.AddListener("actFinished_proceed", new Callback(this.actFinished_proceed));
  }

  protected override void OnDisable()
  {
    Messenger.RemoveListener("actFinished_proceed", new Callback(this.actFinished_proceed));
    base.OnDisable();
  }

  protected override void INI(Hashtable h)
  {
    base.INI(h);
    // Subtracting (-10, 65, 1) places the model 10 units right of, 65 units below and 1 unit lower
    // in z than tHeroPlace.
    GameObject gameObject = UnityEngine.Object.Instantiate((UnityEngine.Object) DungeonObjectManager.Instance.GetMonsterRef(DataController.CurrentData.current_hero.loadResourceID), this.tHeroPlace.position - new Vector3(-10f, 65f, 1f), Quaternion.identity) as GameObject;
    gameObject.transform.parent = this.tHeroPlace;
    this.d = gameObject.AddComponent<CreatureDummy>();
    this.d.SetDrawLayer(4, 4);
    this.spr_bgDialog.SetSprite(MapEvents.Instance.worldType.ToString() + "_dialogMap");
    this.spr_bgSplash.gameObject.SetActive(true);
    // The splash starts fully opaque, which the relative fade in ShowMenu depends on to end at
    // alpha 0.
    this.spr_bgSplash.color = new Color(this.spr_bgSplash.color.r, this.spr_bgSplash.color.g, this.spr_bgSplash.color.b, 1f);
    string str = I2.Loc.ScriptLocalization.Get("acts/act_cleared", false);
    // Default numeral for any world type not listed below.
    string actNumeral = "I";
    switch (DataController.CurrentData.currentWorldType)
    {
      case WORLDTYPE.desert:
        actNumeral = "III";
        break;
      case WORLDTYPE.forest:
        actNumeral = "II";
        break;
      case WORLDTYPE.undead:
        actNumeral = "I";
        break;
    }
    string text = str.Replace("[val]", actNumeral);
    this.tMesh_leib.text = text;
    // maxChars is raised to the text length so the tk2d mesh draws the whole localized string.
    this.tMesh_leib.maxChars = this.tMesh_leib.text.Length;
    Go.Wait(this, 1.2f, obj => this.ShowMenu());
    // The continue button stays hidden at zero scale until ShowButton tweens it to full size.
    this.t_buttonContinue.localScale = new Vector3(0.0f, 0.0f, 0.0f);
    this.t_buttonContinue.gameObject.SetActive(false);
  }

  private void ShowMenu()
  {
    this.ps.gameObject.SetActive(true);
    int monstersKilled = 0;
    int deaths = 0;
    int dungeonsFinished = 0;
    // The unlocked slot is one past the map's world type, kept within 0..3; e.g. world value 1
    // unlocks slot 2, and value 3 would give 4, which is held at 3.
    int index = Mathf.Clamp((int) MapEvents.Instance.worldType + 1, 0, 3);
    ++DataController.CurrentData.gameStatistics.data.actlevel;
    // actlevel above rises on every call, but the act counter and the unlock advance only while
    // currentAct is not 2.
    if (DataController.CurrentData.gameStatistics.data.currentAct != 2)
    {
      ++DataController.CurrentData.gameStatistics.data.currentAct;
      DataController.CurrentData.gameStatistics.data.ActAvailibity[index] = true;
      GameStatics.Save();
    }
    GameStatics.Save();
    // Statistics cover only the dungeons of the current world type: kills and deaths are summed,
    // finished dungeons are counted.
    List<DungeonData> dungeonData = DungeonData.dungeonDatasDict[DataController.CurrentData.currentWorldType];
    for (int i = 0; i < dungeonData.Count; ++i)
    {
      monstersKilled += dungeonData[i].amount_monstersKilled;
      deaths += dungeonData[i].amount_deaths;
      if (dungeonData[i].isFinished)
        ++dungeonsFinished;
    }
    // One value per line, in the order kills, deaths, finished dungeons.
    this.tMesh_statsVal.text = monstersKilled.ToString() + "\n" + deaths.ToString() + "\n" + dungeonsFinished.ToString();
    this.tMesh_statsVal.maxChars = this.tMesh_statsVal.text.Length;
    // The description key is built from the world type, e.g. "acts/desert_end".
    this.tMesh_descr.text = I2.Loc.ScriptLocalization.Get("acts/" + DataController.CurrentData.currentWorldType.ToString() + "_end", false);
    this.tMesh_descr.maxChars = this.tMesh_descr.text.Length;
    DataController.CurrentData.gameStatistics.data.currentScore += 100000;
    // Relative colour tween: alpha drops by 1, from the 1 set in INI to 0, over 0.5 s, and then
    // the splash is deactivated.
    Go.to(this.spr_bgSplash, 0.5f, new GoTweenConfig().tk2dColorProp(new Color(0.0f, 0.0f, 0.0f, -1f), true).setEaseType(GoEaseType.SineOut).onComplete(obj => this.spr_bgSplash.gameObject.SetActive(false)), true);
    
    // The 0.75 s wait starts alongside the 0.5 s fade, so the button appears after the splash is
    // gone.
    Go.Wait(this, 0.75f, obj => this.ShowButton());
  }

  private void ShowButton()
  {
    Go.to(this.t_buttonContinue, 0.5f, new GoTweenConfig().scale(1f, false).setEaseType(GoEaseType.BackOut).onBegin(obj => this.t_buttonContinue.gameObject.SetActive(true)), true);
  }

  private void actFinished_proceed()
  {
    // Attached before Exit below so MapEvents' portal activation is part of this menu's end
    // action.
    this.endAction += new System.Action(MapEvents.Instance.ActivatePortal);
    this.isGameOver = DataController.CurrentData.gameStatistics.data.isGameFinished;
    // The game-over tip flag is set only when the finished act is the desert one and the whole
    // game is flagged finished; it is saved at once.
    if (DataController.CurrentData.currentWorldType == WORLDTYPE.desert && this.isGameOver)
    {
      DataController.CurrentData.SetGameState("GameOverTip", true);
            GameStatics.Save();
    }
    // The wait is owned by GlobalController rather than this menu, so the tile opening is
    // scheduled on an object other than the one Exit closes.
    Go.Wait(AdvanceSingleton<GlobalController>.Instance, 0.5f, obj => ControllerGlobalMap.Instance.OpenNewTiles());
    this.Exit();
  }
}
