/*
 * Opens a quest screen. INI attaches the quest component named by the _questID entry and registers
 * it with the ComponentHandler cache after 0.1 s. When sendMessageTarget is set, it also calls
 * DoSendMessage at 0.1 s, and at 0.4 s it slides the barrel and stone wall in.
 */
using UnityEngine;
using System.Collections;

public class QuestMenu : Menu_base
{
    [SerializeField]
    Transform tr_barell;
    [SerializeField]
    Transform tr_stoneWall;

    protected override void INI(Hashtable h)
    {
        string q_id = (string) h["_questID"];
        Component cm = gameObject.AddComponent(q_id);
        Go.Wait(this, 0.1f, obj =>
        {
            GetComponent<ComponentHandler>().AddCash(cm);
        });

        if (sendMessageTarget != null)
        {
            Go.Wait(this, 0.1f, obj =>
            {
                DoSendMessage();
            });
        }

        Go.Wait(this, 0.4f, obj =>
        {
            ShowMenu();
        });
    }
    void ShowMenu()
    {
        // The true flag makes the offsets relative: the barrel rises 255 units and the wall 175,
        // with the wall starting 0.2 s later.
        Go.to(tr_barell, 0.4f, new GoTweenConfig()
            .localPosition(new Vector3(0, 255, 0), true)
                .setEaseType(GoEaseType.BackOut));
        Go.to(tr_stoneWall, 0.4f, new GoTweenConfig()
            .localPosition(new Vector3(0, 175, 0), true)
                .setEaseType(GoEaseType.BackOut)
                    .setDelay(0.2f));
        SoundManager.PlaySFX("new_quest", false);

    }
    public override void Exit()
    {
        // Re-enables the item and skill buttons before the base exit.
        ControllerItemsMenu.Instance.isButtonBlocked = false;
        ControllerSkills.Instance.isButtonBlocked = false;
        base.Exit();
    }
}
