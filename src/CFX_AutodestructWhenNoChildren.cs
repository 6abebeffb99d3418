using UnityEngine;

/// <summary>
/// Automatically destroys the particle system when it has no children.
/// </summary>
public class CFX_AutodestructWhenNoChildren : MonoBehaviour
{
	void Update ()
	{
		// Checked every frame, so an object that starts with no children is destroyed on its first
		// Update.
		if(transform.childCount==0) {
			Destroy(gameObject);
		}
	}
}
