/*
 * Drives the title scene. On the first entry it fades in, animates the title pieces into place,
 * waits for a tap and then shows the save slots; on later entries it places the camera directly.
 * While enabled it registers Messenger handlers for the menu buttons and publishes itself through
 * the static Instance. Clicks go through a private event that Update raises on every left mouse
 * press. StartTap is attached only after the intro and detaches itself, so it runs once.
 * ContinueStart is guarded by isInitialized, and obj_menus entries 0 and 1 block each other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System;
using DG.Tweening;

public class MainMenu : MonoBehaviour
{

    #region FIELDS
    #region GAMEOBJECTS
    /// <summary>
    /// Entry 0 is the hero-choice menu and entry 1 the options menu, judging by which controllers
    /// the opening methods reach through them. Each opening method returns early while the other
    /// entry is active.
    /// </summary>
    public List<GameObject> obj_menus = new List<GameObject>();
    [SerializeField] private GameObject obj_menuIphone;
    [SerializeField] private GameObject obj_menuOtherPlatforms;
    [SerializeField] private GameObject obj_menuTwitch;
    [SerializeField] private GameObject obj_slotsNormal;
    [SerializeField] private GameObject obj_slotsTwitch;
    #endregion

    #region LISTS

    [SerializeField] private List<GameSaveSlot> slots;
    #endregion
    #region TRANSFORMS
    /// <summary>
    /// Indexed 0 to 8 by ShowStart and ReINIMenu, so the list needs at least nine entries. Entries
    /// 0 to 2 also need a SpriteRenderer, whose color is tweened.
    /// </summary>
    [SerializeField]
    private List<Transform> itemsMenu_toMove;
    #endregion
    #region SpriteRenderers

    [SerializeField] private SpriteRenderer spr_castleWindowsGlow;
    #endregion

    #region TextMesh

    [SerializeField] private tk2dTextMesh tMesh_tapToStart;

    #endregion

    #region PRIMITIVES

    [SerializeField] Transform obj_slotsMenu;

    [SerializeField] private tk2dBaseSprite bg_leibStripe;
    [SerializeField] private tk2dTextMesh tmesh_leib;

    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so it is null whenever this menu is not enabled.
    /// </summary>
    public static MainMenu Instance = null;

    /// <summary>
    /// Raised by OnApplicationPause. The link coroutines read it one second after opening an app
    /// link, to tell whether the app was left.
    /// </summary>
    private bool mIsAppLeft;

    [SerializeField] private GameObject obj_twitch;
    [SerializeField] private GameObject obj_twitchLeib;

    #endregion
    #region BOOLS
    public bool isInitialized;
    #endregion

    #region DELEGATES

    private delegate void ClickAction();
    /// <summary>
    /// Starts with an empty delegate, so Update can raise the event without a null check when
    /// nothing is attached.
    /// </summary>
    private event ClickAction clickEvent = delegate { };
    #endregion

    #endregion

    #region UNITY_CALLS

    void OnEnable()
    {
        Instance = this;

        Messenger.AddListener("GameMenu_GameExit", GameMenu_GameExit);
        Messenger.AddListener("GameMenu_Options", GameMenu_Options);
        Messenger.AddListener("GameMenu_Creds", GameMenu_Creds);
        Messenger.AddListener("GameMenu_FaceBook", GameMenuFaceBook);
        Messenger.AddListener("GameMenu_Twitter", GameMenuTwitter);
        Messenger.AddListener("GameMenu_Twitch", GameMenuTwitch);


        // The camera child named here starts hidden. ContinueStart may show it again in the
        // isBetaKeys case.
        Camera.main.transform.FindChild("steam").gameObject.SetActive(false);
    }
    void OnDisable()
    {
        Instance = null;

        Messenger.RemoveListener("GameMenu_GameExit", GameMenu_GameExit);
        Messenger.RemoveListener("GameMenu_Options", GameMenu_Options);
        Messenger.RemoveListener("GameMenu_Creds", GameMenu_Creds);
        Messenger.RemoveListener("GameMenu_FaceBook", GameMenuFaceBook);
        Messenger.RemoveListener("GameMenu_Twitter", GameMenuTwitter);
        Messenger.RemoveListener("GameMenu_Twitch", GameMenuTwitch);
    }
    /// <summary>
    /// The flag is set on both pause and resume, because inIsPause is not checked.
    /// </summary>
    void OnApplicationPause(bool inIsPause)
    {
        mIsAppLeft = true;
    }
    #endregion

    #region ACTIONS
    /// <summary>
    /// Tries the app link first. If no pause arrives within one second, the web page is opened
    /// instead. After a pause the flag is cleared, so the next attempt starts from false.
    /// </summary>
    private IEnumerator OpenFacebook()
    {
        Application.OpenURL("fb://profile/ExampleGamePage");

        yield return new WaitForSeconds(1.0f);

        if (mIsAppLeft)
        {
            mIsAppLeft = false;
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/ExampleGamePage/");
        }
    }
    /// <summary>
    /// The same app-first, then web-page fallback as OpenFacebook, for the other social link.
    /// </summary>
    private IEnumerator OpenTwitter()
    {
        Application.OpenURL("twitter:///user?screen_name=exampledev");

        yield return new WaitForSeconds(1.0f);

        if (mIsAppLeft)
        {
            mIsAppLeft = false;
        }
        else
        {
            Application.OpenURL("http://www.twitter.com/exampledev");
        }
    }
    #endregion

    #region MENU_FUNCTIONS



    private void GameMenuTwitch()
    {
        obj_twitch.SetActive(true);
    }
    private void GameMenuTwitter()
    {
        Application.OpenURL("https://twitter.com/exampledev");
    }
    private void GameMenuFaceBook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleGamePage/");
    }

    private void GameMenu_Creds()
    {
        // Fades the camera to black, then loads the high-score scene from the fade's callback.
        Messenger.Broadcast<System.Action>("CameraBlackFade", () => Application.LoadLevel("HighScoreTablet"));
    }

    private void GameMenu_Options()
    {
        // Options uses the same camera position (y -1220) as hero choice, so it does nothing while
        // hero choice is open.
        if (obj_menus[0].gameObject.activeSelf)
        {
            return;
        }

        obj_menus[1].gameObject.SetActive(true);
        obj_menus[1].GetComponentInParent<ControllerMenuOptions>().CheckToggles();
        // Slides the camera to y -1220 over 0.5 s after a 0.3 s delay, with a back ease.
        Go.to(Camera.main.transform, 0.5f, new GoTweenConfig()
                .vector3Prop("localPosition", new Vector3(0, -1220, 0))
                .setEaseType(GoEaseType.BackInOut).setDelay(0.3f), true);
    }
    private void GameMenu_GameExit()
    {
        Application.Quit();
    }


    /// <summary>
    /// Takes a tween argument so it can serve as a tween callback. The argument is not read.
    /// </summary>
    public void OpenHeroChooseMenu(AbstractGoTween tween)
    {
        if (obj_menus[1].gameObject.activeSelf)
        {
            return;
        }
        obj_menus[0].gameObject.SetActive(true);
        Controller_menuChooseHero.Instance.ReSetHeroes();
        IOSNativeUtility.HidePreloader();
        Go.to(Camera.main.transform, 0.5f, new GoTweenConfig()
            .vector3Prop("localPosition", new Vector3(0, -1220, 0))
            .setEaseType(GoEaseType.BackInOut).setDelay(0.3f), true);
    }

    /// <summary>
    /// Same guard and activation as OpenHeroChooseMenu, but it neither hides the preloader nor
    /// moves the camera. Awake's deferred call uses this version with null.
    /// </summary>
    public void OpenHeroChooseMenuLoad(AbstractGoTween tween)
    {
        if (obj_menus[1].gameObject.activeSelf)
        {
            return;
        }
        obj_menus[0].gameObject.SetActive(true);
        Controller_menuChooseHero.Instance.ReSetHeroes();
    }
    #endregion

    #region MONO_CYLCE
    void Awake()
    {
        // Hidden by default and shown only when isPax is set. In that case slots 1 and 2 are
        // hidden too.
        obj_twitchLeib.SetActive(false);
        if (GlobalController.Instance.isPax)
        {
            slots[1].gameObject.SetActive(false);
            slots[2].gameObject.SetActive(false);
            obj_twitchLeib.SetActive(true);
        }
        if (GlobalController.Instance != null)
        {
            obj_menus[0].SetActive(true);
            // Hero setup waits 0.1 s. The shared HeroTower list is cleared before INITIALIZE, so
            // heroes from an earlier visit are not kept.
            Go.Wait(this, 0.1f, (obj) =>
            {
                HeroTower.heroTowerList.Clear();

                Controller_menuChooseHero.Instance.INITIALIZE();
                OpenHeroChooseMenuLoad(null);
            });
        }
        else
        {
            obj_menus[0].SetActive(false);
        }



        // Creates the flash and the global controller from Resources when the scene was entered
        // without them, so later code can reach their Instance.
        if (CameraFlash.Instance == null)
            Instantiate(Resources.Load("Flash"), new Vector3(0, 0, -600), Quaternion.identity);

        if (GlobalController.Instance == null)
            Instantiate(Resources.Load("GlobalController"), new Vector3(0, 0, 0), Quaternion.identity);

    }

    void Start()
    {
        // On the first entry the full intro runs through ShowStart after the 0.5 s fade. Setting
        // HaveInitialized sends later loads of this scene to the else branch.
        if (GlobalController.Instance.HaveInitialized == false)
        {
            Messenger.Broadcast<Action, float>("CameraBlackFadeValueMenu", ShowStart, 0.5f);
            GlobalController.Instance.HaveInitialized = true;
        }
        else
        {
            // Coming back from high scores jumps the camera to y 1180 and opens the save slots at
            // once. obj_menus[0] is hidden again after 1.1 s, after Awake's 0.1 s deferred call
            // has reactivated it.
            if (GlobalController.Instance.fromHighScores)
            {
                obj_menus[0].SetActive(false);

                GlobalController.Instance.fromHighScores = false;

                Camera.main.transform.position = new Vector3(0, 1180, -1000);
                Instance.ContinueStart();
                Go.Wait(this, 1.1f, (_obj) =>
                {
                    obj_menus[0].gameObject.SetActive(false);
                });
            }
            else
            {
                // Otherwise the camera sits at the title position, y -40.
                Camera.main.transform.position = new Vector3(0, -40, -1000);
            }
            Messenger.Broadcast<Action>("CameraBlackUnFade", null);


        }

        SoundManager.PlayConnection("mainMenu");
    }
    #endregion

    #region INITIALIZATION
    private void ShowStart()
    {
        // The flash follows the camera for 1.1 s, the same length as the camera slide below.
        StartCoroutine(CameraFlash.Instance.CoFollowCamera(1.1f));

        Go.to(Camera.main.transform, 1.1f, new GoTweenConfig()
                .vector3Prop("localPosition", new Vector3(0, -420, 0))
                .setEaseType(GoEaseType.QuartInOut), true);

        // Entries 0 to 2 fade their color over 0.7 s after 0.3 s, while they also move into place
        // below.
        Go.to(itemsMenu_toMove[0].GetComponent<SpriteRenderer>(), 0.7f, new GoTweenConfig()
               .colorProp("color", new Color(0, 0, 0, 1))
               .setEaseType(GoEaseType.SineInOut).setDelay(0.3f), true);

        Go.to(itemsMenu_toMove[1].GetComponent<SpriteRenderer>(), 0.7f, new GoTweenConfig()
          .colorProp("color", new Color(0, 0, 0, 1))
          .setEaseType(GoEaseType.SineInOut).setDelay(0.3f), true);

        Go.to(itemsMenu_toMove[2].GetComponent<SpriteRenderer>(), 0.7f, new GoTweenConfig()
          .colorProp("color", new Color(0, 0, 0, 1))
          .setEaseType(GoEaseType.SineInOut).setDelay(0.3f), true);

        Go.to(itemsMenu_toMove[0], 1f, new GoTweenConfig()
                    .vector3Prop("localPosition", new Vector3(139, -527, 0), false)
                    .setEaseType(GoEaseType.SineInOut).setDelay(0.2f), true);

        Go.to(itemsMenu_toMove[1], 1.0f, new GoTweenConfig()
                    .vector3Prop("localPosition", new Vector3(-115, -775, 0), false)
                    .setEaseType(GoEaseType.SineInOut).setDelay(0.2f), true);

        Go.to(itemsMenu_toMove[2], 1.1f, new GoTweenConfig()
                    .vector3Prop("localPosition", new Vector3(243, -890, 0), false)
                    .setEaseType(GoEaseType.SineInOut).setDelay(0.2f), true);

        Go.to(itemsMenu_toMove[3], 1f, new GoTweenConfig()
                    .vector3Prop("localPosition", new Vector3(8, -800, 0), false)
                    .setEaseType(GoEaseType.QuartInOut).setDelay(0.1f), true);

        Go.to(itemsMenu_toMove[4], 0.9f, new GoTweenConfig()
                    .vector3Prop("localPosition", new Vector3(8, -1200, 0), false)
                    .setEaseType(GoEaseType.SineInOut).setDelay(0.2f), true);

        // Entries 5 and 7 move to ±288 and entries 6 and 8 to ±400 on x. ReINIMenu sets all four
        // back to the origin.
        Go.to(itemsMenu_toMove[5], 0.9f, new GoTweenConfig()
                   .vector3Prop("localPosition", new Vector3(288, 0, 0))
                   .setEaseType(GoEaseType.SineInOut).setDelay(0.2f), true);

        Go.to(itemsMenu_toMove[6], 0.9f, new GoTweenConfig()
                    .vector3Prop("localPosition", new Vector3(400, 0, 0))
                    .setEaseType(GoEaseType.SineInOut).setDelay(0.3f), true);

        Go.to(itemsMenu_toMove[7], 0.9f, new GoTweenConfig()
                   .vector3Prop("localPosition", new Vector3(-288, 0, 0))
                   .setEaseType(GoEaseType.SineInOut).setDelay(0.2f), true);

        Go.to(itemsMenu_toMove[8], 0.9f, new GoTweenConfig()
                    .vector3Prop("localPosition", new Vector3(-400, 0, 0))
                    .setEaseType(GoEaseType.SineInOut).setDelay(0.3f), true);


        // Loops forever (-1 iterations) in ping-pong after a 1.3 s delay. ReINIMenu kills it and
        // starts it again.
        Go.to(spr_castleWindowsGlow, 2.0f, new GoTweenConfig()
            .colorProp("color", new Color(0, 0, 0, 1))
            .setEaseType(GoEaseType.QuartInOut).setDelay(1.3f)
            .setIterations(-1, GoLoopType.PingPong), true);

        // Both color channels of the text pulse together. StartTap completes and destroys these
        // loops before hiding the text.
        Go.to(tMesh_tapToStart, 1f, new GoTweenConfig()
            .colorProp("color", new Color(0, 0, 0, 1))
            .setEaseType(GoEaseType.QuartInOut).setDelay(1.5f)
            .setIterations(-1, GoLoopType.PingPong), true);

        Go.to(tMesh_tapToStart, 1f, new GoTweenConfig()
            .colorProp("color2", new Color(0, 0, 0, 1))
            .setEaseType(GoEaseType.QuartInOut).setDelay(1.5f)
            .setIterations(-1, GoLoopType.PingPong), true);


        // A tween with no properties acts as a 1.1 s timer that broadcasts ShowLogo when the
        // camera slide ends.
        Go.to(this, 1.1f, new GoTweenConfig().onComplete(t => Messenger.Broadcast("ShowLogo")), true);



        // Taps are ignored for 1.8 s, so the intro finishes before StartTap can run.
        Go.Wait(this, 1.8f, (obj) =>
        {
            clickEvent += StartTap;
        });

        // Both sub-menus are hidden, including the hero menu that Awake may have activated.
        for (int i = 0; i < obj_menus.Count; i++)
        {
            obj_menus[i].SetActive(false);
        }
    }
    #endregion

    #region POST_RESET

    /// <summary>
    /// Snaps the title pieces back in 0.01 s tweens to the spots ShowStart uses, except entries 5
    /// to 8, which return to the origin. The glow loop is killed before it is restarted, so two
    /// loops never run together.
    /// </summary>
    public void ReINIMenu()
    {
        Go.to(itemsMenu_toMove[0].GetComponent<SpriteRenderer>(), 0.01f, new GoTweenConfig()
                    .colorProp("color", new Color(0, 0, 0, 1))
                    .setEaseType(GoEaseType.SineInOut), true);

        Go.to(itemsMenu_toMove[1].GetComponent<SpriteRenderer>(), 0.01f, new GoTweenConfig()
          .colorProp("color", new Color(0, 0, 0, 1))
          .setEaseType(GoEaseType.SineInOut), true);

        Go.to(itemsMenu_toMove[2].GetComponent<SpriteRenderer>(), 0.01f, new GoTweenConfig()
          .colorProp("color", new Color(0, 0, 0, 1))
          .setEaseType(GoEaseType.SineInOut), true);

        Go.to(itemsMenu_toMove[0], 0.01f, new GoTweenConfig()
                .vector3Prop("localPosition", new Vector3(139, -527, 0), false)
                .setEaseType(GoEaseType.SineInOut), true);

        Go.to(itemsMenu_toMove[1], 0.01f, new GoTweenConfig()
                .vector3Prop("localPosition", new Vector3(-115, -775, 0), false)
                .setEaseType(GoEaseType.SineInOut), true);

        Go.to(itemsMenu_toMove[2], 0.01f, new GoTweenConfig()
                .vector3Prop("localPosition", new Vector3(243, -890, 0), false)
                .setEaseType(GoEaseType.SineInOut), true);

        Go.to(itemsMenu_toMove[3], 0.01f, new GoTweenConfig()
                .vector3Prop("localPosition", new Vector3(8, -800, 0), false)
                .setEaseType(GoEaseType.QuartInOut), true);

        Go.to(itemsMenu_toMove[4], 0.01f, new GoTweenConfig()
                .vector3Prop("localPosition", new Vector3(8, -1200, 0), false)
                .setEaseType(GoEaseType.SineInOut), true);

        Go.to(itemsMenu_toMove[5], 0.01f, new GoTweenConfig()
               .vector3Prop("localPosition", new Vector3(0, 0, 0))
               .setEaseType(GoEaseType.SineInOut), true);

        Go.to(itemsMenu_toMove[6], 0.01f, new GoTweenConfig()
                .vector3Prop("localPosition", new Vector3(0, 0, 0))
                .setEaseType(GoEaseType.SineInOut), true);

        Go.to(itemsMenu_toMove[7], 0.01f, new GoTweenConfig()
               .vector3Prop("localPosition", new Vector3(0, 0, 0))
               .setEaseType(GoEaseType.SineInOut), true);

        Go.to(itemsMenu_toMove[8], 0.01f, new GoTweenConfig()
                .vector3Prop("localPosition", new Vector3(0, 0, 0))
                .setEaseType(GoEaseType.SineInOut), true);

        Go.killAllTweensWithTarget(spr_castleWindowsGlow);
        Go.to(spr_castleWindowsGlow, 2.0f, new GoTweenConfig()
                    .colorProp("color", new Color(0, 0, 0, 1))
                    .setEaseType(GoEaseType.QuartInOut).setDelay(1.3f)
                    .setIterations(-1, GoLoopType.PingPong), true);
    }
    #endregion
    #region LATE_LOGIC
    void StartTap()
    {
        // Detaching first means later clicks do nothing; only ContinueStart can open the slots
        // after this.
        clickEvent -= StartTap;
        for (int i = 0; i < obj_menus.Count; i++)
        {
            obj_menus[i].SetActive(false);
        }

        List<GoTween> gotTween = Go.tweensWithTarget(tMesh_tapToStart);
        // Completing before destroying leaves the text at its end color rather than partway
        // through a pulse.
        for (int i = 0; i < gotTween.Count; i++)
        {
            gotTween[i].complete();
            gotTween[i].destroy();
        }

        tMesh_tapToStart.gameObject.SetActive(false);

        Messenger.Broadcast("HideLogo");
        Messenger.Broadcast<Action>("CameraBlackUnFade", null);

        SoundManager.PlaySFX("sfx_startFanfar(2)");
        // An empty tween on this object works as a 0.4 s timer before the slots appear.
        Go.to(gameObject, 0.4f,
            new GoTweenConfig().onComplete(obj =>
                {
                    ContinueStart();
                }), true);
    }

    public void ContinueStart()
    {
        // Both StartTap and the high-score return path call this. Only the first call per instance
        // proceeds.
        if (isInitialized)
            return;

        isInitialized = true;
        obj_slotsMenu.gameObject.SetActive(true);

        // With isBetaKeys, the greeting on the camera child is shown only while keys are not yet
        // uploaded. The key update runs as a coroutine on GlobalController, not on this menu.
        if (GlobalController.Instance.isBetaKeys)
        {
            if (GlobalData.Instance.uploadedBetaKeys == false)
            {
                Camera.main.transform.FindChild("steam").gameObject.SetActive(true);
                Camera.main.transform.FindChild("steam").GetComponent<HSController>().ShowSteamGreatings();
            }
            GlobalController.Instance.StartCoroutine(GlobalController.Instance.CoUpdateKeys());
        }




        obj_menuIphone.gameObject.SetActive(false);
        // isBetaKeys chooses between two menu and slot layouts. The stripe behind the label is
        // shown only in the normal layout.
        if (GlobalController.Instance.isBetaKeys)
        {
            obj_menuOtherPlatforms.gameObject.SetActive(false);

            obj_menuTwitch.SetActive(true);

            obj_slotsTwitch.SetActive(true);
            obj_slotsNormal.SetActive(false);
            bg_leibStripe.gameObject.SetActive(false);
        }
        else
        {
            obj_menuOtherPlatforms.gameObject.SetActive(true);

            obj_menuTwitch.SetActive(false);

            obj_slotsTwitch.SetActive(false);
            obj_slotsNormal.SetActive(true);
            bg_leibStripe.gameObject.SetActive(true);
        }

        // Each save slot initializes after its layout has been activated.
        foreach (GameSaveSlot slot in slots)
        {
            slot.InitializeSlot();
        }

        // The slot menu scales to 1 in 0.2 s. The stripe and both color channels of the label fade
        // in after 0.35 s.
        Go.to(obj_slotsMenu, 0.2f, new GoTweenConfig()
            .vector3Prop("localScale", new Vector3(1, 1, 1))
            .setEaseType(GoEaseType.SineInOut), true);

        Go.to(bg_leibStripe, 0.5f, new GoTweenConfig()
              .colorProp("color", new Color(0, 0, 0, 0.8f))
              .setEaseType(GoEaseType.QuartInOut).setDelay(0.35f), true);

        Go.to(tmesh_leib, 0.5f, new GoTweenConfig()
            .colorProp("color", new Color(0, 0, 0, 1))
            .setEaseType(GoEaseType.QuartInOut).setDelay(0.35f), true);

        Go.to(tmesh_leib, 0.5f, new GoTweenConfig()
           .colorProp("color2", new Color(0, 0, 0, 1))
           .setEaseType(GoEaseType.QuartInOut).setDelay(0.35f), true);
    }
    #endregion

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Raised on every left mouse press. Until StartTap is attached, only the empty default
            // handler runs.
            clickEvent();
        }
    }
}
