/*
 * Defines a witch quest with one choice screen and three outcomes. Enabling fades the quest
 * renderer out, clears its dialog buttons and rebuilds the dialog and plot tables, and disabling
 * empties them so the fixed keys can be added again on the next enable. The three stage 0 choices
 * call MOVE with 1 and then 0, 1 or 2, matching the layers of the stage 1 nodes, and the third
 * choice carries a Paladin requirement. In stage 1, layer 0 lowers morale by 2, layer 1 subtracts
 * 10 HP and layer 2 grants an item from ItemRefs, and each layer has a single Continue that exits.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

public class QuestWitch : QuestParent
{
	#region Context-Exposed-Setup-Vars

	#endregion

	/// <summary>
	/// Handed whole to QuestNodeRewardItemArgs by the layer 2 plot node of stage 1.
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
		{"Flower","50_2_4"},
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
		// Looked up once per rebuild and captured by every action lambda below, so a click does
		// not repeat the lookup.
		QuestActions act = Handler.GetCachedComponent<QuestActions>();

		

		List<QuestNode> temp = new List<QuestNode>();
		
		NodeDialogs.Add(0, temp);
		
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qWitch_choice_0_0")
			.AddLayer(0,0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(1,0);
			});
		
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qWitch_choice_0_1")
			.AddLayer(0,0  )
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(1,1);
			}
			);

		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qWitch_choice_0_2")
			.AddLayer(0,0  )
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.MOVE(1,2);
			}
			).AddRequirement(
				new QuestNode.QRequirementsHero(new QuestNodeHeroRequirements(HEROCLASS.Paladin))
			);

		// Stage 1 has one exit button for each of layers 0, 1 and 2, so every layer named by the
		// stage 0 MOVE calls has a way out.
		temp = new List<QuestNode>();
		NodeDialogs.Add(1, temp);
		
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","Continue")
			.AddLayer(0,0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				act.ExitQuest();
			});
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
			.AddLayer(2,2)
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
			.AddLocalization("dungeonQuests","qWitch_plot_0_0")
			.AddLayer(0,0);
		
		temp = new List<QuestNode>();
		
		NodePlots.Add(1, temp);
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qWitch_plot_0_1")
			.AddLayer(0,0)
			.AddAction(() =>
			{
				// The morale change runs as an action, while the layer 1 HP loss is a reward.
				ObjectHero.Instance.ChangeMorale(-2);
			}).AddSoundEnd("negative_outcome");
		
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qWitch_plot_0_2")
			.AddLayer(1,1)
			.AddReward(new QuestNode.QRewardHP(ADDTYPE.substract,10)).AddSoundEnd("negative_outcome");

		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qWitch_plot_0_3")
			.AddLayer(2,2)
			.AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(ItemRefs))).AddSoundEnd("positive_outcome");
	}
	#endregion
	
	#region Methods
	protected override void StartQuest()
	{
		base.StartQuest();
	}
	#endregion
}
