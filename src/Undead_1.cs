/*
 * First regular undead dungeon. Awake sets seven floors with tavern sequence 5 and boss level 6,
 * and hooks start-of-game and per-floor actions. It also adds a random 'o' object symbol, sets the
 * monster counts per stage and wires the win and loss handlers. GenerateDungeon builds floors
 * through the base class, adds an 'E' symbol to one random normal floor and builds the current
 * floor. Each floor start runs the tavern or boss controller only on a floor of that type. On a
 * win, LoadToMenu fades to the menu and queues an armory story dialog the first time.
 */
using UnityEngine;
using System.Collections.Generic;

public class Undead_1 : DungeonLevel
{
	protected override void Awake()
	{
		base.Awake();
		
		sprCollectionData  = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData >("collection_tileset_0");
		
		worldType = WORLDTYPE.undead;
		floorAmount = 7;
		monsterLevel = 1;
		EliteMonsters = 1;
		reward = "TomeOfKnowledge";
		tavernSequence  = 5;
		bossLevel = 6;
		eliteLevel = -10;
		
	
		StartActions += GameController.ShowHeroGuiWrapper;
		
		EachFloorActions += GameController.StartDungeon;
		EachFloorActions += StartTavernEvent;
		EachFloorActions += StartBossFloorEvent;
		
		_defaultMeatValue = 1;
		
		rawSymbolDataList.Add(new ObjectSymbolRawData('o',new Vector2(1,4),new List<int[,]> {ObjectGenerator.bitMask},new char[] { 'x', 'o'},0.5f,false,0));
		
		DungeonLevel.Instance = this;
		
		// Finishing the dungeon calls GameController's win handler; LoadWin and LoadToMenu are
		// both on its win event.
		DungeonFinished += GameController.Instance.event_GameOverWin;
		
		nameID = "undead_1";
		
		GameController.Instance.GameEndLostEvent += LoadLost;
		
		GameController.Instance.GameEndWinEvent += LoadWin;
		GameController.Instance.GameEndWinEvent += LoadToMenu;
		
		dungeonEventIdList = new List<string>() {"dEvent_dark"};
		
		// Cleared first so the four stage counts 2, 4, 3, 2 replace whatever was there.
		MonstersPerStages.Clear();
		MonstersPerStages.Add(2);
		MonstersPerStages.Add(4);
		MonstersPerStages.Add(3);
		MonstersPerStages.Add(2);
		
		blockAppearEffects.Add(new BlockEffects("bat_fly",0.15f));
		
		// Every listed class gets the same reward as the default set above.
		switch(DataController.CurrentData.current_hero.heroclass)
		{
		case HEROCLASS.Paladin : reward = "TomeOfKnowledge"; break;
		case HEROCLASS.Vampire : reward = "TomeOfKnowledge"; break;
		case HEROCLASS.Witch : reward = "TomeOfKnowledge"; break;
		case HEROCLASS.Bard : reward = "TomeOfKnowledge"; break;
		case HEROCLASS.Werewolf : reward = "TomeOfKnowledge"; break;
		case HEROCLASS.Demoness : reward = "TomeOfKnowledge"; break;
		}
		
	}
	
	private void LoadWithoutAnything()
	{
		Messenger.Broadcast<System.Action>("CameraBlackFade", GameController.Instance.LoadMenuHandler);
	}
	
	/// <summary>
	/// Holds the map opening. The first time, it sets the 'ar' menu flag and queues a start dialog
	/// that opens story dialog 1 with the armory button action 0.5 s after it fires. It then fades
	/// to the menu.
	/// </summary>
	public void LoadToMenu()
	{
		MapEvents.HoldMapOpenning = true;

		if(DataController.CurrentData.gameStatistics.data.menuButtonsActivated["ar"] == false)
		{
			DataController.CurrentData.gameStatistics.data.menuButtonsActivated["ar"] = true;
			
			AdvanceSingleton<GlobalController>.Instance.AddStartDialogEvent(delegate
			                                                                (WORLDTYPE _obj)
			{
				Go.Wait(AdvanceSingleton<GlobalController>.Instance,0.5f,delegate(AbstractGoTween obj)
				{
					MapEvents.Instance.ActivateStoryDialog(1,ControllerGlobalMap.Instance.ev_openArmoryMenuButton);
				});
			});
		}
		
		Messenger.Broadcast<System.Action>("CameraBlackFade", GameController.Instance.LoadMenuHandler);
	}
	
	/// <summary>
	/// Returns no reward, whatever the reward field holds.
	/// </summary>
	public override string ReturnReward()
	{
		return string.Empty;
	}
	
	public override void GenerateDungeon()
	{
		base.GenerateDungeon();
		
		// A filtered copy holding only normal floors; the loop runs once, so exactly one of them
		// gets the 'E' symbol.
		List<DungeonFloor> avaibleFloors = new List<DungeonFloor>(floors).FindAll(fl => fl.floorType == DUNGEONFLOORTYPE.normal);

		for(int j = 0; j<1; j++)
		{
			DungeonFloor selectedFloor = avaibleFloors.GetRandomFromList();

			selectedFloor.AddData(new ObjectSymbolRawData('E',new Vector2(1,2),new List<int[,]> {ObjectGenerator.bitMask2},new char[] { 'x', 'p', 'm'},100f,true,5));
		}

		GenerateFloor();
	}
	
	/// <summary>
	/// Runs on every floor start but acts only on tavern floors.
	/// </summary>
	void StartTavernEvent()
	{
		if(floor.floorType == DUNGEONFLOORTYPE.tavern)
			TavernController.Instance.INI();
	}
	
	/// <summary>
	/// Runs on every floor start but acts only on boss floors.
	/// </summary>
	void StartBossFloorEvent()
	{
		if(floor.floorType == DUNGEONFLOORTYPE.boss)
			BossController.Instance.INI();
	}
}
