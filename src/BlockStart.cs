/*
 * Runs a dungeon exit door: it builds per-world open and close clip names, shows the closed frame,
 * and sends each click through the swappable ClickEventDoor delegate. On boss floors a click shows
 * a key tip menu until MakeDoorOpen, ExternalOpen, MakeDoorOpenRaw or SetToOpen switch the handler
 * to MoveToNextLevel. On other floors the switch happens by itself after half a second. The
 * alreadyMoved flag blocks clicks for two seconds after InitialAction and again once the level
 * advances. DungeonDoors holds the last enabled instance and is set to null whenever any instance
 * is disabled.
 */
using DG.Tweening;
using UnityEngine;

public class BlockStart : ParentObject {
    /// <summary>
    /// Starts as a no-op so MoveToNextLevel can call it without a null check.
    /// </summary>
    public ParentObject.ObjectCallBack DoorEntertedEvent = (() => { return; });

    private string openDoorID = string.Empty;
    private string closeDoorID = string.Empty;

    [SerializeField]
    private tk2dSpriteAnimator anim_door;

    [SerializeField]
    private tk2dSprite spr_door;

    [SerializeField]
    private tk2dSprite spr_blink;

    /// <summary>
    /// Current click behaviour; the empty lambda makes the door ignore clicks.
    /// </summary>
    public ParentObject.ObjectCallBack ClickEventDoor = (() => { return; });

    public static BlockStart DungeonDoors;

    [SerializeField]
    private Color glowColor;

    bool alreadyMoved = false;

    protected override void Awake() {
        base.Awake();
    }

    protected override void OnEnable() {
        base.OnEnable();
        // A re-enabled door starts locked again, showing the key tip, until InitialAction or an
        // open call replaces the handler.
        ClickEventDoor = FindKeyInfo;
        DungeonDoors = this;
        // For example, a worldType of X gives the clip names X_door_open and X_door_close.
        openDoorID = GameController.Instance.dungeonLevel.worldType + "_door_open";
        closeDoorID = GameController.Instance.dungeonLevel.worldType + "_door_close";
        spr_door.gameObject.SetActive(true);
        spr_door.SetSprite(DungeonLevel.sprCollectionData, anim_door.Sprite.GetSpriteIdByName("door_0"));
    }

    public override void InitialAction(string id = "") {
        spr_blink.color = new Color(1, 1, 1, 0);
        if (GameController.Instance.dungeonLevel.floor.floorType == DUNGEONFLOORTYPE.boss) {
            // On boss floors the closed frame is reset and the door blinks after two seconds, but
            // clicks still show only the key tip.
            Go.Wait(this, 2f, (AbstractGoTween obj) => {
                spr_door.SetSprite(DungeonLevel.sprCollectionData, anim_door.Sprite.GetSpriteIdByName("door_0"));
                BlinkDoor();
            });
            ClickEventDoor = FindKeyInfo;
        } else {
            Go.Wait(this, .5f, (AbstractGoTween obj) => {
                ClickEventDoor = MoveToNextLevel;
            });
        }
        openDoorID = GameController.Instance.dungeonLevel.worldType + "_door_open";
        closeDoorID = GameController.Instance.dungeonLevel.worldType + "_door_close";
        spr_door.SetSprite(DungeonLevel.sprCollectionData, anim_door.Sprite.GetSpriteIdByName("door_0"));
        // Both ClickAction and FindKeyInfo check this flag, so clicks are ignored for the two
        // seconds until the wait clears it.
        alreadyMoved = true;
        Go.Wait(this, 2f, (AbstractGoTween obj) => {
            alreadyMoved = false;
        });
    }
    protected override void OnDisable() {
        base.OnDisable();
        DungeonDoors = null;
    }

