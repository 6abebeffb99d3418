/*
 * Runs the treasury scene. TreasuryController spawns the current hero at a spot chosen by act
 * level and slides the bottom menu in. It shows a hero dialogue when the hero is clicked, and
 * answers Messenger events that open statistics, open relics, open the leaderboard or leave the
 * scene. Menus derive from TreasuryMenu, so the controller calls ShowStats and HideStats without
 * knowing the concrete type, and it tracks one open menu in currentMenu. The relics and statistics
 * menus clear TreasuryController.Instance.currentMenu when hiding, so Instance must be set
 * (OnEnable does it) before they hide. TreasuryWin hides on the first click and then broadcasts
 * the event that opens statistics.
 */
using UnityEngine;
using System.Collections.Generic;
using DungelotDataClassLibrary;

public class TreasuryController : MonoBehaviour {

	/// <summary>
	/// Set in OnEnable and cleared in OnDisable; the menus reach the hero collider and currentMenu
	/// through it.
	/// </summary>
	public static TreasuryController Instance;

	[SerializeField] private GameObject obj_buttonAchievements;

	[SerializeField] private Transform bottomMenuTransform;
	[SerializeField] private Transform currentHeroPosition;
	
	/// <summary>
	/// Indexed by the act level clamped to 0..3 in Start, so it needs at least four entries.
	/// </summary>
	[SerializeField] private List<Transform> HeroPositions = new List<Transform>();
	/// <summary>
	/// Indexed by the unclamped act level in Start; only the entry at that index is activated.
	/// </summary>
	[SerializeField] private List<GameObject> GoldObjects = new List<GameObject>();

	[SerializeField] private Animator HeroAnimation;
	[SerializeField] private GameObject heroObj;
	/// <summary>
	/// Added to the spawned hero in Start to set its draw layer.
	/// </summary>
	private CreatureDummy d;
	/// <summary>
	/// The open menu, or null when none is open; Update reacts to hero clicks only while it is
	/// null, and the relics and statistics menus set it back to null when hiding.
	/// </summary>
	[SerializeField] public TreasuryMenu currentMenu;
	
	/// <summary>
	/// Taken from the spawned hero; TreasuryRelics disables it while open so raycasts cannot hit
	/// the hero.
	/// </summary>
	[SerializeField] public BoxCollider colliderHero;

	/// <summary>
	/// Index 0 is opened by the statistics event and by Awake after a win, index 1 by the relics
	/// event; index 2 is deactivated in Awake.
	/// </summary>
	[SerializeField] private List<TreasuryMenu> AllMenusList = new List<TreasuryMenu>();


	/// <summary>
	/// Registers four handlers with Messenger; OnDisable removes the same four, so a disabled
	/// controller receives no broadcasts.
	/// </summary>
	void OnEnable()
	{
		Instance = this;
		Messenger.AddListener("CloseMenu_Treasury", CloseMenu_Treasury);

		Messenger.AddListener("ShowStatistics_Treasury", ShowStatistics_Treasury);
	
		Messenger.AddListener("ShowRelics_Treasury", ShowRelics_Treasury);
		
		Messenger.AddListener("ShowAchievements_Treasury", ShowAchievements_Treasury);

	}

	void OnDisable()
	{
		Instance = null;
		Messenger.RemoveListener("CloseMenu_Treasury", CloseMenu_Treasury);

		Messenger.RemoveListener("ShowStatistics_Treasury", ShowStatistics_Treasury);
		
		Messenger.RemoveListener("ShowRelics_Treasury", ShowRelics_Treasury);

		Messenger.RemoveListener("ShowAchievements_Treasury", ShowAchievements_Treasury);
	}

	/// <summary>
	/// Opens the leaderboard through GameCenterManager rather than a TreasuryMenu, so currentMenu
	/// is left untouched.
	/// </summary>
	void ShowAchievements_Treasury()
	{
		GameCenterManager.ShowLeaderboard("d_winbord");
	}

