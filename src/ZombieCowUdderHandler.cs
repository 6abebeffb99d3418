/*
 * Holds an inspector-assigned fire GameObject and exposes a public OpenFlame method.
 */
using UnityEngine;

public class ZombieCowUdderHandler : MonoBehaviour {

	[SerializeField]private GameObject objFire;

	public void OpenFlame()
	{
		
	}
}
