/*
 * Makes a map tile act as a dungeon entrance: a click on its collider runs a named action, chosen
 * by OpenActionString, that opens either the dungeon-choice menu or the finished-dungeon menu, and
 * boss towers first check that the world's boss key is held. Each tower finds its DungeonData by
 * matching dungeonNameID within the list for the current world type. It repeats that lookup in
 * Awake, after load, on save and on re-render, so it keeps following that shared record. After
 * loading, OpenAfterLoadActionString picks a render action that sets the sprites from whether the
 * current hero class has finished the dungeon. ReRender and ChangeToOpen react to progress by
 * revealing linked blocks and animating the boss gate open.
 */
using System;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

using UnityEngine;

public class MapBlockTower : MapBlock
{
    [SerializeField]
    GameObject obj_boss;

    [SerializeField]
    public bool isBossTower = false;

    [SerializeField]
    public string FinishDungeonTreasureID;

    /// <summary>
    /// Key matched against DungeonData.nameID in the current world's list; when nothing matches,
    /// Awake leaves data as it was.
    /// </summary>
    [SerializeField]
    public string dungeonNameID = "";
    [SerializeField]
    protected int dungeonID;
    [SerializeField]
    List<tk2dBaseSprite> starS;
    /// <summary>
    /// Set for 0.5 s after each accepted click, so Update ignores repeat clicks inside that window.
    /// </summary>
    bool isClicked = false;

    // Events
    [SerializeField]
    public string OpenActionString = "OpenDungeonLevel";

    /// <summary>
    /// Key into blockTowerEvents that initializeAfterLoad runs; RenderBossTower suits boss towers
    /// and RenderNormalTower the others.
    /// </summary>
    [SerializeField]
    public string OpenAfterLoadActionString = "RenderNormalTower";
    /// <summary>
    /// Effects passed to the boss dialog that appears when a boss tower is clicked without the
    /// world's boss key.
    /// </summary>
    [SerializeField]
    string[] fxDeny;

    /// <summary>
    /// Maps the serialized action strings to methods; it is rebuilt in Awake so that each delegate
    /// captures this instance.
    /// </summary>
    Dictionary<string, Action> blockTowerEvents = new Dictionary<string, Action>();

    public MapBlockTower() : base()
    {
    }

    protected override void ShowUpEvent(AbstractGoTween g)
    {
        
    }

    protected override void Awake()
    {
        base.Awake();
        // The second lookup runs only when the first finds a match, so an unmatched name leaves
        // data unchanged.
        if (DungeonData.dungeonDatasDict[MapEvents.Instance.worldType].Find(_d => _d.nameID == this.dungeonNameID) != null)
        {
            this.data = DungeonData.dungeonDatasDict[MapEvents.Instance.worldType].Find(_d => _d.nameID == this.dungeonNameID);
        }
        this.blockTowerEvents = new Dictionary<string, Action>()
        {
            {"OpenDungeonLevel", delegate()
            {
                this.DungeonClickedAction();
            }
            },
            {"OpenBossLevel", delegate()
            {
                this.BossDungeonClickedAction();
            }
            },
            {"RenderNormalTower",delegate()
            {
                this.RenderNormalTower();
            }
            },
            {"RenderBossTower", delegate()
            {
                this.RenderBossTower();
            }
            },
        };
    }

    public void INI()
    {
    }

    void Start()
    {
        // Keeps the block's finishActions and the record's MapEndEventsList on one list: a
        // non-empty stored list wins, otherwise the block's serialized list is written into the
        // data so later saves carry it.
        if(this.data != null && this.data.MapEndEventsList != null && this.data.MapEndEventsList.Count != 0)
        {
            this.finishActions = this.data.MapEndEventsList;
        }
        else if (this.data != null)
        {
            this.data.MapEndEventsList = this.finishActions;
        }
    }

