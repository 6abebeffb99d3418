/*
 * Sets up an animal encounter with three choices: ignore, which costs 10 HP, feed one RottenMeat,
 * or chant, which needs a Witch hero. Each choice calls QuestActions.MOVE into the layer 1 plot on
 * branch 0, 1 or 2, and each result offers a Continue that exits the quest. Nodes are rebuilt on
 * every enable and cleared on disable.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class QuestAnimals : QuestParent
{
    

    public QuestAnimals() : base() { }

    protected override void Awake()
    {
        base.Awake();
    }


    /* DIALOGS */
    protected void OnEnable()
    {
        // Buttons are cleared before rebuilding, and OnDisable has emptied both node collections,
        // so the keyed Add calls start from empty.
        Handler.GetCachedComponent<QuestRenderer>().FadeOUT();
        Handler.GetCachedComponent<QuestRenderer>().ClearDialogButtons();
        INIDIALOGS();
        INIPLOTS();
    }

    /* OnSpawned*/
    private void OnSpawned()
    {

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
        // Fetched once and captured by every node lambda below.
        QuestActions act = Handler.GetCachedComponent<QuestActions>();

        // Layer 0 choices map to plot branches 0, 1 and 2; feeding is gated on one RottenMeat and
        // its second action removes that meat through REMOVEITEM.
        List<QuestNode> _questNode = new List<QuestNode>();
        NodeDialogs.Add(0, _questNode);
        /*
         * IGNORE
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qAnimals_choice_0_0").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(() => { act.MOVE(1, 0); });
        /*
         * FEED RAW MEAT
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qAnimals_choice_0_1").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(() => { act.MOVE(1, 1); }).AddRequirement(new QuestNode.QRequirementsItem(new QuestNodeItemRequirements("RottenMeat", 1)))
            .AddAction(()=> { act.REMOVEITEM("RottenMeat", 1); });
        /*
         * CHANT
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qAnimals_choice_0_2").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(() => { act.MOVE(1, 2); }).AddRequirement(new QuestNode.QRequirementsHero(new QuestNodeHeroRequirements(HEROCLASS.Witch)));

        // Each result branch gets a single Continue that leaves the quest.
        _questNode = new List<QuestNode>();
        NodeDialogs.Add(1, _questNode);
        /*
         * IGNORE RESULTS
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Continue").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(() => { act.ExitQuest();  });

        /*
         * FEED RESULT
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Continue").AddLayer(1, 1).AddColor(HEXCOLORBASE.dark).AddAction(() => { act.ExitQuest(); });

        /*
         * RESULT
         */
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Continue").AddLayer(2, 2).AddColor(HEXCOLORBASE.dark).AddAction(() => { act.ExitQuest(); });
    }



    /* PLOTS */
    protected override void INIPLOTS()
    {
        List<QuestNode> _questNode = new List<QuestNode>();
        NodePlots.Add(0, _questNode);
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qAnimals_plot_0_0").AddLayer(0, 0);

        _questNode = new List<QuestNode>();
        NodePlots.Add(1, _questNode);
        // Only ignoring costs anything, 10 HP; feeding and chanting give no reward and play the
        // positive sound.
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qAnimals_plot_0_1").AddLayer(0, 0).AddReward(new QuestNode.QRewardHP(ADDTYPE.substract, 10)).AddSoundEnd("negative_outcome");
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qAnimals_plot_0_2").AddLayer(1, 1).AddSoundEnd("positive_outcome");
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qAnimals_plot_0_3").AddLayer(2, 2).AddSoundEnd("positive_outcome");
    }

    protected override void StartQuest()
    {
        base.StartQuest();
    }
}
