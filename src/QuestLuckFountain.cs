/*
 * Runs a fountain quest with three answers at node 0. One heals 5 HP, one gives an item reward
 * from ItemRefs, and spending a LuckyCoin grants one morale. Each answer calls MOVE(1, n) with its
 * own branch, where a plot node pays the outcome. The button on the coin branch calls MOVE(0, 0)
 * to offer the choices again, while the other two exit. The node tables are built on enable and
 * cleared on disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestLuckFountain : QuestParent
{
    /// <summary>
    /// Eleven item names mapped to coded strings, handed as a whole to the item reward of branch 1.
    /// </summary>
    Dictionary<string, string> ItemRefs = new Dictionary<string, string>
    {
        {"ShieldElemental", "15_1_1"},
        {"ThrowingKnife", "30_1_5"},
        {"MagicWand", "20_1_1"},
        {"IronShield", "15_1_1"},
        {"StoneSharp", "30_1_3"},
        {"HealPotion", "20_1_2"},
        {"IronIngot", "20_1_5"},
        {"Fish", "75_1_3"},
        {"Bucket", "60_1_1"},
        {"Pistol", "25_1_1"},
        {"ThrowingAxe", "35_1_3"}
    };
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
        // Needed so the Dictionary.Add calls for keys 0 and 1 in the next OnEnable do not throw.
        NodeDialogs.Clear();
        NodePlots.Clear();
    }
    void LanternPrice()
    {

    }

    protected override void INIDIALOGS()
    {
        QuestActions act = Handler.GetCachedComponent<QuestActions>();
        List<QuestNode> _nodes = new List<QuestNode>();
        NodeDialogs.Add(0, _nodes);

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qLuckFountain_choice_0_0")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.MOVE(1, 0);
            });
        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qLuckFountain_choice_0_1")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.MOVE(1, 1);
            });
        // Listed only while the hero holds a LuckyCoin, and one coin is removed when it is chosen.
        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qLuckFountain_choice_0_2")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.MOVE(1, 2);
            })
            .AddRequirement(new QuestNode.QRequirementsItem(new QuestNodeItemRequirements("LuckyCoin", 1)))
            .AddAction(()=> 
            {
                act.REMOVEITEM("LuckyCoin", 1);
            });

        // Key 1 holds one button for each outcome branch: 0, 1 and 2.
        _nodes = new List<QuestNode>();
        NodeDialogs.Add(1, _nodes);

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "Continue")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.ExitQuest();
            });

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "Continue")
            .AddLayer(1, 1)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.ExitQuest();
            });

        // Replays the opening choices instead of exiting. When that list is fetched again through
        // ReturnDialogNodes, the coin answer appears only while another LuckyCoin is held.
        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "Continue")
            .AddLayer(2, 2)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.MOVE(0, 0);
            });

    }

    protected override void INIPLOTS()
    {

        List<QuestNode> _nodes = new List<QuestNode>();
        NodePlots.Add(0, _nodes);

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qLuckFountain_plot_0_0")
            .AddLayer(0, 0);



        _nodes = new List<QuestNode>();
        NodePlots.Add(1, _nodes);

        // The branch 0 reward adds 5 HP through the node's own reward object, not through code in
        // this class.
        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qLuckFountain_plot_0_1")
            .AddLayer(0, 0)
            .AddReward(new QuestNode.QRewardHP(ADDTYPE.add, 5)).AddSoundEnd("positive_outcome");

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qLuckFountain_plot_0_2")
            .AddLayer(1, 1)
            .AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs)))
            .AddSoundEnd("positive_outcome");

        // Branch 2 has no reward object; its action raises morale by 1.
        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qLuckFountain_plot_0_3")
            .AddLayer(2, 2)
            .AddAction(()=> 
            {
                ObjectHero.Instance.ChangeMorale(1);
            })
            .AddSoundEnd("positive_outcome");
    }
    void KillHero()
    {
        ObjectHero.Instance.HP_VAL -= 9999;
    }
    void GiveHP()
    {
        DataController.CurrentData.current_hero.hVals["HP"]._valueBase += 1;
        ObjectHero.Instance.BASE_HPVALUE += 1;
        GlobalController.SpawnEffect("pool_fx", "eff_healBuff", ObjectHero.Instance.CenterPointTransform.position, Quaternion.identity);
        ObjectHero.Instance.HP_VAL += 1;
    }
    /// <summary>
    /// No setup is needed before the base start calls MOVE(0, 0).
    /// </summary>
    protected override void StartQuest()
    {
        base.StartQuest();
    }
}