	/// <summary>
	/// Toggles the menu at index 1. If nothing is open it opens; if it is already open it closes.
	/// If another menu is open, that menu closes and this one opens 0.4 s later.
	/// </summary>
	void ShowRelics_Treasury()
	{
		if(currentMenu == null)
		{
			currentMenu = AllMenusList[1];
			currentMenu.ShowStats();
		}
		else if(currentMenu != null)
		{
			if(currentMenu == AllMenusList[1])
			{
				currentMenu.HideStats();	
				return;
			}

			currentMenu.HideStats();
			
			// The 0.4 s gap lets the previous menu's hide begin first; its HideStats has already
			// set currentMenu to null by then.
			Go.Wait(this,0.4f,delegate(AbstractGoTween obj)
			{
				currentMenu = AllMenusList[1];
				currentMenu.ShowStats();
			});
		}
	}

	/// <summary>
	/// Same toggle as ShowRelics_Treasury, for the menu at index 0.
	/// </summary>
	void ShowStatistics_Treasury()
	{
		if(currentMenu == null)
		{
			currentMenu = AllMenusList[0];
			currentMenu.ShowStats();
		}
		else if(currentMenu != null)
		{
			if(currentMenu == AllMenusList[0])
			{
				currentMenu.HideStats();	
				return;
			}

			currentMenu.HideStats();

			Go.Wait(this,0.4f,delegate(AbstractGoTween obj)
			{
				currentMenu = AllMenusList[0];
				currentMenu.ShowStats();
			});
		}
	}

	/// <summary>
	/// Runs before Start. If the GameOverTip game state is set, the menu at index 0 opens at once
	/// and the flag is cleared, so this happens only once per win.
	/// </summary>
	void Awake()
	{
		AllMenusList[2].gameObject.SetActive(false);

		bool wasYouWinScreen = DataController.CurrentData.GetGameState("GameOverTip",false);

		if(wasYouWinScreen) //Stats screen  will show if ture
		{
			AllMenusList[0].gameObject.SetActive(true);
			currentMenu = AllMenusList[0];
			currentMenu.ShowStats();
			
			DataController.CurrentData.SetGameState("GameOverTip",false);
		}
	}

	void Start () 
	{
		obj_buttonAchievements.SetActive(true);
		// Activating and then deactivating leaves the button inactive.
		obj_buttonAchievements.SetActive(false);

		int ak = DataController.CurrentData.gameStatistics.data.actlevel;
		// Out-of-range act levels snap to the nearest hero position, e.g. 5 becomes 3 and -1
		// becomes 0.
		ak = Mathf.Clamp(ak, 0, 3);
		currentHeroPosition = HeroPositions[ak];

		GoldObjects[DataController.CurrentData.gameStatistics.data.actlevel].gameObject.SetActive(true);
		
		// Spawned from the current hero's resource prefab at (15, -41.6, 0) from the chosen
		// position, then parented there and scaled by 1.25.
		heroObj = Instantiate(DungeonObjectManager.Instance.GetMonsterRef(DataController.CurrentData.current_hero.loadResourceID), currentHeroPosition.position + new Vector3(15,-41.6f,0), Quaternion.identity) as GameObject;
		heroObj.transform.parent = currentHeroPosition;
		heroObj.transform.localScale = new Vector3(1.25f,1.25f,1.25f);
		
		colliderHero = heroObj.GetComponentInChildren<BoxCollider>();

		d = heroObj.AddComponent<CreatureDummy>();
		d.SetDrawLayer(2,10);
		
		HeroAnimation = heroObj.GetComponentInChildren<Animator>();

		// A null callback means nothing runs after the fade-in.
		Messenger.Broadcast<System.Action>("CameraBlackUnFade", null);
		// After 0.8 s the bottom menu moves 165 units up from where it is, over 0.5 s.
		Go.Wait(this,0.8f,delegate(AbstractGoTween obj)
		{
			Go.to(bottomMenuTransform,0.5f,new GoTweenConfig().position(new Vector3(0,165,0),true).setEaseType(GoEaseType.QuintOut));
		});
	}


