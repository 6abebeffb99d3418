/*
 * Defines a two-stage treasure-chest quest: each enable fades the quest renderer out, clears its
 * dialog buttons and rebuilds the dialog and plot node tables, and each disable empties them
 * again. Stage 0 offers two choices, one that moves on through MOVERANDOM and one that leaves the
 * quest. The stage 1 plot nodes split by layer into an HP loss or an item reward drawn from
 * QuestCaveItemRefs.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

public class QuestTreasureChest : QuestParent
{
	#region Context-Exposed-Setup-Vars

	#endregion
	
	#region Quest-Node-Rewards
	/// <summary>
	/// Handed whole to QuestNodeRewardItemArgs by the layer 1 plot node of stage 1.
	/// </summary>
	Dictionary<string, string> QuestCaveItemRefs =
		new Dictionary<string, string>
	{
		{"IronShield","15_1_1"},
		{"IronIngot","40_2_4"},
		{"Bread","20_1_2"},
		{"HealPotion","20_1_2"},
		{"ThrowingKnife","35_1_3"}
	};
	#endregion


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

	private void OnSpawned()
	{
	}
	
	private void OnDisable()
	{
		// Clearing here lets OnEnable run again, because INIDIALOGS and INIPLOTS call
		// Dictionary.Add with the fixed keys 0 and 1, and Add throws if a key is still present.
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
		List<QuestNode> temp = new List<QuestNode>();
		
		// The list is stored by reference before any node is built, so nodes appended to temp
		// afterwards show up under key 0.
		NodeDialogs.Add(0, temp);
		
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qTreasureChest_choice_0_0")
			.AddLayer(0,0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				Handler.GetCachedComponent<QuestActions>().MOVERANDOM(1,new List<float>() {30, 70} );
			}
			);
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qTreasureChest_choice_0_1")
			.AddLayer(0,0  )
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				Handler.GetCachedComponent<QuestActions>().ExitQuest();
			}
			);

		
		// Assigning a fresh list to temp for stage 1 leaves the list already stored under key 0
		// untouched.
		temp = new List<QuestNode>();
		
		NodeDialogs.Add(1, temp);
		
		new QuestNode(ref temp)
			.AddLocalization("quest_ScarecrowsUnion","ok")
			.AddLayer(0,0)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				Handler.GetCachedComponent<QuestActions>().MOVE(0,0);
			});
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qCave_choice_1_0")
			.AddLayer(1,1)
			.AddColor(HEXCOLORBASE.dark)
			.AddAction(() =>
			{
				Handler.GetCachedComponent<QuestActions>().ExitQuest();
			});

	}

	protected override void INIPLOTS()
	{
		List<QuestNode> temp = new List<QuestNode>();
		
		NodePlots.Add(0,temp);
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qTreasureChest_plot_0_0")
			.AddLayer(0,0);
		
		temp = new List<QuestNode>();
		
		NodePlots.Add(1, temp);
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qTreasureChest_plot_0_1")
			.AddLayer(0,0)
			.AddReward(new QuestNode.QRewardHP(ADDTYPE.substract,5));
		
		// Same stage as the node above but on layer 1, where the item reward replaces the 5 HP
		// loss.
		new QuestNode(ref temp)
			.AddLocalization("dungeonQuests","qTreasureChest_plot_0_2")
			.AddLayer(1,1)
			.AddReward(new QuestNode.QRewardItem(new QuestNodeRewardItemArgs(QuestCaveItemRefs)));


 
	}
	#endregion
	
	#region Methods
	protected override void StartQuest()
	{
		base.StartQuest();
	}
	#endregion
}
