/*
 * A quest tile shows a scroll, and a click opens the menu named by questId with this tile under
 * "questBlockID". After one click, further clicks are ignored until UnfinishQuest re-enables them.
 * finish_quest spawns a pickup effect, hides the scroll and saves the quest as finished. On load,
 * both the click action and the scroll's visibility follow isQuestFinished.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;


public class MapBlockQuest : MapBlock
{



    [SerializeField]
	GameObject objScroll;

    [SerializeField]
    string questId;

    Transform Obj;

    System.Action ClickAction;
    protected override void Awake()
    {

        base.Awake();
        bool isfinished = _mapBlockData.isQuestFinished;
        // A finished quest hides the scroll and leaves ClickAction null, which Update checks
        // before calling.
        if (isfinished )
        {
            ClickAction = null;
            objScroll.SetActive(false);
        }
        else
        {
            ClickAction = Click;
            objScroll.SetActive(true);
        }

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

                if (obj == gameObject && ClickAction != null)
                {
                    ClickAction();
                }
            }
        }
    }

    void Click()
    {
        // Clearing the action first stops a second click from opening the menu again while it is
        // up.
        ClickAction = null;

        Hashtable param = new Hashtable();
        param.Add("questBlockID", this);
        AdvanceSingleton<GlobalController>.Instance.AddMenu(questId, param, false, "Menus");

    }


    void OpenLandsAfterEvent(MapBlockChest _mapBlockChest)
    {
        if (_mapBlockChest != this)
            return;
        Messenger.RemoveListener<MapBlockChest>("chestCellEvent_openLands", new Callback<MapBlockChest>(OpenLandsAfterEvent));
        _mapBlockData.landsOpen = true;
        MapEvents.Instance.RevealBlocks(linkedBlocks);
    }
    /// <summary>
    /// 解锁
    /// </summary>
    public void UnfinishQuest()
    {
        ClickAction = Click;
    }
    public void finish_quest()
    {
        // The effect spawns 10 units toward negative z from the scroll, in the "pool_fx" pool.
        PoolManager.Pools["pool_fx"].Spawn("efx_pickItem", objScroll.transform.position - Vector3.forward * 10, Quaternion.identity);
        objScroll.SetActive(false);
        SaveBlockData();
    }
    public override void SaveBlockData()
    {
        
        _mapBlockData.isQuestFinished= true;
    }
    protected override void initializeAfterLoad()
    {
        base.initializeAfterLoad();
        if (!_mapBlockData.isQuestFinished)
        {
            
            ClickAction = Click;
        }
        else
        {
            // A no-op here and null in Awake both make clicks do nothing.
            ClickAction = () => { };
        }
        objScroll.SetActive (_mapBlockData.isQuestFinished ?false:true);
    }
}