	public void ShowDialog(string t, float timer, Vector3 pos, Animator anim, string animID,
	                       int orderID = 0)
	{
		string heroname = I2.Loc.ScriptLocalization.Get("Hero/Name_" + DataController.CurrentData.current_hero.heroID, false);
		if(anim != null) anim.SetTrigger(animID);
		GameObject blob = Instantiate(Resources.Load("DialogBlob"), new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
		Vector2[] mpoints = { new Vector2(340,120) };
		blob.GetComponent<BlobController>().INI(new string[] { I2.Loc.ScriptLocalization.Get(t, false).Replace("@n", "\n").Replace("@HERONAME", heroname) }, mpoints, pos,
		                                        BLOBPOINTER.down, orderID, "gui");
		blob.GetComponent<BlobController>().EndByTime(timer);
	}

	/// <summary>
	/// Fades to black and loads the act scene only in the fade callback.
	/// </summary>
	void CloseMenu_Treasury()
	{
		Messenger.Broadcast<System.Action>("CameraBlackFade", LoadMenuHandler);
	}

	public void LoadMenuHandler()
	{
		// Loads the scene named by ActID of the first WorldActInfo whose worldType matches the
		// current world.
		Application.LoadLevel(WorldActInfo.WorldActInfos.Find(_i => _i.worldType == DataController.CurrentData.currentWorldType).ActID);
	}
	
	/// <summary>
	/// Hero clicks count only while no menu is open.
	/// </summary>
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(currentMenu == null)
			{
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				
				// Only colliders tagged hero trigger a dialogue.
				if (Physics.Raycast(ray, out hit, Mathf.Infinity) && hit.collider != null && hit.collider.CompareTag("hero"))
				{
					string dialogueID = string.Empty;
					
					// Act 2 has its own line for the Paladin; an act level outside 0..3 leaves the
					// key empty.
					switch(DataController.CurrentData.gameStatistics.data.actlevel)
					{
					case 0:
						dialogueID = "Treasury/Dialogue0";
						break;
					case 1:
						dialogueID = "Treasury/Dialogue1";
						break;
					case 2:
						if(DataController.CurrentData.current_hero.heroclass != HEROCLASS.Paladin)
						{
							dialogueID = "Treasury/Dialogue2";
						}
						else
						{
							dialogueID = "Treasury/Dialogue2Pal";
						}
						break;
					case 3:
						dialogueID = "Treasury/Dialogue3";
						break;
					}

					// The bubble appears 310 units above and 15 left of the hero, plays the spell
					// trigger, lasts 2 s and uses order 5.
					ShowDialog(dialogueID,2,heroObj.transform.position + new Vector3(-15,310,0),HeroAnimation,"spell",5);
				}
			}
		}
	}
}



/// <summary>
/// Base for the treasury menus; both methods do nothing here, so the controller can call them on
/// any list entry.
/// </summary>
public class TreasuryMenu : MonoBehaviour
{
	public virtual void ShowStats()
	{
		
	}
	
	public virtual void HideStats()
	{
		
	}
}

public class TreasuryRelics : TreasuryMenu
{
	[SerializeField] private GameObject objPrefab;

	/// <summary>
	/// Fifteen relic ids; ShowStats builds one bar per id in this order.
	/// </summary>
	private List<string> ItemRefs = new List<string>(){"BloodStone","Medallion","FarmerHat","Vodoodoll","BootsWing","Demonsheart","MisticCape","Fork","BloodCup","WickedEye","Discount","BlacksmithTools","SummonBook","NeutralMask","InkFlask"};
	
	[SerializeField] private tk2dBaseSprite spr_black;

	[SerializeField] private tk2dTextMesh tmesh_leib;
	[SerializeField] private tk2dTextMesh tmesh_relicsFound;

	[SerializeField] private GameObject objMenu;
	[SerializeField] private Transform obj_bars, obj_content;

	[SerializeField] private tk2dUIScrollableArea scrollableArea;

	/// <summary>
	/// Bars built by the last ShowStats, destroyed at the start of the next.
	/// </summary>
	private List<Transform> barsTransforms = new List<Transform>();

	#region GoTween

	private GoTween tweenBlack;

	#endregion

	/// <summary>
	/// True for 0.4 s after a show begins; ShowStats ignores calls while it is set.
	/// </summary>
	private bool reset;
	/// <summary>
	/// Set on show and cleared only when the hide fade completes, so ShowStats before then hides
	/// instead.
	/// </summary>
	private bool isShowingStats;

	void Start ()
	{

	}
	
