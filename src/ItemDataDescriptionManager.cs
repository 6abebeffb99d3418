/*
 * Singleton, created on first access, that subscribes the unlock conditions of every item not yet
 * available and unsubscribes them on request or when disabled. It keeps the list from the last
 * registration so the same handlers can be removed later.
 */
using UnityEngine;
using System.Collections.Generic;


public class ItemDataDescriptionManager : MonoBehaviour
{
	static ItemDataDescriptionManager _instance;

	public static ItemDataDescriptionManager Instance {
		get {
			if (_instance == null)
				_instance = new GameObject ("ItemDataDescriptionManager").AddComponent<ItemDataDescriptionManager> ();
			return _instance;
		}
		set {
			_instance = value;
		}
	}

	void OnDestroy ()
	{
		_instance = null;
	}

	List<ItemDataDescription> items;//requests to unlock artifacts

	public void RegiesterConditions ()
	{
		// Removing the previous set first keeps handlers from attaching twice when this is called
		// again.
		UnregisterConditions ();

		items = DataController.CurrentData.gameStatistics.data.GetItemsData ().FindAll (item => {
			return item.isAvailable == false;
		});

		for (int i = 0; i < items.Count; i++) {
			// Each locked item needs a condition set through SetAction, since the result of
			// GetConditionAction is used without a check.
			items [i].GetConditionAction ().RegisterDataCondition ();
		}

	}

	public void UnregisterConditions ()
	{
		if (items != null)
			for (int i = 0; i < items.Count; i++) {
				items [i].GetConditionAction ().UnregisterDataCondition ();
			}
	}

	void OnDisable ()
	{
		if (items != null)
			for (int i = 0; i < items.Count; i++) {
				items [i].GetConditionAction ().UnregisterDataCondition ();
			}
	}

}
