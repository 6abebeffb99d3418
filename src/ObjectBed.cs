/*
 * Bed object that opens the tavern menu when clicked, showing a tavern name picked once at setup
 * from a '#'-separated localized list.
 */
using System;
using System.Collections;
using UnityEngine;

public class ObjectBed : ParentObject {
	
	bool visit = false;
	string tavern_name;

	public override void InitialAction (string id = "")
	{
		base.InitialAction (id);

		string[] tavernVariants = I2.Loc.ScriptLocalization.Get("hideout/tavern_names").Split('#');
		// Index comes from GlobalController.ReturnVal given the variant count.
		tavern_name = tavernVariants [GlobalController.ReturnVal (tavernVariants.Length)];

		BoxCollider bc = GetComponent<BoxCollider> ();
		// Gives the collider a depth of 1 so clicks can hit it.
		bc.size = new Vector3 (bc.size.x, bc.size.y, 1f);
	}

	public override void ClickAction ()
	{
		// Debounce: further clicks are ignored until the 0.3s wait below clears the flag.
		if (visit) return;
		visit = true;
		Hashtable hMenuTavern = new Hashtable ();
		hMenuTavern.Add ("tavernName", tavern_name);
		AdvanceSingleton<GlobalController>.Instance.AddMenu ("MenuTavern", hMenuTavern, true, "Menus");

		Go.Wait (this, 0.3f, delegate (AbstractGoTween _obj){
			visit = false;
			return;
		});
	}
}