	/// <summary>
	/// When already showing, this hides instead. Otherwise it rebuilds the relic bars, dims the
	/// screen to 65% black and accepts calls again after 0.4 s.
	/// </summary>
	public override void ShowStats()
	{
		if(reset)
			return;
		if(isShowingStats)
		{
			HideStats();
			
			return;
		}

		// The scroll content returns to its origin each time the list opens.
		obj_content.localPosition = new Vector3(0,0,0);
		
		TreasuryController.Instance.colliderHero.enabled = false;

		for(int i=0;i<barsTransforms.Count;i++)
		{
			Destroy(barsTransforms[i].gameObject);
		}
		
		barsTransforms.Clear();
		
		reset = true;

		isShowingStats = true;
		
		// Finishes any running hide fade before the new fade-in starts.
		if(tweenBlack != null)
			tweenBlack.complete();
		
		spr_black.color = new Color(0,0,0,0);

		spr_black.gameObject.SetActive(true);
		Go.to(spr_black,0.2f,new GoTweenConfig().colorProp("color",new Color(0,0,0,0.65f),false).setEaseType(GoEaseType.QuadIn));
		
		objMenu.gameObject.SetActive(true);

		for(int i=0;i<ItemRefs.Count;i++)
		{
			string id = ItemRefs[i];

			// Bars step 140 units down from y = 250: index 0 at 250, index 14 at -1710, all at z
			// -1.
			GameObject o = Instantiate(objPrefab, new Vector3(0,250 + i*(-140) ,-1), Quaternion.identity) as GameObject;
			o.transform.parent = obj_bars;
			barsTransforms.Add(o.transform);
			o.GetComponent<TreasuryBarItem>().INI(id);
		}
		
		Go.Wait(this,0.4f,delegate(AbstractGoTween obj)
		{
			reset = false;
		});
	}

	/// <summary>
	/// Re-enables the hero collider, hides the list and fades the dim sprite to transparent over
	/// 0.2 s. currentMenu is cleared at once, but the flags clear only when the fade completes.
	/// </summary>
	public override void HideStats()
	{	
		TreasuryController.Instance.colliderHero.enabled = true;
		
		if(tweenBlack != null)
			tweenBlack.complete();
		
		objMenu.gameObject.SetActive(false);
		
		tweenBlack = Go.to(spr_black,0.2f,new GoTweenConfig().colorProp("color",new Color(1,1,1,0),false).setEaseType(GoEaseType.QuadIn).onComplete(delegate(AbstractGoTween obj)
		                                                                                                                                             {
			reset = false;


			isShowingStats = false;
		}));
		
		TreasuryController.Instance.currentMenu = null;
	}
}

public class TreasuryStatistics : TreasuryMenu
{
	[SerializeField] private Transform menu_transform;

	[SerializeField] private tk2dTextMesh tmesh_name;
	[SerializeField] private tk2dTextMesh tmesh_stats;
	[SerializeField] private tk2dTextMesh tmesh_statsVals;
	[SerializeField] private tk2dTextMesh tmesh_score;

	
	#region HideAndShow
	
	/// <summary>
	/// Set on show and cleared when the hide tween ends; ShowStats while it is set hides instead.
	/// </summary>
	private bool isShowingStats;
	
	#endregion
	

	#region GoTween
	

	private GoTween MenuTransformTween;

	#endregion
	

	#region Protection
	
	/// <summary>
	/// Blocks ShowStats for 0.4 s after a show begins.
	/// </summary>
	private bool reset;
	/// <summary>
	/// Lets a click on empty space close the panel. It is set 0.4 s after showing and cleared on
	/// hide, so clicks inside that window do not close it.
	/// </summary>
	private bool isAvailableToFinish;
	#endregion

	void OnEnable()
	{

	}
	
	void OnDisable()
	{

	}

	/// <summary>
	/// Builds the label column once: the localized Treasury/Stats text is split on '#' and each
	/// part becomes a line.
	/// </summary>
	void Awake()
	{
		tmesh_stats.text = string.Empty;
		
		string[] stats = I2.Loc.ScriptLocalization.Get("Treasury/Stats", false).Split('#');
		
		for(int i=0;i<stats.Length;i++)
		{
			tmesh_stats.text += stats[i] + "\n";
		}
	}

	void Start ()
	{
		
	}
	
