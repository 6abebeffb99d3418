/*
 * Builds a one-roll search encounter. On enable it rebuilds the button table NodeDialogs and the
 * story table NodePlots, and on disable it empties both. Investigate sends the player to key 1
 * through MOVERANDOM with weights 75 and 25. Key 1 has plot layer 0, with an item reward from
 * ItemRefs, and plot layer 1, with no reward. Each layer has its own Leave button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestStorehouse : QuestParent
{

	// INIDIALOGS() obj framework trigger function for dialogs for answers setup

	private Dictionary<string, string> ItemRefs = new Dictionary<string, string> {  
		{"Beer","30_1_2"},
		{"Fish","40_1_2"},
		{"Bread","20_1_2"},
		{"Cheese","30_1_2"},
		{"Chocolate","35_1_2"},
		{"HealPotion","20_1_2"},
		{"Bucket","10_1_1"},
		{"AgilePotion","10_1_1"},
		{"ManaPotion","10_1_1"},
		{"PurifyPotion","25_1_2"},
		{"Amber","20_1_3"},
		{"Sera","10_2_4"}
	};

	public QuestStorehouse() { }


	protected override void Awake()
	{
		base.Awake();
	}

	private void OnEnable()
	{
		Handler.GetCachedComponent<QuestRenderer>().FadeOUT();
		Handler.GetCachedComponent<QuestRenderer>().ClearDialogButtons();
		INIDIALOGS();
		INIPLOTS();
	}

	private void OnSpawned()
	{
		 
	}

	private void OnDisable()
	{
		// Clearing lets the next OnEnable register keys 0 and 1 again instead of adding them a
		// second time.
		NodeDialogs.Clear();
		NodePlots.Clear();
	}

	private void LanternPrice() {
		
	}

	protected override void INIDIALOGS()
	{
		List<QuestNode> Nodes;
		Nodes = new List<QuestNode>();
		NodeDialogs.Add(0, Nodes); // put list of nodes to Dialogs, begin from node 0
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "Investigate")
			.AddLayer(0, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				// The weight list has two entries that sum to 100, one for each layer under key 1.
				// Which entry maps to which layer is decided inside MOVERANDOM.
				Handler.GetCachedComponent<QuestActions>().MOVERANDOM(1, new List<float> { 75, 25 });
			});
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "Leave")
			.AddLayer(0, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				Handler.GetCachedComponent<QuestActions>().ExitQuest();
			});

		Nodes = new List<QuestNode>();
		NodeDialogs.Add(1, Nodes);
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "Leave")
			.AddLayer(0, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				Handler.GetCachedComponent<QuestActions>().ExitQuest();
			});
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "Leave")
			.AddLayer(1, 1)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				Handler.GetCachedComponent<QuestActions>().ExitQuest();
			});
	}

	protected override void INIPLOTS()
	{

		List<QuestNode> Nodes;
		Nodes = new List<QuestNode>();
		NodePlots.Add(0, Nodes);
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qStorehouse_plot_0_0")
			.AddLayer(0, 0);

		Nodes = new List<QuestNode>();
		NodePlots.Add(1, Nodes);
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qStorehouse_plot_0_1")
			.AddLayer(0, 0)
			.AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs)))
			.AddSoundEnd("positive_outcome");
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qStorehouse_plot_0_2")
			.AddLayer(1, 1)
			.AddSoundEnd("negative_outcome");
	}

	protected override void StartQuest()
	{
		base.StartQuest();
	}
}
