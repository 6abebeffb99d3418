using UnityEngine;

/// <summary>
/// The rat of the undead dungeon. A tap on it runs clickAct, which the rat-tapping achievement
/// counts; Instance is set while the rat is enabled.
/// </summary>
public class RatHandler : MonoBehaviour
{
	public static RatHandler Instance;

	public System.Action clickAct = delegate { };

	void OnEnable()
	{
		Instance = this;
	}

	void OnDisable()
	{
		Instance = null;
	}

	/// <summary>
	/// Raycasts each click and reacts only when the hit collider is the rat's own.
	/// </summary>
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, Mathf.Infinity))
			{
				if (hit.collider.gameObject == gameObject)
				{
					clickAct();
				}
			}
		}
	}
}
