/*
 * Runs the hero selection screen of the main menu. It spawns one tower per hero in a horizontal
 * row and lets the player step through the heroes with the scroll wheel or Messenger events. It
 * then confirms a hero and loads the next scene. The static heroID indexes
 * HeroTower.heroTowerList, HeroSpec.heroSpecs and the row layout alike, so all three must keep the
 * same hero order. Messenger listeners are added in OnEnable and removed in OnDisable.
 * globalAllowHeroSwipe gates input so that a new step waits until the previous one's lock is
 * released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;

public class Controller_menuChooseHero : MonoBehaviour
{
	/// <summary>
	/// Set to chosen when a hero is confirmed and back to choosing when the player returns to the
	/// row.
	/// </summary>
	public HEROROOMTYPE heroroomtype;
	[SerializeField]
	private Transform[] ButtonsChoose;
	[SerializeField]
	private GameObject prefab_tower;
	[SerializeField]
	private GameObject obj_heroStats;
	[SerializeField]
	private tk2dTextMesh tmesh_nameLeib;
	[SerializeField]
	private GameObject prefab_btnChange, prefab_btnProceed, prefab_btnChoose, prefab_mansion;
	[SerializeField]
	private Transform tr_buttonBackMenu;
	/// <summary>
	/// Number of hero slots. It must match the four names in SetHeroes and the length of
	/// HeroTower.heroTowerList, because loops index that list from 0 to heroesAmount-1.
	/// </summary>
	private int heroesAmount = 4;
	public List<GameObject>     obj_towers = new List<GameObject>();
	/// <summary>
	/// Static, so the selected slot outlives this component. INITIALIZE and ReSetHeroes overwrite
	/// it from the saved current hero when one exists.
	/// </summary>
	public static int           heroID;

	private Vector3 p;
	public Transform ObjNotAllowed;
	public tk2dTextMesh tmesh_notAvailable;

	[SerializeField]
	GameObject objMenu;

	[SerializeField]
	AudioSourcePro audiomisc;

	/// <summary>
	/// Proceed and Change start hidden because they belong to the confirmed state. The mansion
	/// entry is shown only when GlobalController.isBetaKeys is set.
	/// </summary>
	void OnEnable()
	{
		prefab_btnProceed.gameObject.SetActive(false);
		prefab_btnChange.gameObject.SetActive(false);
		Messenger.AddListener("event_chooseHero",   event_chooseHero);
		Messenger.AddListener("event_proceedHero",  event_proceedHero);
		Messenger.AddListener("event_backToChooseHero", event_backToChooseHero);
		Messenger.AddListener("event_returntomainmenu", event_returntomainmenu);
        Messenger.AddListener("event_chooseHeroLeft", event_chooseHeroLeft);
        Messenger.AddListener("event_chooseHeroRight", event_chooseHeroRight);
		Messenger.AddListener("event_proceedMansion", event_proceedMansion);
		if (!AdvanceSingleton<GlobalController>.Instance.isBetaKeys)
		{ 
			prefab_mansion.SetActive(false);
		}
		else
		{
			prefab_mansion.SetActive(true);
		}

    }

	void OnDisable()
	{
		// Clearing the cached instance makes the next Instance access search the scene again
		// rather than hold a disabled component.
		Instance = null;
		Messenger.RemoveListener("event_chooseHero", event_chooseHero);
		Messenger.RemoveListener("event_proceedHero", event_proceedHero);
		Messenger.RemoveListener("event_proceedMansion", event_proceedMansion);
		Messenger.RemoveListener("event_backToChooseHero", event_backToChooseHero);
		Messenger.RemoveListener("event_returntomainmenu", event_returntomainmenu);
        Messenger.RemoveListener("event_chooseHeroLeft", event_chooseHeroLeft);
        Messenger.RemoveListener("event_chooseHeroRight", event_chooseHeroRight);
    }

	/// <summary>
	/// Messenger-driven steps lock further input. The chooseHero_ call has already scheduled
	/// ReactivateHeroSwipe, which lifts the lock 0.3 s later.
	/// </summary>
	void event_chooseHeroLeft ()
    {
        chooseHero_left();
        globalAllowHeroSwipe = false;
    }

    void event_chooseHeroRight ()
    {
        chooseHero_right();
        globalAllowHeroSwipe = false;
    }

    void event_returntomainmenu()
	{
		// Writes the active save back into the dictionary and to storage before leaving, then
		// locks swiping until the menu is hidden.
		DataController.saveDatasDictionary[DataController.CurrentData.id] =  DataController.CurrentData;
		DataController.CurrentData.SaveGame();
        globalAllowHeroSwipe = false;
        MainMenu.Instance.ReINIMenu();
        



        // The camera moves over 0.5 s. The menu object hides at 0.5 s and swiping is re-enabled
        // then. MainMenu.ContinueStart runs when the 1 s tween on this component completes.
        Go.to(Camera.main.transform, 0.5f, new GoTweenConfig().vector3Prop("localPosition", new Vector3(0, 1180, -1000)).setEaseType(GoEaseType.ExpoInOut));

		Go.to(this, 1f, new GoTweenConfig().onComplete
		              (
		    obj =>
		   		{
						MainMenu.Instance.ContinueStart();
				}
                )
		      );

        Go.Wait(this, 0.5f, obj => 
        {
            objMenu.SetActive(false);
            globalAllowHeroSwipe = true;
        });
            
	}

	private static Controller_menuChooseHero _instance = null;

	/// <summary>
	/// Resolved on first use by finding the scene object named menu_chooseHero, so that object must
	/// exist and carry this component.
	/// </summary>
	public static Controller_menuChooseHero Instance
	{
		get
		{
			if (_instance == null) 
			{
				_instance = GameObject.Find("menu_chooseHero").GetComponent<Controller_menuChooseHero>();
			}

			return _instance;
		}
		set
		{
			_instance = value;
		}
	}

	/// <summary>
	/// Restores heroID from the saved current hero when there is one, otherwise keeps the static
	/// value, then builds the tower row.
	/// </summary>
	public void INITIALIZE()
	{
		if (DataController.CurrentData != null && DataController.CurrentData.current_hero != null)
		{
			heroID = DataController.CurrentData.current_hero.heroOrder;
		}

		SetHeroes();
	}
	/// <summary>
	/// Re-syncs an already built row. It restores heroID, highlights that tower and snaps every
	/// tower so the chosen one sits at x = 5. For example, heroID 2 puts slot 0 at 5 + 0 - 530 =
	/// -525 and slot 3 at 5 + 795 - 530 = 270. It finally writes the spec for heroID back as the
	/// current hero.
	/// </summary>
	public void ReSetHeroes()
	{
		audiomisc.Play();
		if (DataController.CurrentData != null && DataController.CurrentData.current_hero != null)
		{
			heroID = DataController.CurrentData.current_hero.heroOrder;
			HeroTower.heroTowerList[heroID].MakeActiveTower();

		}
		HeroTower.heroTowerList[heroID].MakeActiveTower();
		for (int i = 0; i < heroesAmount; i++)
		{
			HeroTower.heroTowerList[i].transform.position = new Vector3 (5 + 265 * i - 265 * heroID, -300, -2);
		}
		tmesh_nameLeib.text = ScriptLocalization.Get ("Hero/Name_" + HeroTower.heroTowerList[heroID].hero.heroID);
		tmesh_nameLeib.maxChars = tmesh_nameLeib.text.Length;
		Go.to (tmesh_nameLeib.transform, 0.15f, new GoTweenConfig().scale (0.15f, true).setEaseType (GoEaseType.SineOut).setIterations (2, GoLoopType.PingPong));
		if (DataController.CurrentData != null)
		{
			DataController.CurrentData.current_hero = HeroSpec.heroSpecs[heroID];
		}
	}

	/// <summary>
	/// Destroys the spawned towers and empties both this list and the shared
	/// HeroTower.heroTowerList, so SetHeroes can rebuild from an empty state.
	/// </summary>
	public void			DeleteAllTowers()
	{
		for (int i = 0; i < obj_towers.Count; i++) 
		{ 
			Destroy (obj_towers[i]); 
		}
			
		obj_towers.Clear ();
		HeroTower.heroTowerList.Clear ();
	}
	/// <summary>
	/// Spawns one tower per name at x = 5 + 265 * c, without the heroID offset used elsewhere, and
	/// marks the tower at heroID as active. The label lookup after the loop reads
	/// HeroTower.heroTowerList[heroID], so that list must hold the towers by then.
	/// </summary>
	public void 		SetHeroes()
	{
		string[] herotypes = { "Paladin", "Vampire" , "Witch", "Bard"};

		for (int c = 0; c < herotypes.Length; c++)
		{
			string str_heroname = herotypes[c];
			
			GameObject obj_leib = Instantiate (prefab_tower, new Vector3 (5 + 265 * c, -300, -1), Quaternion.identity) as GameObject;
			if (c == heroID)
			{
				obj_leib.GetComponent<HeroTower>().INI(str_heroname, true);
			}
			else
			{
				obj_leib.GetComponent<HeroTower>().INI(str_heroname, false);
			}
			obj_towers.Add(obj_leib);
			obj_leib.transform.parent = objMenu.transform;
			obj_leib.name = str_heroname + "tower_" + c;



		}


		tmesh_nameLeib.text = ScriptLocalization.Get ("Hero/Name_" + HeroTower.heroTowerList[heroID].hero.heroID);
		tmesh_nameLeib.maxChars = tmesh_nameLeib.text.Length;
		Go.to (tmesh_nameLeib.transform, 0.15f, new GoTweenConfig().scale (0.15f, true).setEaseType (GoEaseType.SineOut).setIterations (2, GoLoopType.PingPong));

		RenderChooseButtons ();

	}


	public bool heroIsSelected;

    public bool globalAllowHeroSwipe = true;

	/// <summary>
	/// Scroll input is read only while the first main menu panel is active, no step lock is held
	/// and no hero is confirmed. Scrolling down steps to a lower heroID and scrolling up to a
	/// higher one.
	/// </summary>
	void Update()
	{
		if (!MainMenu.Instance.obj_menus[0].activeSelf)
		{ 
			return; 
		}

        if (!globalAllowHeroSwipe)
            return;
		
		if (heroIsSelected)
		{
			return;
		}

		if (Input.GetAxis("Mouse ScrollWheel") < 0)
		{
			chooseHero_right();
            globalAllowHeroSwipe = false;

        }

		if (Input.GetAxis("Mouse ScrollWheel") > 0)
		{
			chooseHero_left();
            globalAllowHeroSwipe = false;
        }
	}

	/// <summary>
	/// Steps to the next higher heroID, stopping at heroesAmount-1; at the end the label and
	/// buttons still refresh. The current tower fades and the row starts moving before heroID
	/// changes, and MoveTowersLeft's delayed snap then reads the new value.
	/// </summary>
	private void chooseHero_left()
	{
        // Scheduled before the early return so the swipe lock is released even with a single
        // tower.
        Invoke("ReactivateHeroSwipe", 0.3f);
        if (HeroTower.heroTowerList.Count <= 1)
		{
			return; 
		}

		if (heroID < heroesAmount-1 )
		{
			HeroTower.heroTowerList[heroID].FadeTower();
			MoveTowersLeft();
			heroID++;
			HeroTower.heroTowerList[heroID].MakeActiveTower();

		}
		tmesh_nameLeib.text = ScriptLocalization.Get ("Hero/Name_" + HeroTower.heroTowerList[heroID].hero.heroID);
		tmesh_nameLeib.maxChars = tmesh_nameLeib.text.Length;
		Go.to (tmesh_nameLeib.transform, 0.15f, new GoTweenConfig().scale (0.15f, true).setEaseType (GoEaseType.SineOut).setIterations (2, GoLoopType.PingPong));
		RenderChooseButtons ();
	}

	/// <summary>
	/// Mirror of chooseHero_left, stepping to a lower heroID and stopping at 0.
	/// </summary>
	private void chooseHero_right()
	{
        Invoke("ReactivateHeroSwipe", 0.3f);
		if (HeroTower.heroTowerList.Count <= 1)
		{
			return; 
		}

		if (heroID > 0 )
		{
			HeroTower.heroTowerList[heroID].FadeTower();
			MoveTowersRight();
			heroID--;
			HeroTower.heroTowerList[heroID].MakeActiveTower();
		}

		tmesh_nameLeib.text = ScriptLocalization.Get ("Hero/Name_" + HeroTower.heroTowerList[heroID].hero.heroID);
		tmesh_nameLeib.maxChars = tmesh_nameLeib.text.Length;
		Go.to (tmesh_nameLeib.transform, 0.15f, new GoTweenConfig().scale (0.15f, true).setEaseType (GoEaseType.SineOut).setIterations (2, GoLoopType.PingPong));
		RenderChooseButtons ();
	}

    private void ReactivateHeroSwipe()
    {
        globalAllowHeroSwipe = true;
    }

	/// <summary>
	/// Slides every tower 265 units left of its current position over 0.2 s, then 0.25 s later
	/// snaps each one to 5 + 265 * i - 265 * heroID. By then the caller has incremented heroID, so
	/// moving from 1 to 2 leaves slot 2 exactly at x = 5 even if a tween was cut short.
	/// </summary>
	private void MoveTowersLeft()
	{
		SoundManager.PlaySFX("sfx_moveTower");
		for (int i = 0; i < heroesAmount; i++) 
		{
			Go.to(HeroTower.heroTowerList[i].transform, 0.2f, new GoTweenConfig().setEaseType(GoEaseType.QuadIn).vector3Prop("position", new Vector3(-265, 0 ,0),true));
		}


		Go.Wait (this, 0.25f, (obj) => {

			for (int i = 0; i < heroesAmount; i++)
			{
				HeroTower.heroTowerList[i].transform.position = new Vector3 (5 + 265 * i - 265 * heroID, -300, -2);
			}

				});
	}

	/// <summary>
	/// Mirror of MoveTowersLeft, sliding 265 units right. The caller decrements heroID before the
	/// snap runs.
	/// </summary>
	private void MoveTowersRight()
	{
		SoundManager.PlaySFX("sfx_moveTower");
		for (int i = 0; i < heroesAmount; i++) 
		{
			Go.to(HeroTower.heroTowerList[i].transform, 0.2f, new GoTweenConfig().setEaseType(GoEaseType.QuadIn).vector3Prop("position", new Vector3(265, 0 ,0), true));
		}

		Go.Wait (this, 0.25f, (obj) => {
			for (int i = 0; i < heroesAmount; i++)
			{
				HeroTower.heroTowerList[i].transform.position = new Vector3 (5 + 265 * i - 265 * heroID, -300, -2);
			}
		});

	}

	/// <summary>
	/// Confirms the hero at heroID. It lowers that hero's tower, stores its spec as the current
	/// hero, hides the step buttons and swaps the Choose button for Proceed and Change. The call is
	/// ignored while a step still holds the input lock.
	/// </summary>
	private void  event_chooseHero()
	{
        if (!globalAllowHeroSwipe)
        {
            return;
        }

		obj_heroStats.SetActive (true);

		HeroTower.heroTowerList[heroID].SetTowerDown();
		DataController.CurrentData.current_hero = HeroSpec.heroSpecs[heroID];
		heroroomtype = HEROROOMTYPE.chosen;
		prefab_btnProceed.gameObject.SetActive(true);
        prefab_btnChange.gameObject.SetActive(true);
        for (int i = 0; i < ButtonsChoose.Length; i++)
		{ ButtonsChoose[i].gameObject.SetActive(false); }

		Messenger.Broadcast("menu2Banner_vanishMove");
		Go.addTween(new GoTween(prefab_btnChoose.transform, 0.3f, new GoTweenConfig().setEaseType(GoEaseType.SineIn).vector3Prop("position", new Vector3(0, -265, 0), true)));
		// When this tween completes, chooseButtonDeactivateMethod deactivates the Choose button.
		Go.addTween(new GoTween(prefab_btnChoose.transform, 0.3f, new GoTweenConfig().setEaseType(GoEaseType.SineIn).vector3Prop("position", new Vector3(0, -265), true).onComplete(chooseButtonDeactivateMethod)));
		Go.addTween(new GoTween(prefab_btnProceed.transform, 0.3f, new GoTweenConfig().setEaseType(GoEaseType.SineIn).vector3Prop("position", new Vector3(0, 175), true)));
		Go.addTween(new GoTween(prefab_btnChange.transform, 0.3f, new GoTweenConfig().setEaseType(GoEaseType.SineIn).vector3Prop("position", new Vector3(0, 175), true)));
		Go.to (tr_buttonBackMenu, 0.3f, new GoTweenConfig ().scale (0).setEaseType (GoEaseType.BackIn));
		// The stats panel receives both the spec and the tower's hero object.
		Messenger.Broadcast<HeroSpec, GameObject>("menuHeroStatsOpen", HeroSpec.heroSpecs[heroID], HeroTower.heroTowerList[heroID].heroObj);
		CursorHandler.Instance.ChangeCursorOn(HeroSpec.heroSpecs[heroID].heroclass);
	}
	public void chooseButtonDeactivateMethod(AbstractGoTween tw)
	{
		prefab_btnChoose.gameObject.SetActive(false);
	}
	void proceedButtonDeactivateMethod(AbstractGoTween tw)
	{
		prefab_btnProceed.gameObject.SetActive(false);
	}
	void ChangeButtonDeactivateMethod(AbstractGoTween tw)
	{
		prefab_btnChange.gameObject.SetActive(false);
	}
	void ChangeButtonActivateMethod(AbstractGoTween tw)
	{
		prefab_btnChange.gameObject.SetActive(true);
	}

	void proceedButtonActivateMethod(AbstractGoTween tw)
	{
		prefab_btnProceed.gameObject.SetActive(true);
	}

	public void ProceedButtonActivateMethod(AbstractGoTween tw)
	{
		prefab_btnChoose.gameObject.SetActive(true);
	}

	/// <summary>
	/// Undoes event_chooseHero. It raises the tower, returns to choosing and slides Proceed and
	/// Change back down, deactivating them on completion. It also restores the back button's scale
	/// and closes the stats panel.
	/// </summary>
	private void event_backToChooseHero()
	{
		HeroTower.heroTowerList[heroID].SetTowerUp();
		heroroomtype = HEROROOMTYPE.choosing;
		prefab_btnChoose.gameObject.SetActive(true);
        
        Go.addTween(new GoTween(prefab_btnChoose.transform, 0.3f, new GoTweenConfig().setEaseType(GoEaseType.QuadIn).onComplete(proceedButtonActivateMethod).vector3Prop("position", new Vector3(0, 265, 0), true)));
		Go.addTween(new GoTween(prefab_btnProceed.transform, 0.3f, new GoTweenConfig().setEaseType(GoEaseType.QuadIn).onComplete(proceedButtonDeactivateMethod).vector3Prop("position", new Vector3(0, -175, 0), true)));
		Go.addTween(new GoTween(prefab_btnChange.transform, 0.3f, new GoTweenConfig().setEaseType(GoEaseType.QuadIn).onComplete(ChangeButtonDeactivateMethod).vector3Prop("position", new Vector3(0, -175, 0), true)));
        Messenger.Broadcast("menu2Banner_vanishMoveBack");
		Messenger.Broadcast("menuHeroStatsClose");
		Go.to (tr_buttonBackMenu, 0.3f, new GoTweenConfig ().scale (1).setEaseType (GoEaseType.BackOut));

        // The step buttons return only after the 0.3 s tweens, because event_chooseHero hid all of
        // them.
        Go.Wait(this, 0.3f, objww =>
        {
            RenderChooseButtons();
        });
    }

	/// <summary>
	/// Shows both step buttons for heroID 1 and 2. At 0 it hides entry 0 and shows entry 1. Any
	/// other value, which is 3 in a row of four, shows entry 0 and hides entry 1.
	/// </summary>
	private void RenderChooseButtons()
	{
		if (heroID > 0 && heroID < 3)
		{
			for (int i = 0; i < ButtonsChoose.Length; i++)
			{ ButtonsChoose[i].gameObject.SetActive(true); }
		}
		else if (heroID == 0)
		{
			ButtonsChoose[0].gameObject.SetActive(false);
			ButtonsChoose[1].gameObject.SetActive(true); 
		}
		else 
		{
			ButtonsChoose[0].gameObject.SetActive(true);
			ButtonsChoose[1].gameObject.SetActive(false);
		}
	}

	void event_proceedMansion(){
		// The scene load waits until the CameraBlackFade listener runs this callback.
		Messenger.Broadcast<Action>("CameraBlackFade", () => {
			Application.LoadLevel("mansion");
		});

	}

	/// <summary>
	/// Stores the chosen spec before fading, then IntoGame runs as the fade callback.
	/// </summary>
	void event_proceedHero ()
	{
		DataController.CurrentData.current_hero = HeroSpec.heroSpecs [heroID];
		Messenger.Broadcast<Action> ("CameraBlackFade", IntoGame);
        

	}

	/// <summary>
	/// Clears the shared tower list and locks swiping, then picks the scene. isPax goes straight to
	/// the Undead_7 dungeon, and either debugging flag goes to globalmap. An enabled tutorial goes
	/// to the Undead_0 dungeon; otherwise the player reaches globalmapIntro if the first cinematic
	/// is enabled, else globalmap.
	/// </summary>
	void IntoGame()
	{
		HeroTower.heroTowerList.Clear ();
        globalAllowHeroSwipe = false;

        if (AdvanceSingleton<GlobalController>.Instance.isPax)
        {
            DataController.CurrentData.currentDungeonData = DungeonData.dungeonDatasDict[WORLDTYPE.undead].Find(item => item.nameID == "Undead_7");
            Application.LoadLevel("game");
        }
        else
        {
            if (AdvanceSingleton<GlobalController>.Instance.isDebugging == true || AdvanceSingleton<GlobalController>.Instance.isIosDebug == true)
            { Application.LoadLevel("globalmap"); }
            else
            {
                if (DataController.CurrentData.gameStatistics.data.isTutorialEnabled)
                {
                    DataController.CurrentData.currentDungeonData = DungeonData.dungeonDatasDict[WORLDTYPE.undead].Find(item => item.nameID == "Undead_0");
                    Application.LoadLevel("game");
                }
                else
                {
                    if (DataController.CurrentData.gameStatistics.data.isFirstCinematicEnabled)
                    {
                        Application.LoadLevel("globalmapIntro");
                    }
                    else
                    {
                        Application.LoadLevel("globalmap");
                    }
                    
                }
            }
        }
    }
}
