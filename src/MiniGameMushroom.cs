/*
 * Runs the mushroom floor event as a countdown of battle turns. INITIALIZE activates the mushroom
 * monster on block [2,2], plays its appearance, shows a one-time tip, closes the exit door and
 * subscribes MakeTurn to GameController.BattleTurnEvent. Each turn lowers timer and shows it above
 * the hero. At zero the door opens and the mushroom escapes unless it was killed. Killing it opens
 * the door through DieEvent, and entering the door runs KillGame, which destroys the mushroom and
 * later unsubscribes MakeTurn and destroys this object.
 */
using UnityEngine;

public class MiniGameMushroom : MiniGameBase
{
    public static MiniGameMushroom Instance;

    /// <summary>
    /// Turns left before the mushroom escapes; MakeTurn lowers it by one per battle turn.
    /// </summary>
    public int timer = 3;
    private ObjectMonster mushroom;
    private MushroomFloor floorData;

    public MiniGameMushroom()
    {
    }

    private void OnEnable()
    {
        Instance = this;
    }

    private void OnDisable()
    {
        Instance = null;
    }

    public override void INITIALIZE(CustomFloorSpec floorSpec)
    {
        GameController.Instance.gameMode = GAMEMODE.minigame;
		// The shared spec is looked up by id; its tutorial flag is read here and saved once the
		// tip is shown.
		floorData = CustomFloorSpec.allFloorSpecs.Find(fl => fl.id == "MushroomFloorEvent") as MushroomFloor;

        Block b = Block.fieldBlocks[2, 2];
        b.childObject.gameObject.SetActive(true);
        mushroom = b.childObject.GetComponent<ObjectMonster>();
        // The handler goes with the mushroom, which KillGame destroys.
        mushroom.GetDestroyed += delegate { DieEvent(); };
        mushroom.OpenEvent();
        Go.Wait(this, 0.5f,
            delegate(AbstractGoTween obj)
            {
                SoundManager.PlaySFX("boss_mushroom_appear");
                Animator anim = mushroom.GetComponentInChildren<Animator>();
                anim.SetTrigger("grim");
            });
        // While the tip is pending, taps on the mushroom are blocked. After 2 s the flag is
        // cleared and saved so the tip shows only once, the tip menu opens and taps are allowed
        // again.
        if (floorData.isTutorialEnabled)
        {
            mushroom.GetComponent<InputMushroom>().SelfAllowToTap = false;
            Go.Wait(this, 2f,
            delegate(AbstractGoTween obj)
            {
                floorData.isTutorialEnabled = false;
                floorData.SaveData();
                AdvanceSingleton<GlobalController>.Instance.AddMenu("tip_mushroom");
                mushroom.GetComponent<InputMushroom>().SelfAllowToTap = true;
            });
        }
        Block exitBlock = Block.fieldBlocks[0, 2];
        exitBlock.childObject.GetComponent<BlockStart>().DoorEntertedEvent += KillGame;

        // The door stays closed until MakeTurn, EscapedEvent or DieEvent opens it.
        exitBlock.childObject.GetComponent<BlockStart>().MakeDoorClose();

        GameController.BattleTurnEvent += MakeTurn;
        // Removing InitializeFloor from both floor hooks stops either of them from calling it
        // after this point.
        GameController.Instance.dungeonLevel.EachFloorActions -= floorSpec.InitializeFloor;
        GameController.Instance.dungeonLevel.floor.StartFloorAction -= floorSpec.InitializeFloor;
    }

    private void MakeTurn()
    {
        // Starting from 3, the third turn shows 0 and triggers the escape; later turns keep
        // counting below zero while MakeTurn stays subscribed.
        timer--;

        Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText,
            new ShowTextArgs(timer.ToString(),
                ObjectHero.Instance.CenterPointTransform.position + new Vector3(0, 100, 0), TEXTCOLORTYPE.orange,
                "DamageText", gameObject, 1f));
        if (timer <= 0)
        {
            Block exitBlock = Block.fieldBlocks[0, 2];
            Go.Wait(this, 1.3f, delegate(AbstractGoTween obj)
            {
                exitBlock.childObject.GetComponent<BlockStart>().MakeDoorOpen();
            });
            // The escape runs only if the mushroom lacks the killed status; otherwise only the
            // door opens.
            if (!mushroom.ObjectData.EffectStatusList.Contains(MODIFIERTYPE.killed))
            {
                TeleportMushroom();
            }
            else
            {
                Debug.Log("KILLED");
            }
        }
    }

    private void TeleportMushroom()
    {
        // Input is marked uninitialized before the escape animation; 1.3 s later the mushroom
        // shrinks to zero scale over 0.2 s.
        mushroom.GetComponent<InputMushroom>().isInitialized = false;

        Animator anim = mushroom.GetComponentInChildren<Animator>();
        SoundManager.PlaySFX("portal_enter_v2a");
        anim.SetTrigger("escape");

        Go.Wait(this, 1.3f,
            delegate(AbstractGoTween obj)
            {
                Go.to(mushroom.transform, 0.2f, new GoTweenConfig().scale(new Vector3(0f, 0f, 0f)).setEaseType(GoEaseType.SineOut), true);
            });
    }


    private void KillGame()
    {
        GameController.Instance.dungeonLevel.ClearFloorEvents();

        Go.Wait(this, 0.4f,
            delegate
            {
                KillGameHandler();
            });
        // The mushroom is destroyed at once, ahead of the delayed teardown; the checks skip one
        // that is already gone.
        if (mushroom != null && mushroom.gameObject != null)
        {
            Destroy(mushroom.gameObject);
        }
    }

    private void KillGameHandler()
    {
        GameController.BattleTurnEvent -= MakeTurn;
        GameController.Instance.gameMode = GAMEMODE.dungeon;
        Instance = null;
        Destroy(gameObject);
    }

    /// <summary>
    /// EscapedEvent and DieEvent both only open the exit door.
    /// </summary>
    public void EscapedEvent()
    {
        Block exitBlock = Block.fieldBlocks[0, 2];
        exitBlock.childObject.GetComponent<BlockStart>().MakeDoorOpen();
    }

    public void DieEvent()
    {
        Block exitBlock = Block.fieldBlocks[0, 2];
        exitBlock.childObject.GetComponent<BlockStart>().MakeDoorOpen();
    }
}
