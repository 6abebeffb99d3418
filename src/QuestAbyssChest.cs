/*
 * Builds a two-step chest quest: the opening choices move to a second dialog or exit, and the plot
 * nodes give an item reward. OnEnable fades the renderer, clears old buttons and rebuilds dialogs
 * and plots. OnDisable clears both maps so that the next enable can add keys 0 and 1 again without
 * a duplicate-key error. Both reward outcomes draw from ItemRefs.
 */
using UnityEngine;
using System.Collections.Generic;


public class QuestAbyssChest : QuestParent
{


    /// <summary>
    /// The value strings are handed unchanged to both reward nodes.
    /// </summary>
    Dictionary<string, string> ItemRefs = new Dictionary<string, string> {
        {"ShieldElemental","15_1_1"},
        {"ThrowingKnife","30_1_5"},
        {"MagicWand","20_1_1"},
        {"IronShield","15_1_1"},
        {"StoneSharp","30_1_3"},
        {"HealPotion","20_1_2"},
        {"IronIngot","20_1_5"},
        {"Cheese","12_1_3"},
        {"Fish","15_1_3"},
        {"TreasureMap","15_1_1"},
        {"AgilePotion","5_1_1"},
        {"ManaPotion","5_1_1"},
        {"BerserkerPotion","5_1_1"},
        {"Pistol","25_1_1"},
        {"ThrowingAxe","35_1_3"}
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
        NodeDialogs.Clear();
        NodePlots.Clear();
    }

    void LanternPrice()
    {

    }


    protected override void INIDIALOGS()
    {
        QuestActions act = Handler.GetCachedComponent<QuestActions>();
        List<QuestNode> qnodes = new List<QuestNode>();
        NodeDialogs.Add(0, qnodes);
        // The second argument of MOVE matches the layers used under key 1: 0 for this choice, 1
        // for the Vampire-only one.
        new QuestNode(ref qnodes).AddLocalization("dungeonQuests", "qAbyssChest_choice_0_0").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(() => { act.MOVE(1, 0); });
        // This choice carries a hero requirement for the Vampire class.
        new QuestNode(ref qnodes).AddLocalization("dungeonQuests", "qAbyssChest_choice_0_1").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(() => { act.MOVE(1, 1); }).AddRequirement(new QuestNode.QRequirementsHero(new QuestNodeHeroRequirements(HEROCLASS.Vampire)));
        new QuestNode(ref qnodes).AddLocalization("dungeonQuests", "qAbyssChest_choice_0_2").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(() => { act.ExitQuest(); });

        qnodes = new List<QuestNode>();
        NodeDialogs.Add(1, qnodes);
        // The two nodes under key 1 differ only in layer, mirroring the two plots under key 1, and
        // both exit the quest.
        new QuestNode(ref qnodes).AddLocalization("dungeonQuests", "Continue").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(() => { act.ExitQuest(); });
        new QuestNode(ref qnodes).AddLocalization("dungeonQuests", "Continue").AddLayer(1, 1).AddColor(HEXCOLORBASE.dark).AddAction(() => { act.ExitQuest(); });

    }

    protected override void INIPLOTS()
    {
        List<QuestNode> plots = new List<QuestNode>();
        NodePlots.Add(0, plots);
        new QuestNode(ref plots).AddLocalization("dungeonQuests", "qAbyssChest_plot_0_0").AddLayer(0, 0);

        plots = new List<QuestNode>();
        NodePlots.Add(1, plots);
        // The layer-0 outcome takes one meat from the hero before the item reward, while the
        // layer-1 outcome gives the same reward with no cost.
        new QuestNode(ref plots).AddLocalization("dungeonQuests", "qAbyssChest_plot_0_1").AddLayer(0, 0).AddAction(()=> { ObjectHero.Instance.Meat_VALUE--; }).AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs))).AddSoundEnd("positive_outcome"); 
        new QuestNode(ref plots).AddLocalization("dungeonQuests", "qAbyssChest_plot_0_2").AddLayer(1, 1).AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs))).AddSoundEnd("positive_outcome");
    }

    protected override void StartQuest()
    {
        base.StartQuest();

    }
}
