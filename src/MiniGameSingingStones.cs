/*
 * Runs a memory game with four singing stones. INITIALIZE gives the stones on blocks [1,2], [2,1],
 * [3,2] and [2,3] their colours and sounds. After 3 s CreateSequence builds a random sequence,
 * which CoPlayStones plays before enabling clicks. StoneClicked checks each click against the
 * sequence: clearing a round starts a longer, faster one, and a wrong stone hurts the hero.
 * Clearing the third round spawns a reward chest on block [2,2]. The exit door opens at 2 s, and
 * entering it tears the event down after a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGameSingingStones : MiniGameBase
{

    public static MiniGameSingingStones Instance;
    /// <summary>
    /// Index order is blue 0, green 1, red 2, yellow 3; nodeSequence values index into it.
    /// </summary>
    public List<SingingStone> stones = new List<SingingStone>();
    public List<int> nodeSequence = new List<int>();
    /// <summary>
    /// Sequence length and seconds between notes per round, indexed by currentIndex: round 0 plays
    /// 3 notes 0.9 s apart, round 2 plays 6 notes 0.7 s apart.
    /// </summary>
    private List<int> amounts = new List<int>() { 3, 4, 6 };
    private List<float> speed = new List<float>() { 0.9f, 0.8f, 0.7f };

    /// <summary>
    /// False while a sequence plays and after a round is cleared or failed; CoPlayStones sets it
    /// true.
    /// </summary>
    public bool allowToClick;

    /// <summary>
    /// Round index 0 to 2; reaching 3 means the game is won and StoneClicked ignores further
    /// clicks.
    /// </summary>
    public int currentIndex;

    /// <summary>
    /// Position in nodeSequence that the next click must match; reset to 0 after each playback.
    /// </summary>
    private int currentTurn;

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
        Block b = Block.fieldBlocks[1, 2];
        SingingStone spoilsData = b.childObject.GetComponent<SingingStone>();
        spoilsData.stoneColor = SingingStone.STONECOLOR.blue;
        spoilsData.sfx = "singing_stones_blue_v2";
        stones.Add(spoilsData);
        b = Block.fieldBlocks[2, 1];
        spoilsData = b.childObject.GetComponent<SingingStone>();
        spoilsData.stoneColor = SingingStone.STONECOLOR.green;
        spoilsData.sfx = "singing_stones_green_v2";
        stones.Add(spoilsData);
        b = Block.fieldBlocks[3, 2];
        spoilsData = b.childObject.GetComponent<SingingStone>();
        spoilsData.stoneColor = SingingStone.STONECOLOR.red;
        spoilsData.ChangeLayerOrder(19);
        spoilsData.sfx = "singing_stones_red_v2";
        stones.Add(spoilsData);
        b = Block.fieldBlocks[2, 3];
        spoilsData = b.childObject.GetComponent<SingingStone>();
        spoilsData.stoneColor = SingingStone.STONECOLOR.yellow;
        spoilsData.sfx = "singing_stones_yellow_v2";
        stones.Add(spoilsData);
        Go.Wait(this, 1f,
            delegate
            {
                ShowLeib("descr/descr_singingStonesTut", 1.5f, null);
            });
        Go.Wait(this, 3f,
            delegate
            {
                CreateSequence();
            });
        Block exitBlock = Block.fieldBlocks[0, 2];
        exitBlock.childObject.GetComponent<BlockStart>().DoorEntertedEvent += KillGame;
        Go.Wait(this, 2f,
            delegate
            {
                exitBlock.childObject.GetComponent<BlockStart>().ExternalOpen();
            });
    }

    private void CreateSequence()
    {
        nodeSequence.Clear();
        for (int i = 0; i < amounts[currentIndex]; i++)
        {
            // Random.Range(0, 4) yields 0 to 3, one of the four stones; repeats are allowed.
            nodeSequence.Add(Random.Range(0, 4));
        }
        StartCoroutine(CoPlayStones());
    }

    IEnumerator CoPlayStones()
    {
        allowToClick = false;
        foreach (int nodeID in nodeSequence)
        {
            stones[nodeID].SingStone();
            yield return new WaitForSeconds(speed[currentIndex]);
        }
        // Waits one frame after the last note before resetting the turn and enabling clicks.
        yield return 0;
        currentTurn = 0;
        allowToClick = true;
    }

    public void StoneClicked(int id)
    {
        if (currentIndex == 3)
        {
            return;
        }
        if (!allowToClick)
        {
            return;
        }
        // The final note is checked first. In a 3-note round, correct clicks at turns 0 and 1
        // advance currentTurn, and a correct click at turn 2 (Count 3 equals 2 + 1) clears the
        // round.
        if (nodeSequence.Count == currentTurn + 1 && id == nodeSequence[currentTurn])
        {
            allowToClick = false;
            currentIndex++;
            if (currentIndex == 3)
            {
                WinSingingStones();
                return;
            }
            // The next, longer sequence is built 1.5 s later, once the description has shown.
            ShowLeib("descr/descr_singingStonesNext", 1.5f, null);
            Go.Wait(this, 1.5f, delegate
            {
                CreateSequence();
            });
            return;
        }
        // A correct non-final click advances the turn; any wrong stone fails the attempt.
        if (id == nodeSequence[currentTurn])
        {
            currentTurn++;
        }
        else
        {
            ShowLeib("descr/descr_singingStonesFailed", 1.5f, null);
            // The penalty is timed on the GlobalController instance rather than this object. After
            // 1 s the hero takes 5 physical damage, a hit effect spawns and all four stones sing.
            Go.Wait(AdvanceSingleton<GlobalController>.Instance, 1, delegate(AbstractGoTween obj)
            {
                SoundManager.PlaySFX("singing_stones_fail_v2");
                ObjectHero.Instance.RecieveDamageAction(new AttackData(5f, ELEMENT.phys, 0f,
                    new List<MODIFIERTYPE> {MODIFIERTYPE.none}));
                Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs("2D_DarkHit_01", string.Empty, ObjectHero.Instance.CenterPointTransform.position, Quaternion.identity));
                for (int i = 0; i < 4; i++)
                {
                    stones[i].SingStone();
                }
            });
            // Clicks are blocked from the moment of the mistake, before the delayed penalty plays.
            allowToClick = false;
            return;
        }
    }

    private void Update()
    {

    }

    private void WinSingingStones()
    {
        // The reward chest is created 70 units above block [2,2], becomes that block's
        // childObject, runs InitialAction, is parented to the block and registered with
        // AddTempObject.
        Block b = Block.fieldBlocks[2, 2];
        GameObject chest = Instantiate(Resources.Load("chestBlueSingStones"), b.transform.position + new Vector3(0,70,0), Quaternion.identity) as GameObject;
        b.childObject = chest.GetComponent<ParentObject>();
        b.childObject.InitialAction();
        chest.transform.parent = b.transform;
        b.AddTempObject(chest);
    }


    private void KillGame()
    {
        GameController.Instance.dungeonLevel.ClearFloorEvents();

        Go.Wait(this, 1f,
            delegate
            {
                KillGameHandler();
            });
    }

    private void KillGameHandler()
    {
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
