/*
 * Makes clicking this object's chest activate the game's portal.
 */
using UnityEngine;

public class PortalActivator : MonoBehaviour {

	void Awake(){
		// Requires a Hex_chest on the same object and an existing GameController.
		Hex_chest hexChest = GetComponent<Hex_chest> ();
		hexChest.ChestClickEvent += GameController.Instance.ActivatePortal;
	}


}
