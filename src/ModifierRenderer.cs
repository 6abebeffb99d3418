/*
 * Shows a modifier icon with an optional count, placed at a local or world position, with a short
 * scale pulse on setup. Render hides the count for amounts of one or less and pulses it otherwise.
 * ChangeLayer puts all three sprites on one sorting layer and order, and Kill destroys the object.
 */
using UnityEngine;

public class ModifierRenderer : MonoBehaviour
{
	[SerializeField] private tk2dTextMesh textmesh_val;
	[SerializeField] private tk2dSprite sprite_modifier;
	[SerializeField] private tk2dBaseSprite sprite_back;

	void Awake ()
	{

	}

	public void INI (string id, int amount, Vector3 pos, bool globalpos = false)
	{
		sprite_modifier.SetSprite (id);
		textmesh_val.text = amount.ToString ();
		// globalpos picks world space; by default pos is relative to the parent.
		if (!globalpos)
			transform.localPosition = pos;
		else
			transform.position = pos;
		// Two ping-pong iterations play the relative scale tween forward and back.
		Go.to (transform, 0.2f, new GoTweenConfig ()
						.scale (0.2f, true)
						.setEaseType (GoEaseType.QuadInOut).setIterations (2, GoLoopType.PingPong));
		Render (amount);
	}

	public void Render (int amount)
	{
		// An amount of 1, zero or below shows only the icon, while 3 shows and pulses "3".
		if (amount <= 1) {
			textmesh_val.gameObject.SetActive (false);
		} else {
			textmesh_val.gameObject.SetActive (true);
			Go.to (textmesh_val.transform, 0.1f, new GoTweenConfig ()
						.scale (-0.1f, true)
						.setEaseType (GoEaseType.QuadIn).setIterations (2, GoLoopType.PingPong));
			textmesh_val.text = amount.ToString ();
		}
	}

	public void ChangeLayer (int layerID, int pos)
	{
		sprite_modifier.renderer.sortingLayerID = layerID;
		sprite_modifier.SortingOrder = pos;

		sprite_back.renderer.sortingLayerID = layerID;
		sprite_back.SortingOrder = pos;

		textmesh_val.renderer.sortingLayerID = layerID;
		textmesh_val.SortingOrder = pos;
	}

	public void Kill ()
	{
		Destroy (gameObject);
	}
}
