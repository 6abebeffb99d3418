/*
 * Runs the gambler's chest game. INITIALIZE sets sharper mode, closes the exit door and shows a
 * description, then PreStart greets from the NPC on block [3,2] and opens the door. Clicking the
 * NPC runs StartGame once; it shows the rules with DropChests as the callback, which puts three
 * chests on blocks [2,1] to [2,3] with the prize in exactly one. OnEnable subscribes to item use
 * and container opening. A lantern makes a filled chest glow, and opening a chest locks out the
 * others, costs a Meat on an empty pick and plays the gambler's reaction. Entering the door tears
 * the event down after a second.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameSharper : MiniGameBase
{

    public static MiniGameSharper Instance;

    /// <summary>
    /// Assigned in PreStart; every later quote, animation and question-mark change goes through
    /// these.
    /// </summary>
    private GameObject objSharperNPC, objQuestion;

    private Animator animSharper;

    /// <summary>
    /// Set by the first DropChests call so the chests drop only once.
    /// </summary>
    private bool canbeClicked;

    /// <summary>
    /// Filled in the order of blocks [2,1], [2,2], [2,3]; the chest handlers index it 0 to 2, so
    /// they expect three entries.
    /// </summary>
    List<Hex_chest> chests = new List<Hex_chest>();

    private SharperFloor FloorData;

    private string[] greetings_sounds = {"Gambler/gambler_greeting_01", 
                                          "Gambler/gambler_greeting_02",
                                          "Gambler/gambler_greeting_03"};
    private string[] chests_sounds = {"Gambler/gambler_chests_01", 
                                          "Gambler/gambler_chests_02",
                                          "Gambler/gambler_chests_03"};
    private string[] loses_sounds = {"Gambler/gambler_loses_01", 
                                          "Gambler/gambler_loses_02",
                                          "Gambler/gambler_loses_03"};
    private string[] wins_sounds = {"Gambler/gambler_wins_01", 
                                          "Gambler/gambler_wins_02",
                                          "Gambler/gambler_wins_03"};

    public override void INITIALIZE(CustomFloorSpec floorSpec)
    {
        GameController.Instance.gameMode = GAMEMODE.sharper;

        Block exitBlock = Block.fieldBlocks[0, 2];
        exitBlock.childObject.GetComponent<BlockStart>().DoorEntertedEvent += KillSharper;
        exitBlock.childObject.GetComponent<BlockStart>().SetDoorToClose();

        ShowLeib("descr/descr_sharperLeib", 1.5f, null);
        // PreStart runs after 1.5 s, the same time the description is shown for.
        Go.Wait(this, 1.5f,
            delegate
            {
                PreStart();
            });
        GameController.Instance.dungeonLevel.EachFloorActions -= floorSpec.InitializeFloor;
        GameController.Instance.dungeonLevel.floor.StartFloorAction -= floorSpec.InitializeFloor;
    }


    private void PreStart()
    {
        Block b = Block.fieldBlocks[3, 2];
        objSharperNPC = b.childObject.gameObject;
        animSharper = objSharperNPC.GetComponentInChildren<Animator>();

        SetQuote("Dialogs/SharperQuote0", objSharperNPC);
        SoundManager.PlaySFX(greetings_sounds[Random.Range(0, 3)]);

        objQuestion = objSharperNPC.transform.FindChild("Vopros").gameObject;
        // The question mark and the NPC click handler both arrive at 1.4 s; the door opens at 1.5
        // s.
        Go.Wait(this, 1.4f,
            delegate(AbstractGoTween obj)
            {
                objQuestion.SetActive(true);
            });

        Go.Wait(this, 1.4f,
            delegate(AbstractGoTween obj)
            {
                b.childObject.ClickEvent += StartGame;
            });

        Go.Wait(this, 1.5f,
            delegate(AbstractGoTween obj)
            {
                OpenDoor();
            });
    }

    private void OpenDoor()
    {
        Block exitBlock = Block.fieldBlocks[0, 2];
        exitBlock.childObject.GetComponent<BlockStart>().DoorEntertedEvent += KillSharper;
        exitBlock.childObject.GetComponent<BlockStart>().MakeDoorOpen();
    }

    private void StartGame()
    {
        objQuestion.SetActive(false);

        ShowLeib("descr/descr_sharper", 7f, DropChests);
        Block b = Block.fieldBlocks[3, 2];
        // Removing the handler keeps a second click on the NPC from starting the game again.
        b.childObject.ClickEvent -= StartGame;
        SoundManager.PlaySFX(chests_sounds[Random.Range(0, 3)]);
    }

    private void DropChests()
    {
        if (canbeClicked)
            return;
        canbeClicked = true;
        // Random.Range with ints excludes the top, so roll is 1, 2 or 3, matching exactly one loop
        // index below.
        int roll = Random.Range(1, 4);

        string[] itemTypes = { "Bucket", "RedCrystall", "GreenCrystall", "LargeGoldenCoin" };
        // The weights go to ExtensionMethods.ReturnRandom, whose returned index picks the prize
        // name from itemTypes, so both arrays must keep the same length.
        float[] itemChances = { 60f, 15f, 10f, 40f };

        int itemType = ExtensionMethods.ReturnRandom(itemChances);

        
            for (int i = 1; i < 4; i++)
            {
                Block b = Block.fieldBlocks[2, i];
                b.SpawnObject("SharperChest", -60, true, string.Empty, DUNGEONBLOCKTYPE.misc);
                Hex_chest chest = b.childObject.GetComponent<Hex_chest>();
                chests.Add(chest);
                // Only the chest whose index equals roll gets the prize; the others get an empty
                // item string. With roll 2 the prize goes to the chest on block [2,2].
                if (i == roll)
                {
                    //fill with reward
                    chest.SetItem(itemTypes[itemType]);
                }
                else
                {
                    chest.SetItem(string.Empty);
                }
                chest.FallChest();
            }

        
    }
    private void KillSharper()
    {
        GameController.Instance.dungeonLevel.ClearFloorEvents();

        Go.Wait(this, 1f,
            delegate
            {
                KillSharperHandler();
            });
    }

    private void KillSharperHandler()
    {
        GameController.Instance.gameMode = GAMEMODE.dungeon;
        Instance = null;
        Destroy(gameObject);
    }

    /// <summary>
    /// Subscriptions live from enable to disable; OnDisable skips removal when
    /// GameController.Instance is already null.
    /// </summary>
    private void OnEnable()
    {
        Instance = this;
        GameController.Instance.GameEventItemUsed += CheckForLantern;
        GameController.Instance.ContainerOpenedEvent += CheckChestOpening;
    }

    private void OnDisable()
    {
        Instance = null;
        if (GameController.Instance != null)
        {
            GameController.Instance.GameEventItemUsed -= CheckForLantern;
            GameController.Instance.ContainerOpenedEvent -= CheckChestOpening;
        }

    }

    private void CheckForLantern(ItemData data)
    {

        // Exact type comparison: only a Lantern itself counts, not a subclass.
        if (data.GetType() != typeof(Lantern))
            return;

        // Before the chests drop, using a lantern does nothing here.
        if (chests.Count == 0)
            return;

        SetQuote("Dialogs/SharperQuote1", objSharperNPC);
        SoundManager.PlaySFX(loses_sounds[2]);

        // Glows the first chest whose GetItem is non-null and stops there.
        for (int i = 0; i < 3; i++)
        {
            if (chests[i].GetItem() != null)
            {
                chests[i].StartGlow();
                break;
            }
        }


    }

    private void CheckChestOpening(ItemData data, ParentObject obj)
    {
        // The opened chest is kept; each other chest has its ChestClickEvent replaced by an empty
        // delegate.
        Hex_chest _chest = obj as Hex_chest;
        for (int i = 0; i < 3; i++)
        {
            if (chests[i] != _chest)
            {
                chests[i].ChestClickEvent = delegate
                {
                };
            }
        }
        // Null data means the opened chest was empty: the hero loses one Meat, the gambler's win
        // sound plays and he plays "player_lost". Otherwise his lose sound plays and he plays
        // "player_win".
        if (data == null)
        {
            ObjectHero.Instance.Meat_VALUE--;
            SoundManager.PlaySFX(wins_sounds[Random.Range(0, 3)]);
            Go.Wait(this, 1f,
                delegate
                {
                    SetQuote("Dialogs/SharperQuote3", objSharperNPC);
                });
            Go.Wait(this, 1f,
                delegate
                {
                    animSharper.SetTrigger("player_lost");
                });
        }
        else
        {
            SoundManager.PlaySFX(loses_sounds[Random.Range(0, 3)]);
            Go.Wait(this, 1f,
                delegate
                {
                    SetQuote("Dialogs/SharperQuote2", objSharperNPC);
                });
            Go.Wait(this, 1f,
                delegate
                {
                    animSharper.SetTrigger("player_win");
                });
        }
        // Two seconds after the opening, each unopened chest shows its contents.
        Go.Wait(this, 2f,
                delegate
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (chests[i] != _chest)
                        {
                            chests[i].ShowItems();
                        }
                    }
                });
    }
}
