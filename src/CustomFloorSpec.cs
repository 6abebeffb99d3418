using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the special floors. Each spec registers itself in allFloorSpecs when constructed; a
/// level picks specs from there by id, weighted by item_chance, and puts map and InitializeFloor
/// on the chosen floor.
/// </summary>
public class CustomFloorSpec : Icountable
{
	public static List<CustomFloorSpec> allFloorSpecs = new List<CustomFloorSpec>();

	public string id;
	public string[,] map;
	private float _item_chance;

	public CustomFloorSpec (float item_chance, string id, string[,] map) {
		this._item_chance = item_chance;
		this.id = id;
		this.map = map;
	}

	public float item_chance { get { return _item_chance; } }

	/// <summary>
	/// Runs when the floor starts; subclasses start their mini-game here.
	/// </summary>
	public virtual void InitializeFloor ()
	{
	}
}
