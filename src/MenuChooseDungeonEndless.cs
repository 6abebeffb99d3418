/*
 * Builds the endless-dungeon variant of the choice screen. It shares the hero spawn in Awake, the
 * two display monsters, the Messenger wiring and the start flow with MenuChooseDungeon. INI shows
 * the unlocked floor count, a colored gold-profit line and the fixed "dungeons/Endless" texts
 * instead of progress and reward data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MenuChooseDungeonEndless : Menu_base {
	#region Fields
	[SerializeField]
	tk2dTextMesh tmesh_LastFloor;
	[SerializeField]
	tk2dTextMesh tmesh_GoldPenalty;
	[SerializeField]
	tk2dTextMesh tmesh_description;
	[SerializeField]
	tk2dTextMesh tMesh_dLeib;
	[SerializeField]
	Transform heroPoint;
	[SerializeField]
	tk2dSprite spr_bgDialog;
	string dungeonID;
	/// <summary>
	/// Caches the floor label's text from before the first INI.
	/// </summary>
	string lastFloorBase;
	List<GameObject> objsMonsters =  new List<GameObject>();
	[SerializeField]
	GameObject heroObj;

    CreatureDummy d;

	#endregion

	bool clicked = false;

	protected override void Awake() {
		base.Awake ();
        heroObj = Instantiate(DungeonObjectManager.Instance.GetMonsterRef(DataController.CurrentData.current_hero.loadResourceID), heroPoint.position - new Vector3(-10f, 65f, 1f), Quaternion.identity) as GameObject;  
		heroObj.transform.parent = heroPoint;
        d = heroObj.AddComponent<CreatureDummy>();
        d.SetDrawLayer(4, 40);
	}
	protected override void INI (Hashtable h) {
		this.dungeonID = (string)h ["dIDName"];
		// The background sprite name comes from the saved world type, not from MapEvents.
		this.spr_bgDialog.SetSprite (DataController.CurrentData.currentWorldType.ToString());
  	    DataController.CurrentData.currentDungeonData = DungeonData.dungeonDatasDict[DataController.CurrentData.currentWorldType].Find(item => item.nameID == dungeonID);

        // The floor count is appended to the label's original text, kept from the first INI.
        if (lastFloorBase == null) lastFloorBase = this.tmesh_LastFloor.text;
        this.tmesh_LastFloor.text = lastFloorBase + " " + DataController.CurrentData.currentDungeonData.floorsUnlimited.ToString();
        // The profit text is colored with the dark base color.
        this.tmesh_GoldPenalty.text = I2.Loc.ScriptLocalization.Get("dungeons/EndlessProfit").ReturnStringColored(HEXCOLORBASE.dark);

		// The name and the description come from one localized string split on '#'. Index 1
		// requires at least one '#'.
		string[] monsterDialo = I2.Loc.ScriptLocalization.Get ("dungeons/Endless").Split ('#');
        this.tMesh_dLeib.text = monsterDialo[0];
		this.tMesh_dLeib.maxChars = this.tMesh_dLeib.text.Length;
        this.tmesh_description.text = monsterDialo[1];
        this.tmesh_description.maxChars = this.tmesh_description.text.Length;

		Vector3[] positions = new Vector3[] {
	                         new Vector3 (195f, 69f, -61f),
		                     new Vector3 (318f, 69f, -61f),
		              };      
		// Monster candidates are filtered the same way as in MenuChooseDungeon, using this
		// dungeon's monsterLevel and the world type.
		List<MonsterSpec> allow_monsters = MonsterSpec.monster_specsList.FindAll(_mspec => _mspec.dungeons.Contains(DataController.CurrentData.currentWorldType.ToString())
		                                                                               && _mspec.base_level <= DataController.CurrentData.currentDungeonData.monsterLevel
		                                                                               && _mspec.base_level != -1
		                                                                               && _mspec.appear_time[(int)DataController.CurrentData.currentWorldType] > 0);
		for (int i = 0; i < positions.Length; i++) {  
			MonsterSpec m = allow_monsters.PushRandomFromList();           
            GameObject g = Instantiate(DungeonObjectManager.Instance.GetMonsterRef(m.id), positions[i], Quaternion.identity) as GameObject;           
			g.transform.parent = heroPoint;
			// Overrides the spawn position so the monster sits at these coordinates relative to
			// heroPoint.
			g.transform.localPosition = positions [i];
			if (m.id == "Bat") g.transform.localPosition += new Vector3 (0f, 0f, 0f); 
			ObjectMonster monster = g.GetComponent<ObjectMonster> ();
			monster.GetComponent<LayerBehaviour> ().ChangeLayer (4, 40);
			monster.GetComponent<LayerBehaviour> ().ShadowRenderer.gameObject.SetActive (false);		
			// Disabling ObjectMonster, and Archer when present, makes the monsters static props.
			g.GetComponent<ObjectMonster> ().enabled = false;           
			if (g.GetComponent ("Archer") != null)         
				g.GetComponent<Archer> ().enabled = false; 
			objsMonsters.Add (g);
		}
	}
    void Update()
    {
		if (Input.GetMouseButtonDown (0)) {
			RaycastHit hit;    
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);    
			// Reward-collider clicks are debounced for 0.3 seconds here, but no reward text is
			// shown in this variant.
			if (Physics.Raycast (ray,out hit, float.PositiveInfinity) && hit.collider.CompareTag("rewardmenu")) {
				if (clicked) return;
				clicked = true;     
				Go.Wait (this, 0.3f, (obj) => {
					clicked = false;
				});
			}			
		}
    }
    protected override void OnEnable()
    {
		clicked = false;
        base.OnEnable();
        Messenger.AddListener("CloseMenu_chooseDungeon", CloseMenu_chooseDungeon);
        Messenger.AddListener("ClickStartGame", ClickStartGame);
    }
    protected override void OnDisable()
    {
		// Removes the spawned monsters when the menu is disabled, so reopening does not stack
		// them.
		foreach (var item in objsMonsters.ToArray()) {
			Destroy (item);
		}
		objsMonsters.Clear ();
        base.OnDisable();
        Messenger.RemoveListener("CloseMenu_chooseDungeon", CloseMenu_chooseDungeon);
        Messenger.RemoveListener("ClickStartGame", ClickStartGame);
    }
    void CloseMenu_chooseDungeon()
    {
        this.Exit();
    }
    protected override void EndHandler(AbstractGoTween tw)
    {
        base.EndHandler(tw);
    }
	bool isStarted = false;
    void ClickStartGame()
    {
		// A run starts at most once per instance, because nothing shown resets isStarted.
		if (isStarted) return;
		isStarted = true;
		DataController.CurrentData.gameStatistics.data.menuButtonsActivated ["hr"] = true;
		DataController.CurrentData.gameStatistics.data.menuButtonsActivated ["sk"] = true;
        SoundManager.PlaySFX("sfx_startFanfar(2)", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		// The scene load waits for the CameraBlackFade handler to invoke IntoGame.
		Messenger.Broadcast<System.Action> ("CameraBlackFade", IntoGame);
		SoundManager.SetCrossDuration (1f);
		SoundManager.StopMusic ();
    }
    void IntoGame()
    {
	    // Increments the current hero's run count, then picks the scene by world type. Unlisted
	    // types load nothing.
	    DataController.CurrentData.gameStatistics.data.BestHero[DataController.CurrentData.current_hero.heroOrder]++;
        switch (DataController.CurrentData.currentWorldType)
        {
            case WORLDTYPE.desert:
                Application.LoadLevel("game_desert");
                break;
            case WORLDTYPE.forest:
                Application.LoadLevel("game_forest");
                break;
            case WORLDTYPE.undead:
                Application.LoadLevel("game");
                break;
        }
    }
}
