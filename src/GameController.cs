/*
 * Runs one dungeon session in the game scene. Start builds the level, spawns the hero and
 * schedules a fixed timeline of delayed calls: generate the dungeon, apply buffs, show the floor,
 * fire start and per-floor events, then unpause. OpenNextFloor and OpenNextFloorHandler fade out
 * the board, clear and despawn every block, generate the next floor and replay a shorter version
 * of that timeline. The controller also holds the game event delegates that other objects
 * subscribe to, counts run statistics through its own handlers on those events, and runs the save,
 * retire and scene-change paths that end a run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using PathologicalGames;
using DungelotDataClassLibrary;


public class GameController : MonoBehaviour
{
	/// <summary>
	/// Set in OnEnable and cleared in OnDisable, so it is null outside the enabled lifetime of the
	/// scene controller.
	/// </summary>
	public static GameController                    Instance;
	public bool						                isGamePaused;
	public bool						                isGamePausedOnEvent;
	public bool						                HideOutReward;
	public GAMEMODE					                gameMode;   
	[SerializeField] private LayerMask              mask_block;
	[SerializeField] private tk2dBaseSprite         spr_dungeonFader;
	
	public float	hpUp = 0;
	public float	atUp = 0;
	public float	shUp = 0;
	public float	critUp = 0;

    public int	stats_floorCleared;
	public int	stats_monstersKilled;
	public int	stats_coinsEarned;
	public int	stats_steps;

	public Vector3 KilledPos;


	public string				stats_killedBy = "killedbyNone";
	public int 	goldAmountOnStart;
	
    public enum GAMEMODETYPE
    {
        normal,
        endless
    }
	
    public GAMEMODETYPE GameModeType;

	public DungeonLevel		dungeonLevel;
	public bool				isGameFinished;
	
	[SerializeField] private Transform	parent_heroPlace; 
	public List<ItemData>	spoilItemsID = new List<ItemData>(); 

	
	
	public bool	IsLoaded;
	/// <summary>
	/// Floor divisors for the level-up book, used in order; expStage indexes this array and is
	/// clamped to 0..6, its valid index range.
	/// </summary>
	int[]	expLevels = new int[]{5,10,10,20,20,50,100};
	int 	expStage = 0;

	[SerializeField] private string			 	music_connection;

	public int archersAmount;


	/// <summary>
	/// Counts the floors on which morale was off normal; ResetMorale nudges morale once it reaches
	/// 2 and then sets it back to 0.
	/// </summary>
	int					MoraleTimer=0;
    public string[]		traderItems;
    public int[]		amountstraderItems;
	

	private GameObject	obj_board;

	/// <summary>
	/// Every event starts as an empty delegate, so it can be invoked directly without a null check
	/// even when nothing has subscribed.
	/// </summary>
	public GameCallback<ItemData>		        GameEventItemUsed = delegate(ItemData a) {};
	public GameCallback<ItemData, ParentObject>	ContainerOpenedEvent	= delegate(ItemData a, ParentObject b) {};
	public GameCallback							GameEventInformerCallBack	= delegate() {};
	
	public GameCallback<Achievement>			AchievementFinishedEvent = delegate(Achievement a) {};
	public GameCallback<int>					GetCoinsEvent = delegate (int a){};
	public GameCallback<string>					GatherItemEvent = delegate(string a) {};
	public GameCallback<Block>					OpenBlockEvents	= delegate(Block a) {};//This is called when block is opened 1 time
	public GameCallback							CraftItemEvent	= delegate() {};
	public GameCallback<AchievementType>		GenericAchievementEvent = delegate(AchievementType a) {};
	public GameCallback<Skill>					SkillUseEvents = delegate(Skill a) {};
	public GameCallback<int>					ChangeMoraleEvent = delegate(int a) {};
	public GameCallback							ObjectUsedEvent	= delegate() {};
	public GameCallback<BlockItemBehaviour>		ItemSpawnedEvent = delegate(BlockItemBehaviour a) {};
	public GameCallback							EachFloorEvents	= delegate() {};
	public GameCallback							EndFloorEvents	= delegate() {};
	
	public GameCallback						AwakeGameEvents	= delegate() {};
	public GameCallback						StartGameEvents	= delegate() {};
	public GameCallback<ObjectCore>				CreatureOpenEvent = delegate (ObjectCore a) {};
	public GameCallback							TurnEvent = delegate(){};
	public GameCallback							TurnEventNotAeffectedByBattle = delegate(){};
	
	
	public GameCallback							BlockTap = delegate(){};  
	

	public Action								GameEndLostEvent	= delegate() {};
	public Action								GameEndWinEvent		= delegate () {};
	public Action								GameEndEvent		= delegate() {};
	public Action								KillBossEvent		= delegate() {};



	/// <summary>
	/// Static, so subscribers outlive a scene; OnDisable replaces both with empty delegates to drop
	/// them.
	/// </summary>
	public static GameCallback				BattleTurnEvent	= delegate() {};
	public static GameCallback				BattleTurnEventEnd	= delegate() {};
	

   	
   
	/// <summary>
	/// Replaces the static block-open and creature-create events with empty delegates, so handlers
	/// added before this controller woke are dropped before the new level subscribes.
	/// </summary>
	void Awake()
	{
        
        Block.GlobalBlockOpenEvent	= delegate(Block a){};
        Creature.CreatureCreatEvent			= delegate(Creature a){};
        
		ObjectUsedEvent	= delegate() {};

		Messenger.Broadcast<Action>("ShowLevelLoading",null);
	
	}

	/// <summary>
	/// Subscribes to the options and game-over messages and hooks the statistic handlers; OnDisable
	/// undoes each of these subscriptions.
	/// </summary>
	void OnEnable()
	{
		Messenger.AddListener("event_showGameOptions", event_showGameOptions);	
	    Messenger.AddListener("event_gameOver", event_gameOver);	
	   
        Instance = this;
		if (HpBarManager.Instance != null)
		{
			HpBarManager.Instance.List.Clear();
		}
		
		GameEventItemUsed			= delegate(ItemData a) {};
		ContainerOpenedEvent		= delegate(ItemData a,ParentObject b) {};
		// The statistic handlers are added with += so they sit beside handlers added by other
		// objects; OnDisable removes them again, apart from GetCoinsEvent, which it resets whole.
		GetCoinsEvent += statisticGetCoins;
		OpenBlockEvents += statisticOpenBlocks;
		EachFloorEvents += statistisOpenFloor;
		OpenBlockEvents += Block.CheckSpikes;
		
		AdvanceSingleton<GlobalController>.Instance.LevelSaveController.Initialize();
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("event_showGameOptions", event_showGameOptions);	
	    Messenger.RemoveListener("event_gameOver", event_gameOver);	
	  
        BattleTurnEvent				= delegate() {};
		BattleTurnEventEnd			= delegate() {};
		ObjectCore.OpenActionGlobal					= delegate(ObjectCore args) {};
		ObjectCore.GetDestroyedGlobal                = delegate(ObjectCore args) { };
		ObjectCore.AttackActionGlobal				= delegate(ObjectCore args, ObjectCore args2) {};
		ObjectCore.AttackActionEvent				= delegate() {};
		GetCoinsEvent				= delegate(int a){};
		OpenBlockEvents				-= statisticOpenBlocks;
		EachFloorEvents				-= statistisOpenFloor;  
		OpenBlockEvents             -= Block.CheckSpikes;
		Instance = null;

	}
	

	/// <summary>
	/// The hero prefab is loaded by the resource id of the current hero; a Bard is placed 15 units
	/// further right (x -15 instead of -30).
	/// </summary>
	private void GenerateHero()
	{
		Vector3 spawnPos = new Vector3(-30, 785, -50);
	

	if (DataController.CurrentData.current_hero.heroclass == HEROCLASS.Bard)
	{
		spawnPos = new Vector3(-15, 785, -50);
	}

        

		GameObject obj = Instantiate(Resources.Load(DataController.CurrentData.current_hero.loadResourceID), spawnPos, Quaternion.identity) as GameObject;
		obj.transform.parent = parent_heroPlace;

		// HeroDummy is set up with the hero id before ObjectHero initializes, and the HP bar is
		// set up only after 5 seconds, once the hero exists.
		obj.AddComponent<HeroDummy>().INI(DataController.CurrentData.current_hero.heroID);
		obj.GetComponent<ObjectHero>().INITIALIZE();
		Go.Wait(this, 5f, (AbstractGoTween obj2) =>
		            {
		HeroGui.use.INIBAR();
		}); 
		
	}

	/// <summary>
	/// Only mansion items marked as already owned get their start-of-game event; null dictionary
	/// entries are skipped.
	/// </summary>
	void GetMansionBenefits()
	{
		var itemsToProcess = MansionItem.MansionItemsDict.Values.ToList().FindAll(it => it != null && it.MansionItemStatus == MANSIONITEMSTATUS.alreadyHave);
		for (int i = 0; i < itemsToProcess.Count; i++)
			itemsToProcess[i].GameStartEvent();

	}
	void Start () 
	{
		// The dungeon level is added as a component whose type name comes from the current dungeon
		// data, so that name must match a DungeonLevel subclass.
		new GameObject("DungeonEventsManager").AddComponent<DungeonEventsManager>();
		GameEventInformerCallBack	= delegate() {};
		dungeonLevel = gameObject.AddComponent(DataController.CurrentData.currentDungeonData.nameID) as DungeonLevel;
		SoundManager.PlayConnection(music_connection, false, 0);
		SoundManager.MuteMusic(GlobalData.Instance.isMusicMute);
		SoundManager.MuteSFX(GlobalData.Instance.isSoundMute);
		Block.allBlocks.Clear();
		// The block grid is indexed [Y, X]; it is reallocated empty here and again on each floor
		// change.
		Block.fieldBlocks = new Block[DungeonLevel.YSIZE, DungeonLevel.XSIZE];
		HeroGui.use.RenderFloor(DUNGEONFLOORTYPE.normal);

		((GameObject)new GameObject("AchievementManager")).AddComponent<AchievementManager>();
		AchievementManager.Instance.LoadAchievements();
		

		// IsLoaded records whether this session resumes a saved level; the save controller loads
		// the progress before the dungeon is generated 0.3 s later.
		IsLoaded = AdvanceSingleton<GlobalController>.Instance.LevelSaveController.returnIfLoading();
		
		
		
		GenerateHero();
		
		HeroGui.use.InitializeSkillsGui();
		// The per-floor key handler is hooked only when both the isPax and isBetaKeys flags are
		// set.
		if (AdvanceSingleton<GlobalController>.Instance.isPax)
		{
			if (AdvanceSingleton<GlobalController>.Instance.isBetaKeys)
			{
				GameController.Instance.EachFloorEvents += ShowUpSteamKey;
			}
		}
		
		Go.Wait(this,5.5f,delegate(AbstractGoTween _obj) {
			
			Messenger.Broadcast("StartFallCinematic_Hero");
		});
	
		AdvanceSingleton<GlobalController>.Instance.LevelSaveController.LoadGameProgress();
		
		// The delays below form the start timeline: generate at 0.3 s, awake events and buffs at 1
		// s, save start at 1.5 s, floor shown at 4.5 s, start events at 5.8 s, first floor actions
		// and unpause at 6 s.
		Go.Wait(this,0.3f,delegate(AbstractGoTween _obj) {
			dungeonLevel.GenerateDungeon();
		});
		
		
		

		Go.Wait(this,1f,delegate(AbstractGoTween _obj) {
			AwakeGameEvents.Invoke();
		});
		Go.Wait(this,1f,delegate(AbstractGoTween _obj) {
			AddGlobalBuffs();
			GetMansionBenefits();
		});
		
		Go.Wait(this,4.5f,delegate(AbstractGoTween _obj) {
			SoundManager.PlaySFX("block_fly_02");
		});
		
		
		Go.Wait(this,4.5f,delegate(AbstractGoTween _obj) {
			dungeonLevel.ShowUpFloor();
		});
		
		
		Go.Wait(this,4.6f,delegate(AbstractGoTween _obj) {
			
			
			ExtraObjectsLoad();
			
		});
		
		Go.Wait(this,5.8f,delegate(AbstractGoTween _obj) {
			
			StartGameEvents.Invoke();
			dungeonLevel.StartActions.Invoke();
			
		});
		
		
		Go.Wait(this,6f,delegate(AbstractGoTween _obj) {
			dungeonLevel.EachFloorActions.Invoke();
		});
		
		gameMode = GAMEMODE.dungeon;
		// ResetMorale is hooked only after the first EachFloorActions call at 6 s, so the starting
		// floor never advances the morale timer.
		Go.Wait(this,6.1f,delegate(AbstractGoTween _obj) {
			
			dungeonLevel.EachFloorActions += ResetMorale;
			
		});
		
		// Dungeon events are hooked to EachFloorEvents only at 6.2 s, so the first floor gets
		// none; later floors get them through OpenNextFloorHandler.
		Go.Wait(this,6.2f,delegate(AbstractGoTween _obj) {
			GameController.Instance.EachFloorEvents += DungeonEventsManager.Instance.AddEvent;
		});
		
		Go.Wait(this,6f,delegate(AbstractGoTween obj) {   isGamePaused = false;});
		
		Go.Wait(this,6.3f,delegate(AbstractGoTween _obj) {
				// Seeds the idle check's last mouse position, so CheckTimer does not see a
				// spurious movement on its first frame.
				tmpMousePosition = Input.mousePosition;
				ControllerSkills.Instance.list_btnSkills.ForEach(sk => sk.SetSkillsEnabled());
		});
		
		
		ItemDataDescriptionManager.Instance.RegiesterConditions();
		
		// On a resumed boss floor, other than the grand boss, whose level was already finished,
		// the boss portal is offered again one second later.
		Go.Wait(this,1.5f,delegate(AbstractGoTween obj) {
			AdvanceSingleton<GlobalController>.Instance.LevelSaveController.Start();
			if (dungeonLevel.floor.floorType == DUNGEONFLOORTYPE.boss)
			{
				
				if (!dungeonLevel.GrandBoss)
				{
					Debug.Log(AdvanceSingleton<GlobalController>.Instance.LevelSaveController.data.levelFinished);
					if (AdvanceSingleton<GlobalController>.Instance.LevelSaveController.data.levelFinished)
					{
						Go.Wait(this,1,delegate(AbstractGoTween objj) {
							
							BossController.Instance.AddPortalEvent();
							
						});
					}
				}
			}
		});

	}
	
	
	
	/// <summary>
	/// Advances the level-up stage when the floor number is a multiple of the current divisor.
	/// Example: stage 0 with divisor 5 on floor 5 gives 5 % 5 == 0, so the stage becomes 1 and the
	/// next divisor is 10. Past the last stage the clamp keeps it at 6, reusing 100.
	/// </summary>
	void CheckExperience()
	{
		if ((dungeonLevel.currentFloor % expLevels[expStage]) == 0)
		{
			expStage++;
			expStage = Mathf.Clamp(expStage,0,6);
			
			Go.Wait(this,0.1f,delegate(AbstractGoTween obj) {
				AdvanceSingleton<GlobalController>.Instance.AddMenu("MenuLevelUpBook");
			});
		}
	}
	
	/// <summary>
	/// Global buffs are component type names added to this object, and only when the save data says
	/// start rewards should be given.
	/// </summary>
	private void AddGlobalBuffs()
	{
		if (AdvanceSingleton<GlobalController>.Instance.LevelSaveController.data.giveStartRewards)
		{
			for (int i = 0; i < DataController.CurrentData.gameStatistics.data.ActiveGlobalBuffs.Count; i++)
			{
				gameObject.AddComponent(DataController.CurrentData.gameStatistics.data.ActiveGlobalBuffs[i]);
			}
		}
	}
	
	public void AddBlessingIcons()
	{
		if (DataController.CurrentData.current_hero.HPBLESSING.Count > 0)
		{
			DungeonEventsManager.Instance.AddOtherIcon("descr_blessingHP");
		}
		if (DataController.CurrentData.current_hero.ATBLESSING.Count > 0)
		{
			DungeonEventsManager.Instance.AddOtherIcon("descr_blessingAT");
		}
	}
	
	/// <summary>
	/// Instantiates every extra prefab id the current dungeon data lists; it runs at 4.6 s, after
	/// the floor starts showing.
	/// </summary>
	private void ExtraObjectsLoad()
	{
		var objectsToLoad = DataController.CurrentData.currentDungeonData.ReturnObjectIdsToLoad();
		for (int i = 0; i < objectsToLoad.Count; i++)
		{
			Instantiate(Resources.Load(objectsToLoad[i]));
		}
	}
	
	
	/// <summary>
	/// Runs once per floor. Tavern and grave floors and normal morale do not count. On every second
	/// counted floor, morale moves one step toward the value 2. Example: a morale value of 0
	/// becomes 1 after two counted floors, and 1 more after two further floors.
	/// </summary>
	public void ResetMorale()
	{
		if (ObjectHero.Instance.HeroMorale == MORALE.normal){return;}
		if (dungeonLevel.ReturnFloor().floorType == DUNGEONFLOORTYPE.tavern){return;}
		if (dungeonLevel.ReturnFloor().floorType == DUNGEONFLOORTYPE.grave){return;}
		MoraleTimer++;
		if (MoraleTimer >= 2)
		{
			int morale = (int)ObjectHero.Instance.HeroMorale;
			if (morale < 2)
			{
				ObjectHero.Instance.ChangeMorale(1);
			}
			else
				if (morale > 2)
			{
				ObjectHero.Instance.ChangeMorale(-1);
			}
			
			MoraleTimer = 0;
			
		}
		
		
		
	}
	public	void LoadTutorial()
	{
	}
	
	/// <summary>
	/// The start block is the one whose type char is 'x'; with no such block nothing happens.
	/// </summary>
	public static void StartDungeon()
	{
		var v = Block.allBlocks.Find(item=>item.blockTypeChar == 'x');
		if (v != null)
		{
			Go.Wait(Instance,0.35f,delegate(AbstractGoTween obj) { v.SetStartBlock();});
		}
	}
	
	public static void ShowHeroGuiWrapper()
	{
		HeroGui.use.ShowHeroGui();
	}
	
	/// <summary>
	/// Saves statistics and dungeon data before the fade; LoadMenuHandler then runs as the fade's
	/// callback.
	/// </summary>
	public	void Retire()
	{
		GameStatics.Save();
		DungeonData.Save();
		Messenger.Broadcast<Action>("CameraBlackFade", LoadMenuHandler);

		
	}
	
	public void ShowCaseRetire()
	{
		GameStatics.Save();
		DungeonData.Save();
		Messenger.Broadcast<Action>("CameraBlackFade", LoadBackToScene);
	}
	
	
	/// <summary>
	/// Flags the game as finished and queues the act-end game-over menu for when the map scene
	/// starts, then saves and leaves the same way Retire does.
	/// </summary>
	public void LoadWithActFinishedGame()
	{
		DataController.CurrentData.gameStatistics.data.isGameFinished = true;
		AdvanceSingleton<GlobalController>.Instance.AddStartMapEvent(delegate(WORLDTYPE _obj) {
			AdvanceSingleton<GlobalController>.Instance.ShowActEndGameOverMenu(0.5f);
			});
		GameStatics.Save();
		DungeonData.Save();
		Messenger.Broadcast<Action>("CameraBlackFade", LoadMenuHandler);
	}
	
	public void LoadWithActFinished()
	{
		AdvanceSingleton<GlobalController>.Instance.AddStartMapEvent(delegate(WORLDTYPE _obj) {
			AdvanceSingleton<GlobalController>.Instance.ShowActEndMenu(0.5f);
			});
		
		Messenger.Broadcast<Action>("CameraBlackFade", LoadMenuHandler);
	}
	
	/// <summary>
	/// Fires the global clear event and resets the floor counter before loading the act scene whose
	/// world type matches the current one; that act must be in WorldActInfos for Find to return it.
	/// </summary>
	public void LoadMenuHandler()
	{
		GlobalController.ClearGameEvent.Invoke();
		DungeonLevel.Instance.currentFloor = 0;
		
		Application.LoadLevel(WorldActInfo.WorldActInfos.Find(_i=>_i.worldType == DataController.CurrentData.currentWorldType).ActID);
	}
	
	/// <summary>
	/// Returns unless isPax is set. Otherwise it clears both blessing lists, adds this run's kills
	/// and the floor reached to the dungeon data, saves, deletes the hero's temporary level save
	/// and reloads the scene for the world type.
	/// </summary>
	public void LoadBackToScene()
	{
		if (AdvanceSingleton<GlobalController>.Instance.isPax == false){return;}
		
		GlobalController.ClearGameEvent.Invoke();
		
		DataController.CurrentData.current_hero.ATBLESSING.Clear();
		DataController.CurrentData.current_hero.HPBLESSING.Clear();
		DataController.CurrentData.currentDungeonData.amount_monstersKilled += Instance.stats_monstersKilled;
		// The hero id string is parsed as a HEROCLASS name, so it must match one of the enum's
		// names.
		DataController.CurrentData.currentDungeonData.heroesProgressDieLevel[((HEROCLASS)Enum.Parse(typeof(HEROCLASS), DataController.CurrentData.current_hero.heroID ))] = Instance.dungeonLevel.currentFloor;
		DataController.CurrentData.currentDungeonData.floorsUnlimited = Instance.dungeonLevel.currentFloor;
		DungeonLevel.Instance.currentFloor = 0;
		
		GameStatics.Save();
		DungeonData.Save();
		
		if (ES2.Exists("saveFileTemp_" + DataController.CurrentData.id + ".rw?tag=level_" + DungeonLevel.Instance.nameID +"_" + DataController.CurrentData.current_hero.heroID))
		{
			ES2.Delete("saveFileTemp_" + DataController.CurrentData.id + ".rw?tag=level_" + DungeonLevel.Instance.nameID +"_" + DataController.CurrentData.current_hero.heroID);
		}
		// Only the undead, forest and desert worlds have a scene here; for any other world type no
		// scene is loaded.
		switch (DataController.CurrentData.currentWorldType)
		{
		case WORLDTYPE.undead:
			Application.LoadLevel("game");
			break;
		case WORLDTYPE.forest:		
			Application.LoadLevel("game_forest");
			break;
		case WORLDTYPE.desert:		
			Application.LoadLevel("game_desert");
			break;
		}
		
	}
	
	public void LoadBackToInfinite()
	{
	}
	
	/// <summary>
	/// Fades to black and drops and shrinks the board without changing the floor number;
	/// HideFloorEnd clears the board after the 0.55 s tween.
	/// </summary>
	public void HideFloor()
	{
		
		spr_dungeonFader.color = new Color(0, 0, 0, 0);
		spr_dungeonFader.gameObject.SetActive(true);
		
		
		Go.to(spr_dungeonFader, 0.3f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 1),true).setEaseType(GoEaseType.SineOut));
		
		
		
		Go.to(DungeonLevel.Instance.dungelotBlocksParent, 0.4f, new GoTweenConfig().vector3Prop("position", new Vector3(0, -300, 0),true).setEaseType(GoEaseType.SineOut));
		Go.to(DungeonLevel.Instance.dungelotBlocksParent, 0.4f, new GoTweenConfig().scale(0.8f,false).setEaseType(GoEaseType.SineOut));
		
		
		Go.Wait(this,0.55f,delegate(AbstractGoTween _obj) {
			HideFloorEnd();
			
		});
		
	}
	
	/// <summary>
	/// Each block is despawned one by one before DespawnAll, then the block list and grid are
	/// emptied so later lookups see no stale blocks.
	/// </summary>
	void HideFloorEnd()
	{
		archersAmount = 0;
		RevertBlockPos();

		spr_dungeonFader.color = new Color(spr_dungeonFader.color.r, spr_dungeonFader.color.g, spr_dungeonFader.color.b, 0 );
		spr_dungeonFader.gameObject.SetActive(false);
		
		
		
		
		ObjectMonster.AllMonsterList.Clear();
		for (int i = 0; i < Block.allBlocks.Count; i++)
		{
			PoolManager.Pools["DungeonMisc_pool"].Despawn(Block.allBlocks[i].transform);
		}
		
		System.GC.Collect();
		PoolManager.Pools["DungeonMisc_pool"].DespawnAll();
		
		Block.allBlocks.Clear();
		Block.fieldBlocks = new Block[DungeonLevel.YSIZE,DungeonLevel.XSIZE];
		
	}
	/// <summary>
	/// Blocks the item and skill buttons and pauses on event before the transition, so input is
	/// ignored while the board is replaced. EndFloorEvents fires before the floor number changes by
	/// val, and the new floor is built 0.55 s later once the fade and board tweens end.
	/// </summary>
	public void OpenNextFloor(int val = 1)
	{
		
		
		ControllerItemsMenu.Instance.isButtonBlocked = true;
		ControllerSkills.Instance.isButtonBlocked = true;
		
		Instance.isGamePausedOnEvent = true;
		spr_dungeonFader.gameObject.SetActive(true);
		
		Go.to(spr_dungeonFader, 0.3f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 1),true).setEaseType(GoEaseType.SineOut));
		EndFloorEvents();
		
		
		DungeonLevel.Instance.currentFloor += val;
		SoundManager.PlaySFX("change_floors");
		
		Go.to(DungeonLevel.Instance.dungelotBlocksParent, 0.4f, new GoTweenConfig().vector3Prop("position", new Vector3(0, -300, 0),true).setEaseType(GoEaseType.SineOut));
		Go.to(DungeonLevel.Instance.dungelotBlocksParent, 0.4f, new GoTweenConfig().scale(0.8f,false).setEaseType(GoEaseType.SineOut));
		
		
		Go.Wait(this,0.55f,delegate(AbstractGoTween _obj) {
			OpenNextFloorHandler();
			
		});
		
	}
	
	public void NextLevelQuestTransfer()
	{
	}
	
	public void ShowUpSteamKey()
	{
	}
	
	/// <summary>
	/// Builds the new floor after the fade: resets the board transform, drops per-floor object
	/// handlers and the monster lists, despawns the pool, allocates an empty grid, removes the
	/// fader and generates the floor.
	/// </summary>
	public	void OpenNextFloorHandler()
	{
		archersAmount = 0;
		RevertBlockPos();
	
		
		ObjectUsedEvent = delegate() {  };
		
		ObjectMonster.AllMonsterList.Clear();
		ObjectMonster.ActiveMonster_list.Clear();
		
		System.GC.Collect();
		PoolManager.Pools["DungeonMisc_pool"].DespawnAll();
		
		Block.allBlocks.Clear();
		Block.fieldBlocks = new Block[DungeonLevel.YSIZE,DungeonLevel.XSIZE];
	
		spr_dungeonFader.color = new Color(spr_dungeonFader.color.r, spr_dungeonFader.color.g, spr_dungeonFader.color.b, 0 );
		spr_dungeonFader.gameObject.SetActive(false);
		
		dungeonLevel.GenerateFloor();
		


		
		// Timeline for the new floor: shown at 0.2 s, start actions at 0.9 s, EachFloorEvents at
		// 1.1 s, floor actions at 1.2 s, GUI floor render at 1.35 s, quest check at 1.36 s.
		Go.Wait(this,0.2f,delegate(AbstractGoTween _obj) {
			dungeonLevel.ShowUpFloor();
		});
		Go.Wait(this,0.9f,delegate(AbstractGoTween _obj) {
			
			dungeonLevel.StartActions.Invoke();
		});
		
		Go.Wait(this,1.2f,delegate(AbstractGoTween _obj) {
			dungeonLevel.EachFloorActions.Invoke();
		});
		
		Go.Wait(this,1.1f,delegate(AbstractGoTween _obj) {
			EachFloorEvents.Invoke();
		});
		
		Go.Wait(this,1.35f,delegate(AbstractGoTween _obj) {
			HeroGui.use.RenderFloor(dungeonLevel.ReturnFloor().floorType);
		});
		
		Go.Wait(this,1.36f,delegate(AbstractGoTween obj) {
			ControllerItemsMenu.Instance.isButtonBlocked = true;
			ControllerSkills.Instance.isButtonBlocked = true;
			
			// When a quest is created the buttons stay blocked; only with no quest are they
			// released here. The event pause ends in both cases.
			bool v = QuestManager.Instance.CreateQuest();
			if (v == false)
			{
				ControllerItemsMenu.Instance.isButtonBlocked = false;
				ControllerSkills.Instance.isButtonBlocked = false;
			}
			
			Instance.isGamePausedOnEvent = false;
			if (dungeonLevel.floor.floorType == DUNGEONFLOORTYPE.boss)
			{
				if (!dungeonLevel.GrandBoss)
				{
					if (AdvanceSingleton<GlobalController>.Instance.LevelSaveController.data.levelFinished)
					{
					
						Go.Wait(this,1,delegate(AbstractGoTween objj) {
							
							BossController.Instance.AddPortalEvent();
							
						});
					}
				}
			}
			
			
		});
		
		// Runs at once, not after the timeline, so the floor count rises as soon as the handler
		// starts.
		DataController.CurrentData.gameStatistics.data.floorsCleared++;
		
		HeroGui.use.UnlockBook();
		
	}
	
	/// <summary>
	/// Shows a floor from the given map 0.2 s after removing the fader, without clearing the
	/// current blocks.
	/// </summary>
	public void OpenFloorManual(string[,] map)
	{
		
		spr_dungeonFader.color = new Color(spr_dungeonFader.color.r, spr_dungeonFader.color.g, spr_dungeonFader.color.b, 0 );
		spr_dungeonFader.gameObject.SetActive(false);
		
		Go.Wait(this,0.2f,delegate(AbstractGoTween _obj) {
			dungeonLevel.ShowUpFloor(map);
		});
	}
	
	/// <summary>
	/// Puts the board back where it sits before the hide tween, which moves it by -300 on y and
	/// scales it to 0.8.
	/// </summary>
	private void RevertBlockPos()
	{
		DungeonLevel.Instance.dungelotBlocksParent.position = new Vector3(-3, 65, -300);
		DungeonLevel.Instance.dungelotBlocksParent.localScale = new Vector3(1f, 1f, 1f);
	}
	
	
	
	/// <summary>
	/// If no inventory slot can take the new item, the item is not added anywhere.
	/// </summary>
	public void TryAddItemToInvetory(string id)
	{
		
		ItemData itemLoot = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem(id);
		
		
		ButtonGameItem emptyContainer = ControllerItemsMenu.Instance.checkPossiblePlaceForItem(itemLoot);
		if (emptyContainer != null)
		{
			emptyContainer.AddItem(itemLoot, 1);
		}
	}
	
	public void AddItem()
	{
	}
	
	
	/// <summary>
	/// Runs only when the debugging flag is set; each key applies a test action, such as stat
	/// boosts, skipping floors, adding items or skills, effects or forcing a game end.
	/// </summary>
	void DebugMethod()
	{
		if (!AdvanceSingleton<GlobalController>.Instance.isDebugging){return;}
		
		
		
		if(Input.GetKeyDown(KeyCode.F))
		{
			GlobalData.Instance.betaKeys.Clear();
			for (int i = 0; i < 20; i++)
			{
				AdvanceSingleton<GlobalController>.Instance.StartCoroutine(AdvanceSingleton<GlobalController>.Instance.PostKey(UnityEngine.Random.Range(111111,999999)));
			}
			
		}
		if(Input.GetKeyDown(KeyCode.G))
		{
			GlobalData.Instance.previousRunProgression = 0;
			
			Debug.Log(GlobalData.Instance.betaKeys[0]);
			Debug.Log(GlobalData.Instance.betaKeys[1]);
			AdvanceSingleton<GlobalController>.Instance.AddMenu("MenuEndlessMode", null, false, "Menus");
			
		}
		
		
		if(Input.GetKeyDown(KeyCode.O))
		{
			ObjectHero.Instance.ReturnVital("AT")._maximum = 350;
			ObjectHero.Instance.ReturnVital("AT").BaseValue = 350;
			ObjectHero.Instance.ReturnVital("AT").CurrentValue = 350;
			ObjectHero.Instance.ReturnVital("HP")._maximum = 350;
			ObjectHero.Instance.ReturnVital("HP").BaseValue = 350;
			ObjectHero.Instance.ReturnVital("HP").CurrentValue = 350;
			
			if (AchievementManager.Instance.ActiveAchievements.Count > 0)
			{
				AchievementManager.Instance.ActiveAchievements[0].currentValue += 999;
			}
		}
		
		
		if(Input.GetKeyDown(KeyCode.I))
		{
			ObjectHero.Instance.AddEffect("Blight", 100f,2);
		}
		if(Input.GetKeyDown(KeyCode.U))
		{
			ObjectHero.Instance.ATBuffHandler(10,"data", ObjectCore.BUFFHANDLER.add);
		}
		if(Input.GetKeyDown(KeyCode.Y))
		{
			ObjectHero.Instance.ATBuffHandler(10,"data", ObjectCore.BUFFHANDLER.kill);
		}
		
		if(Input.GetKeyDown(KeyCode.D))
		{
			for (int h = 0; h < AchievementManager.Instance.ActiveAchievements.Count; h++){
				AchievementManager.Instance.ActiveAchievements[h].currentValue += 999;
			}
		}
		if(Input.GetKeyDown(KeyCode.A))
		{
			QuestManager.Instance.CreateQuest();
			
		}
		
		
		if(Input.GetKeyDown(KeyCode.Q))
		{
			
			dungeonLevel.DungeonFinished.Invoke();
		}
		
		if(Input.GetKeyDown(KeyCode.K))
		{
			ObjectHero.Instance.HP_VAL -= 9999;
		}
		
		if(Input.GetKeyDown(KeyCode.N))
		{
			OpenNextFloor(1);
		}
		if(Input.GetKeyDown(KeyCode.M))
		{
			// Jumps by floorAmount - 3 floors at once through the normal transition.
			OpenNextFloor(dungeonLevel.floorAmount - 3);
		}
		if(Input.GetKeyDown(KeyCode.E))
		{
			
			
			ItemData itemLoot = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem("Sera");
			
			
			ButtonGameItem emptyContainer = ControllerItemsMenu.Instance.checkPossiblePlaceForItem(itemLoot);
			if (emptyContainer != null)
			{
				emptyContainer.AddItem(itemLoot, 1);
			}
			
			itemLoot = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem("StoneSharp");
			
			
			emptyContainer = ControllerItemsMenu.Instance.checkPossiblePlaceForItem(itemLoot);
			if (emptyContainer != null)
			{
				emptyContainer.AddItem(itemLoot, 2);
			}
			
			itemLoot = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem("Fork");
			
			
			emptyContainer = ControllerItemsMenu.Instance.checkPossiblePlaceForItem(itemLoot);
			if (emptyContainer != null)
			{
				emptyContainer.AddItem(itemLoot, 2);
			}
		}
			
		if (Input.GetKeyDown(KeyCode.S))
		{
			ControllerSkills.Instance.AddSkillItem(0, 2);
			ControllerSkills.Instance.AddSkillItem(1, 2);
			ControllerSkills.Instance.AddSkillItem(2, 2);
			ControllerSkills.Instance.AddSkillItem(3, 2);
			
			
		}
		
		
		if(Input.GetKeyDown(KeyCode.X))
		{
			AdvanceSingleton<GlobalController>.Instance.ReturnNewItem("GreenCrystall").GlobalAction.Invoke();
			AdvanceSingleton<GlobalController>.Instance.ReturnNewItem("RedCrystall").GlobalAction.Invoke();
		}
		
		
		if (Input.GetKeyDown(KeyCode.C))
		{
			
			DungeonEventsManager.Instance.AddEvent("dEvent_antiMage");
		}
		
		
		if(Input.GetKeyDown(KeyCode.F))
		{
			ObjectHero.Instance.AddEffect("Bleed", 100f,-1);
			
		}
		
		
		
		
		if(Input.GetKeyDown(KeyCode.V))
		{
			
			Go.Wait(this,0.1f,delegate(AbstractGoTween obj) {
				
				AdvanceSingleton<GlobalController>.Instance.AddMenu("MenuLevelUpBook");
			});
		}
		// Raises the same events as a real coin pickup, so the statistic handler counts the 1000
		// coins.
		if (Input.GetKeyDown(KeyCode.B))
		{
			int value = 1000;
			Instance.GatherItemEvent("GoldCoin");
			ObjectHero.Instance.Gold_VALUE += value;
			Instance.GetCoinsEvent(value);
		}
	}
	
	void Update()
	{
		DebugMethod();
	}
	
	float ShowCaseTimer = 25;
	Vector3 tmpMousePosition = new Vector3(0, 0, 0);
	
	/// <summary>
	/// Idle check for the showcase: any mouse movement restarts the 25 s countdown, and when it
	/// runs out the run is retired to a fresh scene through ShowCaseRetire.
	/// </summary>
	private void CheckTimer()
	{
		if (!AdvanceSingleton<GlobalController>.Instance.isPax && AdvanceSingleton<GlobalController>.Instance.isBetaKeys){return;}
		
		if(tmpMousePosition != Input.mousePosition)
		{
			ShowCaseTimer = 25;
			tmpMousePosition = Input.mousePosition;
		}
		
		
		ShowCaseTimer -= Time.deltaTime;//25 sec
		
		if(ShowCaseTimer <= 0){
			ShowCaseRetire();
			ShowCaseTimer = 25;
		}
	}
	public void DropBossChest()
	{
		// The grid is indexed [Y, X], so this is the block at y 3, x 2.
		Block b = Block.fieldBlocks[3, 2];
		b.SpawnObject("chestRedBoss", 40f);
	}
	
	public	void ActivatePortal(){
		Block.fieldBlocks[4, 2].childObject.GetComponent<HexPortal>().ActivatePortal();
	}
	
	public void SpawnLoot(string id, Block b)
	{
		if (id == null || id == string.Empty)
		{
			return;
		}
			
		if (id == "key")
		{
			GameObject obj2 = (GameObject)Instantiate(Resources.Load(id), b.transform.position - new Vector3(0, -90, 1), Quaternion.identity);
			obj2.GetComponent<ParentObject>().InitialAction(string.Empty);
			obj2.transform.parent = b.transform;
			obj2.GetComponent<LayerOrderManager>().ChangeLayer(0, b.currentLayerOrder + 1);
			
		}
		else
		{
			
		string[] _str = id.Split(new string[]{"->"}, StringSplitOptions.None);
		string _mod = id;
		float val = -1;
		if (_str.Length > 1)
		{
			_mod = _str[1].Split('@')[0];
			// The chance is parsed with the invariant culture, so "0.25" reads the same in any
			// locale; the part after "->" must contain "@" and a number.
			val = Convert.ToSingle(_str[1].Split('@')[1], CultureInfo.InvariantCulture);
		}
		
			if (val >= UnityEngine.Random.value)
		{
			GameObject obj2 = (GameObject)Instantiate(Resources.Load(_str[0]), b.transform.position - new Vector3(0, 0, 1), Quaternion.identity);
			obj2.GetComponent<ParentObject>().InitialAction(_mod);
			obj2.transform.parent = b.transform;
			LayerOrderManager _LM = obj2.GetComponent<LayerOrderManager>();
			if (_LM != null)
			{
				_LM.ChangeLayer(0, b.currentLayerOrder + 1);
			}
			
		}
			else
		{
			GameObject obj2 = (GameObject)Instantiate(Resources.Load("block_ash"), b.transform.position - new Vector3(0, 0, 1), Quaternion.identity);
			b.AddTempObject(obj2);
			obj2.GetComponent<LayerOrderManager>().ChangeLayer(0, b.currentLayerOrder + 1);
		}
		}
	
	}
	
	

	
		
	
	void event_showGameOptions(){
		
		AdvanceSingleton<GlobalController>.Instance.AddMenu("GamePauseMenu");
	}
	
	
	void event_gameOver(){
		AdvanceSingleton<GlobalController>.Instance.AddMenu("MenuGameOver", null, false, "Menus");
	}
	
	
	public void event_GameOverWin(){
		AdvanceSingleton<GlobalController>.Instance.AddMenu("MenuGameOverWin", null, false, "Menus");
	}
	
	public void event_GameOverWinEndless(){
		AdvanceSingleton<GlobalController>.Instance.AddMenu("MenuEndlessMode", null, false, "Menus");
	}
	
	
	/// <summary>
	/// Only positive amounts count as coins earned, so spending through this event does not lower
	/// the total.
	/// </summary>
	private void statisticGetCoins(int val)
	{
		if (val > 0)
		{
			stats_coinsEarned += val;
		}
	}
	
	
	
	/// <summary>
	/// Each block-open event counts as one step.
	/// </summary>
	private void statisticOpenBlocks(Block args)
	{
		stats_steps++;
		
	}
	
	private void statistisOpenFloor()
	{
		stats_floorCleared++;
	}
	
	

	
	/// <summary>
	/// Counts the kill for this run and for the saved statistics, then checks whether the floor's
	/// reward is due.
	/// </summary>
	public void GetMonsterKill()
	{
		stats_monstersKilled++;
		DataController.CurrentData.gameStatistics.data.monstersKilled++;
		
		CheckReward();
		
	
	}
	
	/// <summary>
	/// currentFloor is 1-based, so floor n's data is at index n-1. When that floor's monster count
	/// drops to 0 in dungeon mode and it is not the last floor, a blue reward chest appears and
	/// opens on a random opened normal block. Example: with 10 floors on floor 3, floors[2] going
	/// from 1 to 0 spawns the chest.
	/// </summary>
	public void CheckReward()
	{
		
		
		dungeonLevel.floors[dungeonLevel.currentFloor - 1].monsterAmount--;
		if ((dungeonLevel.floors[dungeonLevel.currentFloor - 1].monsterAmount == 0)
		    && (dungeonLevel.floors.Count != dungeonLevel.currentFloor) && (gameMode == GAMEMODE.dungeon))
		{
			List<Block> block_list = Block.allBlocks.FindAll(bl =>  bl.BLOCKTYPE == DUNGEONBLOCKTYPE.normal && bl.BLOCKSTATE == DUNGEONBLOCKSTATE.opened);
			if (block_list != null && block_list.Count > 0)
			{
				Block block = block_list[UnityEngine.Random.Range(0, block_list.Count)];
			
				block.SpawnObject("chestBlueReward", -65f);
				block.childObject.OpenAction();
			}
		}
	}
	
	public void PerformChectAction(ItemData itemLoot)
	{
		itemLoot.GlobalAction.Invoke();
	}
}
