/*
 * A map chest tile opens once on a left click. Opening shows the opened sprite and broadcasts
 * "ShowObjectInformer" with itemId and the chest itself. If the tile's lands are still closed, it
 * also subscribes to "chestCellEvent_openLands". When that event later carries this chest, it
 * unsubscribes, marks landsOpen and reveals linkedBlocks. The opened flag goes to the block data
 * through SaveBlockData and comes back in initializeAfterLoad.
 */
using UnityEngine;
using PathologicalGames;

public class MapBlockChest : MapBlock
{

    [SerializeField]
    bool isOpened;

    [SerializeField]
    string itemId;

    Transform Obj;

    protected override void Awake()
    {
        base.Awake();
    }

    void Update()
    {

        // Every chest runs this ray test each frame, and only the tile whose collider is the first
        // hit reacts.
        if (Input.GetMouseButtonDown(0)) // if left button pressed...
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                GameObject obj = hit.collider.gameObject;

                if (obj == gameObject)
                {
                    Click();
                }
            }
        }
    }

    void Click()
    {
        // This makes opening one-shot, so repeated clicks neither re-broadcast nor add another
        // listener.
        if (isOpened)
            return;

        blockSprites[2].SetSprite("chest_opened");
        isOpened = true;

        if (!_mapBlockData.landsOpen)
        {
            // The listener is added before the broadcast, so it is already registered when
            // ShowObjectInformer goes out.
            Messenger.AddListener<MapBlockChest>("chestCellEvent_openLands", new Callback<MapBlockChest>(OpenLandsAfterEvent));
        }
        Messenger.Broadcast<string, MapBlockChest>("ShowObjectInformer", itemId,this);
    }


    void OpenLandsAfterEvent(MapBlockChest _mapBlockChest)
    {
        // The event names one chest, and every other subscribed chest ignores it.
        if (_mapBlockChest != this)
            return;
        Messenger.RemoveListener<MapBlockChest>("chestCellEvent_openLands", new Callback<MapBlockChest>(OpenLandsAfterEvent));
        _mapBlockData.landsOpen = true;
        MapEvents.Instance.RevealBlocks(linkedBlocks);
        
    }

    public override void SaveBlockData()
    {
        _mapBlockData.isChestOpened = isOpened;
    }
    protected override void initializeAfterLoad()
    {
        base.initializeAfterLoad();
        isOpened = _mapBlockData.isChestOpened;
        blockSprites[2].SetSprite(isOpened ? "chest_opened" : "chest_closed");
    }
    public override void ShowUpAnimation(bool playsound = false)
    {
        gameObject.SetActive(true);
        // The tile is lifted 200 units here, and the relative tween below moves it back down to
        // its resting spot.
        _selfTransform.localPosition += new Vector3(0, 200, 0);
        if (playsound)
        {
            string[] all = { "block_fly_01", "block_fly_02", "block_fly_03", "block_fly_04", "block_fly_05" };
            SoundManager.PlaySFX(all[Random.Range(0, all.Length)]);
        }
        for (int i = 0; i < blockSprites.Count; i++)
        {
            // Only alpha is zeroed, so the relative colour tweens that follow raise alpha to 1,
            // 0.5 and 1.
            blockSprites[i].color = new Color(blockSprites[i].color.r, blockSprites[i].color.g, blockSprites[i].color.b, 0);
        }
        Go.to(blockSprites[0], 0.4f, new GoTweenConfig().tk2dColorProp(new Color(0, 0, 0, 1), true).setEaseType(GoEaseType.ExpoOut), true);
        Go.to(blockSprites[1], 0.4f, new GoTweenConfig().tk2dColorProp(new Color(0, 0, 0, 0.5f), true).setEaseType(GoEaseType.ExpoOut), true);
        Go.to(blockSprites[2], 0.4f, new GoTweenConfig().tk2dColorProp(new Color(0, 0, 0, 1), true).setEaseType(GoEaseType.ExpoOut), true);
        Go.to(_selfTransform, 0.6f, new GoTweenConfig().localPosition(new Vector3(0, -200, 0), true).setEaseType(GoEaseType.BackOut), true);
        _mapBlockData.isActivated = true;
        // Shake starts one second after the show-up begins, once the 0.6 s drop has finished.
        if(shaking)
        Go.Wait(this, 1.0f, obj =>{ Shake(); } );
    }
}
