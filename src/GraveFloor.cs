/*
 * Registers the grave custom floor in CustomFloorSpec.allFloorSpecs and, when the floor is
 * initialized, attaches MiniGameGraveFloor to a new "customEvent" object.
 */
using UnityEngine;

public class GraveFloor : CustomFloorSpec
{
	public GraveFloor () : base (-19f,"GraveFloorEvent", DungeonLevel.HeroGrave) {
		CustomFloorSpec.allFloorSpecs.Add (this);
	}

	public override void InitializeFloor ()
	{
		GameObject empty = new GameObject ("customEvent");
		empty.AddComponent<MiniGameGraveFloor> ().INITIALIZE (this);
	}
}
