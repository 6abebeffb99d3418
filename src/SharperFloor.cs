/*
 * Registers the sharper custom floor with a price field starting at 1 and, on initialization,
 * attaches MiniGameSharper to a new "customEvent" object.
 */
using UnityEngine;

public class SharperFloor : CustomFloorSpec
{
	public int price = 1;
	public SharperFloor () : base (25f,"SharperFloorEvent", DungeonLevel.fieldMaskSharper) {
		CustomFloorSpec.allFloorSpecs.Add (this);
	}

	public override void InitializeFloor ()
	{
		GameObject empty = new GameObject ("customEvent");
		empty.AddComponent<MiniGameSharper> ().INITIALIZE (this);
	}
}
