/*
 * Runs a three-cup guessing quest. StartQuest rolls the winning cup and then lets the base class
 * call MOVE(0, 0). Each cup answer records chosenCup and calls MOVE(1, 0). The plot node for key
 * 1, branch 0 runs RewardCup, which calls MOVE(1, 2) on a match and MOVE(1, 1) on a miss. The
 * Continue button on branch 2 adds one base HP, and the one on branch 1 kills the hero. A Lantern
 * can be spent to go straight to branch 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestHolyGrail : QuestParent
{
    /// <summary>
    /// Cup index from 0 to 2, set by the player's answer and compared with cup in RewardCup.
    /// </summary>
    int chosenCup; 
    /// <summary>
    /// Winning cup index, rolled in StartQuest.
    /// </summary>
    int cup;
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
        // Both tables must be emptied here, because the next OnEnable calls Dictionary.Add with
        // the same keys and Add throws on an existing key.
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
            .AddLocalization("dungeonQuests", "qGrailCup_choice_0_0")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                chosenCup = 0;
                act.MOVE(1, 0);
            });

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qGrailCup_choice_0_1")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                chosenCup = 1;
                act.MOVE(1, 0);
            });

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qGrailCup_choice_0_2")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                chosenCup = 2;
                act.MOVE(1, 0);
            });

        // Listed only while the requirement check for one Lantern passes, and the second action
        // removes that Lantern. It calls MOVE(1, 2) directly without going through RewardCup, so
        // the win is certain.
        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qGrailCup_choice_0_3")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.MOVE(1, 2);
            })
            .AddRequirement(new QuestNode.QRequirementsItem(new QuestNodeItemRequirements("Lantern", 1)))
            .AddAction(()=> 
            {
                act.REMOVEITEM("Lantern", 1);
            });

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "Leave")
            .AddLayer(0, 0)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                act.ExitQuest();
            });


        _nodes = new List<QuestNode>();
        // Key 1 holds one Continue button per outcome: branch 1 after a miss and branch 2 after a
        // match.
        NodeDialogs.Add(1, _nodes);

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "Continue")
            .AddLayer(1, 1)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                KillHero();
                act.ExitQuest();
            })
            .AddSoundEnd("negative_outcome");

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "Continue")
            .AddLayer(2, 2)
            .AddColor(HEXCOLORBASE.dark)
            .AddAction(() =>
            {
                GiveHP();
                act.ExitQuest();
            })
            .AddSoundEnd("positive_outcome");

    }

    protected override void INIPLOTS()
    {
      
        List<QuestNode> _nodes = new List<QuestNode>();
        NodePlots.Add(0, _nodes);

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qGrailCup_plot_0_0")
            .AddLayer(0, 0);
   


        _nodes = new List<QuestNode>();
        NodePlots.Add(1, _nodes);
        // Branch 0 of plot key 1 is a Blank node whose action, RewardCup, reroutes to the real
        // outcome branch.
        new QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "Blank")
            .AddLayer(0, 0)
            .AddAction(() =>
            {
                RewardCup();
            });

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qGrailCup_plot_0_1")
            .AddLayer(1, 1);

        new
        QuestNode(ref _nodes)
            .AddLocalization("dungeonQuests", "qGrailCup_plot_0_2")
            .AddLayer(2, 2);

    }
    /// <summary>
    /// Subtracts 9999 from the live hero's HP rather than setting it to zero.
    /// </summary>
    void KillHero()
    {
        ObjectHero.Instance.HP_VAL -= 9999;
    }
    /// <summary>
    /// Adds one base HP in both the saved hero values and the live hero object, plays the heal
    /// effect at the hero's center, and heals one point.
    /// </summary>
    void GiveHP()
    {
        DataController.CurrentData.current_hero.hVals["HP"]._valueBase += 1;
        ObjectHero.Instance.BASE_HPVALUE += 1;
        GlobalController.SpawnEffect("pool_fx", "eff_healBuff", ObjectHero.Instance.CenterPointTransform.position, Quaternion.identity);
        ObjectHero.Instance.HP_VAL += 1;
    }
    /// <summary>
    /// Example: cup is 1. Choosing cup 1 calls MOVE(1, 2), and choosing 0 or 2 calls MOVE(1, 1), so
    /// a blind pick wins one time in three.
    /// </summary>
    void RewardCup()
    {
        if (chosenCup == cup)
            GetComponent<QuestActions>().MOVE(1, 2);
        else
            GetComponent<QuestActions>().MOVE(1, 1);
    }
    protected override void StartQuest()
    {
        // The int overload of Random.Range excludes the maximum, so cup is 0, 1 or 2, matching the
        // three cup answers.
        cup = Random.Range(0, 3); ;
        base.StartQuest();
    }
}
