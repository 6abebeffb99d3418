/*
 * Runs a branching conversation whose nodes are built once in Awake, not on every enable. The
 * start table (key 0) has four buttons leading to keys 1 to 4. Key 1 steps through plot layers 0
 * to 6 and then returns to the start. Key 2 shows two pages and returns. Key 3 calls
 * ScarecrowBurnReward and exits. Key 4 is a round of five ask buttons driven by QuestActions,
 * whose state lives in the two public counters that QuestActions receives by ref. StartQuest also
 * schedules a speech bubble after a short delay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestScarecrow : QuestParent
{
	/// <summary>
	/// Both counters are handed by ref to QuestActions, which can change them. Because they are
	/// public serialized fields, a value set in the Unity inspector replaces the initializer of 3
	/// for ATTEMPTS.
	/// </summary>
	public int ATTEMPTS_SUCCESS;
	public int ATTEMPTS = 3;

	public QuestScarecrow() { }

	protected override void Awake()
	{
		// The tables are filled once per object here and there is no matching clear, so unlike the
		// OnEnable-based quests they are not rebuilt when the object is re-enabled.
		base.Awake();
		INIDIALOGS();
		INIPLOTS();
	}

	protected override void INIDIALOGS()
	{
		List<QuestNode> Nodes;
		Nodes = new List<QuestNode>();
		NodeDialogs.Add(0, Nodes);
		// Each lambda fetches QuestActions through Handler at click time rather than capturing it
		// at build time.
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "opt0_0")
			.AddLayer(0, 0)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().MOVE(1, 0));
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "opt0_1")
			.AddLayer(0, 0)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().MOVE(2, 0));
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "opt0_2")
			.AddLayer(0, 0)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().MOVE(3, 0));
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "opt0_3")
			.AddLayer(0, 0)
			.AddAction(() => Handler.GetCachedComponent<QuestActions>().MOVE(4, 0));


		Nodes = new List<QuestNode>();
		NodeDialogs.Add(1, Nodes);
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "opt1_1")
			.AddLayer(0, 0)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().MOVE(1, 1));
		// Each Continue moves the layer up by one, from MOVE(1, n) to MOVE(1, n+1), paging through
		// plot2 to plot2_5 of key 1. The ok button at layer 6 returns to the start with MOVE(0,
		// 0).
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "Continue")
			.AddLayer(1, 1)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().MOVE(1, 2));
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "Continue")
			.AddLayer(2, 2)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().MOVE(1, 3));
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "Continue")
			.AddLayer(3, 3)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().MOVE(1, 4));
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "Continue")
			.AddLayer(4, 4)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().MOVE(1, 5));
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "Continue")
			.AddLayer(5, 5)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().MOVE(1, 6));
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "ok")
			.AddLayer(6, 6)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().MOVE(0, 0));
		
		
		Nodes = new List<QuestNode>();
		NodeDialogs.Add(2, Nodes);
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "opt1_2")
			.AddLayer(0, 0)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().MOVE(2, 1));
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "ok")
			.AddLayer(1, 1)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().MOVE(0, 0));
		
		
		Nodes = new List<QuestNode>();
		NodeDialogs.Add(3, Nodes);
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "Proceed")
			.AddLayer(0, 0)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().ScarecrowBurnReward())
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().ExitQuest());
		
		
		
		Nodes = new List<QuestNode>();
		NodeDialogs.Add(4, Nodes);
		new QuestNode(ref Nodes)              
			.AddLocalization("quest_ScarecrowsUnion", "ask_0")
			.AddLayer(0, 0)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().ScarecrowFindCompromise(0, 4, 0, ref ATTEMPTS, ref ATTEMPTS_SUCCESS));
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "ask_1")
			.AddLayer(0, 0)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().ScarecrowFindCompromise(1, 4, 0, ref ATTEMPTS, ref ATTEMPTS_SUCCESS));
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "ask_2")
			.AddLayer(0, 0)
			.AddAction(() => Handler.GetCachedComponent<QuestActions>().ScarecrowFindCompromise(2, 4, 0, ref ATTEMPTS, ref ATTEMPTS_SUCCESS));
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "ask_3")
			.AddLayer(0, 0)
			.AddAction(() => Handler.GetCachedComponent<QuestActions>().ScarecrowFindCompromise(3, 4, 0, ref ATTEMPTS, ref ATTEMPTS_SUCCESS));
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "ask_4")
			.AddLayer(0, 0)
			.AddAction(() => Handler.GetCachedComponent<QuestActions>().ScarecrowFindCompromise(4, 4, 0, ref ATTEMPTS, ref ATTEMPTS_SUCCESS));
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "Proceed")
			.AddLayer(1,	1)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().ScarecrowNoReward())
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().ExitQuest());
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "Proceed")
			.AddLayer(2,	2)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().ScarecrowCompromiseReward())
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().ExitQuest());
	}
	protected override void INIPLOTS()
	{
		List<QuestNode> Nodes;
		Nodes = new List<QuestNode>();
		NodePlots.Add(0, Nodes);
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "plot")
			.AddLayer(0, 0);
		Nodes = new List<QuestNode>();
		NodePlots.Add(1, Nodes);
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "plot1")
			.AddLayer(0, 0);
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "plot2")
			.AddLayer(1, 1);
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "plot2_1")
			.AddLayer(2, 2);
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "plot2_2")
			.AddLayer(3, 3);
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "plot2_3")
			.AddLayer(4, 4);
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "plot2_4")
			.AddLayer(5, 5);
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "plot2_5")
			.AddLayer(6, 6);

		Nodes = new List<QuestNode>();
		NodePlots.Add(2, Nodes);
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "plot3")
			.AddLayer(0, 0);
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "plot4")
			.AddLayer(1, 1);

		Nodes = new List<QuestNode>();
		NodePlots.Add(3, Nodes);
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "Burn")
			.AddLayer(0, 0);

		Nodes = new List<QuestNode>();
		NodePlots.Add(4, Nodes);
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "plot5")
			.AddLayer(0, 0)
			.AddAction(() =>  Handler.GetCachedComponent<QuestActions>().ScarecrowFindCompromiseIniRender(0, 4, 0, ref ATTEMPTS));
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "Fail")
			.AddLayer(1, 1);
		new QuestNode(ref Nodes)
			.AddLocalization("quest_ScarecrowsUnion", "Win")
			.AddLayer(2, 2);
	}

	protected override void StartQuest()
	{
		base.StartQuest();
		// 1200 * 0.001f gives 1.2f, which is the delay passed to Go.Wait. The callback ignores its
		// tween argument and only shows the bubble.
		Go.Wait(this, 1200 * 0.001f, (AbstractGoTween obj) => { BlobDialog(); });
	}

	private void BlobDialog() {
		// The prefab is loaded by name from a Resources folder and placed at (240, 720, 0).
		GameObject blob = Instantiate(Resources.Load("DialogBlob"), new Vector3(240, 720, 0), Quaternion.identity) as GameObject;
		// There is one size entry for the one localized string. The two arrays are passed side by
		// side to INI and are kept the same length.
		Vector2[] _texts = new Vector2[] { new Vector2(340, 120) };
		blob.GetComponent<BlobController>().INI(new string[] { I2.Loc.ScriptLocalization.Get("quest_ScarecrowsUnion/quote") }, _texts, new Vector3(-20, 380, -310), BLOBPOINTER.down, 5, "gui");
		// EndByTime(2f) is called right after INI, so the bubble is set to close by itself.
		blob.GetComponent<BlobController>().EndByTime(2f);
	}
}
