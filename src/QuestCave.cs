/*
 * Runs a cave encounter with three choices: explore at random, spend a Lantern for the good
 * outcome, or walk away. Exploring calls MOVERANDOM with weights for plot branches 0 to 2, which
 * give an item, take 1 meat or take 5 HP. The lantern choice goes straight to branch 0. Every
 * result offers one choice that exits. Nodes are rebuilt on each enable and cleared on disable.
 */
using UnityEngine;
using System.Collections.Generic;

using I2.Loc;


public class QuestCave : QuestParent
{
    /// <summary>
    /// Item pool for the branch 0 reward; the value strings are read by QuestNodeRewardItemArgs.
    /// </summary>
    Dictionary<string, string> QuestCaveItemRefs_0 = new Dictionary<string, string>()
        {{"Lantern","20_1_1"},
        {"Beer","25_1_3"},
        {"BombFire","25_1_2"},
        {"BombIce","25_1_2"},
        {"BombPoison","25_1_2"},
        {"BombShock","25_1_2"},
        {"LuckyCoin","40_1_4"},
        
        {"SmallBuckler","15_1_1"},
        {"IronIngot","65_2_4"},
        
        {"Bread","20_1_2"},
        {"Cheese","20_1_2"},
        {"HealPotion","10_1_2"},
        {"Fish","10_1_2"},
        {"RottenMeat","35_1_2"},
        {"AgilePotion","10_1_1"},
        {"ManaPotion","10_1_1"},
        {"BerserkerPotion","10_1_1"},
        {"Flower","35_1_5"}
        };


    public QuestCave() : base() { }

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
        // In {70, 50, 10} the position is the branch: 70 for the item, 50 for losing 1 meat, 10
        // for losing 5 HP. The Lantern choice needs one Lantern, removes it, and always takes
        // branch 0.
        List<QuestNode> _questNode = new List<QuestNode>();
        NodeDialogs.Add(0, _questNode);
        /* 
         * Explore
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCave_choice_0_0").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(()=> { Handler.GetCachedComponent<QuestActions>().MOVERANDOM(1, new List<float>{70,50,10}); });
        /*
         * LIGHT THE WAY
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCave_choice_0_1").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(()=> { Handler.GetCachedComponent<QuestActions>().MOVE(1, 0); }).AddRequirement(new QuestNode.QRequirementsItem(new QuestNodeItemRequirements("Lantern", 1)))
            .AddAction(()=> { Handler.GetCachedComponent<QuestActions>().REMOVEITEM("Lantern",1); });
        /*
         * DONT EXPLORE
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCave_choice_0_2").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(()=> { Handler.GetCachedComponent<QuestActions>().ExitQuest(); });


        // All three results show the same qCave_choice_1_0 text and exit the quest.
        _questNode = new List<QuestNode>();
        NodeDialogs.Add(1, _questNode);
        /*
         * RESULT 1
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCave_choice_1_0").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(()=> { Handler.GetCachedComponent<QuestActions>().ExitQuest(); });
        /*
         * RESULT 2
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCave_choice_1_0").AddLayer(1, 1).AddColor(HEXCOLORBASE.dark).AddAction(() => { Handler.GetCachedComponent<QuestActions>().ExitQuest(); });
        /* 
         * RESULT 3
         */
         new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCave_choice_1_0").AddLayer(2, 2).AddColor(HEXCOLORBASE.dark).AddAction(()=> { Handler.GetCachedComponent<QuestActions>().ExitQuest(); });

    }



    /* PLOTS */
    protected override void INIPLOTS()
    {
        List<QuestNode> _questNode = new List<QuestNode>();
        NodePlots.Add(0, _questNode);
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCave_plot_0_0").AddLayer(0, 0);

        _questNode = new List<QuestNode>();
        NodePlots.Add(1, _questNode);
        // Keep this branch order aligned with the weight list in INIDIALOGS, since MOVERANDOM uses
        // the picked index as the branch.
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCave_plot_1_0").AddLayer(0, 0).AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(QuestCaveItemRefs_0))).AddSoundEnd("positive_outcome");
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCave_plot_1_1").AddLayer(1, 1).AddReward(new QuestNode.QRewardMeat(ADDTYPE.substract, 1)).AddSoundEnd("negative_outcome");
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qCave_plot_1_2").AddLayer(2, 2).AddReward(new QuestNode.QRewardHP(ADDTYPE.substract, 5)).AddSoundEnd("negative_outcome");
    }

    protected override void StartQuest()
    {
        base.StartQuest();
    }
}
