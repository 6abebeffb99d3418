/*
 * Statistics page component whose Start and Update do nothing.
 */
using UnityEngine;

public class PediaStatistics : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
