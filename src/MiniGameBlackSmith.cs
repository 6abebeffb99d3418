/*
 * Runs the blacksmith floor event. INITIALIZE switches to minigame mode and shows a description.
 * It greets the hero from the smith on block [3,2] and wires the smith and block [2,2] to clicks.
 * It also opens the exit door on block [0,2] after a delay. Clicking the smith opens the
 * blacksmith menu, and clicking block [2,2] spends one Meat to spawn BlackSmithMiniGameBar.
 * Entering the exit door clears floor events and, a second later, restores dungeon mode and
 * destroys this object.
 */
using I2.Loc;
using UnityEngine;

public class MiniGameBlackSmith : MiniGameBase
{
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable and on teardown, so it is null whenever no
    /// blacksmith event object is enabled.
    /// </summary>
    public static MiniGameBlackSmith Instance;

    private GameObject objBlacksmith, objQuestion;

    /// <summary>
    /// Picked with Random.Range(0, 3), whose int upper bound is exclusive, so any of the three
    /// greetings can play.
    /// </summary>
    private string[] greetings_sounds = {"Blacksmith/blacksmith_greeting_01", 
                                          "Blacksmith/blacksmith_greeting_02",
                                          "Blacksmith/blacksmith_greeting_03"};
    private string[] idle_sounds = {"Blacksmith/blacksmith_huh_01", 
                                          "Blacksmith/blacksmith_huh_02",
                                          "Blacksmith/blacksmith_huh_03"};
    /// <summary>
    /// Two entries, matched by Random.Range(0, 2) in StartBlackSmithGame so either can play.
    /// </summary>
    private string[] no_sounds = {"Blacksmith/blacksmith_nomoney_02", 
                                         
                                          "Blacksmith/blacksmith_nomoney_03"};


    public MiniGameBlackSmith()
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
        ShowLeib("descr/descr_blacksmithLeib", 1.5f, null);

        Block b = Block.fieldBlocks[3, 2];
        // The smith's click handler is attached only after 0.25 s, so clicks on the smith before
        // then do nothing.
        Go.Wait(this, 0.25f,
            delegate(AbstractGoTween obj)
            {
                b.childObject.ClickEvent += OpenBlacksmithMenu;
            });
        objBlacksmith = b.childObject.gameObject;

        // Returning here also skips the block [2,2] click wiring and the exit door set-up below.
        if (objBlacksmith == null)
        {
            return;
        }
        objQuestion = objBlacksmith.transform.FindChild("Vopros").gameObject;
        // Half the time the smith speaks a greeting with a sound after 0.15 s and the question
        // mark appears at 2 s; otherwise the question mark appears at once.
        if (Random.value >= 0.5f)
        {
            Go.Wait(this, 0.15f,
            delegate(AbstractGoTween obj)
            {
                SetQuote(ScriptLocalization.Get("Dialogs/BlacksmithQuote0"), objBlacksmith);
                SoundManager.PlaySFX(greetings_sounds[Random.Range(0,3)]);
            });
            Go.Wait(this, 2f,
            delegate(AbstractGoTween obj)
            {
                objQuestion.SetActive(true);
            });
        }
        else
        {
            objQuestion.SetActive(true);
        }

        Block a = Block.fieldBlocks[2, 2];
        // Assignment rather than += replaces any handler already on that block.
        a.childObject.ClickEvent = StartBlackSmithGame;

        Block exitBlock = Block.fieldBlocks[0, 2];
        // Subscribed before the door opens at 2.5 s, so the first entry through the door already
        // triggers the teardown.
        exitBlock.childObject.GetComponent<BlockStart>().DoorEntertedEvent += KillBlacksmith;

        Go.Wait(this, 2.5f,
            delegate(AbstractGoTween dObj)
            {
                exitBlock.childObject.GetComponent<BlockStart>().MakeDoorOpen();
            });
    }

    /// <summary>
    /// Floor events are cleared at once; the mode switch and destruction follow one second later.
    /// </summary>
    private void KillBlacksmith()
    {
        GameController.Instance.dungeonLevel.ClearFloorEvents();

        Go.Wait(this, 1f,
            delegate
            {
                KillBlacksmithHandler();
            });
    }

    private void KillBlacksmithHandler()
    {
        GameController.Instance.gameMode = GAMEMODE.dungeon;
        Instance = null;
        Destroy(gameObject);
    }

    private void OpenBlacksmithMenu()
    {
        AdvanceSingleton<GlobalController>.Instance.AddMenu("MenuBlacksmith");
    }

    private void StartBlackSmithGame()
    {
        // With no Meat the smith refuses with a quote and no minigame spawns; otherwise each
        // attempt costs one Meat, so 3 becomes 2.
        if (ObjectHero.Instance.Meat_VALUE == 0)
        {
            SetQuote(ScriptLocalization.Get("Dialogs/BlacksmithQuote1"), objBlacksmith);
            SoundManager.PlaySFX(no_sounds[Random.Range(0, 2)]);
            return;
        }
        ObjectHero.Instance.Meat_VALUE--;
        Instantiate(Resources.Load("BlackSmithMiniGameBar"), new Vector3(0f, 0f, 0f), Quaternion.identity);
    }

    /// <summary>
    /// id is shown as text through SetQuote, so callers pass an already-localized string.
    /// </summary>
    public void Congratulate(string id)
    {
        SoundManager.PlaySFX(idle_sounds[Random.Range(0, 2)]);
        SetQuote(id, objBlacksmith);
    }

    private void Update()
    {
        // Pressing L builds the apprentice quote by putting the localized title in place of "#val"
        // and has the smith say it 0.5 s later.
        if (Input.GetKeyDown(KeyCode.L))
        {
            string code_name = ScriptLocalization.Get("Blacksmith/Apprentice");
            string loc_s = ScriptLocalization.Get("Dialogs/BlacksmithQuote2");
            string tt = loc_s.Replace("#val", code_name);
            Go.Wait(Instance, 0.5f, delegate(AbstractGoTween obj)
            {
                Instance.Congratulate(tt);
            });
        }
    }

    public override void SetQuote(string id, GameObject obj)
    {
       // "#HERONAME" becomes the localization of "Hero/Name_" followed by the current hero's ID.
       string newid1 = id.Replace("#HERONAME", ScriptLocalization.Get("Hero/Name_" + DataController.CurrentData.current_hero.heroID));

        GameObject objBlob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        Vector2[] sizes = { new Vector2(350, 140) };
        // The bubble is 350 by 140, placed 20 units left of and 150 above the target, and points
        // down at it; it closes after 2.75 s.
        objBlob.GetComponent<BlobController>().INI(new[] { newid1 }, sizes, obj.transform.position - new Vector3(20, -150, 0), BLOBPOINTER.down, 0, "gui");
        objBlob.GetComponent<BlobController>().EndByTime(2.75f);
    }
}
