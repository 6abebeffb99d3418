/*
 * Each frame, turns the object to face the main camera, with its up direction matching the
 * camera's.
 */
using UnityEngine;






public class HeatHazePlane : MonoBehaviour 
{
	public  HeatHazePlane  ()  {}

	void Start () {
	}

	void Update () {
		var cam = Camera.main;
		transform.LookAt(transform.position + cam.transform.rotation * Vector3.back,
			cam.transform.rotation * Vector3.up);
	} 
}
