using UnityEngine;
using System.Collections.Generic;
using System;


public class ObjectTest : MonoBehaviour
{

	/// <summary>
	/// Renames the persistent GlobalController object as soon as this test scene starts.
	/// </summary>
	void Start ()
	{
		AdvanceSingleton<GlobalController>.Instance.gameObject.name = "menu";
	}

	/// <summary>
	/// Matches any ObjectCore whose behaviour type list includes DestructableBehaviour.
	/// </summary>
	static Predicate<ObjectCore> isDestructable = delegate (ObjectCore item) {
		return item.BehavioursTypeList.Contains (typeof(DestructableBehaviour)); 
	};

	// Update is called once per frame
	void Update ()
	{
	
		if (Input.GetKeyDown (KeyCode.I)) {
			
			List<ObjectCore> destructables = ObjectCore.AllObjectsList.FindAll (isDestructable);

		}
	
	}
}
