/*
 * Runs the grave floor event. INITIALIZE enters minigame mode and raises the hero's morale by 2.
 * It removes the previous floor from the current hero class's FloorDieProgress, then shows the
 * GraveNotify menu after a second in normal mode or when isPax is set. The exit door on block
 * [0,2] opens after 2.5 s. Entering it clears floor events, and a second later returns to dungeon
 * mode and destroys this object.
 */
using UnityEngine;


public class MiniGameGraveFloor : MiniGameBase
{
    public static MiniGameGraveFloor Instance;

    public MiniGameGraveFloor()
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
        ObjectHero.Instance.ChangeMorale(2);
        // Previous floor index, floored at 0: floor 1 gives 0, floor 5 gives 4.
        int lvl = Mathf.Clamp(DungeonLevel.Instance.currentFloor - 1, 0, 99999);
        // Enum.Parse throws if heroID is not a HEROCLASS name.
        DataController.CurrentData.currentDungeonData.FloorDieProgress[
           (HEROCLASS)System.Enum.Parse(typeof(HEROCLASS), DataController.CurrentData.current_hero.heroID)].Remove(lvl);
        //openMENU
        if (GameController.Instance.GameModeType == GameController.GAMEMODETYPE.normal || AdvanceSingleton<GlobalController>.Instance.isPax)
        {
            Go.Wait(this, 1f,
                delegate(AbstractGoTween _obj)
                {
                    AdvanceSingleton<GlobalController>.Instance.AddMenu("GraveNotify", null, true);
                });
        }

        Block exitBlock = Block.fieldBlocks[0, 2];
        exitBlock.childObject.GetComponent<BlockStart>().DoorEntertedEvent += KillGrave;

        Go.Wait(this, 2.5f,
            delegate(AbstractGoTween dObj)
            {
                exitBlock.childObject.GetComponent<BlockStart>().MakeDoorOpen();
            });
    }

    private void KillGrave()
    {
        GameController.Instance.dungeonLevel.ClearFloorEvents();

        Go.Wait(this, 1f,
            delegate
            {
                KillGraveHandler();
            });
    }

    private void KillGraveHandler()
    {
        GameController.Instance.gameMode = GAMEMODE.dungeon;
        Instance = null;
        Destroy(gameObject);
    }
}
