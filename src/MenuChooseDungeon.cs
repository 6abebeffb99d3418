/*
 * Builds the dungeon-choice screen for one dungeon and starts the run when the player confirms.
 * Awake spawns the current hero once, and INI is then called with a Hashtable holding "dIDName".
 * INI looks up the dungeon's data, shows per-hero completion icons, a progress bar, localized
 * texts, a danger label, two sample monsters and the hero's reward icon. Update shows the reward's
 * name when the reward collider is clicked. OnEnable and OnDisable subscribe to the Messenger
 * close and start events, and OnDisable also destroys the monsters INI spawned. ClickStartGame
 * fades the camera and hands control to IntoGame, which loads the scene for the world type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MenuChooseDungeon : Menu_base {
	#region Fields
	[SerializeField]
	RewardNotifyBlob blobReward;
	[SerializeField]
	List<tk2dBaseSprite> spr_heroIcons = new List<tk2dBaseSprite> ();
	/// <summary>
	/// Filled in INI from spr_heroIcons: indices 0 to 5 map to Paladin, Vampire, Witch, Bard,
	/// Demoness and Werewolf.
	/// </summary>
	Dictionary<HEROCLASS, tk2dBaseSprite> spr_heroIconsDict = new Dictionary<HEROCLASS, tk2dBaseSprite> ();

	[SerializeField]
	tk2dBaseSprite spr_reward;
	[SerializeField]
	tk2dSlicedSprite spr_progressBar;
	[SerializeField]
	tk2dTextMesh tmesh_progressLevel;
    [SerializeField]
    tk2dBaseSprite spr_cursor;
	[SerializeField]
	tk2dTextMesh tMesh_dLeib;
	[SerializeField]
	tk2dTextMesh tMesh_dLevel;
	[SerializeField]
	Transform heroPoint;
	[SerializeField]
	tk2dTextMesh tmesh_description;
	[SerializeField]
	tk2dTextMesh tmesh_dungeonAmount;
	[SerializeField]
	tk2dSprite spr_bgDialog;
	/// <summary>
	/// Set from the "dIDName" entry in INI and used to find the dungeon's data by nameID.
	/// </summary>
	string dungeonID;
	[SerializeField]
	List<GameObject> objsMonsters =  new List<GameObject>();
	[SerializeField]
	GameObject heroObj;

	/// <summary>
	/// Holds the CreatureDummy added to the hero instance in Awake.
	/// </summary>
	CreatureDummy d;
	#endregion

	/// <summary>
	/// Debounce flag for reward clicks, cleared 0.3 seconds after it is set and also on enable.
	/// </summary>
	bool clicked = false;

	protected override void Awake() {
		base.Awake ();
		// The hero spawns at heroPoint plus (10, -65, -1) in world space, because subtracting
		// (-10, 65, 1) adds 10 to x.
		heroObj = Instantiate (DungeonObjectManager.Instance.GetMonsterRef (DataController.CurrentData.current_hero.loadResourceID), heroPoint.position - new Vector3 (-10f, 65f, 1f), Quaternion.identity) as GameObject;  
		heroObj.transform.parent = heroPoint;
		d = heroObj.AddComponent<CreatureDummy> ();
		// Layer values (4, 40) match the ChangeLayer call on the sample monsters, so the hero and
		// the monsters draw on the same layer.
		d.SetDrawLayer (4, 40);
	}
	protected override void INI (Hashtable h) {
		this.dungeonID = (string)h ["dIDName"];
		MapEvents.Instance.ReturnMapData ().OpenActionID = "NormalMapOpening";
		this.spr_bgDialog.SetSprite (MapEvents.Instance.worldType.ToString ());
        DataController.CurrentData.currentDungeonData = DungeonData.dungeonDatasDict[DataController.CurrentData.currentWorldType].Find(item => item.nameID == dungeonID);
        // Clearing first lets INI run again without Add throwing on keys that already exist.
        spr_heroIconsDict.Clear();
		spr_heroIconsDict.Add (HEROCLASS.Paladin, spr_heroIcons[0]);
		spr_heroIconsDict.Add (HEROCLASS.Vampire, spr_heroIcons[1]);
		spr_heroIconsDict.Add (HEROCLASS.Witch, spr_heroIcons[2]);
		spr_heroIconsDict.Add (HEROCLASS.Bard, spr_heroIcons[3]);
		spr_heroIconsDict.Add (HEROCLASS.Demoness, spr_heroIcons[4]);
		spr_heroIconsDict.Add (HEROCLASS.Werewolf, spr_heroIcons[5]);
		// Each icon is read back by casting the list index to HEROCLASS. Opaque black means that
		// hero has progress in this dungeon, and 35% alpha means it does not. A cast value that is
		// not one of the six keys above throws KeyNotFoundException.
		for (int i = 0; i < spr_heroIcons.Count; i++) {
			if (DataController.CurrentData.currentDungeonData.heroesProgress[(HEROCLASS)i]) {
				spr_heroIconsDict [(HEROCLASS)i].color = new Color (0f, 0f, 0f, 1f);
			} else {
				spr_heroIconsDict [(HEROCLASS)i].color = new Color (0f, 0f, 0f, 0.35f);
			}
		}
        this.tmesh_dungeonAmount.text = DataController.CurrentData.currentDungeonData.floorAmount+"";

		// The bar width scales the current hero's reached floor to 480 units and is clamped to at
		// least 20 so it stays visible. Example: floor 3 of 12 gives 3/12 × 480 = 120, and floor 0
		// gives 0, which is clamped to 20.
		float deg2 = ((float)DataController.CurrentData.currentDungeonData.heroesProgressDieLevel[DataController.CurrentData.current_hero.heroclass] / (float)DataController.CurrentData.currentDungeonData.floorAmount) * 480f;
		deg2 = Mathf.Clamp (deg2, 20f, 480f);
		tmesh_progressLevel.text = string.Format ("{0}/{1}", DataController.CurrentData.currentDungeonData.heroesProgressDieLevel[DataController.CurrentData.current_hero.heroclass], DataController.CurrentData.currentDungeonData.floorAmount);
		spr_progressBar.dimensions = new Vector2 (deg2, 45f);
        // The cursor sits at the bar's end, using the same x as the width.
        spr_cursor.transform.localPosition = new Vector3(deg2, -30f, -1f);
		// The localized text holds the name and the description separated by '#'. Index 1 is read
		// below, so the string must contain a '#'.
		string[] monsterDialo = I2.Loc.ScriptLocalization.Get ("dungeons/"+DataController.CurrentData.currentDungeonData.nameID).Split ('#');
        tMesh_dLeib.text = monsterDialo[0];
		// Levels 1, 2 and 3 set green, yellow or red danger text. Any other value leaves the label
		// as it was.
		switch (DataController.CurrentData.currentDungeonData.monsterVitalLevel) {
		case 1: 
			this.tMesh_dLevel.text = I2.Loc.ScriptLocalization.Get ("descr/descr_monsterPowerAverage");
			this.tMesh_dLevel.color = new Color (115f / 255f, 255f / 255f, 0f, 1f);
			break;
		case 2:
			this.tMesh_dLevel.text = I2.Loc.ScriptLocalization.Get ("descr/descr_monsterPowerStrong");
			this.tMesh_dLevel.color = new Color (255f / 255f, 235f / 255f, 0f, 1f);
			break;
		case 3:
			this.tMesh_dLevel.text = I2.Loc.ScriptLocalization.Get ("descr/descr_monsterPowerDeadly");
			this.tMesh_dLevel.color = new Color (255f / 255f, 0f / 255f, 0f, 1f);
			break;
		default:
			break;
		}
		
        // Setting maxChars to the text length lets the whole string show.
        this.tMesh_dLeib.maxChars = this.tMesh_dLeib.text.Length;
        this.tmesh_description.text = monsterDialo[1];
        this.tmesh_description.maxChars = this.tmesh_description.text.Length;

		Vector3[] positions = new Vector3[] {
						new Vector3 (195f, 69f, -61f),
						new Vector3 (318f, 69f, -61f),
		              };      
		// Candidate monsters must list this world, have a base_level that is not -1 and not above
		// the dungeon's monster level, and have a positive appear_time for this world.
		List<MonsterSpec> allow_monsters = MonsterSpec.monster_specsList.FindAll(_mspec => _mspec.dungeons.Contains(DataController.CurrentData.currentWorldType.ToString())
		                                                                               && _mspec.base_level <= DataController.CurrentData.currentDungeonData.monsterLevel
		                                                                               && _mspec.base_level != -1
		                                                                               && _mspec.appear_time[(int)DataController.CurrentData.currentWorldType] > 0);
		// Two monsters are spawned, one per position.
		for (int i = 0; i < positions.Length; i++) {  
			MonsterSpec m = allow_monsters.PushRandomFromList();           
			GameObject g = Instantiate (DungeonObjectManager.Instance.GetMonsterRef (m.id), positions [i], Quaternion.identity) as GameObject;           
			g.transform.parent = heroPoint;
			// The local position is set again after parenting, so the monster ends up at these
			// coordinates relative to heroPoint, not at the world position passed to Instantiate.
			g.transform.localPosition = positions [i];
			if (m.id == "Bat") g.transform.localPosition += new Vector3 (0f, 0f, 0f); 
			ObjectMonster monster = g.GetComponent<ObjectMonster> ();
			monster.GetComponent<LayerBehaviour> ().ChangeLayer (4, 40);
            monster.GetComponent<LayerBehaviour>().ShadowRenderer.gameObject.SetActive(false);		
			// Behaviour scripts are disabled so the monsters only serve as display.
			g.GetComponent<ObjectMonster> ().enabled = false;           
			if (g.GetComponent ("Archer") != null)         
				g.GetComponent<Archer> ().enabled = false; 
			objsMonsters.Add (g);
		}
        // Rewards are indexed by the current hero's heroOrder. Update repeats this lookup to get
        // the item name.
        string rewardDesc = DataController.CurrentData.currentDungeonData.ReturnRewardDescription()[DataController.CurrentData.current_hero.heroOrder];
        RawGameItem reward = GlobalController.Instance.ReturnNewItemRaw(rewardDesc);
        spr_reward.SetSprite(reward.spriteID);
	}
    void Update()
    {
		if (Input.GetMouseButtonDown (0)) {
			RaycastHit hit;    
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);    
			// Only a hit on a collider tagged "rewardmenu" counts.
			if (Physics.Raycast (ray,out hit, float.PositiveInfinity) && hit.collider.CompareTag("rewardmenu")) {
				if (clicked) return;
				clicked = true;     
				Go.Wait (this, 0.3f, (obj) => {
					clicked = false;
				});
				string itemDesc = DataController.CurrentData.currentDungeonData.ReturnRewardDescription () [DataController.CurrentData.current_hero.heroOrder];
				RawGameItem reward = GlobalController.Instance.ReturnNewItemRaw (itemDesc);
				// The notification shows the part of the localized item text before the first '#'.
				this.blobReward.Set (I2.Loc.ScriptLocalization.Get ("items/"+reward.itemName).Split('#')[0]);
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
		// Destroys the monsters spawned by INI, so the next INI does not add to them. Iterating
		// over a copy keeps the list unchanged during the loop.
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
		// Nothing in this class resets isStarted, so repeated start messages on the same instance
		// are ignored.
		if (isStarted) return;
		isStarted = true;
		DataController.CurrentData.gameStatistics.data.menuButtonsActivated["hr"] = true;
		DataController.CurrentData.gameStatistics.data.menuButtonsActivated["sk"] = true;
        SoundManager.PlaySFX("sfx_startFanfar(2)", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		// IntoGame runs as the callback passed with the CameraBlackFade broadcast.
		Messenger.Broadcast<System.Action> ("CameraBlackFade", IntoGame);
		SoundManager.SetCrossDuration (1f);
		SoundManager.StopMusic ();
    }
    void IntoGame()
    {
        // Counts a started run for the current hero before the scene loads.
        DataController.CurrentData.gameStatistics.data.BestHero[DataController.CurrentData.current_hero.heroOrder]++;
        // World types other than these three load no scene.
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
