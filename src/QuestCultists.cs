/*
 * Builds a two-choice cultist encounter: joining costs 10 HP and raises morale by 3, while
 * declining lowers morale by 3. Both choices go through QuestActions.MOVE to a layer 1 plot rather
 * than exiting at once, and each result then offers Continue to exit. Nodes are rebuilt on each
 * enable and cleared on disable.
 */
using UnityEngine;
using System.Collections.Generic;

using I2.Loc;


public class QuestCultists : QuestParent
{

    
    public QuestCultists() : base() { }

    protected override void Awake()
    {
        base.Awake();
    }

    /* DIALOGS */
    protected void OnEnable()
    {
        // Old buttons are cleared before the nodes are rebuilt.
        Handler.GetCachedComponent<QuestRenderer>().FadeOUT();
        Handler.GetCachedComponent<QuestRenderer>().ClearDialogButtons();
        INIDIALOGS();
        INIPLOTS();
    }
    private void OnSpawned()
    {

    }
    protected void OnDisable()
    {
        // CLEAR EVENTS
        NodeDialogs.Clear();
        NodePlots.Clear();
    }

    void LanternPrice()
    {
    }

    protected override void INIDIALOGS()
    {
        //  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___ 
        //
        // DIALOGS START
        //  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___ 
        QuestActions act = Handler.GetCachedComponent<QuestActions>();

        // Join moves to plot branch 0 and leave to branch 1, so declining still plays out a plot
        // with its morale penalty before the quest exits.
        List<QuestNode> _questNode = new List<QuestNode>();
        NodeDialogs.Add(0,_questNode);
        /*
         * CHOICE1
         * JOIN
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCultists_choice_0_0").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(()=> { act.MOVE(1, 0); });
        /*
         * CHOICE2
         * LEAVE
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCultists_choice_0_1").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(()=> { act.MOVE(1, 1); });

        // Each result branch gets a single Continue that exits the quest.
        _questNode = new List<QuestNode>();
        NodeDialogs.Add(1, _questNode);
        /*
         * CHOICE1
         * JOIN
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Continue").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(() => { act.ExitQuest(); });
        /*
         * CHOICE2
         * LEAVE
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Continue").AddLayer(1, 1).AddColor(HEXCOLORBASE.dark).AddAction(() => { act.ExitQuest(); });

    }
    /*
     * INIT PLOT DESCRIPTION
     */
    protected override void INIPLOTS()
    {
        //  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___ 
        //
        // PLOTS START
        //  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___  ___ 
        
        List<QuestNode> _questNode = new List<QuestNode>();
        NodePlots.Add(0, _questNode);
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCultists_plot_0_0").AddLayer(0, 0);

        _questNode = new List<QuestNode>();
        NodePlots.Add(1, _questNode);
        // Joining pairs a 10 HP subtraction with a +3 morale action and still plays the positive
        // sound.
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCultists_plot_0_1").AddLayer(0, 0).AddReward(new QuestNode.QRewardHP(ADDTYPE.substract, 10)).AddAction(()=> { ObjectHero.Instance.ChangeMorale(3); }).AddSoundEnd("positive_outcome");
        // Declining has no reward, only a -3 morale change through ChangeMorale.
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCultists_plot_0_2").AddLayer(1, 1).AddAction(()=> { ObjectHero.Instance.ChangeMorale(-3); }).AddSoundEnd("negative_outcome");
    }

    protected override void StartQuest()
    {
        base.StartQuest();
    }
}
