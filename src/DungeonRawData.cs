/*
 * Holds a dungeon layout: its rooms in grid order, the grid's side length, and its id and type id.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonRawData {
	
	public List<RoomRaw> roomData = new List<RoomRaw>();
	public int dungeonSize;
	public int dungeonID;
	public int dungeonTypeID;

	public DungeonRawData(List<RoomRaw> roomData, int dungeonSize, int dungeonID, int dungeonTypeID)
	{
		// The list is copied, so later changes to the caller's list leave this layout as it is.
		this.roomData = new List<RoomRaw> (roomData);
		this.dungeonSize = dungeonSize;
		this.dungeonID = dungeonID;
        this.dungeonTypeID = dungeonTypeID;
	}
	
	/// <summary>
	/// Replaces the rooms and ids but keeps dungeonSize.
	/// </summary>
	public void Update(List<RoomRaw> roomData, int dungeonID, int dungeonTypeID)
	{
		this.roomData = new List<RoomRaw> (roomData);
		this.dungeonID = dungeonID;
        this.dungeonTypeID = dungeonTypeID;
    }
}
