using UnityEngine;

/// <summary>
/// Simple script to rotate FX demo objects.
/// </summary>
public class CFX2_AutoRotate : MonoBehaviour
{
	public Vector3 speed=new Vector3(0,40,0);

	void Update () {
        // Scaled by deltaTime, so speed is degrees per second whatever the frame rate.
        transform.Rotate(speed*Time.deltaTime);
	}
}
