/*
 * Runs a tomb crawl through randomly drawn rooms. StartQuest fills Rooms with one to three rooms
 * chosen from hall, trap and morale, always followed by endHall, and resets currentRoom.
 * Investigate moves to layer 1 branch 0, whose plot action calls ProceedRoom; ProceedRoom sends
 * the current room type to plot branch 1 to 4 and advances the index. Room dialogs offer
 * Investigate again or Leave until the end hall, which offers only Leave. Dialog and plot nodes
 * are rebuilt on every OnEnable and cleared on OnDisable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using I2.Loc;


public class QuestAncientTomb : QuestParent
{

    /// <summary>
    /// Item pool given to QuestNodeRewardItemArgs for the hall and end hall rewards; keys are item
    /// ids, and the value strings are read by that class.
    /// </summary>
    Dictionary<string, string> ItemRefs = new Dictionary<string, string>()
        {{"Lantern","20_1_2"},
        {"Beer","25_1_2"},
        {"LuckyCoin","40_1_2"},

        {"SmallBuckler","15_1_1"},
        {"IronIngot","50_2_4"},
        
        {"Bread","20_1_2"},
        {"Cheese","20_1_2"},
        {"ThrowingKnife","35_1_3"},
        {"Fish","10_1_2"},
        {"RottenMeat","35_1_2"},
        {"ShieldSpike","20_1_1"},

        {"TreasureMap","15_1_1"},

        {"AgilePotion","25_1_1"},
        {"ManaPotion","25_1_1"},
        {"BerserkerPotion","25_1_1"},
        {"Amber","20_1_3"}
        };


    /// <summary>
    /// Declaration order matters: StartQuest casts Random.Range(0, 3) to this enum, which yields
    /// only hall, trap or morale.
    /// </summary>
    enum ROOMTYPE { hall, trap, morale, endHall}
    List<ROOMTYPE> Rooms = new List<ROOMTYPE>();


    /// <summary>
    /// This index is reset when a quest starts, together with Rooms.
    /// </summary>
    int currentRoom = 0;


    public QuestAncientTomb() : base() { }

    protected override void Awake()
    {
        base.Awake();
    }


    /* DIALOGS */
    protected void OnEnable()
    {
        // Old buttons are cleared before the nodes are rebuilt; OnDisable has emptied NodeDialogs
        // and NodePlots, so keys 0 and 1 can be added again.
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
        List<QuestNode> _questNode = new List<QuestNode>();
        NodeDialogs.Add(0, _questNode);
        // Entry choice Investigate moves to layer 1 branch 0, the plot whose action starts the
        // room sequence.
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Investigate").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(() => { Handler.GetCachedComponent<QuestActions>().MOVE(1, 0); });
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Leave").AddLayer(0, 0).AddColor(HEXCOLORBASE.dark).AddAction(() => { Handler.GetCachedComponent<QuestActions>().ExitQuest(); });

        _questNode = new List<QuestNode>();
        NodeDialogs.Add(1, _questNode);
        // Hall, trap and morale rooms (branches 1 to 3) each offer Investigate into the next room
        // or Leave.
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Investigate").AddLayer(1, 1).AddColor(HEXCOLORBASE.dark).AddAction(() => { Handler.GetCachedComponent<QuestActions>().MOVE(1, 0); });
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Leave").AddLayer(1, 1).AddColor(HEXCOLORBASE.dark).AddAction(() => { Handler.GetCachedComponent<QuestActions>().ExitQuest(); });

        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Investigate").AddLayer(2, 2).AddColor(HEXCOLORBASE.dark).AddAction(() => { Handler.GetCachedComponent<QuestActions>().MOVE(1, 0); });
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Leave").AddLayer(2, 2).AddColor(HEXCOLORBASE.dark).AddAction(() => { Handler.GetCachedComponent<QuestActions>().ExitQuest(); });

        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Investigate").AddLayer(3, 3).AddColor(HEXCOLORBASE.dark).AddAction(() => { Handler.GetCachedComponent<QuestActions>().MOVE(1, 0); });
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Leave").AddLayer(3, 3).AddColor(HEXCOLORBASE.dark).AddAction(() => { Handler.GetCachedComponent<QuestActions>().ExitQuest(); });

        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Leave").AddLayer(4, 4).AddColor(HEXCOLORBASE.dark).AddAction(() => { Handler.GetCachedComponent<QuestActions>().ExitQuest(); });
    }

    public void ProceedRoom()
    {
        // The room is read before the index moves on, so the first call after StartQuest uses
        // Rooms[0]. Example: Rooms = [trap, hall, endHall] gives MOVE(1, 2), then MOVE(1, 1), then
        // MOVE(1, 4).
        ROOMTYPE _room = Rooms[currentRoom];
        switch (_room)
        {
            case ROOMTYPE.hall:
                Handler.GetCachedComponent<QuestActions>().MOVE(1, 1);
                break;
            case ROOMTYPE.trap:
                Handler.GetCachedComponent<QuestActions>().MOVE(1, 2);
                break;
            case ROOMTYPE.morale:
                Handler.GetCachedComponent<QuestActions>().MOVE(1, 3);
                break;
            case ROOMTYPE.endHall:
                Handler.GetCachedComponent<QuestActions>().MOVE(1, 4);
                break;

        }

        // The end hall is the last entry and its dialog has no Investigate, so the index never
        // reads past the end of Rooms.
        currentRoom++;
    }



    /* PLOTS */

    protected override void INIPLOTS()
    {
        List<QuestNode> _questNode = new List<QuestNode>();
        NodePlots.Add(0, _questNode);
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qTomb_plot_0_0").AddLayer(0, 0);

        _questNode = new List<QuestNode>();
        NodePlots.Add(1, _questNode);
        // Branch 0 is a hop: its action calls ProceedRoom, which chooses the room branch.
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "Blank").AddLayer(0, 0).AddAction(() => { ProceedRoom(); });
        // Room outcomes: hall and end hall give an item from ItemRefs, trap takes 4 HP, and the
        // morale room lowers morale by 1.
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qTomb_plot_0_1").AddLayer(1, 1).AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs))).AddSoundEnd("positive_outcome");
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qTomb_plot_0_2").AddLayer(2, 2).AddReward(new QuestNode.QRewardHP(ADDTYPE.substract, 4)).AddSoundEnd("negative_outcome");
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qTomb_plot_0_3").AddLayer(3, 3).AddReward(new QuestNode.QRewardMORALE(-1)).AddSoundEnd("negative_outcome");
        new QuestNode(ref _questNode).AddLocalization("dungeonQuests", "qTomb_plot_0_4").AddLayer(4,4).AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs))).AddSoundEnd("positive_outcome");
    }

    protected override void StartQuest()
    {
        // Integer Range excludes its upper bound, so one to three rooms are drawn; with endHall
        // appended Rooms holds two to four entries.
        int _roomsAmount = UnityEngine.Random.Range(1, 4);

        // Rooms and currentRoom are reset so each run starts from its first room without entries
        // left by an earlier run.
        Rooms.Clear();
        currentRoom = 0;

        for(int i = 0; i < _roomsAmount; i ++)
        {
            Rooms.Add((ROOMTYPE)UnityEngine.Random.Range(0,3));
        }

        Rooms.Add(ROOMTYPE.endHall);

        // Rooms is complete before base.StartQuest runs.
        base.StartQuest();
    }
}
