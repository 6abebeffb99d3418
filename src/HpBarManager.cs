/*
 * Holds a lazily created singleton registry of HpBarEvent entries. It passes calls on to every
 * entry: handler actions with shared arguments, and raising or restoring each bar's layer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HpBarManager : MonoBehaviour {
     
	private static bool isApplicationQuiting;

	public delegate HpBarArgs Notify();
	public Notify notifyEvent;

	private static HpBarManager _instance = null;
	public static HpBarManager Instance
	{
		get
		{
			// Once OnDestroy has set this flag, Instance returns null instead of creating a new
			// GameObject during teardown.
			if (isApplicationQuiting == true)
			{
				return null;
			}
			if (_instance == null)
			{
				_instance = new GameObject("HpBarManager").AddComponent<HpBarManager>();
			}
			return _instance;
		}
		set {
			_instance = value;
		}
	}

	public List<HpBarEvent> List = new List<HpBarEvent>();

	void OnDestroy()
	{
		isApplicationQuiting = true;
		Instance = null;
	}

	void OnDisable()
	{
	}

	void OnApplicationQuit()
	{
	}

	public bool AddInList(HpBarEvent e)
	{
		List.Add(e);
		// notifyEvent must be assigned before adding, because its result goes straight to the new
		// entry's HandlerAction.
		notify(notifyEvent.Invoke(),e);
		return true;
	}

	public bool RemoveFromList(HpBarEvent e)
	{
		if (List.Contains (e)) {
			List.Remove (e);
			return true;
		}
		return false;
	}

	public void HandleAllBars(HpBarArgs args)
	{
		for (var i = 0; i < List.Count; i++) {
			List[i].HandlerAction(args);
		}
	}

	public void HandlerAllBarsSetLayerAbove()
	{
		for (var i = 0; i < List.Count; i++) {
			List[i].baseBar.SetLayerAbove();
		}
	}

	public void HandlerAllBarsReturnLayer()
	{
		for (var i = 0; i < List.Count; i++) {
			List[i].baseBar.SetLayerBelow();
		}
	}

	private void notify(HpBarArgs args, HpBarEvent e)
	{
		if (e != null)
			e.HandlerAction (args);
	}
}
