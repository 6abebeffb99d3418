/*
 * A portal tile does nothing when clicked until ActivatePortal opens it. Activation shows the
 * portal sprites, starts looping tweens and stores the opened flag in the block data. After load,
 * initializeAfterLoad restores the flag and redraws the open portal. Clicking an open portal
 * broadcasts "CameraBlackFade" with event_globalmap as the callback, and that callback loads the
 * "globalmap" scene.
 */
using UnityEngine;
using PathologicalGames;

public class MapBlockPortal : MapBlock {


    bool isPortalOpened;
    protected override void Awake()
    {
        base.Awake();
    }

    public void ActivatePortal()
    {
        RenderActivatedPortal();
        isPortalOpened = true;
        // SaveBlockData copies the flag into _mapBlockData, so the opened state persists without a
        // separate save call.
        SaveBlockData();
    }
        

    void RenderActivatedPortal()
    {
        blockSprites[0].SetSprite("block_portal");
        blockSprites[2].gameObject.SetActive(true);
        blockSprites[1].gameObject.SetActive(true);
        // Both effect sprites start fully transparent, and the relative tweens below only add
        // alpha.
        blockSprites[2].color = new Color(0, 0, 0, 0);
        blockSprites[1].color = new Color(0, 12.0f / 255.0f, 1, 0);
        Go.to(blockSprites[2], 0.5f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 1), true).setEaseType(GoEaseType.SineIn), true);
        // This tween loops forever, so alpha pulses between 0 and 0.5 every second.
        Go.to(blockSprites[1], 1.0f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 0.5f), true).setEaseType(GoEaseType.SineInOut).setIterations(-1, GoLoopType.PingPong), true);
        // The inner sprite spins a full 360 degrees every 3 s, with no end.
        Go.to(blockSprites[2].transform, 3.0f, new GoTweenConfig().rotation(new Vector3(0, 0, 360), true).setEaseType(GoEaseType.Linear).setIterations(-1), true);

    }
    protected override void initializeAfterLoad()
    {
        base.initializeAfterLoad();
        isPortalOpened = _mapBlockData.isPortalOpened;
        if (_mapBlockData.isPortalOpened)
        {
            RenderActivatedPortal();

        }
    }

    public override void SaveBlockData()
    {
        _mapBlockData.isPortalOpened = isPortalOpened;

    }

    void Click()
    {
        if (!isPortalOpened)
            return;
        Messenger.Broadcast<System.Action>("CameraBlackFade", event_globalmap);
    }
    void event_globalmap()
    {
        Application.LoadLevel("globalmap");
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
                    Click();
                }
            }
        }
    }

}
