/*
 * Stores one floor's number, type, symbol placement data, optional custom field mask and start
 * action. AddStartAction and AddCustomFieldMask return the floor so calls can chain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DungeonFloor{
	public System.Action StartFloorAction = delegate { };
	public List<ObjectSymbolRawData> symbolData = new List<ObjectSymbolRawData>();

	public int monsterAmount;
	public int num;
	public DUNGEONFLOORTYPE floorType;
	public string[,] customFieldMask;

	public DungeonFloor(int num, DUNGEONFLOORTYPE floorType){
		this.num = num;
		this.floorType = floorType;
	}

	/// <summary>
	/// This uses assignment, not +=, so a second call replaces the earlier action instead of adding
	/// to it.
	/// </summary>
	public DungeonFloor AddStartAction(System.Action act){
		this.StartFloorAction = act;
		return this;
	}

	public void AddData(ObjectSymbolRawData data){
		symbolData.Add(data);
	}

	public DungeonFloor AddCustomFieldMask(string[,] customFieldMask){
		this.customFieldMask = customFieldMask;
		return this;
	}
}
