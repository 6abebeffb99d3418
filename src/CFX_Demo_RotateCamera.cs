using UnityEngine;

/// <summary>
/// Simple script to rotate FX demo objects.
/// </summary>
public class CFX_Demo_RotateCamera : MonoBehaviour
{
	public Transform rotationCenter;
	public float speed=30;
	/// <summary>
	/// Static, so one flag pauses or resumes every instance together.
	/// </summary>
	public static bool rotating=true;
	
	void Update () {
	    if(rotating){
	        transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
	    }
	}
}
