using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// An encounter that is met and left behind: a single plot step and one button to leave, like
/// QuestLost. Each quest gives the text of its plot.
/// </summary>
public abstract class QuestSinglePlot : QuestParent
{
    /// <summary>
    /// The "dungeonQuests" localization key of the plot's text.
    /// </summary>
    protected abstract string PlotKey { get; }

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
            .AddLocalization("dungeonQuests", PlotKey)
            .AddLayer(0, 0);
    }
}