	/// <summary>
	/// Toggles like TreasuryRelics.ShowStats. When opening, it renders the stats first and grows
	/// the panel from zero width.
	/// </summary>
	public override void ShowStats()
	{
		if(reset)
			return;
		if(isShowingStats)
		{
			HideStats();

			return;
		}
		
		reset = true;
		
		isShowingStats = true;
		
		RenderStats();
		
		menu_transform.localScale = new Vector3(0,1,1);
		menu_transform.gameObject.SetActive(true);
		
		if(MenuTransformTween != null)
			MenuTransformTween.complete();
		
		// The scale is relative: (0,1,1) plus (1,0,0) ends at (1,1,1) after 0.25 s.
		MenuTransformTween = Go.to(menu_transform,0.25f,new GoTweenConfig().scale(new Vector3(1,0,0),true).setEaseType(GoEaseType.QuintOut));

		Go.Wait(this,0.4f,delegate(AbstractGoTween obj) { isAvailableToFinish = true; });

		Go.Wait(this,0.4f,delegate(AbstractGoTween obj) { reset = false; });
	}
	
	/// <summary>
	/// Shrinks the panel to 0.1 width over 0.25 s, then clears the flags and deactivates it.
	/// Click-to-close and currentMenu are both cleared immediately.
	/// </summary>
	public override void HideStats()
	{
		if(MenuTransformTween != null)	MenuTransformTween.complete();
		
		MenuTransformTween = Go.to(menu_transform,0.25f,new GoTweenConfig().scale(new Vector3(0.1f,1,1),false).setEaseType(GoEaseType.QuintInOut).onComplete
		                                                (delegate(AbstractGoTween obj)
		{
			reset = false;

			isShowingStats = false;
			
			menu_transform.gameObject.SetActive(false);
		}));	

		isAvailableToFinish = false;

		TreasuryController.Instance.currentMenu = null;
	}
	
	/// <summary>
	/// Sums weighted statistics, scales by a death penalty, stores the result as finalScore and
	/// shows it. Example: score 500, 20 kills (200), 1 dungeon (1000), 7 floors (70), 12 gold
	/// (120), 2 red and 1 green crystal (300) and 3 spoils (30) give 2220. With 25 deaths the 0.75
	/// modifier yields 1665.
	/// </summary>
	public int CalculateFinalScore()
	{
		int total = DataController.CurrentData.gameStatistics.data.currentScore;

		total += DataController.CurrentData.gameStatistics.data.monstersKilled * 10;
		total += DataController.CurrentData.gameStatistics.data.dungeonsFinished * 1000;
		total += DataController.CurrentData.gameStatistics.data.floorsCleared * 10;
		// Gold is multiplied by 10 and rounded up to an integer.
		total += Mathf.CeilToInt(DataController.CurrentData.gameStatistics.data.goldEarnedTotal * 10);
		total += DataController.CurrentData.gameStatistics.data.redCrystals * 100;
		total += DataController.CurrentData.gameStatistics.data.greenCrystals * 100;
		total += DataController.CurrentData.gameStatistics.data.spoilsFound * 10;
		
		float modifier = 1;
		// Deaths of 40 or more halve the total, 20 to 39 keep 75%, 10 to 19 keep 90%, and fewer
		// keep all of it.
		if(DataController.CurrentData.gameStatistics.data.deaths >= 40)
		{
			modifier = 0.5f;
		}
		else if(DataController.CurrentData.gameStatistics.data.deaths >= 20)
		{
			modifier = 0.75f;
		}
		else if(DataController.CurrentData.gameStatistics.data.deaths >= 10)
		{
			modifier = 0.9f;
		}
		
		// Rounded up, so any fractional result gains a point.
		int finalScore = Mathf.CeilToInt(total * modifier);
		
		DataController.CurrentData.gameStatistics.data.finalScore = finalScore;
	
		tmesh_score.text = DataController.CurrentData.gameStatistics.data.finalScore.ToString();
		tmesh_score.color = new Color(1,1,1,1);
		
		return finalScore;
	}

