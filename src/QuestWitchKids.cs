/*
 * Defines a witch-kids quest in two steps. Enabling fades the quest renderer out, clears its
 * dialog buttons and rebuilds the dialog and plot tables, and disabling empties them so the fixed
 * keys 0 and 1 can be added again. Stage 0 has a single Continue that calls MOVE(1,0), matching
 * layer 0 of stage 1, whose two choices call MOVE with 1 and 2. Layer 1 then grants an item from
 * ItemRefs and layer 2 raises morale by 2, each with a positive sound and a Continue that exits.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

public class QuestWitchKids : QuestParent
{
	#region Context-Exposed-Setup-Vars

	#endregion

	/// <summary>
	/// Shares most entries with the witch table, but adds LuckyCoin and uses a different Flower
	/// entry; handed whole to QuestNodeRewardItemArgs by the layer 1 plot node.
	/// </summary>
	Dictionary<string, string> ItemRefs =
		new Dictionary<string, string>
	{
		{"ShieldElemental","15_1_1"},
		{"ThrowingKnife","30_1_5"},
		{"MagicWand","50_1_1"},
		{"IronShield","15_1_1"},
		{"StoneSharp","50_1_3"},
		{"HealPotion","20_1_2"},
		{"IronIngot","20_1_5"},
		{"Cheese","10_1_3"},
		{"LuckyCoin","15_1_3"},
		{"Flower","15_1_5"},
		{"Pistol","35_1_1"}
	};
	
	#region Default-Calls
	protected override void Awake ()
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
	
	private void LanternPrice()
	{
	}
	#endregion
	
	#region INI-Nodes
	protected override void INIDIALOGS()
	{
		// Captured by the action lambdas and resolved once per rebuild.
		QuestActions act = Handler.GetCachedComponent<QuestActions>();

		

		List<QuestNode> temp = new List<QuestNode>();
		
		NodeDialogs.Add(0, temp);
		
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","Continue")
			.AddLayer(0,0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(1,0);
			});

		// One list holds both the layer 0 choices and the layer 1 and 2 exits of stage 1, and only
		// their AddLayer values tell them apart.
		temp = new List<QuestNode>();
		NodeDialogs.Add(1, temp);
		
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qWitchKids_choice_0_0")
			.AddLayer(0,0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(1,1);
			});
		
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qWitchKids_choice_0_1")
			.AddLayer(0,0  )
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
				{
					act.MOVE(1,2);
				}
			);

		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","Continue")
			.AddLayer(1,1)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.ExitQuest();
			});

		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","Continue")
			.AddLayer(2,2  )
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.ExitQuest();
			});
	}

	protected override void INIPLOTS()
	{
		List<QuestNode> temp = new List<QuestNode>();
		
		NodePlots.Add(0, temp);
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qWitchKids_plot_0_0")
			.AddLayer(0,0);
		
		temp = new List<QuestNode>();
		
		NodePlots.Add(1, temp);
		// The layer 0 plot node has no reward or action; what happens next depends on which of the
		// two layer 0 choices is picked.
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qWitchKids_plot_0_1")
			.AddLayer(0,0);
		
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qWitchKids_plot_0_2")
			.AddLayer(1,1)
			.AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs))).AddSoundEnd("positive_outcome");
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qWitchKids_plot_0_3")
			.AddLayer(2,2)
			.AddAction(() =>
			{
				ObjectHero.Instance.ChangeMorale(2);
			}).AddSoundEnd("positive_outcome");

	}
	#endregion
	
	#region Methods
	protected override void StartQuest()
	{
		base.StartQuest();
	}
	#endregion
}
