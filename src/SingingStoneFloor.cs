/*
 * Registers the singing stones custom floor in CustomFloorSpec.allFloorSpecs and, on
 * initialization, attaches MiniGameSingingStones to a new "customEvent" object.
 */
using UnityEngine;

public class SingingStoneFloor : CustomFloorSpec
{
	public SingingStoneFloor () : base (25f,"SingingStonesFloorEvent", DungeonLevel.SingingStonesFloorEvent) {
		CustomFloorSpec.allFloorSpecs.Add (this);
	}

	public override void InitializeFloor ()
	{
		GameObject empty = new GameObject ("customEvent");
		empty.AddComponent<MiniGameSingingStones> ().INITIALIZE (this);
	}
}
