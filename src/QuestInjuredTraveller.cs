/*
 * Runs the injured traveller encounter. The opening dialog has six answers: five call MOVE(1, n)
 * with their own branch n, and one leaves. Each plot node under key 1 applies an outcome, and a
 * matching button under dialog key 1 exits the quest. Plain help costs 2 morale but gives an item
 * reward built from ItemRefs. A HealPotion raises base HP by 2, one food item earns 100 gold, a
 * Paladin gains 3 morale plus an item, and a Vampire heals 4 HP plus an item. The node tables are
 * filled on enable and cleared on disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestInjuredTraveller : QuestParent
{
    /// <summary>
    /// Keeps the value the builder chain for plot branch 4 returns, so VampireReward can send it a
    /// value after it is built.
    /// </summary>
    QuestNode vampNode;
    /// <summary>
    /// Item names mapped to coded strings, passed unchanged into each item reward in INIPLOTS.
    /// </summary>
    Dictionary<string, string> ItemRefs = new Dictionary<string, string>
        {
            {"ShieldElemental", "15_1_1"},
            {"ThrowingKnife", "30_1_5"},
            {"MagicWand", "30_1_1"},
            {"IronShield", "15_1_1"},
            {"StoneSharp", "50_1_3"}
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
        // Clearing is required so the next OnEnable can Add keys 0 and 1 again without
        // Dictionary.Add throwing.
        NodeDialogs.Clear();
        NodePlots.Clear();
    }
    void LanternPrice()
    {

    }

    protected override void INIDIALOGS()
    {
        QuestActions act = Handler.GetCachedComponent<QuestActions>();
        // act is captured by every action lambda below, so QuestActions is looked up once per
        // build rather than on each click.
        List<QuestNode> _nodes = new List<QuestNode>();
        NodeDialogs.Add(0, _nodes);

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_choice_0_0")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.MOVE(1, 0);
            });


        // Listed only while the hero holds a HealPotion. Choosing it removes one and calls MOVE(1,
        // 1), which leads to HpBoost.
        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_choice_0_2")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.MOVE(1, 1);
            })
            .AddRequirement(new QuestNode.QRequirementsItem(new QuestNodeItemRequirements("HealPotion", 1)))
            .AddAction(()=>
            {
                act.REMOVEITEM("HealPotion", 1);
            });

        // Needs any one item of the food quest type rather than a named item. One is removed, and
        // branch 2 pays gold.
        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_choice_0_3")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.MOVE(1, 2);
            })
            .AddRequirement(new QuestNode.QRequirementsItemType(new QuestNodeItemTypeRequirements(ITEMQUESTTYPE.food, 1)))
            .AddAction(() =>
            {
                act.REMOVEITEMTYPE(ITEMQUESTTYPE.food, 1);
            });

        // The next two answers are gated by hero class, Paladin and then Vampire, and need no
        // item.
        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_choice_0_4")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.MOVE(1, 3);
            })
            .AddRequirement(new QuestNode.QRequirementsHero(new QuestNodeHeroRequirements(HEROCLASS.Paladin)));

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_choice_0_5")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.MOVE(1, 4);
            })
            .AddRequirement(new QuestNode.QRequirementsHero(new QuestNodeHeroRequirements(HEROCLASS.Vampire)));

        // The leave answer is added last, so its button sits lowest, since CreateButtons stacks
        // buttons downward in list order.
        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_choice_0_1")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.ExitQuest();
            });


        _nodes = new List<QuestNode>();
        // Key 1 has one leave button for each branch from 0 to 5, all with the same text, so every
        // outcome ends the quest the same way.
        NodeDialogs.Add(1, _nodes);

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_choice_0_1")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.ExitQuest();
            });

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_choice_0_1")
            .AddLayer(1, 1)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.ExitQuest();
            });

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_choice_0_1")
            .AddLayer(2, 2)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.ExitQuest();
            });

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_choice_0_1")
            .AddLayer(3, 3)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.ExitQuest();
            });


        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_choice_0_1")
            .AddLayer(4, 4)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.ExitQuest();
            });

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_choice_0_1")
            .AddLayer(5, 5)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.ExitQuest();
            });
    }

    protected override void INIPLOTS()
    {

        List<QuestNode> _nodes = new List<QuestNode>();
        NodePlots.Add(0, _nodes);

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_plot_0_0")
            .AddLayer(0, 0);



        _nodes = new List<QuestNode>();
        NodePlots.Add(1, _nodes);
        // Branch 0 outcome: an item reward built from ItemRefs plus a two-point morale loss.
        new QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_plot_0_1")
            .AddLayer(0, 0)
            .AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs)))
            .AddAction(()=> 
            {
                ObjectHero.Instance.ChangeMorale(-2);
            })
            .AddSoundEnd("neutral_outcome");

        // Branch 1 is reached through the potion answer and runs HpBoost.
        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_plot_0_2")
            .AddLayer(1, 1)
            .AddAction(()=> 
            {
                HpBoost();
            }) 
            .AddSoundEnd("positive_outcome");

        // Branch 2 follows the food answer.
        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_plot_0_3")
            .AddLayer(2, 2)
            .AddAction(()=> 
            {
                FoodBoost();
            })
            .AddSoundEnd("positive_outcome");

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_plot_0_4")
            .AddLayer(3, 3)
            .AddAction(()=> 
            {
                PaladinReward();
            }) 
            .AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs))).AddSoundEnd("neutral_outcome");
        vampNode=
      new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qInjuredTraveller_plot_0_5")
            .AddLayer(4, 4)
            .AddAction(()=> 
            {
                VampireReward();
            })
            .AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs)))
            .AddSoundEnd("positive_outcome");

    }
    /// <summary>
    /// Adds three morale points. The item for this branch comes from the node's own reward.
    /// </summary>
    public void PaladinReward()
    {
        ObjectHero.Instance.ChangeMorale(3);
    }
    public void VampireReward()
    {
        vampNode.SendLocValue("@valHP", "4");
        
        GlobalController.SpawnEffect("pool_fx", "eff_healBuff", ObjectHero.Instance.CenterPointTransform.position, Quaternion.identity);
        ObjectHero.Instance.HP_VAL += 4;
    }
    /// <summary>
    /// Pays 100 gold to the hero and reports the same 100 through GetCoinsEvent.
    /// </summary>
    public void FoodBoost()
    {
        ObjectHero.Instance.Gold_VALUE += 100;
        GameController.Instance.GetCoinsEvent(100);
    }
    /// <summary>
    /// Adds 2 to the saved base HP, attaches a VitalBuff of 2 to the live HP vital, then heals 2
    /// points.
    /// </summary>
    public void HpBoost()
    {
        DataController.CurrentData.current_hero.hVals["HP"]._valueBase += 2;
        Vital vv = ObjectHero.Instance.ReturnVital("HP");
        VitalBuff bb=new VitalBuff(2);
        vv.AddBuff(bb);

        ObjectHero.Instance.HP_VAL += 2;
    }
    protected override void StartQuest()
    {
        base.StartQuest();
    }
}
