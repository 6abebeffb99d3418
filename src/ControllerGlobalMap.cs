/*
 * Runs the world-map scene. It keeps the saved currency counters and animates the gold bar, and it
 * shows, hides and reveals the menu buttons from saved flags. It links Messenger room events to a
 * fade followed by a scene load or a menu. It also runs the string-keyed finish actions attached
 * to map blocks. ControllerStartMap must run before TriggerEvent, because it fills map_events.
 * Several handlers use Go.Wait delays so that a button reveal, a dialog blob and the follow-up
 * MapEvents call happen in a fixed order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using PathologicalGames;
using System;

public class ControllerGlobalMap : MonoBehaviour
{
    public static ControllerGlobalMap _Instance;
    /// <summary>
    /// Finds the scene's ControllerGlobalMap lazily with FindObjectOfType on first access and
    /// caches it in _Instance. It returns null when no instance exists in the scene.
    /// </summary>
    public static ControllerGlobalMap Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = FindObjectOfType<ControllerGlobalMap>() as ControllerGlobalMap;

            return _Instance;
        }
    }
/// <summary>
/// Maps a finish-action id to its handler. The handler gets the block that owns the action. Only
/// ControllerStartMap fills this map, and TriggerEvent skips any id that is not in it.
/// </summary>
public Dictionary<string, System.Action<UnityEngine.Object>> map_events = new Dictionary<string, System.Action<UnityEngine.Object>>();
    public List<Button_listener> globalButtons = new List<Button_listener>();
    [SerializeField]
    private GameObject prefab_godess;
    [SerializeField]
    private BarController bar_gold;

    [SerializeField]
    private Transform tr_buttonsParent;
    [SerializeField]
    private tk2dSprite btn_heroSprite;

    /// <summary>
    /// Starts with an empty delegate, so MapEventsHandler can raise the event without a null check
    /// even when nobody has subscribed.
    /// </summary>
    public event MapActionsCallBack MapActionsEvents = delegate { };

    void OnEnable()
    {
        // Resets the static block counter each time the map is enabled, before any blocks
        // register.
        MapBlock.id = 0;
        // Restores music volume after a 2 second delay, scaling musicPower by 10 * 0.01. For
        // example, a musicPower of 7 gives a volume of 0.7.
        Go.Wait(this, 2f, delegate (AbstractGoTween obj)
        {
            SoundManager.SetVolumeMusic(GlobalData.Instance.musicPower * 10 * 0.01f);
        });
        // These four subscriptions are removed one by one in OnDisable. Add or remove them in
        // pairs so a disabled map never keeps receiving room events.
        Messenger.AddListener("event_heroRoom", event_heroRoom);
        Messenger.AddListener("event_ArmoryRoom", event_armoryRoom);
        Messenger.AddListener("event_MansionRoom", event_MansionRoom);
	Messenger.AddListener("event_TreasuryMenu", event_TreasuryMenu);
        // Starts the gold bar at the saved coin count. AddCoins then animates changes from this
        // value.
        bar_gold.INI_BAR(DataController.CurrentData.gameStatistics.data.coins);
    }

    void OnDisable()
    {
        Messenger.RemoveListener("event_heroRoom", event_heroRoom);
        Messenger.RemoveListener("event_ArmoryRoom", event_armoryRoom);
        Messenger.RemoveListener("event_MansionRoom", event_MansionRoom);
	Messenger.RemoveListener("event_TreasuryMenu", event_TreasuryMenu);
    }

    public void AddRedCrystals(int val)
    {
        DataController.CurrentData.gameStatistics.data.redCrystals += val;
    }
    public void AddGreenCrystals(int val)
    {
        DataController.CurrentData.gameStatistics.data.greenCrystals += val;
    }

    public void AddCoins(int val)
    {
        // The bar is told about the change while coins still holds the old value, so it animates
        // from the old total. For example, with 100 coins, AddCoins(30) animates 100 to 130 and
        // then stores 130.
        bar_gold.ChangeGoldBarVal(val, DataController.CurrentData.gameStatistics.data.coins, new Vector3(-285, 522, -10));
        DataController.CurrentData.gameStatistics.data.coins += val;

        // Only gains count toward goldEarnedTotal. Spending 30 lowers coins but leaves the
        // lifetime total unchanged.
        if (val > 0)
        {
            DataController.CurrentData.gameStatistics.data.goldEarnedTotal += val;
        }
    }

    public void AddIgnots(int val)
    {
        DataController.CurrentData.gameStatistics.data.ignots += val;
    }
    void OnApplicationQuit()
    {
        PoolManager.Pools.DestroyAll();
    }


    // Use this for initialization
    void Start()
    {
    }

    public void ControllerStartMap()
    {
        // Clearing first lets ControllerStartMap run more than once, because Dictionary.Add throws
        // on a key that is already present.
        map_events.Clear();
        map_events.Add("ev_openHeroMenuButton", ev_openHeroMenuButton);
        map_events.Add("ev_CowTrophy", ev_CowTrophy);
        map_events.Add("ev_GobTrophy", ev_GobTrophy);
        map_events.Add("ev_PharaohTrophy", ev_PharaohTrophy);



        HeroSpec heroSpe = DataController.CurrentData.current_hero;
        // The hero button sprite name comes from the current hero, as "btn_" + heroID.
        btn_heroSprite.SetSprite("btn_" + heroSpe.heroID);
        for (int j = 0; j < globalButtons.Count; j++)
        {
            // Each button's visibility comes from menuButtonsActivated, keyed by the button's
            // SelfID. Every SelfID in globalButtons must be present there, or the indexer throws
            // KeyNotFoundException.
            globalButtons[j].gameObject.SetActive(DataController.CurrentData.gameStatistics.data.menuButtonsActivated[globalButtons[j].SelfID]);
        }
        if (globalButtons[0].gameObject.activeSelf)
        {
            globalButtons[0].gameObject.SetActive(true);
        }

        // Fades the camera back in with no completion callback, then tells listeners the map has
        // started.
        Messenger.Broadcast<Action>("CameraBlackUnFade", null);
        Messenger.Broadcast("StartMap");
        // Both tweens are relative moves, because the true flag adds the vector to the current
        // position. The buttons slide up 210 and the gold bar slides down 175, after a 0.4 second
        // delay.
        Go.to(tr_buttonsParent, 0.2f, new GoTweenConfig().vector3Prop("position", new Vector3(0, 210, 0), true).setEaseType(GoEaseType.SineOut).setDelay(0.4f));
        Go.to(bar_gold.transform, 0.2f, new GoTweenConfig().vector3Prop("position", new Vector3(0, -175, 0), true).setEaseType(GoEaseType.SineOut).setDelay(0.4f));
    }

    void iniMap(AbstractGoTween t)
    {
        Messenger.Broadcast("StartMap");
    }

    void event_heroRoom()
    {
        // Clears the current hero's blessings before the fade, so they are already reset when the
        // main menu loads.
        DataController.CurrentData.current_hero.blessingsGot = 0;
        DataController.CurrentData.current_hero.HPBLESSING.Clear();
        DataController.CurrentData.current_hero.ATBLESSING.Clear();
        // The scene change runs as the fade's completion callback, so the load waits until the
        // screen is black. The mansion and treasury handlers follow the same pattern.
        Messenger.Broadcast<Action>("CameraBlackFade", event_heroRoomHandler);
    }
    void event_heroRoomHandler()
    {
        Application.LoadLevel("mainMenu");
    }
    void event_MansionRoom()
    {
        Messenger.Broadcast<Action>("CameraBlackFade", event_MansionRoomHandler);
    }

    void eventTreasuryRoomHandler()
    {
        Application.LoadLevel("treasury");
    }

    void event_MansionRoomHandler()
    {
        Application.LoadLevel("mansion");
    }

    public void event_TreasuryMenu()
    {
        Messenger.Broadcast<Action>("CameraBlackFade", eventTreasuryRoomHandler);
    }

    void event_armoryRoom()
    {
        Hashtable args = new Hashtable();
        // Opens the armory as a menu over the map instead of loading a scene. It passes a null
        // questBlockID because no quest block started it.
        args.Add("questBlockID", null);

        AdvanceSingleton<GlobalController>.Instance.AddMenu("menu_armory", args, false, "Menus");
    }

    void event_armoryRoomHandler()
    {
        Application.LoadLevel("Armory");
    }


    #region Events related stuff

    public void MapEventsHandler(string id, object obj)
    {
        // Forwards an action id and payload to every subscriber of MapActionsEvents.
        MapActionsEvents(id, obj);
    }

    /// <summary>
    /// Shortcut method for triggering list of events related to a map block
    /// </summary>
    public void TriggerEvent(List<string> ids, UnityEngine.Object obj)
    {
        if (ids == null)
            return;

        if (ids.Count == 0)
            return;

        // obj must be a MapBlock, or this cast throws InvalidCastException.
        MapBlock block = (MapBlock)obj;
        // Iterates over a copy because handlers may edit the block's finishActions while the loop
        // runs. For example, ev_openHeroMenuButton removes its own id.
        ids = new List<string>(ids);
        for (int j = 0; j < ids.Count; ++j)
        {
            if (map_events.ContainsKey(ids[j]))
                map_events[ids[j]](obj);
        }

        // After every known action has run once, the block's list is emptied and saved so the
        // actions do not fire again on a later visit.
        block.finishActions.Clear();
        block.SaveBlockData();
    }

    #endregion

    public void RateUs()
    {
    }

    public void OpenNewTiles()
    {
        // Resolves the tower the player selected into selectedDungeon by matching _id. It stops
        // there if no block matches.
        AdvanceSingleton<GlobalController>.Instance.selectedDungeon = MapEvents.Instance.AllBlocks.Find(_b => _b._id == AdvanceSingleton<GlobalController>.Instance.MapBlockTowerIDSelected);

        if (AdvanceSingleton<GlobalController>.Instance.selectedDungeon == null)
            return;

        ControllerGlobalMap.Instance.TriggerEvent(AdvanceSingleton<GlobalController>.Instance.selectedDungeon.finishActions, AdvanceSingleton<GlobalController>.Instance.selectedDungeon);

        Instance.OpenMap();
    }

    public void OpenMap()
    {
        StartCoroutine(coOpenMap());
    }

    IEnumerator coOpenMap()
    {
        // The 0.6 second wait lets the finish-action animations start before the tower redraws.
        // The selected block must have a MapBlockTower component.
        yield return new WaitForSeconds(0.6f);

        if (AdvanceSingleton<GlobalController>.Instance.selectedDungeon != null)
            AdvanceSingleton<GlobalController>.Instance.selectedDungeon.GetComponent<MapBlockTower>().ReRender();
    }

    /// <summary>
    /// Marks the "sk" button as unlocked, pops it in by scaling from 0 to 1 with a BackOut ease,
    /// and shows a tutorial blob that closes after 2 seconds. The tween is built by hand and
    /// removes itself once it completes.
    /// </summary>
    void ev_openSkillButton(UnityEngine.Object obj)
    {
        DataController.CurrentData.gameStatistics.data.menuButtonsActivated["sk"] = true;

        GameObject buttonGameObj = globalButtons.Find(item => item.SelfID == "sk").gameObject;
        buttonGameObj.SetActive(true);

        buttonGameObj.transform.localScale = new Vector3(0, 0, 0);
        GoTweenConfig config = new GoTweenConfig().setEaseType(GoEaseType.BackOut).vector3Prop("localScale", new Vector3(1, 1, 1)).setIsTo();
        GoTween anim = new GoTween(buttonGameObj.transform, 0.2f, config);
        
        GameObject objBlob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        Vector2[] sizes = new Vector2[] { new Vector2(340, 120) };
        objBlob.GetComponent<BlobController>().INI(new string[] { ScriptLocalization.Get("Dialogs/dialog_tutorialVisitSkills") }, sizes, new Vector3(-80f, -260, -310f), BLOBPOINTER.down);
        objBlob.GetComponent<BlobController>().EndByTime(2f);
        anim.autoRemoveOnComplete = true;
        Go.addTween(anim);
    }

    void ev_CowTrophy(UnityEngine.Object obj)
    {
        // All three trophy handlers show their informer at the position of the block whose _id is
        // 6. Find returns null when no such block exists.
        MapBlock block = MapEvents.Instance.AllBlocks.Find(_b => _b._id == 6);
        Messenger.Broadcast<string, Vector3>("ShowObjectInformerOnPos","MansionCowHead", block.transform.position);
    }

    void ev_GobTrophy(UnityEngine.Object obj)
    {
        MapBlock block = MapEvents.Instance.AllBlocks.Find(_b => _b._id == 6);
        Messenger.Broadcast<string, Vector3>("ShowObjectInformerOnPos", "MansionGoblinHead", block.transform.position);
    }

    void ev_PharaohTrophy(UnityEngine.Object obj)
    {
        MapBlock block = MapEvents.Instance.AllBlocks.Find(_b => _b._id == 6);
        Messenger.Broadcast<string, Vector3>("ShowObjectInformerOnPos", "MansionPharaonHead", block.transform.position);
    }

    public void event_openMansion()
    {
        // After 0.5 seconds, the "ms" button appears, scales up from 0 and gets a tutorial blob.
        // The game is then saved.
        Go.Wait(this, 0.5f, delegate(AbstractGoTween _objj) 
        {
            GameObject buttonGameObj = globalButtons.Find(item => item.SelfID == "ms").gameObject;
            buttonGameObj.SetActive(true);
            buttonGameObj.transform.localScale = new Vector3(0, 0, 0);
            Go.to(buttonGameObj.transform, 0.3f, new GoTweenConfig().scale(new Vector3(1, 1, 1)).setEaseType(GoEaseType.BackOut));
            GameObject objBlob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            Vector2[] sizes = new Vector2[] { new Vector2(340, 120) };
            objBlob.GetComponent<BlobController>().INI(new string[] { ScriptLocalization.Get("Dialogs/dialog_tutorialVisitMansion") }, sizes, new Vector3(70, -290, -310f), BLOBPOINTER.down);
            objBlob.GetComponent<BlobController>().EndByTime(2f);

            GameStatics.Save();
        });
        // At 3 seconds, which is after the 2 second blob has closed, MapEvents continues opening
        // and the game is saved again.
        Go.Wait(this, 3f, delegate(AbstractGoTween _obj) { MapEvents.Instance.ContinueToOpenAfterDialog(); GameStatics.Save(); });
    }

    public void ev_openArmoryMenuButton()
    {
        Go.Wait(this, 0.5f, delegate(AbstractGoTween _objj)
        {
            GameObject buttonGameObj = globalButtons.Find(item => item.SelfID =="ar").gameObject;             
            buttonGameObj.SetActive(true);
            buttonGameObj.transform.localScale = new Vector3(1, 1, 1);
            // The scale tween is relative: it adds 0.15 to the button's scale of 1 and ping-pongs
            // back over two iterations, so the already visible button pulses once.
            Go.to(buttonGameObj.transform, 0.2f, new GoTweenConfig().scale(new Vector3(0.15f, 0.15f, 0.15f), true).setEaseType(GoEaseType.SineOut).setIterations(2, GoLoopType.PingPong));
            GameObject objBlob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            Vector2[] sizes = new Vector2[] { new Vector2(340, 120) };
            objBlob.GetComponent<BlobController>().INI(new string[] { ScriptLocalization.Get("Dialogs/dialog_tutorialVisitArmory") }, sizes, new Vector3(-100, -290, -310f), BLOBPOINTER.down);
            objBlob.GetComponent<BlobController>().EndByTime(2f);
        });
        Go.Wait(this, 3f, delegate(AbstractGoTween _obj) { MapEvents.Instance.ContinueToOpenAfterDialog(); GameStatics.Save(); });
    }

    void ev_openHeroMenuButton(UnityEngine.Object obj)
    {
        MapBlockTower block = (MapBlockTower)obj;
        // Removes its own id from the block and saves before the flag check. The action therefore
        // never repeats, even when the button was already unlocked.
        block.finishActions.Remove("ev_openHeroMenuButton");
        block.SaveBlockData();

        // If "hr" is already unlocked, nothing is animated.
        if (DataController.CurrentData.gameStatistics.data.menuButtonsActivated["hr"]) return;

        DataController.CurrentData.gameStatistics.data.menuButtonsActivated["hr"] = true;
      
        GameObject buttonGameObj = globalButtons.Find(item => item.SelfID =="hr").gameObject;
        buttonGameObj.SetActive(true);

        buttonGameObj.transform.localScale = new Vector3(0, 0, 0);
        GoTweenConfig config = new GoTweenConfig().setEaseType(GoEaseType.BackOut).vector3Prop("localScale", new Vector3(1, 1, 1)).setIsTo();
        GoTween anim = new GoTween(buttonGameObj.transform, 0.2f, config);        
        anim.autoRemoveOnComplete = true;
        Go.addTween(anim);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
