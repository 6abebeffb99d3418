/*
 * Plain data record of a room's door ID, master door value, type ID and grid position.
 */
using UnityEngine;

public class RoomRaw
{
    public int room_doorID;
    public int room_masterDoor;
    public int room_typeID;
    public int room_xPos;
    public int room_yPos;

    public RoomRaw(int room_doorID, int room_masterDoor, int room_typeID, int room_xPos, int room_yPos)
    {
        this.room_doorID = room_doorID;
        this.room_masterDoor = room_masterDoor;
        this.room_typeID = room_typeID;
        this.room_xPos = room_xPos;
        this.room_yPos = room_yPos;
    }

    /// <summary>
    /// Sets the same five fields as the constructor, overwriting this record in place. A Room keeps
    /// a reference to the record it was built from, so new positions reach its LinkRooms lookups,
    /// but its enums only change when Build runs again.
    /// </summary>
    public void UpdateData(int room_doorID, int room_masterDoor, int room_typeID, int room_xPos, int room_yPos)
    {
        this.room_doorID = room_doorID;
        this.room_masterDoor = room_masterDoor;
        this.room_typeID = room_typeID;
        this.room_xPos = room_xPos;
        this.room_yPos = room_yPos;
    }
}
