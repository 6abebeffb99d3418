/// <summary>
/// Dwarven expedition encounter, listed in every quest pool: the expedition is met and left behind.
/// </summary>
public class QuestDwarvenExpedition : QuestSinglePlot
{
    protected override string PlotKey { get { return "qDwarvenExpedition_plot_0_0"; } }
}