    public void BlinkDoor() {
        // Removes any completion handler that EventCloseDoors added, so a close clip finishing
        // later cannot blink a second time.
        anim_door.AnimationCompleted = null;
        // Fades spr_blink from its transparent start up to opaque white and back, in two ping-pong
        // runs of 0.2 seconds each.
        GoTweenConfig blinkConfig = new GoTweenConfig()
           .setEaseType(GoEaseType.QuadIn)
           .setIterations(2, GoLoopType.PingPong)
           .colorProp("color", new Color(1, 1, 1, 1), false);
        GoTween blinkTween = new GoTween(spr_blink, 0.2f, blinkConfig);
        Go.addTween(blinkTween);
    }

    private void EventCloseDoors() {
        anim_door.SetSprite(DungeonLevel.sprCollectionData, anim_door.Sprite.GetSpriteIdByName("door_4"));
        // EventCloseDoorsBlink unsubscribes itself, so the blink runs only once per close.
        anim_door.AnimationCompleted += EventCloseDoorsBlink;
        anim_door.Play(closeDoorID);
    }

    private void EventCloseDoorsBlink(tk2dSpriteAnimator spr, tk2dSpriteAnimationClip clip) {
        anim_door.AnimationCompleted = null;
        GoTweenConfig blinkConfig = new GoTweenConfig()
           .setEaseType(GoEaseType.QuadIn)
           .setIterations(2, GoLoopType.PingPong)
           .colorProp("color", new Color(1, 1, 1, 1), false);
        GoTween blinkTween = new GoTween(spr_blink, 0.2f, blinkConfig);
        Go.addTween(blinkTween);
    }

    public override void OpenAction() {
        base.OpenAction();
    }

    public override void ClickAction() {
        base.ClickAction();
        // base.ClickAction still runs even while clicks are blocked.
        if (alreadyMoved) return;
        ClickEventDoor();
    }
    public void MakeDoorOpen() {
        // Pulses the glow colour twice, then plays the open clip and enables advancing through
        // MakeDoorOpenHandler.
        Go.to(spr_blink, 0.25f, new GoTweenConfig()
            .colorProp("color", glowColor, false)
            .setEaseType(GoEaseType.SineInOut)
            .setIterations(2, GoLoopType.PingPong)
            .onComplete((AbstractGoTween obb) => MakeDoorOpenHandler(null)), true);
    }

    public void SetDoorToClose() {
        spr_door.SetSprite(DungeonLevel.sprCollectionData, anim_door.Sprite.GetSpriteIdByName("door_0"));
        // Only swaps the sprite frame, while MakeDoorClose below plays the close clip instead.
        ClickEventDoor = (() => { return; });
    }

    public void MakeDoorClose() {
        anim_door.Play(closeDoorID);
        ClickEventDoor = (() => { return; });
    }

    public void MakeDoorOpenRaw() {
        ClickEventDoor = MoveToNextLevel;
    }

    void MakeDoorOpenHandler(AbstractGoTween t) {
        anim_door.Play(openDoorID);
        ClickEventDoor = MoveToNextLevel;
    }

    void FindKeyInfo() {
        if (GameController.Instance.gameMode != GAMEMODE.dungeon) return;
        if (alreadyMoved) return;
        AdvanceSingleton<GlobalController>.Instance.AddMenu("tipKeyInfo", null, false, "Menus");
    }

    void MoveToNextLevel() {
        // The flag and handler are set before advancing, so repeated clicks during the floor
        // change cannot call OpenNextFloor again.
        alreadyMoved = true;
        ClickEventDoor = (() => { return; });
        DoorEntertedEvent();
        // Clears the trader data before the next floor opens.
        GameController.Instance.traderItems = null;
        GameController.Instance.amountstraderItems = null;
        GameController.Instance.OpenNextFloor(1);
    }

    public void ExternalOpen() {
        // Works like MakeDoorOpenHandler, but without the glow pulse first.
        anim_door.Play(openDoorID);
        ClickEventDoor = MoveToNextLevel;
    }
    public void SetToOpen() {
        ClickEventDoor = MoveToNextLevel;
    }
}
