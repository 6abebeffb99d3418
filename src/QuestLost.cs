/*
 * Runs a one-screen quest: its only plot node takes away one meat and plays the negative sound,
 * and its only button exits the quest.
 */
using UnityEngine;
using System.Collections.Generic;


public class QuestLost : QuestParent
{
    protected override void Awake()
    {
        base.Awake();
    }

    void OnEnable()
    {
        Handler.GetCachedComponent<QuestRenderer>().FadeOUT();
        Handler.GetCachedComponent<QuestRenderer>().ClearDialogButtons();
        INIDIALOGS();
        INIPLOTS();
    }
    void OnSpawned()
    {

    }
    /// <summary>
    /// Empties both tables on despawn rather than on disable. This must run before the next
    /// OnEnable, because Dictionary.Add throws on the existing key 0.
    /// </summary>
    void OnDespawned()
    {
        NodeDialogs.Clear();
        NodePlots.Clear();
    }
    protected override void INIDIALOGS()
    {

        List<QuestNode> _nodes = new List<QuestNode>();
        NodeDialogs.Add(0, _nodes);

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "Continue")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                // QuestActions is fetched through the handler when the button is clicked, not when
                // the node is built.
                Handler.GetCachedComponent<QuestActions>().ExitQuest();
            });
    }

    protected override void INIPLOTS()
    {

        List<QuestNode> _nodes = new List<QuestNode>();
        NodePlots.Add(0, _nodes);

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qLost_plot_0_0")
            .AddLayer(0, 0)
            .AddReward(new QuestNode.QRewardMeat(ADDTYPE.substract, 1))
            .AddSoundEnd("negative_outcome");
    }


    protected override void StartQuest()
    {
        base.StartQuest();
    }
}
