/*
 * Drives the alchemist floor event. INITIALIZE sets the game mode, shows the level notice and
 * takes the alchemist from block [3,2]. After 3.5 s it makes the alchemist clickable and opens the
 * door at block [1,2]. If the AlchemistHelp buff is already active, a potion chest drops on block
 * [2,2]; otherwise the alchemist greets the hero and shows a question mark. Clicking opens
 * MenuAlchemist until the buff exists and shows random quotes after that. The menu calls
 * CollectedCoinsReaction when the goal is reached. Entering the door clears floor events and
 * destroys this object one second later.
 */
using UnityEngine;

public class MiniGameAlchemist : MiniGameBase
{
    public static MiniGameAlchemist Instance;

    GameObject objAlchemist;
    GameObject objQuestion;

    string[] greetings_sounds = new string[] { "Alchemist/alchemist_greeting_01", "Alchemist/alchemist_greeting_02", "Alchemist/alchemist_greeting_03" };

    /// <summary>
    /// Instance is live only while enabled, which lets MenuAlchemist reach the running minigame.
    /// </summary>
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
        GameController.Instance.gameMode = GAMEMODE.alchemist;

        ShowLeib("descr/descr_alchemistLevel");

        Block target = Block.fieldBlocks[3, 2];

        objAlchemist = target.childObject.gameObject;
        objQuestion = objAlchemist.transform.FindChild("Vopros").gameObject;

        // The click handler is attached at 3.5 s, the same time the door opens.
        Go.Wait(this, 3.5f, (obj) =>
        {
            target.childObject.ClickEvent += OpenAlchemistMenu;
        });

        if (DataController.CurrentData.gameStatistics.data.ActiveGlobalBuffs.Contains("AlchemistHelp"))
        {

            Go.Wait(this, 2f, (AbstractGoTween obj) =>
            {
                DropChestWithPotion();
            });

            objQuestion.gameObject.SetActive(false);
        }
        else
        {
            Go.Wait(this, 1.75f, (AbstractGoTween obj) =>
            {

                SetQuote("Dialogs/AlchemistQuote0", objAlchemist);

                SoundManager.PlaySFX(greetings_sounds[Random.Range(0, 3)]);

            });

            Go.Wait(this, 3.5f, (AbstractGoTween obj) =>
            {
                objQuestion.SetActive(true);
            });
        }

        Block intoBlock = Block.fieldBlocks[1, 2];

        // The door stays closed from the start until OpenTheDoor runs.
        intoBlock.childObject.GetComponent<BlockStart>().MakeDoorClose();

        Go.Wait(this, 3.5f, (AbstractGoTween obj) =>
        {
            OpenTheDoor();
        });
    }

    void OpenTheDoor()
    {
        Block intoBlock = Block.fieldBlocks[1, 2];

        // The handler is subscribed before the door opens, so no entry is missed.
        intoBlock.childObject.GetComponent<BlockStart>().DoorEntertedEvent += KillAlchemist;

        intoBlock.childObject.GetComponent<BlockStart>().MakeDoorOpen();
    }

    void KillAlchemist()
    {
        GameController.Instance.dungeonLevel.ClearFloorEvents();

        Go.Wait(this, 1f, (_obj) =>
        {
            KillAlchemistHandler();
        });
    }

    void KillAlchemistHandler()
    {
        GameController.Instance.gameMode = GAMEMODE.dungeon;
        // Cleared right away, because Destroy takes effect later and OnDisable would clear it only
        // then.
        Instance = null;
        Destroy(gameObject);
    }

    void OpenAlchemistMenu()
    {
        if (!DataController.CurrentData.gameStatistics.data.ActiveGlobalBuffs.Contains("AlchemistHelp"))
        {
            AdvanceSingleton<GlobalController>.Instance.AddMenu("MenuAlchemist");
            objQuestion.gameObject.SetActive(false);
        }
        else
        {
            // Random index 0..2 picks one of three quotes.
            string[] seq = new string[] { "Dialogs/AlchemistQuote1", "Dialogs/AlchemistQuote3", "Dialogs/AlchemistQuote0" };

            SetQuote(seq[Random.Range(0, 3)], objAlchemist);
        }
    }

    public void CollectedCoinsReaction()
    {
        SetQuote("Dialogs/AlchemistQuote5", objAlchemist);

        Go.Wait(this, 0.5f, (AbstractGoTween obj) =>
        {
            DropChestWithPotion();
        });
    }

    void DropChestWithPotion()
    {
        Block currentBlock = Block.fieldBlocks[2, 2];

        GameObject ob = Instantiate(Resources.Load("Chest_Alchemist"), currentBlock.transform.position + new Vector3(0, 70, 0), Quaternion.identity) as GameObject;

        // The chest becomes the block's child object, runs its initial action and is registered as
        // a temporary object of that block.
        currentBlock.childObject = ob.GetComponent<ParentObject>();

        currentBlock.childObject.InitialAction();

        ob.transform.parent = currentBlock.transform;

        currentBlock.AddTempObject(ob);
    }
}
