/*
 * A dungeon tower tile turns a configured action name into behaviour. Awake finds this tile's
 * DungeonData entry for the current world by dungeonNameID. It also fills a table from action
 * names to methods. A click runs the action named by OpenActionString, and the one named by
 * OpenAfterLoadActionString runs after load to pick the tower sprite. The open actions record this
 * tile and _id on GlobalController and open a menu. The menu depends on whether the current hero
 * class has cleared the dungeon in heroesProgress. ReRender reveals linked lands once the dungeon
 * is finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using System;

public class MapBlockInfinite : MapBlock
{
    [SerializeField]
    GameObject obj_boss;

    [SerializeField]
    public string OpenActionString = "OpenDungeonLevel";

    [SerializeField]
    public string OpenAfterLoadActionString = "RenderNormalTower";

    [SerializeField]
    public bool isBossTower;

    [SerializeField]
    public string FinishDungeonTreasureID;

    [SerializeField]
    public string dungeonNameID;

    [SerializeField]
    protected int dungeonID;

    [SerializeField]
    List<tk2dBaseSprite> starS;

    bool isClicked;

    [SerializeField]
    string[] fxDeny;

    Dictionary<string, System.Action> blockTowerEvents = new Dictionary<string, System.Action>();

    /// <summary>
    /// The empty body means nothing runs in this tile's show-up tween callback.
    /// </summary>
    protected override void ShowUpEvent(AbstractGoTween g)
    {
    }

    protected override void Awake()
    {
        base.Awake();

        // If no entry matches dungeonNameID, data keeps its prior value, which may be null.
        if (DungeonData.dungeonDatasDict[MapEvents.Instance.worldType].Find(_d => _d.nameID == dungeonNameID) != null)
        {
            data = DungeonData.dungeonDatasDict[MapEvents.Instance.worldType].Find(_d => _d.nameID == dungeonNameID);
        }

        // These five keys are the only accepted values of OpenActionString and
        // OpenAfterLoadActionString, and any other name throws KeyNotFoundException when looked
        // up.
        blockTowerEvents = new Dictionary<string, System.Action>()
        { 
            {"OpenDungeonLevel", () =>
                {
                    DungeonClickedAction();
                }
            },
            {"OpenBossLevel", () =>
                {
                    BossDungeonClickedAction();
                }
            },
            {"OpenInfiniteLevel", () =>
                {
                    OpenInfiniteLevel();
                }
            },
            {"RenderNormalTower", () =>
                {
                    RenderNormalTower();
                }
            },
            {"RenderBossTower", () =>
                {
                    RenderBossTower();
                }
            }
        };

    }

    public void INI()
    {

    }
    // Use this for initialization
    void Start()
    {
        // Dungeon data that already has end events wins; otherwise this tile's inspector list is
        // written into the data. Nothing is written when data is null.
        if (data != null && data.MapEndEventsList != null && data.MapEndEventsList.Count != 0)
        {
            finishActions = data.MapEndEventsList;
        }
        else if (data != null)
        {
            data.MapEndEventsList = finishActions;
        }
    }

    public override void SaveBlockData()
    {
        // Find returns null when no entry matches, and the next line then throws
        // NullReferenceException.
        data = DungeonData.dungeonDatasDict[MapEvents.Instance.worldType].Find(_d => _d.nameID == dungeonNameID);
        data.MapEndEventsList = finishActions;
    }



    void Update()
    {

        if (Input.GetMouseButtonDown(0)) // if left button pressed...
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                GameObject obj = hit.collider.gameObject;

                if (obj == gameObject)
                {
                    // This is a debounce: after a click, further clicks on this tile are ignored
                    // for 0.5 s until the Go.Wait callback clears isClicked.
                    if (isClicked)
                        return;
                    Click();
                    isClicked = true;
                    Go.Wait(this, 0.5f, _o => isClicked = false);
                }
            }
        }
    }



    void Click()
    {
        blockTowerEvents[OpenActionString].Invoke();
    }
    void RenderNormalTower()
    {
        if (data != null)
        {
            // A true entry for the current hero class means that hero has cleared this dungeon, so
            // the broken tower sprite is shown.
            if (data.heroesProgress[DataController.CurrentData.current_hero.heroclass])
            {
                blockSprites[0].SetSprite("block_TowerBroken");
            }
            else
            {
                blockSprites[0].SetSprite("block_Tower");
            }
        }
    }
    /******************
	 * 塔规则:
	 * bosskey有的时候（只有boss未通关时才有）,且boss未通关--boss未开启
	 * bosskey有的时候（只有boss未通关时才有）,且boss通关--boss已经开启
	 * boss未通关  ---塔未摧毁
	 * boss通关 ---塔已经摧毁 
	 * **************/
    void RenderBossTower()
    {
        if (data != null)
        {
            if (data.heroesProgress[DataController.CurrentData.current_hero.heroclass])
            {
                blockSprites[0].SetSprite("block_bossTowerDestroyed");
                blockSprites[1].gameObject.SetActive(false);
              obj_boss.SetActive(false);
            }
            else
            {
                // bossKeys holds one unlock flag per world type, and a missing world gets false
                // here. BossDungeonClickedAction indexes bossKeys directly, so it depends on this
                // entry already existing.
                if (DataController.CurrentData.gameStatistics.data.bossKeys.ContainsKey(DataController.CurrentData.currentWorldType))
                {
                    if (!DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType])
                    {
                        blockSprites[0].SetSprite("block_bossTower");
                    }
                    else
                    {
                        blockSprites[0].SetSprite("block_bossTower_Opened");
                    }
                }
                else
                {
                    DataController.CurrentData.gameStatistics.data.bossKeys.Add(DataController.CurrentData.currentWorldType, false);
                    blockSprites[0].SetSprite("block_bossTower");
                }


                blockSprites[1].gameObject.SetActive(true);

                
            }
        }

    }
    void BossDungeonClickedAction()
    {
        // A locked boss key shows the not-allowed dialog for 2 s with the fxDeny effects, and no
        // menu opens.
        if (!DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType])
        {
            MapEvents.Instance.ShowBossDialog(MapEvents.Instance.textNotAllowedID, 2f, fxDeny);
            return;
        }

        AdvanceSingleton<GlobalController>.Instance.selectedDungeon = this;
        AdvanceSingleton<GlobalController>.Instance.MapBlockTowerIDSelected = _id;

        Hashtable param = new Hashtable();
        param.Add("dID", dungeonID);
        param.Add("dIDName", dungeonNameID);
        param.Add("dungeon", this);

        // The check is negated here, and DungeonClickedAction tests it the other way round, but
        // both send cleared dungeons to menu_finishedDungeon.
        if (!data.heroesProgress[DataController.CurrentData.current_hero.heroclass])
        {
            AdvanceSingleton<GlobalController>.Instance.AddMenu("menu_chooseDungeon", param, true, "Menus");
        }
        else
        {
            AdvanceSingleton<GlobalController>.Instance.AddMenu("menu_finishedDungeon", param, true, "Menus");
        }
    }

    void OpenInfiniteLevel()
    {


        AdvanceSingleton<GlobalController>.Instance.selectedDungeon = this;
        AdvanceSingleton<GlobalController>.Instance.MapBlockTowerIDSelected = _id;

        Hashtable param = new Hashtable();
        param.Add("dID", dungeonID);
        param.Add("dIDName", dungeonNameID);
        param.Add("dungeon", this);
        AdvanceSingleton<GlobalController>.Instance.AddMenu("menu_chooseEndlessMode", param, true, "Menus");


    }

    void DungeonClickedAction()
    {
        

        AdvanceSingleton<GlobalController>.Instance.selectedDungeon = this;
        AdvanceSingleton<GlobalController>.Instance.MapBlockTowerIDSelected = _id;

        Hashtable param = new Hashtable();
        param.Add("dID", dungeonID);
        param.Add("dIDName", dungeonNameID);
        param.Add("dungeon", this);
        // For example, monsterVitalLevel 2 shows the tip_skull menu once. The "tip_threatDungeon"
        // game state is then set true, so later clicks skip the tip.
        if (data.monsterVitalLevel > 1)
        {
            bool alreadyShowed = DataController.CurrentData.GetGameState("tip_threatDungeon", false);
            if (!alreadyShowed)
            {
                AdvanceSingleton<GlobalController>.Instance.AddMenu("tip_skull", null, false, "Menus");
                DataController.CurrentData.SetGameState("tip_threatDungeon", true);
            }
        }
        if (data.heroesProgress[DataController.CurrentData.current_hero.heroclass])
        {
            AdvanceSingleton<GlobalController>.Instance.AddMenu("menu_finishedDungeon", param, true, "Menus");
        }
        else
        {
            AdvanceSingleton<GlobalController>.Instance.AddMenu("menu_chooseDungeon", param, true, "Menus");
        }
    }

    protected override void initializeAfterLoad()
    {
        base.initializeAfterLoad();
        // Data is fetched again here, so the render action uses the entry for the current world.
        data = DungeonData.dungeonDatasDict[MapEvents.Instance.worldType].Find(_d => _d.nameID == dungeonNameID);
        // A null or empty name runs no action, and any other name must be a key in
        // blockTowerEvents.
        if (OpenAfterLoadActionString != null && OpenAfterLoadActionString != string.Empty)
        {
            blockTowerEvents[OpenAfterLoadActionString].Invoke();
        }

    }
    public void ReRevealBlocks()
    {
        MapEvents.Instance.RevealBlocks(linkedBlocks);
    }
    public virtual void ReRender()
    {

        data = DungeonData.dungeonDatasDict[MapEvents.Instance.worldType].Find(_d => _d.nameID == dungeonNameID);
        // Nothing is revealed or saved until the dungeon is finished.
        if (!data.isFinished)
            return;
        // landsOpen makes the reveal happen only once, while SaveMapData still runs on every call
        // for a finished dungeon.
        if (!_mapBlockData.landsOpen)
        {
          
                _mapBlockData.landsOpen = true;
                MapEvents.Instance.RevealBlocks(linkedBlocks);
            
        
        }
        MapEvents.Instance.SaveMapData();
    }
    public void ChangeToOpen()
    {
        blockSprites[1].gameObject.SetActive(false);
        // The first sprite tweens to white and back over two 0.2 s ping-pong legs. The wait below
        // swaps in the opened sprite at 0.2 s, where the first leg ends.
        Go.to(blockSprites[0], 0.2f, new GoTweenConfig().tk2dColorProp(new Color(1, 1, 1, 1), false).setIterations(2, GoLoopType.PingPong).setEaseType(GoEaseType.SineOut), true);
        Go.Wait(this, 0.2f, obj =>
            {
                blockSprites[0].SetSprite("block_bossTower_Opened");
            }
        );
    }
    public override void ShowUpAnimation(bool playsound = false)
    {

        base.ShowUpAnimation(playsound);
    }
}
