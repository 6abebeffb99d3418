/// <summary>
/// Goblin camp encounter, listed in the forest quest pools: the camp is seen and left behind.
/// </summary>
public class QuestGoblinCamp : QuestSinglePlot
{
    protected override string PlotKey { get { return "qGoblinCamp_plot_0_0"; } }
}
