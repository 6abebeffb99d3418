using UnityEngine;
using System.Collections.Generic;
using DungelotDataClassLibrary;

/// <summary>
/// The lands of the world map, one per act in act order. SetAct lights the land of the act the
/// player is in; while the controller is enabled a tap on that land takes the player to the act's
/// map.
/// </summary>
public class WorldMapController : MonoBehaviour
{
	[SerializeField]
	private List<tk2dBaseSprite> actLands = new List<tk2dBaseSprite>();

	private int currentAct;

	/// <summary>
	/// The act index is also the act's WORLDTYPE (undead 0, forest 1, desert 2).
	/// </summary>
	public void SetAct(int act)
	{
		currentAct = act;
		DataController.CurrentData.currentWorldType = (WORLDTYPE)act;

		for (int i = 0; i < actLands.Count; i++)
		{
			actLands[i].color = (i == act) ? new Color(1f, 1f, 1f, 1f) : new Color(0.5f, 0.5f, 0.5f, 1f);
		}
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, Mathf.Infinity))
			{
				if (hit.collider.gameObject == actLands[currentAct].gameObject)
				{
					// Taps stop here, so the fade runs once.
					enabled = false;
					string actID = WorldActInfo.WorldActInfos.Find(_i => _i.worldType == (WORLDTYPE)currentAct).ActID;
					Messenger.Broadcast<System.Action>("CameraBlackFade", () => Application.LoadLevel(actID));
				}
			}
		}
	}
}
