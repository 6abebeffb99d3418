using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the weighted quest pool the dungeon level fills in its Awake and, when a floor opens,
/// may start one quest from it. Reading Instance finds the manager in the scene or makes one, so
/// the pool lives as long as the dungeon scene.
/// </summary>
public class QuestManager : AdvanceSingleton<QuestManager>
{
	/// <summary>
	/// Share of the normal floors that get a quest.
	/// </summary>
	[SerializeField]
	private float questChance = 0.2f;

	private List<QuestContainer> questContainers = new List<QuestContainer>();

	public void AddQuestContainers(List<QuestContainer> containers)
	{
		questContainers.AddRange(containers);
	}

	/// <summary>
	/// On a normal floor, with questChance, draws by weight one of the quests whose condition holds
	/// (no condition counts as met) and opens the quest menu with its id. Returns whether a quest
	/// was opened; the quest menu unblocks the buttons on exit.
	/// </summary>
	public bool CreateQuest()
	{
		if (GameController.Instance.dungeonLevel.floor.floorType != DUNGEONFLOORTYPE.normal)
			return false;

		if (Random.value > questChance)
			return false;

		List<QuestContainer> allowed = questContainers.FindAll(q => q.ConditionEvent == null || q.ConditionEvent());
		if (allowed.Count == 0)
			return false;

		QuestContainer quest = allowed.ReturnRandomGeneric();

		Hashtable h = new Hashtable();
		h.Add("_questID", quest.id);
		AdvanceSingleton<GlobalController>.Instance.AddMenu("QuestMenu", h, true, "Menus");
		return true;
	}
}
