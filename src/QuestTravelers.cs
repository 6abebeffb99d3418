/*
 * Builds a gamble. Enabling the component rebuilds NodeDialogs and NodePlots, and disabling
 * empties them. Accepting sends the player to key 1 by MOVERANDOM with weights 35 and 65. Under
 * key 1, plot layer 0 takes 10 HP with a negative sound, and layer 1 gives an item built from
 * ItemRefs. Each layer's Continue exits the quest, and declining exits at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestTravelers : QuestParent
{

	// INIDIALOGS() obj framework trigger function for dialogs for answers setup

	private Dictionary<string, string> ItemRefs = new Dictionary<string, string> {  
		{"ShieldElemental","15_1_1"},
		{"IronShield","20_1_1"},
		{"StoneSharp","30_1_3"},
		{"IronIngot","40_1_5"},
		{"Beer","40_1_3"},
		{"Chocolate","20_1_2"},
		{"Bread","30_1_2"},
		{"AgilePotion","10_1_1"},
		{"ManaPotion","10_1_1"},
		{"BerserkerPotion","10_1_1"},
		{"Flower","25_1_5"},
		{"LuckyCoin","15_1_2"},
		{"Pistol","25_1_1"},
		{"ThrowingAxe","15_1_3"}
	};

	public QuestTravelers() { }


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

	private void OnDisable()
	{
		// Both tables are emptied so that re-enabling can add keys 0 and 1 afresh.
		NodeDialogs.Clear();
		NodePlots.Clear();
	}

	private void LanternPrice() {
		
	}

	protected override void INIDIALOGS()
	{
		// QuestActions is looked up once, and every button action below uses this reference.
		QuestActions act = Handler.GetCachedComponent<QuestActions>();
		List<QuestNode> Nodes;
		Nodes = new List<QuestNode>();
		NodeDialogs.Add(0, Nodes); // put list of nodes to Dialogs, begin from node 0
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qCrowd_choice_0_0")
			.AddLayer(0, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				// Two weights adding up to 100, one for each layer under key 1: layer 0 costs HP
				// and layer 1 gives an item. Which entry maps to which layer is decided inside
				// MOVERANDOM.
				act.MOVERANDOM( 1, new List<float>{ 35, 65 });
			});
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qCrowd_choice_0_1")
			.AddLayer(0, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.ExitQuest();
			});

		Nodes = new List<QuestNode>();
		NodeDialogs.Add(1, Nodes);
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "Continue")
			.AddLayer(0, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.ExitQuest();
			});
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "Continue")
			.AddLayer(1, 1)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.ExitQuest();
			});
	}

	protected override void INIPLOTS()
	{

		List<QuestNode> Nodes;
		Nodes = new List<QuestNode>();
		NodePlots.Add(0, Nodes);
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qCrowd_plot_0_0")
			.AddLayer(0, 0);

		Nodes = new List<QuestNode>();
		NodePlots.Add(1, Nodes);
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qCrowd_plot_0_1")
			.AddLayer(0, 0)
			.AddReward(new QuestNode.QRewardHP(ADDTYPE.substract, 10))
			.AddSoundEnd("negative_outcome");
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qCrowd_plot_0_2")
			.AddLayer(1, 1)
			.AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs)))
			.AddSoundEnd("positive_outcome");
	}

	protected override void StartQuest()
	{
		base.StartQuest();
	}
}
