/*
 * Keeps up to three active achievements and a set of hidden ones drawn from the saved statistics,
 * hooks their actions and finish events, and shows each completed one on screen in turn. A finish
 * handler appends a container to objAchievements. A coroutine started on enable takes the head of
 * that queue, spawns a bar from the "Menus" pool and waits for the bar to deactivate before
 * showing the next one. Showing a non-hidden achievement marks it finished and pulls in the next
 * eligible one by idIndex. Static helpers apply score, gold and red crystal rewards.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class AchievementManager : MonoBehaviour
{
	/// <summary>
	/// Set on enable and cleared on disable, so it is null while the manager is disabled.
	/// </summary>
	public static AchievementManager Instance;

	public List<Achievement> ActiveAchievements = new List<Achievement> ();

	public List<Achievement> ActiveHiddenAchievements = new List<Achievement> ();

	private Transform Prefab;

	/// <summary>
	/// First-in, first-out queue of finished achievements waiting for display; only CoUpdate
	/// removes entries.
	/// </summary>
	public List<AchievementRendererContainer> objAchievements = new List<AchievementRendererContainer>();

	void OnEnable()
	{ 
		AchievementManager.Instance = this;

		// The bar prefab is loaded once and kept across later enables.
		if (Prefab == null) {
			Prefab = Resources.Load<Transform> ("AchievementBar");
		}

		// Started on every enable, as disabling stops it and unhooks the achievements: both come
		// back here.
		StartCoroutine (CoUpdate ());
		RegisterHiddenEvents ();
		RegisterEvents ();
	}

	void OnDisable ()
	{
		// Both lists are unhooked here and hooked again by OnEnable, so each enable and disable
		// pair leaves one subscription per achievement.
		for (int i = 0; i < ActiveAchievements.Count; i++) {
			ActiveAchievements[i].GetAchievemntAction ().UnregisterAchievement ();
			ActiveAchievements [i].FinishEvent -= ShowFinishedAchievement;
		}

		for (int i = 0; i < ActiveHiddenAchievements.Count; i++)
		{
			ActiveHiddenAchievements[i].GetAchievemntAction ().UnregisterAchievement ();
			ActiveHiddenAchievements [i].FinishEvent -= ShowFinishedHiddenAchievement;
		}

		AchievementManager.Instance = null;
	}

	public void LoadAchievements ()
	{
		// Forced deactivation of the achievements saved in save files.
		foreach (Achievement a in DataController.CurrentData.gameStatistics.data.GetAchievementList())
		{
			// Every saved achievement is cleared first, so only the ones picked below end up
			// flagged active.
			a.isActive = false;
		}
			
		ActiveHiddenAchievements.Clear ();
		// The hidden list is replaced by the filtered list, which is registered on the next line.
		ActiveHiddenAchievements = DataController.CurrentData.gameStatistics.data.GetAchievementList().FindAll (_achieve => _achieve.CheckHiddenAchievenetsRequirements (GameController.Instance.dungeonLevel.worldType, false));
		RegisterHiddenEvents ();

		List<Achievement> achievementsSortable = DataController.CurrentData.gameStatistics.data.GetAchievementList ();
		if (achievementsSortable != null) {
			achievementsSortable = achievementsSortable.FindAll (_achieve => _achieve.CheckAchievementRequirements (GameController.Instance.dungeonLevel.worldType, false, false));
		}


		if (achievementsSortable != null)
			achievementsSortable = achievementsSortable.OrderBy (o => o.idIndex).ToList ();
		else
			return;

		if (achievementsSortable.Count == 0)
			return;
		
		ActiveAchievements.Clear ();

		// With five eligible entries this is 4, so indices 0 to 2 are added. With two entries it
		// is 1, so only 0 and 1 are added. An empty list returned earlier, so at most three are
		// taken, lowest idIndex first.
		int loopCounter = Mathf.Clamp (achievementsSortable.Count - 1, 0, achievementsSortable.Count - 1);
		//if we have our achievments in data then we can somehow dynamically load our 'current' current achievements here
		for (int i = 0; i < 3; i++) {
			if (loopCounter >= i) {
				ActiveAchievements.Add (achievementsSortable [i]);
				achievementsSortable [i].isActive = true;
			}
		}

		RegisterEvents ();
	}

	void RegisterHiddenEvents ()
	{
		if (ActiveHiddenAchievements == null)
			return;

		for (int i = 0; i < ActiveHiddenAchievements.Count; i++) {
			ActiveHiddenAchievements [i].GetAchievemntAction ().RegisterAchievement ();
			ActiveHiddenAchievements [i].FinishEvent += ShowFinishedHiddenAchievement;
		}

	}

	void RegisterEvents ()
	{
		if (ActiveAchievements == null)
			return;

		for (int i = 0; i < ActiveAchievements.Count; i++) {
			ActiveAchievements [i].GetAchievemntAction ().RegisterAchievement ();
			ActiveAchievements [i].FinishEvent += ShowFinishedAchievement;
		}

	}

	/// <summary>
	/// Registhers the event.
	/// </summary>
	/// <param name="a">Target achievement.</param>
	void RegisherEvents (Achievement a)
	{
		a.GetAchievemntAction ().RegisterAchievement ();
		a.FinishEvent += ShowFinishedAchievement;
	}

	/// <summary>
	/// Refreshs the achievements.
	/// </summary>
	void RefreshAchievements ()
	{
		// Called after one non-hidden achievement finishes. It adds and hooks exactly one entry,
		// the lowest idIndex among those that pass the requirement check.
		List<Achievement> achievementsSortable = DataController.CurrentData.gameStatistics.data.GetAchievementList ().FindAll (_achieve => _achieve.CheckAchievementRequirements (GameController.Instance.dungeonLevel.worldType, false, false));

		if (achievementsSortable != null && achievementsSortable.Count > 0){
			achievementsSortable = achievementsSortable.OrderBy (o => o.idIndex).ToList ();
			achievementsSortable [0].isActive = true;
			ActiveAchievements.Add (achievementsSortable[0]);
			//add events to the 'current current' achievements
			RegisherEvents (achievementsSortable[0]);
		}
		else
			return;
	}

	IEnumerator CoUpdate()
	{
		while (true) {
			// Only the head entry is shown. The inner loop yields one frame at a time until the
			// spawned bar's object is inactive, so bars never overlap.
			if (objAchievements.Count > 0) {
				var obj = AchievementShow (objAchievements [0].a, objAchievements [0].isHidden);
				objAchievements.RemoveAt (0);

				while (obj.gameObject.activeSelf) {
					yield return 0;
				}
			}

			yield return 0;
		}
	}

	public void ShowFinishedAchievement (Achievement a)
	{
		objAchievements.Add (new AchievementRendererContainer(a, false));
	}

	/// <summary>
	/// Achievements the show.
	/// </summary>
	/// <returns>The show.</returns>
	Transform AchievementShow (Achievement a, bool isHidden)
	{
		// Spawns at a fixed position and relies on Prefab having been loaded in OnEnable.
		Transform obj = PoolManager.Pools ["Menus"].Spawn (Prefab, new Vector3 (0f, -400f, -220f), Quaternion.identity);
		obj.GetComponent<AchievementHandler> ().AchievementCompleted (a);

		// A non-hidden achievement is unhooked, removed and replaced through RefreshAchievements.
		// A hidden one is only unhooked and removed, with no replacement.
		if(!isHidden){
			a.FinishEvent -= ShowFinishedAchievement;
			a.isActive = false;
			a.isFinished = true;
			ActiveAchievements.Remove (a);
			RefreshAchievements ();
		}
			else{
				a.FinishEvent -= ShowFinishedHiddenAchievement;
				a.isActive = false;
				a.isFinished = true;
				ActiveHiddenAchievements.Remove (a);
			}
		return obj;
	}

	public void ShowFinishedHiddenAchievement (Achievement a)
	{
		objAchievements.Add (new AchievementRendererContainer(a, true));
	}

	/// <summary>
	/// Adds the score.
	/// </summary>
	public static void AddScore (int val)
	{
		DataController.CurrentData.gameStatistics.data.currentScore += val;


	}

	/// <summary>
	/// Adds the gold.
	/// </summary>
	public static void AddGold (Achievement a)
	{
		// Gold is granted only while a hero exists; otherwise this reward is not applied.
		// GetCoinsEvent receives the same amount.
		if (ObjectHero.Instance != null) {
			ObjectHero.Instance.Gold_VALUE +=  a.rewardValue;
			GameController.Instance.GetCoinsEvent.Invoke (a.rewardValue);
		}
	}

	/// <summary>
	/// Adds the red crystal.
	/// </summary>
	public static void AddRedCrystal (Achievement a)
	{
		// Creates one red crystal item per unit of rewardValue, so a value of zero or below grants
		// nothing.
		for (int i = 0; i < a.rewardValue; i++) {
			AdvanceSingleton<GlobalController>.Instance.ReturnNewItem("RedCrystall").GlobalAction.Invoke();
		}
	}
}