	/// <summary>
	/// Writes one value per line beside the Awake labels, then the best hero's name, then the score
	/// line.
	/// </summary>
	void RenderStats()
	{
		tmesh_statsVals.text = string.Empty;
		tmesh_statsVals.text += DataController.CurrentData.gameStatistics.data.monstersKilled + "\n";
		tmesh_statsVals.text += DataController.CurrentData.gameStatistics.data.deaths + "\n";
		tmesh_statsVals.text += DataController.CurrentData.gameStatistics.data.dungeonsFinished + "\n";
		tmesh_statsVals.text += DataController.CurrentData.gameStatistics.data.floorsCleared + "\n";
		tmesh_statsVals.text += DataController.CurrentData.gameStatistics.data.goldEarnedTotal + "\n";
		tmesh_statsVals.text += DataController.CurrentData.gameStatistics.data.spoilsFound + "\n";
		tmesh_statsVals.text += DataController.CurrentData.gameStatistics.data.redCrystals + "\n";
		tmesh_statsVals.text += DataController.CurrentData.gameStatistics.data.greenCrystals + "\n";

		
		// Sorts the stored list ascending in place and takes its smallest entry as the class
		// number; an empty list throws on the index.
		DataController.CurrentData.gameStatistics.data.BestHero.Sort();
		int bestHeroClassNum = DataController.CurrentData.gameStatistics.data.BestHero[0];
		
		// Values 4 and 5 show the name from heroSpecs[0]; values outside 0 to 5 add no line.
		switch(bestHeroClassNum)
		{
			case 0 : tmesh_statsVals.text +=  I2.Loc.ScriptLocalization.Get("Hero/Name_" + HeroSpec.heroSpecs[0].heroID, false) + "\n"; break;
			case 1 : tmesh_statsVals.text +=  I2.Loc.ScriptLocalization.Get("Hero/Name_" + HeroSpec.heroSpecs[1].heroID, false) + "\n"; break;
			case 2 : tmesh_statsVals.text +=  I2.Loc.ScriptLocalization.Get("Hero/Name_" + HeroSpec.heroSpecs[2].heroID, false) + "\n"; break;
			case 3 : tmesh_statsVals.text +=  I2.Loc.ScriptLocalization.Get("Hero/Name_" + HeroSpec.heroSpecs[3].heroID, false) + "\n"; break;
			case 4 : tmesh_statsVals.text +=  I2.Loc.ScriptLocalization.Get("Hero/Name_" + HeroSpec.heroSpecs[0].heroID, false) + "\n"; break;
			case 5 : tmesh_statsVals.text +=  I2.Loc.ScriptLocalization.Get("Hero/Name_" + HeroSpec.heroSpecs[0].heroID, false) + "\n"; break;
		}

		// Unfinished games show a grey placeholder instead of a computed score.
		if(DataController.CurrentData.gameStatistics.data.isGameFinished == false)
		{
			tmesh_score.text = I2.Loc.ScriptLocalization.Get("Treasury/ScoreUnfinished", false);
			tmesh_score.color = new Color(0.65f,0.65f,0.65f,1);
		}
		else
		{
			CalculateFinalScore();
			tmesh_score.text = DataController.CurrentData.gameStatistics.data.finalScore.ToString();
			tmesh_score.color = new Color(1,1,1,1);
		} 
	}

	/// <summary>
	/// A click that hits no collider closes the panel once it is closable.
	/// </summary>
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			if (!Physics.Raycast(ray, out hit, Mathf.Infinity) )
			{
				if(isAvailableToFinish == true)
				{
					HideStats();
				}
			}
		}
	}
}

public class TreasuryWin : TreasuryMenu
{
	[SerializeField] private tk2dBaseSprite spr_bg;
	[SerializeField] private tk2dTextMesh tmesh_text;

	private bool isClicked;
	
	/// <summary>
	/// base.ShowStats does nothing; this activates the object over an opaque black background.
	/// </summary>
	public override void ShowStats()
	{
		base.ShowStats();
		gameObject.SetActive(true);
		spr_bg.color = new Color(0,0,0,1);
	}
	private void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			// isClicked is only ever set to true, so an instance hides at most once.
			if(isClicked)
				return;
			isClicked = true;
			HideStats();
		}
	}
	/// <summary>
	/// Fades background and text to transparent over 1 s. At 1.05 s it broadcasts
	/// ShowStatistics_Treasury and deactivates itself. It leaves currentMenu unchanged.
	/// </summary>
	public override void HideStats()
	{
		base.HideStats();
		
		Go.to(spr_bg,1,new GoTweenConfig().colorProp("color",new Color(1,1,1,0),false).setEaseType(GoEaseType.QuadIn));
		Go.to(tmesh_text,1,new GoTweenConfig().colorProp("color",new Color(1,1,1,0),false).setEaseType(GoEaseType.QuadIn));
		
		Go.Wait(this,1+0.05f,delegate(AbstractGoTween obj)
		{
			Messenger.Broadcast("ShowStatistics_Treasury");
			gameObject.SetActive(false);
		});
	}
}