    public override void SaveBlockData()
    {
        // Refetches the record before writing, so the list lands in the shared DungeonData for
        // this name.
        data = DungeonData.dungeonDatasDict[MapEvents.Instance.worldType].Find(_d => _d.nameID == this.dungeonNameID);
        data.MapEndEventsList = this.finishActions;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Only the nearest collider under the cursor counts, so a tile hidden behind another
            // collider does not react.
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
            {
                GameObject btnObject = hit.collider.gameObject;
                if (btnObject == this.gameObject)
                {
                    // Example: a click at 0 s is handled, one at 0.3 s is dropped, and one at 0.6
                    // s is handled again because the wait below has cleared the flag.
                    if (isClicked)
                    {
                        return;
                    }
                    this.Click();
                    this.isClicked = true;

                    Go.Wait(this, 0.5f, delegate (AbstractGoTween _o)
                    {
                        this.isClicked = false;
                    });
                }
            }
        }
    }

    void Click()
    {
            this.blockTowerEvents[this.OpenActionString].Invoke();
    }

    void RenderNormalTower()
    {
        if (this.data != null)
        {
            // heroesProgress is indexed by hero class; true means the current hero has cleared
            // this dungeon, so the tower shows as broken.
            if (this.data.heroesProgress[DataController.CurrentData.current_hero.heroclass])
            {
                this.blockSprites[0].SetSprite("block_TowerBroken");
            }
            else
            {
                this.blockSprites[0].SetSprite("block_Tower");
            }
        }
    }

    void RenderBossTower()
    {
        if(this.data != null)
        {
            // When cleared, the tower shows the destroyed sprite and hides both the overlay sprite
            // at index 1 and the boss object.
            if (this.data.heroesProgress[DataController.CurrentData.current_hero.heroclass])
            {
                this.blockSprites[0].SetSprite("block_bossTowerDestroyed");
                this.blockSprites[1].gameObject.SetActive(false);
                this.obj_boss.SetActive(false);
            }
            else
            {
                // bossKeys holds one flag per world; false shows the locked tower and true shows
                // the opened one.
                if(DataController.CurrentData.gameStatistics.data.bossKeys.ContainsKey(DataController.CurrentData.currentWorldType))
                {
                    if (!DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType])
                    {
                        this.blockSprites[0].SetSprite("block_bossTower");
                    }
                    else
                    {
                        this.blockSprites[0].SetSprite("block_bossTower_Opened");
                    }
                }
                else
                {
                    // The first render in a world seeds its key as false, so later lookups in
                    // BossDungeonClickedAction find an entry.
                    DataController.CurrentData.gameStatistics.data.bossKeys.Add(DataController.CurrentData.currentWorldType, false);
                    this.blockSprites[0].SetSprite("block_bossTower");
                }
                
                // The overlay shows in both the locked and the opened state; ChangeToOpen hides it
                // once the key is gained.
                this.blockSprites[1].gameObject.SetActive(true);
            }
        }
    }

    void BossDungeonClickedAction()
    {
        // In debugging mode the key is granted before the check, so the boss tower always opens.
        if (AdvanceSingleton<GlobalController>.Instance.isDebugging)
        {
            DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType] = true;
        }

        if (!DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType])
        {
            // Without the key the player sees the not-allowed dialog, and no menu is opened or
            // tower selected.
            MapEvents.Instance.ShowBossDialog(MapEvents.Instance.textNotAllowedID, 2f, this.fxDeny);
            return;
        }

        // Both selections are stored on GlobalController before the menu is added, so they are
        // already set when the menu opens.
        AdvanceSingleton<GlobalController>.Instance.selectedDungeon = this;
        AdvanceSingleton<GlobalController>.Instance.MapBlockTowerIDSelected = this._id;

        // Menu arguments are the numeric dungeon id, its name key and this tower itself.
        Hashtable t = new Hashtable();
        t.Add("dID", dungeonID);
        t.Add("dIDName", this.dungeonNameID);
        t.Add("dungeon", this);

        // Unfinished dungeons open the choice menu and finished ones the finished menu;
        // DungeonClickedAction makes the same split with the branches swapped.
        if (!data.heroesProgress[DataController.CurrentData.current_hero.heroclass])            
        {
            AdvanceSingleton<GlobalController>.Instance.AddMenu("menu_chooseDungeon", t, true, "Menus");
        } else
        {
            AdvanceSingleton<GlobalController>.Instance.AddMenu("menu_finishedDungeon", t, true, "Menus");
        }
    }

    void DungeonClickedAction()
    {
        AdvanceSingleton<GlobalController>.Instance.selectedDungeon = this;
        AdvanceSingleton<GlobalController>.Instance.MapBlockTowerIDSelected = this._id;

        Hashtable t = new Hashtable();
        t.Add("dID", dungeonID);
        t.Add("dIDName", this.dungeonNameID);
        t.Add("dungeon", this);

        // For dungeons above threat level 1 the skull tip appears once per save, because the
        // game-state flag stops it from showing again.
        if(data.monsterVitalLevel > 1)
        {
            bool hasShown = DataController.CurrentData.GetGameState("tip_threatDungeon",false);
            if( !hasShown )
            {
                AdvanceSingleton<GlobalController>.Instance.AddMenu("tip_skull", null, false, "Menus");
                DataController.CurrentData.SetGameState("tip_threatDungeon", true);
            }
        }

        if (data.heroesProgress[DataController.CurrentData.current_hero.heroclass])
        {
            AdvanceSingleton<GlobalController>.Instance.AddMenu("menu_finishedDungeon", t, true, "Menus");
        } else
        {
            AdvanceSingleton<GlobalController>.Instance.AddMenu("menu_chooseDungeon", t, true, "Menus");
        }
    }

    protected override void initializeAfterLoad()
    {
        base.initializeAfterLoad();
        this.data = DungeonData.dungeonDatasDict[MapEvents.Instance.worldType].Find(delegate (DungeonData _d)
        {
            return _d.nameID == this.dungeonNameID;
        });
        // Rendering waits until loading has filled the record, and the string picks between normal
        // and boss rendering.
        this.blockTowerEvents[this.OpenAfterLoadActionString].Invoke();
    }

    public void ReRevealBlocks()
    {
        MapEvents.Instance.RevealBlocks(this.linkedBlocks);
    }

    public virtual void ReRender()
    {
        this.data = DungeonData.dungeonDatasDict[MapEvents.Instance.worldType].Find(_d => _d.nameID == this.dungeonNameID);

        // An unfinished dungeon changes nothing and saves nothing.
        if(!this.data.isFinished)
        {
            return;
        }

        // landsOpen makes revealing one-time: a later re-render of a finished dungeon skips
        // RevealBlocks but still saves the map.
        if (!this._mapBlockData.landsOpen)
        {
            this._mapBlockData.landsOpen = true;
            MapEvents.Instance.RevealBlocks(this.linkedBlocks);
        }

        MapEvents.Instance.SaveMapData();
    }

    public void ChangeToOpen()
    {
        this.blockSprites[1].gameObject.SetActive(false);
        // Pulses the base sprite toward white and back in two ping-pong iterations of 0.2 s each,
        // about 0.4 s in all.
        Go.to(this.blockSprites[0], 0.2f, new GoTweenConfig().tk2dColorProp( new Color(1, 1, 1, 1), false).setIterations(2, GoLoopType.PingPong).setEaseType(GoEaseType.SineOut), true);
        // The sprite swap at 0.2 s lands on the turn of the pulse.
        Go.Wait(this, 0.2f, delegate(AbstractGoTween obj)
        {
            this.blockSprites[0].SetSprite("block_bossTower_Opened");
        });
        Go.Wait(this, 0.3f, delegate (AbstractGoTween _obj)
        {
            // Each listed world plays its story dialog only if that world's hero is playable;
            // other worlds play none.
            switch (MapEvents.Instance.worldType)
            {
                case WORLDTYPE.undead:
                    if (HeroSpec.heroSpecs.Find(sp => sp.heroID == "Vampire").isAvailableToPlay)
                        MapEvents.Instance.ActivateStoryDialog(5, delegate() { });
                    break;
                case WORLDTYPE.forest:
                    if (HeroSpec.heroSpecs.Find(sp => sp.heroID == "Witch").isAvailableToPlay)
                        MapEvents.Instance.ActivateStoryDialog(2, delegate() { });
                    break;
                case WORLDTYPE.desert:
                    if (HeroSpec.heroSpecs.Find(sp => sp.heroID == "Bard").isAvailableToPlay)
                        MapEvents.Instance.ActivateStoryDialog(2, delegate() { });
                    break;
            }
        });
    }

    public override void ShowUpAnimation(bool playsound = false)
    {
        base.ShowUpAnimation(playsound);
    }
}
