/*
 * Drives a world map's opening sequences, boss taunts and block reveals, and saves per-world map
 * progress. Each subclass registers itself as the static Instance and subscribes to Messenger
 * events in OnEnable, then loads its MapEventSpec from DataController by world type; StartMap runs
 * the action named by that spec's OpenActionID from AllActionsDictionary. The first visit plays an
 * intro coroutine and ends in a "ContinueOpening…" step that switches the spec to
 * "NormalMapOpening" and saves it. That normal opening reloads block data and reveals the first
 * blocks, and a polling coroutine keeps re-revealing any of them that are still inactive.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class MapEvents : MonoBehaviour
{
    #region serialized 
    public tk2dSpriteCollectionData spriteCollectionData;

    public Animator bossAnimator;

    public WORLDTYPE worldType;

    public string OpenActionID;

    [SerializeField]
    protected List<SpriteRenderer> boss_sprites;
    [SerializeField]
    protected List<MapBlock> firstBlocksToOpen;

    [SerializeField]
    public List<DialogControllerViewer> dialogsList = new List<DialogControllerViewer>();
    #endregion

    /// <summary>
    /// Persisted spec for this world; its OpenActionID must be a key in AllActionsDictionary before
    /// StartMap runs.
    /// </summary>
    protected MapEventSpec mapData;    

    /// <summary>
    /// Blocks a second dialog while one is up; it is cleared by a Go.Wait after the dialog's timer.
    /// </summary>
    protected bool isShowingDialog;

    public bool isAvailable = true;

    public string textNotAllowedID;

    /// <summary>
    /// Maps an OpenActionID string to the opening routine; subclasses fill it and StartMap invokes
    /// the entry for the saved ID.
    /// </summary>
    public Dictionary<string, Action> AllActionsDictionary = new Dictionary<string, Action>();

    public List<MapBlock> AllBlocks = new List<MapBlock>();
    public List<MapBlockData> AllBlocksData = new List<MapBlockData>();

    [SerializeField]
    public Transform tr_startMap;

    /// <summary>
    /// The live map, set in each subclass's OnEnable and nulled in OnDisable; coRevealBlocks saves
    /// through it rather than through this.
    /// </summary>
    public static MapEvents Instance = null;
    /// <summary>
    /// When set, NormalMapOpening stops after raising DialogMapEvent and clears the flag, so it
    /// holds only one opening.
    /// </summary>
    public static bool HoldMapOpenning = false;

    public MapEventSpec ReturnMapData()
    {
        return mapData;
    }

    #region Dialog Action
    [SerializeField]
    private MapBlockPortal bPortal;

    public virtual void ShowBossDialog(string t, float timer, string[] soundFX)
    {
    }

    /// <summary>
    /// StartDialog runs before EndActionEvent is assigned, and a null act leaves any earlier end
    /// action in place.
    /// </summary>
    public void ActivateStoryDialog(int index, Action act)
    {
        dialogsList[index].StartDialog();
        if (act != null)
            dialogsList[index].EndActionEvent = act;
    }

    public void ShowDialog(string t, float timer, Vector3 pos, Animator anim, string animID, int orderID = 0, string layerID = "gui")
    {
        // Only one dialog at a time: calls made while one is showing are dropped, not queued.
        if (isShowingDialog) return;
        BLOBPOINTER p = BLOBPOINTER.down;

        // On screens up to 750 px wide, a blob near an edge points sideways and is pulled inward.
        // For example, pos.x = -300 becomes -90 (plus 210), with y lowered by 110 and pointer
        // left. Likewise pos.x = 300 becomes 81 (minus 219) with pointer right.
        if (Screen.width <= 750 && pos.x <= -240)
        {
            p = BLOBPOINTER.left;
            pos += new Vector3(10.0f * 21, -110);
        }
		else
		if (Screen.width <= 750 && pos.x >= 240)
		{
			p = BLOBPOINTER.right;
			pos -= new Vector3(10.0f*21.9f,110);
		}

		isShowingDialog = true;

        string heroName =  I2.Loc.ScriptLocalization.Get("Hero/Name_" + DataController.CurrentData.current_hero.heroID);

        if (anim != null)
            anim.SetTrigger(animID);

        GameObject dialog = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        Vector2[] dims = new Vector2[1] { new Vector2(340, 120) };
        // Localizes the key, turns "@n" into line breaks and replaces "@HERONAME" with the
        // localized hero name.
        dialog.GetComponent<BlobController>().INI(new string[] { I2.Loc.ScriptLocalization.Get(t).Replace("@n", "\n").Replace("@HERONAME", heroName) }, dims, pos, p, orderID, layerID);
        dialog.GetComponent<BlobController>().EndByTime(timer);

        // Resets the guard when the blob's own timer ends, so the next call can show a dialog.
        Go.Wait(this, timer, (obj) => { isShowingDialog = false; });
    }

    #endregion

    /// <summary>
    /// Polls forever: every 3.15 s, once the spec is in normal mode, it lets the subclass re-reveal
    /// first blocks that failed to open. It reads mapData, so the subclass must have loaded it
    /// before the first tick.
    /// </summary>
    private IEnumerator CoUpdate()
    {
        while (true)
        {
            yield return new WaitForSeconds(3.15f);

            if (mapData.OpenActionID == "NormalMapOpening")
                ForceBlockChecking();
        }
    }

    protected virtual void ForceBlockChecking()
    {
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void Awake()
    {
        StartCoroutine(CoUpdate());
    }

    /// <summary>
    /// Copies availability and a fresh copy of the block list into the spec. It then replaces the
    /// saved entry with the same world type, or appends one, and writes everything with
    /// MapEventSpec.Save.
    /// </summary>
    public virtual void SaveMapData()
    {
        if (mapData == null)
        {
            mapData = new MapEventSpec(worldType, isAvailable, AllBlocksData,"NormalMapOpening");
        }
        mapData.isAvailable = isAvailable;
        mapData.allBlocksData = new List<MapBlockData>(AllBlocksData);

        // Only this world's own map matches: undead is 0, which every act's flags contain.
        MapEventSpec currentMapEvent = DataController.CurrentData.maps.Find((item) => (item.worldType == worldType));

        if (currentMapEvent != null)
            DataController.CurrentData.maps[DataController.CurrentData.maps.IndexOf(currentMapEvent)] = mapData;
        else // New
            DataController.CurrentData.maps.Add(mapData);

        MapEventSpec.Save();
    }

    /// <summary>
    /// When a saved spec exists, it pushes its availability, block data and OpenActionID back into
    /// this component. Otherwise it returns a fresh spec set to the normal opening, which the
    /// caller stores but does not save.
    /// </summary>
    public virtual MapEventSpec LoadMapData()
    {
        MapEventSpec m_Data = DataController.CurrentData.maps.Find((item) => (item.worldType == worldType));
        if (m_Data == null)
        {
            Debug.Log("NEW");
            m_Data = new MapEventSpec(worldType, isAvailable, AllBlocksData, "NormalMapOpening");
        }
        else
        {
            this.isAvailable = m_Data.isAvailable;

            AllBlocksData.Clear();
            AllBlocksData = new List<MapBlockData>(m_Data.allBlocksData);

            this.OpenActionID = m_Data.OpenActionID;
            Debug.Log(AllBlocksData.Count+" COUNT ");
        }

        return m_Data;
    }
    
    public void MakeActiveAll()
    {
        for (int i = 0; i < this.AllBlocks.Count;i++)
        {
            this.AllBlocks[i].gameObject.SetActive(true);
        }
    }

    public virtual void StartMap()
    {
    }

    /// <summary>
    /// Completes the part of NormalMapOpening that is skipped when HoldMapOpenning is set, running
    /// the same tower, event and save steps.
    /// </summary>
    public void ContinueToOpenAfterDialog()
    {
        List<MapBlock> AllTowers = AllBlocks.FindAll(tw => tw.GetComponent<MapBlockTower>() != null);

        for(int i=0;i < AllTowers.Count;i++)
        {
            MapBlockTower tw = AllTowers[i].GetComponent<MapBlockTower>();
            // Only finished towers whose CheckClosedLinked holds re-reveal the blocks they unlock.
            if (tw.data.isFinished && tw.CheckClosedLinked())
                tw.ReRevealBlocks();
        }
        //-- StartMap Event
        Go.Wait(this, .5f, _obj => {     
			GlobalController.StartMapEvent(worldType);
        });

        Go.Wait(this, 1.2f, _obj => {
            GlobalController.StartMapEvent = b =>{};
        });

        DataController.CurrentData.SaveGame();

    }

    /// <summary>
    /// Boss sprites start grey with alpha 0 and appear 0.3 s later. Every block then reloads its
    /// saved data, and the first blocks are revealed only if the first one has never been
    /// activated.
    /// </summary>
    protected void NormalMapOpening()
    {
        for (int i = 0; i < boss_sprites.Count; i++)
            boss_sprites[i].color = new Color(.5f, .5f, .5f, 0);

        Go.Wait(this, .3f, _obj=>{
            PerformBlinkBoss();
        });

        // Shared static on MapBlock, reset to zero before the blocks reload their data.
        MapBlock.TimeLoader = 0.0f;
        for (int i = 0; i < AllBlocks.Count; i++)
        {
            MapBlock bl = AllBlocks[i];
            bl.LoadBlockData();
        }

        if (!firstBlocksToOpen[0]._mapBlockData.isActivated)
        {
            RevealBlocks(firstBlocksToOpen);
        }
        //-- Dialog Event
        
        if (HoldMapOpenning)
        {
            // The dialog delegate fires once and is emptied after 0.5 s. The flag is consumed, and
            // returning here leaves towers, StartMapEvent and saving to ContinueToOpenAfterDialog.
            GlobalController.DialogMapEvent(worldType);
            Go.Wait(this, .5f, _obj => {
                GlobalController.DialogMapEvent = b => { };
            });
            HoldMapOpenning = false;
            return;
        }

        List<MapBlock> AllTowers = AllBlocks.FindAll(tw => tw.GetComponent<MapBlockTower>() != null);

        for (int i = 0; i < AllTowers.Count; i++)
        {
            MapBlockTower tw = AllTowers[i].GetComponent<MapBlockTower>();
            if (tw.data.isFinished && tw.CheckClosedLinked())
                tw.ReRevealBlocks();
        }
        //-- StartMap Event
        Go.Wait(this, .5f, _obj =>
        {
            GlobalController.StartMapEvent(worldType);
        });

        Go.Wait(this, 1.2f, _obj =>
        {
            GlobalController.StartMapEvent = b => { };
        });

        DataController.CurrentData.SaveGame();
    }


    public void RevealBlocks(List<MapBlock> BlocksToReveal)
    {
        StartCoroutine(coRevealBlocks(BlocksToReveal));
    }

    /// <summary>
    /// Each inactive block is activated, animated and initialized, followed by a 0.25 s pause. An
    /// active block costs one frame. With four blocks, two of them inactive, the reveal takes about
    /// 0.5 s plus two frames, then the map state is saved.
    /// </summary>
    private IEnumerator coRevealBlocks(List<MapBlock> BlocksToReveal)
    {
        for (int i = 0; i < BlocksToReveal.Count;i++ )
        {
            if (!BlocksToReveal[i].gameObject.activeSelf)
            {
                BlocksToReveal[i].gameObject.SetActive(true);
                BlocksToReveal[i].ShowUpAnimation(true);
                BlocksToReveal[i].InitializeBlock();
                yield return new WaitForSeconds(0.25f);
            }
            else
                yield return 0;
        }

        // Saves after every batch, so blocks revealed by ForceBlockChecking are persisted too.
        MapEvents.Instance.SaveMapData();
    
    }

	protected void PerformBlinkBoss()
	{
		// Full white and opaque first, then after 0.1 s a half-second pulse.
		for(int i=0;i <boss_sprites.Count;i++)
			boss_sprites[i].color = new Color(1,1,1,1);

		Go.Wait(this, .1f, (obj)=>{
			BlinkBoss(new Color(-0.5f,-0.5f,-0.5f),0.5f);
		});
	}

    public void BlinkBoss(Color col, float time)
    {
        // Relative color tween with ping-pong easing: each sprite moves by col from its current
        // color and back within time seconds. Tweens remove themselves when done.
        GoTweenConfig con = new GoTweenConfig().setEaseType(GoEaseType.PingPong).colorProp("color", col, true).setIsTo(); 
        for (int i = 0; i < boss_sprites.Count; i++)
        {
            GoTween t = new GoTween(boss_sprites[i], time, con);
            t.autoRemoveOnComplete = true;
            Go.addTween(t);
        }
    }

    public void ActivatePortal()
    {
        bPortal.ActivatePortal();
    }

    public void ShowFinalGameOver()
    {
        // Loads the "gameover" scene only from the fade's callback, after the camera has gone
        // black.
        Messenger.Broadcast<Action>("CameraBlackFade", () => {
            Application.LoadLevel("gameover");
        });
    }
}

public class MapEventsDesert : MapEvents
{

	#region Public Methods
	public override void ShowBossDialog(string t, float timer, string[] soundFX)
	{
		// Desert taunt: an optional random sound from soundFX, then the boss "idle2" trigger and a
		// blob at a fixed spot above the boss pointing down. Here the hero-name token is
		// "#HERONAME".
		if(isShowingDialog) return;

		isShowingDialog = true;

		if(soundFX != null)
			SoundManager.PlaySFX(soundFX[UnityEngine.Random.Range(0,soundFX.Length)]);

		string heroName =  I2.Loc.ScriptLocalization.Get("Hero/Name_" + DataController.CurrentData.current_hero.heroID);

		bossAnimator.SetTrigger("idle2");

		GameObject dialog = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		Vector2[] dims = new Vector2[1]{ new Vector2(340, 120) };
		dialog.GetComponent<BlobController>().INI( new string[]{I2.Loc.ScriptLocalization.Get(t).Replace("@n","\n").Replace("#HERONAME", heroName)}, dims, new Vector3(-5,320, -110)	, BLOBPOINTER.down, 0, "gui");
		dialog.GetComponent<BlobController>().EndByTime(timer);

		Go.Wait(this, timer, (obj)=>{isShowingDialog=false;});
	}
	#endregion

	/// <summary>
	/// Registers this map as Instance and wires the Messenger events. OnDisable removes the same
	/// handlers with matching type arguments.
	/// </summary>
	protected override void OnEnable()
	{
        MapEvents.Instance = this;
		Messenger.AddListener("StartMap", this.StartMap);
		Messenger.AddListener<List<MapBlock>>("RevealMapBlocks", this.RevealBlocks);
		Messenger.AddListener("ContinueOpeningDesert", this.ContinueOpeningDesert);
    }
    protected override void OnDisable()
    {
        MapEvents.Instance = null;
		Messenger.RemoveListener<List<MapBlock>>("RevealMapBlocks",  this.RevealBlocks);
		Messenger.RemoveListener("StartMap", this.StartMap);
		Messenger.RemoveListener("ContinueOpeningDesert", this.ContinueOpeningDesert);
    }
	/// <summary>
	/// Collects first blocks whose data was never activated or whose GameObject is inactive, and
	/// reveals only those.
	/// </summary>
	protected override void ForceBlockChecking()
	{
		base.ForceBlockChecking();

		List<MapBlock> blocksToCheck = new List<MapBlock>();

		for(int i=0;i<firstBlocksToOpen.Count;i++)
		{
			MapBlock current = firstBlocksToOpen[i];
			if(!current._mapBlockData.isActivated)
			{
				blocksToCheck.Add(current);
				continue;
			}
			
			if(!current.gameObject.activeSelf)
			{
				blocksToCheck.Add(current);
				continue;
			}
		}

		if(blocksToCheck.Count>0)
		{
			RevealBlocks(blocksToCheck);
		}
	}
	/// <summary>
	/// base.Awake starts the polling coroutine. Both opening actions are registered before
	/// LoadMapData, so whichever ID was saved can be found by StartMap.
	/// </summary>
	protected override void Awake()
    {
        base.Awake();

		DataController.CurrentData.currentWorldType = worldType;

		textNotAllowedID = "Dialogs/dialog_bossNotAllowedPharaon";

		AllActionsDictionary.Add("LoadCinemagraphicsDesert",()=>StartCoroutine(LoadCinemagraphicsDesert()));
        AllActionsDictionary.Add("NormalMapOpening",()=>this.NormalMapOpening());

        mapData = LoadMapData();
    }

    /// <summary>
    /// Ends the desert intro: first blocks are revealed at 0.5 s. At 1 s a "start here" hint shows
    /// for 2 s, and the spec is switched to the normal opening and saved so later visits skip the
    /// intro.
    /// </summary>
    public void ContinueOpeningDesert()
    {
        Go.Wait(this, .5f, _obj => {
				RevealBlocks(firstBlocksToOpen);
        });

        Go.Wait(this, 1f, obj =>
        {
            GameObject dialog = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			Vector2[] dims = new Vector2[1] { new Vector2(340, 120) };

            dialog = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            dialog.GetComponent<BlobController>().INI(new string[] { I2.Loc.ScriptLocalization.Get("Dialogs/dialog_tutorialStartHere") }, dims, new Vector3(0,-150, -310) , BLOBPOINTER.down, -15, "gui");
            dialog.GetComponent<BlobController>().EndByTime(2f);

            mapData.OpenActionID = "NormalMapOpening";

            SaveMapData();
      });

        
    }

    /// <summary>
    /// Intro timeline: towers flagged dontDeactivateAtStart are revealed first. The boss shows at
    /// 0.7 s, its pulse starts at 0.8 s, and the sound and dialog start at 1.1 s. The act banner
    /// follows at 4.1 s and the tutorial dialog at 7.1 s.
    /// </summary>
    private IEnumerator LoadCinemagraphicsDesert()
    {

		#region Activating Towers
		List<MapBlock> blocks = AllBlocks.FindAll((_block)=> _block.dontDeactivateAtStart == true);
		RevealBlocks(blocks);
		// FindAll returns a list even when nothing matches, so this half-second wait always runs.
		if(blocks != null)
			yield return new WaitForSeconds(0.5f);
		#endregion

		string localizedHeroName = I2.Loc.ScriptLocalization.Get("Hero/Name_" + DataController.CurrentData.current_hero.heroID);

		yield return new WaitForSeconds(0.2f);
		for(int i=0;i <boss_sprites.Count;i++)
			boss_sprites[i].color = new Color(1,1,1,1);
		yield return new WaitForSeconds(0.1f);
		BlinkBoss(new Color(-0.5f,-0.5f,-0.5f),0.5f);
		yield return new WaitForSeconds(0.3f);
		SoundManager.PlaySFX("pharaoh_map_greeting_04");

		bossAnimator.SetTrigger("idle2");

		GameObject dialog = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		Vector2[] dims = new Vector2[1]{ new Vector2(340, 120) };
		dialog.GetComponent<BlobController>().INI( new string[]{I2.Loc.ScriptLocalization.Get("Dialogs/dialog_Pharaon1").Replace("@n","\n").Replace("#HERONAME", localizedHeroName)}, dims, new Vector3(-5,320, -110)	, BLOBPOINTER.down, 0, "gui");
		dialog.GetComponent<BlobController>().EndByTime(2.5f);

		yield return new WaitForSeconds(3f);
		Messenger.Broadcast<float, string>("ShowActBanner",2.5f,I2.Loc.ScriptLocalization.Get("acts/act_3"));

		yield return new WaitForSeconds(3f);

        //-- Start Tutorial Desert
        dialogsList[0].StartDialog();
    }

    /// <summary>
    /// The start marker is always moved, even on an unavailable map; otherwise it runs the saved
    /// opening action.
    /// </summary>
    public override void StartMap()
    {        
		tr_startMap.position = new Vector3(0,-72.6f,0);

		if (!isAvailable)
            return;

        AllActionsDictionary[mapData.OpenActionID]();
    }

    /// <summary>
    /// Same as the base load, except that a world with no saved spec starts with the desert intro.
    /// </summary>
    public override MapEventSpec LoadMapData()
    {
        MapEventSpec m_Data = DataController.CurrentData.maps.Find((item) => ((item.worldType) == worldType));
        if (m_Data == null)
        {
                m_Data = new MapEventSpec(worldType, isAvailable, AllBlocksData, "LoadCinemagraphicsDesert");
        }
        else
        {
            this.isAvailable = m_Data.isAvailable;

            AllBlocksData = new List<MapBlockData>(m_Data.allBlocksData);

            this.OpenActionID = m_Data.OpenActionID;
        }

        return m_Data;
    }
}

public class MapEventsForest : MapEvents
{
    #region Public Methods
    /// <summary>
    /// Forest taunt: the same flow as the desert one, but the blob sits lower (y 250) and points
    /// up.
    /// </summary>
    public override void ShowBossDialog(string t, float timer, string[] soundFX)
    {
        if (isShowingDialog) return;

        isShowingDialog = true;
        if (soundFX != null)
			SoundManager.PlaySFX(soundFX[UnityEngine.Random.Range(0,soundFX.Length)]);

		string heroName =  I2.Loc.ScriptLocalization.Get("Hero/Name_" + DataController.CurrentData.current_hero.heroID);

        bossAnimator.SetTrigger("idle2");

		GameObject dialog = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		Vector2[] dims = new Vector2[1]{ new Vector2(340, 120) };

		dialog.GetComponent<BlobController>().INI( new string[] { I2.Loc.ScriptLocalization.Get(t).Replace("@n","\n").Replace("#HERONAME", heroName) }, dims, new Vector3(-5,250, -110), BLOBPOINTER.up, 0, "gui");
        dialog.GetComponent<BlobController>().EndByTime(timer);

        Go.Wait(this,timer,(obj)=>{isShowingDialog=false;});

	}
	#endregion

	protected override void OnEnable()
    {
        MapEvents.Instance = this;
        Messenger.AddListener("StartMap", this.StartMap);
        Messenger.AddListener<List<MapBlock>>("RevealMapBlocks", this.RevealBlocks);
        Messenger.AddListener("ContinueOpeningForest", this.ContinueOpeningForest);
    }
    protected override void OnDisable()
    {
        MapEvents.Instance = null;
        Messenger.RemoveListener<List<MapBlock>>("RevealMapBlocks",  this.RevealBlocks);
        Messenger.RemoveListener("StartMap", this.StartMap);
        Messenger.RemoveListener("ContinueOpeningForest", this.ContinueOpeningForest);
    }
    /// <summary>
    /// Same hand-off as the desert version: reveal the first blocks, show the hint, then save the
    /// spec in normal-opening mode.
    /// </summary>
    public void ContinueOpeningForest()
    {
        Go.Wait(this, .5f, _obj => {
            RevealBlocks(firstBlocksToOpen);
        });

        Go.Wait(this, 1f, obj =>
        {
            GameObject dialog = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			Vector2[] dims = new Vector2[1] { new Vector2(340, 120) };

            dialog = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            dialog.GetComponent<BlobController>().INI(new string[] { I2.Loc.ScriptLocalization.Get("Dialogs/dialog_tutorialStartHere") }, dims, new Vector3(0,-150, -310) , BLOBPOINTER.down, -15, "gui");
            dialog.GetComponent<BlobController>().EndByTime(2f);

            mapData.OpenActionID = "NormalMapOpening";

            SaveMapData();
        });

    }

    protected override void Awake()
    {
        base.Awake();
    }
    protected override void ForceBlockChecking()
    {
        base.ForceBlockChecking();

        List<MapBlock> blocksToCheck = new List<MapBlock>();

        for (int i = 0; i < firstBlocksToOpen.Count; i++)
        {
            MapBlock current = firstBlocksToOpen[i];
            if (!current._mapBlockData.isActivated)
            {
                blocksToCheck.Add(current);
                continue;
            }

            if (!current.gameObject.activeSelf)
            {
                blocksToCheck.Add(current);
                continue;
            }
        }

        if (blocksToCheck.Count > 0)
        {
            RevealBlocks(blocksToCheck);
        }
    }

    /// <summary>
    /// Runs after Awake, so mapData is loaded here rather than when the polling coroutine starts.
    /// The forest flag is OR-ed into the serialized world type before it is used for lookup and as
    /// the current world.
    /// </summary>
    private void Start()
    {
        worldType |= WORLDTYPE.forest;

        DataController.CurrentData.currentWorldType = worldType;

        textNotAllowedID = "Dialogs/dialog_bossNotAllowedOrc";

        AllActionsDictionary.Add("LoadCinemagraphicsForest",()=>StartCoroutine(LoadCinemagraphicsForest()));
        AllActionsDictionary.Add("NormalMapOpening",()=>this.NormalMapOpening());

       mapData = LoadMapData();
    }

    /// <summary>
    /// Same timeline as the desert intro, with the goblin king's sound, dialog and act banner.
    /// </summary>
    private IEnumerator LoadCinemagraphicsForest()
    {
		#region Activating Towers
		List<MapBlock> blocks = AllBlocks.FindAll((_block)=> _block.dontDeactivateAtStart == true);
		RevealBlocks(blocks);
		if(blocks != null)
			yield return new WaitForSeconds(0.5f);
		#endregion

        string localizedHeroName = I2.Loc.ScriptLocalization.Get("Hero/Name_" + DataController.CurrentData.current_hero.heroID);

		yield return new WaitForSeconds(0.2f);
		for(int i=0;i <boss_sprites.Count;i++)
			boss_sprites[i].color = new Color(1,1,1,1);
		yield return new WaitForSeconds(0.1f);
		BlinkBoss(new Color(-0.5f,-0.5f,-0.5f),0.5f);
		yield return new WaitForSeconds(0.3f);
		SoundManager.PlaySFX("king_goblin_map_deny_02");

		bossAnimator.SetTrigger("idle2");

		GameObject dialog = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		Vector2[] dims = new Vector2[1]{ new Vector2(340, 120) };
		dialog.GetComponent<BlobController>().INI( new string[]{I2.Loc.ScriptLocalization.Get("Dialogs/dialog_GobKing1").Replace("@n","\n").Replace("#HERONAME", localizedHeroName)}, dims, new Vector3(-5,250, -110)	, BLOBPOINTER.up, 0, "gui");
		dialog.GetComponent<BlobController>().EndByTime(2.5f);

		yield return new WaitForSeconds(3f);
       	Messenger.Broadcast<float, string>("ShowActBanner",2.5f,I2.Loc.ScriptLocalization.Get("acts/act_2"));

        yield return new WaitForSeconds(3f);

        //-- Start Tutorial Forest
		dialogsList[0].StartDialog();
    }

    public override void StartMap()
    {
		tr_startMap.position = new Vector3(0,-72.6f,0);

		if (!isAvailable)
            return;

        AllActionsDictionary[mapData.OpenActionID]();
    }

    /// <summary>
    /// Finds the saved spec by the combined world type set in Start; a missing entry starts with
    /// the forest intro.
    /// </summary>
    public override MapEventSpec LoadMapData()
    {
        MapEventSpec m_Data = DataController.CurrentData.maps.Find((item) => ((item.worldType) == worldType));
        if (m_Data == null)
        {

                m_Data = new MapEventSpec(worldType, isAvailable, AllBlocksData, "LoadCinemagraphicsForest");

        }
        else
        {
            this.isAvailable = m_Data.isAvailable;

            AllBlocksData = new List<MapBlockData>(m_Data.allBlocksData);

            this.OpenActionID = m_Data.OpenActionID;
        }

        return m_Data;
    }

}

/// <summary>
/// Map with no intro or boss taunt. It subscribes only to StartMap and RevealMapBlocks, and relies
/// on the base LoadMapData, whose default is the normal opening.
/// </summary>
public class MapEventsUndead : MapEvents
{
    protected override void OnEnable()
    {
        MapEvents.Instance = this;
        Messenger.AddListener("StartMap", this.StartMap);
        Messenger.AddListener<List<MapBlock>>("RevealMapBlocks", this.RevealBlocks);
    }
    protected override void OnDisable()
    {
        MapEvents.Instance = null;
        Messenger.RemoveListener<List<MapBlock>>("RevealMapBlocks",  this.RevealBlocks);
        Messenger.RemoveListener("StartMap", this.StartMap);
    }

    protected override void Awake()
    {
        base.Awake();

        DataController.CurrentData.currentWorldType = worldType;

        // The first act's intro plays on the map of the acts, so this map always opens the usual way.
        AllActionsDictionary.Add("NormalMapOpening",()=>this.NormalMapOpening());

        mapData = LoadMapData();
    }

    protected override void ForceBlockChecking()
    {
        base.ForceBlockChecking();

        // Same selection as the other maps, written as a single FindAll.
        List<MapBlock> blocksToCheck = firstBlocksToOpen.FindAll(current => !current._mapBlockData.isActivated || !current.gameObject.activeSelf);

        if (blocksToCheck.Count > 0)
        {
            RevealBlocks(blocksToCheck);
        }
    }

    /// <summary>
    /// Only "NormalMapOpening" is registered here, so the saved OpenActionID must be that key for
    /// the lookup to succeed.
    /// </summary>
    public override void StartMap()
    {
        tr_startMap.position = new Vector3(0,-72.6f,0);

        if (!isAvailable)
            return;

        AllActionsDictionary[mapData.OpenActionID]();
    }
}
