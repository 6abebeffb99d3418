/*
 * Sets up a three-way encounter. Each time the component is enabled it rebuilds two keyed tables,
 * NodeDialogs for the player's buttons and NodePlots for the story pages, and when it is disabled
 * it empties both. Every opening button goes by MOVE to key 1 with its own layer number. Layer 0
 * raises morale. Layer 1 costs 25 coins and gives an item reward built from ItemRefs. Layer 2 is
 * open only to a Bard and gives morale plus 150 gold.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestRockBand : QuestParent
{

	// INIDIALOGS() obj framework trigger function for dialogs for answers setup

	private Dictionary<string, string> ItemRefs = new Dictionary<string, string> {  
		{"ShieldElemental","15_1_1"},
		{"ThrowingKnife","30_1_5"},
		{"MagicWand","30_1_1"},
		{"IronShield","25_1_1"},
		{"SmallBuckler","35_1_1"},
		{"ShieldSpike","25_1_1"},
		{"BlueMushroom","5_1_1"},
		{"TreasureMap","15_1_1"},
		{"BerserkerPotion","50_1_1"},
		{"Beer","35_1_3"}
	};

	public QuestRockBand() { }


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
		// Emptying both tables here lets the next OnEnable add keys 0 and 1 from scratch instead
		// of adding them a second time.
		NodeDialogs.Clear();
		NodePlots.Clear();
	}

	private void LanternPrice() {
		
	}

	protected override void INIDIALOGS()
	{
		// QuestActions is looked up once, while the buttons are built. Every button lambda below
		// captures this same reference and uses it when clicked.
		QuestActions act = Handler.GetCachedComponent<QuestActions>();
		List<QuestNode> Nodes;
		Nodes = new List<QuestNode>();
		NodeDialogs.Add(0, Nodes); // put list of nodes to Dialogs, begin from node 0
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qRockBand_choice_0_0")
			.AddLayer(0, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(1, 0);
			});
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qRockBand_choice_0_1")
			.AddLayer(0, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(1, 1);
			})
			.AddRequirement(new QuestNode.QRequirementsCoins(new QuestNodeCoinsRequirements(25)))
			.AddAction(() =>
			{
				act.CHANGECOINS(-25);
			});
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qRockBand_choice_0_2")
			.AddLayer(0, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(1, 2);
			})
			.AddRequirement(new QuestNode.QRequirementsHero(new QuestNodeHeroRequirements(HEROCLASS.Bard)));
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "Leave")
			.AddLayer(0, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.ExitQuest();
			});

		// Key 1 needs a fresh list. The previous list stays registered under key 0, so whatever a
		// node constructor adds to a reused list would land there.
		Nodes = new List<QuestNode>();
		NodeDialogs.Add(1, Nodes);
		// Key 1 holds one Leave button for each of plot layers 0, 1 and 2, so whichever outcome
		// played, the player can exit.
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "Leave")
			.AddLayer(0, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.ExitQuest();
			});
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "Leave")
			.AddLayer(1, 1)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.ExitQuest();
			});
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "Leave")
			.AddLayer(2, 2)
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
			.AddLocalization("dungeonQuests", "qRockBand_plot_0_0")
			.AddLayer(0, 0);

		Nodes = new List<QuestNode>();
		NodePlots.Add(1, Nodes);
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qRockBand_plot_0_1")
			.AddLayer(0, 0)
			.AddAction(() => { ObjectHero.Instance.ChangeMorale(3);})
			.AddSoundEnd("positive_outcome");
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qRockBand_plot_0_2")
			.AddLayer(1, 1)
			.AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs)))
			.AddSoundEnd("positive_outcome");
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qRockBand_plot_0_3")
			.AddLayer(2, 2)
			.AddAction(() => { 
				ObjectHero.Instance.ChangeMorale(3);
				// Gold is added before GetCoinsEvent fires, so a listener reading Gold_VALUE sees
				// the new total. The event itself carries only the 150 added.
				int tempGold = 150; 
				ObjectHero.Instance.Gold_VALUE += tempGold; 
				GameController.Instance.GetCoinsEvent.Invoke(tempGold);		
			})
			.AddSoundEnd("positive_outcome");
	}

	protected override void StartQuest()
	{
		base.StartQuest();
	}
}
