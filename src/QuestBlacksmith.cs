/*
 * Offers one trade: handing over an IronIngot moves to a plot that rewards an item from ItemRefs,
 * while Leave exits. The ingot is removed by a second action chained onto the same choice, and the
 * single result plot then offers only Leave. Nodes are rebuilt on each enable and cleared on
 * disable.
 */
using UnityEngine;
using System.Collections.Generic;

using I2.Loc;


public class QuestBlacksmith : QuestParent
{

        /// <summary>
        /// Pool of weapon and shield ids for the reward; the value strings are read by
        /// QuestNodeRewardItemArgs.
        /// </summary>
        Dictionary<string, string> ItemRefs = new Dictionary<string, string>()
        {
            {"ShieldElemental","15_1_1"},
            {"ThrowingKnife","30_1_5"},
            {"MagicWand","30_1_1"},
            {"IronShield","25_1_1"},
            {"SmallBuckler","35_1_1"},
            {"ShieldSpike","25_1_1"}
            };

    public QuestBlacksmith() : base() { }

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

    /* EXIT SUBSCRIBE */
    protected void OnDisable()
    {
        // CLEAR EVENTS
        NodeDialogs.Clear();
        NodePlots.Clear();
    }

    /*
     * LANTERN DIALOG PRICE
     */
    void LanternPrice()
    {
    }

    protected override void INIDIALOGS()
    {
        QuestActions act = Handler.GetCachedComponent<QuestActions>();

        // The first choice is gated on one IronIngot, and its added REMOVEITEM action takes that
        // ingot out of the item menu before branch 0 is reached.
        List<QuestNode> _questNode = new List<QuestNode>();
        NodeDialogs.Add(0, _questNode);
        /*
         * INVESTIGATE
         * 
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qBlacksmith_choice_0_0").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(()=> { act.MOVE(1, 0); }).AddRequirement(new QuestNode.QRequirementsItem(new QuestNodeItemRequirements("IronIngot", 1)))
            .AddAction(()=> { act.REMOVEITEM("IronIngot", 1); });
        /*
         * LEAVE
         * 
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Leave").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(()=> { act.ExitQuest(); });
        

        // The result layer has only Leave.
        _questNode = new List<QuestNode>();
        NodeDialogs.Add(1, _questNode);
        /* 
         * LEAVE
         * 
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Leave").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(() => { act.ExitQuest(); });
    }



    /* PLOTS */
    protected override void INIPLOTS()
    {
        List<QuestNode> _questNode = new List<QuestNode>();
        NodePlots.Add(0, _questNode);
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qBlacksmith_plot_0_0").AddLayer(0, 0);

        _questNode = new List<QuestNode>();
        NodePlots.Add(1, _questNode);
        // The single result grants an item from ItemRefs with the positive sound.
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qBlacksmith_plot_0_1").AddLayer(0, 0).AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs))).AddSoundEnd("positive_outcome");
    }

    protected override void StartQuest()
    {
        base.StartQuest();
    }
}
