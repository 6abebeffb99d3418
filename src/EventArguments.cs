/*
 * Declares the event payload types: an empty base, a floating-text request and a pooled-spawn
 * request. ShowTextArgs supports chained optional settings after construction.
 */
using UnityEngine;

public class EventArguments
{
	
}


public class ShowTextArgs : EventArguments
{
	public string val;
	public Vector3 pos;
	public TEXTCOLORTYPE colorType;
	public string objectID;

	public object c;

	public float delay;

	public string orderID;
	public int orderNum;
    public float scale;

	public ShowTextArgs(string val, Vector3 pos, TEXTCOLORTYPE colorType, string objectID, object c = null, float scale = 1f)
	{
		this.scale = scale;
        this.val = val;
		this.pos = pos;
		this.colorType = colorType;
		this.objectID = objectID;
		this.c = c;

		// Unless AddOrder is called, the text uses order "gui" with number -1.
		orderID = "gui";
		orderNum = -1;
	}

	/// <summary>
	/// AddDelay and AddOrder return the same instance so they can be chained onto the constructor
	/// call.
	/// </summary>
	public ShowTextArgs AddDelay(float delay)
	{
		this.delay = delay;

		return this;
	}

	public ShowTextArgs AddOrder(string orderID, int orderNum)
	{
		this.orderID = orderID;
		this.orderNum = orderNum;

		return this;
	}

}

public class GenericSpawnArgs : EventArguments
{
	public string objectID;
	public Vector3 pos;
	public Quaternion quaternion;
	public string poolID;

	/// <summary>
	/// Argument order (objectID, poolID, pos, quaternion) differs from the field order, so
	/// positional calls must follow this signature.
	/// </summary>
	public GenericSpawnArgs(string objectID, string poolID, Vector3 pos, Quaternion quaternion)
	{
		this.pos = pos;
		this.objectID = objectID;
		this.quaternion = quaternion;
		this.poolID = poolID;
	}

}
