using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Goblin camp encounter, listed in the forest quest pools: the camp is seen and left behind.
/// A single plot step and one button to leave, like QuestLost.
/// </summary>
public class QuestGoblinCamp : QuestParent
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

    void OnDisable()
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
            .AddLocalization("dungeonQuests", "Leave")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                Handler.GetCachedComponent<QuestActions>().ExitQuest();
            });
    }

    protected override void INIPLOTS()
    {
        List<QuestNode> _nodes = new List<QuestNode>();
        NodePlots.Add(0, _nodes);

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qGoblinCamp_plot_0_0")
            .AddLayer(0, 0);
    }

    protected override void StartQuest()
    {
        base.StartQuest();
    }
}
