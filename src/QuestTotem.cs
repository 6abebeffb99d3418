/*
 * Sets up a totem encounter whose tables are rebuilt on every enable and emptied on disable. From
 * the start table, three choices lead to key 1; two of them are free or paid with coins. Layers 0
 * and 1 show a page and return to the start through Continue. Layer 2 can be reached only by
 * spending one bomb, and it offers three further choices into key 2. Key 2's plots give an item
 * with a 10 HP loss, 50 gold, or 50 gold plus an item; the last is open only to a Witch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestTotem : QuestParent
{

	// INIDIALOGS() obj framework trigger function for dialogs for answers setup

	private Dictionary<string, string> ItemRefs = new Dictionary<string, string> {  
		{"ShieldElemental","15_1_1"},
		{"ThrowingKnife","30_1_5"},
		{"MagicWand","30_1_1"},
		{"IronShield","15_1_1"},
		{"StoneSharp","50_1_3"},
		{"HealPotion","20_1_2"},
		{"IronIngot","20_1_5"},
		{"Cheese","10_1_3"},
		{"TreasureMap","15_1_1"},
		{"Amber","20_1_3"},
		{"Pistol","5_1_1"},
		{"ThrowingAxe","15_1_3"}
	};

	public QuestTotem() { }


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
		NodeDialogs.Clear();
		NodePlots.Clear();
	}

	private void LanternPrice() {
		
	}

	protected override void INIDIALOGS()
	{
		// QuestActions is looked up once, at build time, and every lambda below shares that
		// reference.
		QuestActions act = Handler.GetCachedComponent<QuestActions>();
		List<QuestNode> Nodes;
		Nodes = new List<QuestNode>();
		NodeDialogs.Add(0, Nodes); // put list of nodes to Dialogs, begin from node 0
		new QuestNode( ref Nodes)
			.AddLocalization("dungeonQuests", "qTotem_choice_0_0")
			.AddLayer(0, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(1, 0);
			});
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qTotem_choice_0_1")
			.AddLayer(0, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(1, 1);
			})
			.AddRequirement(new QuestNode.QRequirementsCoins(new QuestNodeCoinsRequirements(50)))
			.AddAction(() =>
			{
				act.CHANGECOINS(-50);
			});
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qTotem_choice_0_2")
			.AddLayer(0, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(1, 2);
			})
			.AddRequirement(new QuestNode.QRequirementsItemType(new QuestNodeItemTypeRequirements(ITEMQUESTTYPE.bomb, 1)))
			.AddAction(() =>
			{
				act.REMOVEITEMTYPE(ITEMQUESTTYPE.bomb, 1);
			});
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "Leave")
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
				act.MOVE(0, 0);
			});
		// This Continue is given AddLayer(1, 0), while the neighbouring nodes use equal pairs.
		// Like them, it returns to MOVE(0, 0).
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "Continue")
			.AddLayer(1, 0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(0, 0);
			});
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "Continue")
			.AddLayer(1, 1)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(0, 0);
			});
		// At layer 2 of key 1, the Continue is replaced by three choices into key 2, layers 0, 1
		// and 2. The third is gated by the Witch requirement.
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qTotem_choice_1_0")
			.AddLayer(2, 2)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(2, 0);
			});
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qTotem_choice_1_1")
			.AddLayer(2, 2)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(2, 1);
			});
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qTotem_choice_1_2")
			.AddLayer(2, 2)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(2, 2);
			})
			.AddRequirement(new QuestNode.QRequirementsHero(new QuestNodeHeroRequirements(HEROCLASS.Witch)));

		Nodes = new List<QuestNode>();
		NodeDialogs.Add(2, Nodes);
		// Key 2 has a Leave button for each of layers 0 to 3, so every outcome reached from the
		// second round ends in ExitQuest.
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
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "Leave")
			.AddLayer(3, 3)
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
			.AddLocalization("dungeonQuests", "qTotem_plot_0_0")
			.AddLayer(0, 0);

		Nodes = new List<QuestNode>();
		NodePlots.Add(1, Nodes);
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qTotem_plot_0_1")
			.AddLayer(0, 0);
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qTotem_plot_0_2")
			.AddLayer(1, 1);
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qTotem_plot_0_3")
			.AddLayer(2, 2);

		Nodes = new List<QuestNode>();
		NodePlots.Add(2, Nodes);
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qTotem_plot_1_0")
			.AddLayer(0, 0)
			.AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs)))
			.AddReward(new QuestNode.QRewardHP(ADDTYPE.substract, 10))
			.AddSoundEnd("positive_outcome");		
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qTotem_plot_1_1")
			.AddLayer(1, 1)
			.AddAction(() => { 
				// Gold is raised before GetCoinsEvent fires with the amount, so listeners reading
				// Gold_VALUE see the updated total.
				int tempGold = 50; 
				ObjectHero.Instance.Gold_VALUE += tempGold; 
				GameController.Instance.GetCoinsEvent.Invoke(tempGold); 
			})
			.AddSoundEnd("positive_outcome");	
		new QuestNode(ref Nodes)
			.AddLocalization("dungeonQuests", "qTotem_plot_1_2")
			.AddLayer(2, 2)
			.AddAction(() => { 
				// This is the same 50-gold step as layer 1, followed here by an item reward, so
				// this Witch-only branch gives both gold and an item.
				int tempGold = 50; 
				ObjectHero.Instance.Gold_VALUE += tempGold; 
				GameController.Instance.GetCoinsEvent.Invoke(tempGold); 
			})
			.AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs)))
			.AddSoundEnd("positive_outcome");	
	}

	protected override void StartQuest()
	{
		base.StartQuest();
	}
}
