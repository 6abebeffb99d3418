/*
 * A dungeon room component that takes its type and door layout from a RoomRaw record, shows or
 * hides its four door objects to match, toggles them open or closed, and finds a neighbour in each
 * compass direction. Awake fills per-direction tables keyed "n", "w", "s", "e". Build must run
 * before LinkRooms, which reads the stored record together with the loader's direction masks and
 * room list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Room : MonoBehaviour
{
    public RoomRaw _raw;

    public ROOMTYPE roomType;
    public ROOMDOORS roomTypeDoors;

    public bool isRoomClosed;

    public List<DoorHandler> doors = new List<DoorHandler>();

    //dictionary for every door point
    public Dictionary<string, Vector3> door_points = new Dictionary<string, Vector3>();

    //dictionary for room neighbours per direction
    public Dictionary<string, Room> room_neighbours = new Dictionary<string, Room>();

    /// <summary>
    /// Maps each direction to its opposite, for example "n" to "s".
    /// </summary>
    public Dictionary<string, string> room_connectorIds = new Dictionary<string, string>();

    public static Room room_selected;

    void Awake()
    {
        door_points.Add("n", new Vector3(0f, 135f, -3f));
        door_points.Add("w", new Vector3(-135f, 25f, -3f));
        door_points.Add("s", new Vector3(0f, -135f, -3f));
        door_points.Add("e", new Vector3(135f, 25f, -3f));

        room_neighbours.Add("n", null);
        room_neighbours.Add("w", null);
        room_neighbours.Add("s", null);
        room_neighbours.Add("e", null);

        room_connectorIds.Add("n", "s");
        room_connectorIds.Add("w", "e");
        room_connectorIds.Add("s", "n");
        room_connectorIds.Add("e", "w");
    }

    public void Build(RoomRaw raw)
    {
        _raw = raw;

        roomType = (ROOMTYPE)raw.room_typeID;
        roomTypeDoors = (ROOMDOORS)raw.room_doorID;

        if (roomTypeDoors == ROOMDOORS.NONE)
        {
            // The room is hidden, but the door setup and naming below still run.
            gameObject.SetActive(false);
        }

        // Needs doors to hold at least four entries in n, w, s, e order; a shorter list throws
        // here.
        Dictionary<string, DoorHandler> syncLookUp = new Dictionary<string, DoorHandler>();
        syncLookUp.Add("n", doors[0]);
        syncLookUp.Add("w", doors[1]);
        syncLookUp.Add("s", doors[2]);
        syncLookUp.Add("e", doors[3]);

        string[] syncValues = new string[4] { "n", "w", "s", "e" };

        string roomDoorList = roomTypeDoors.ToString();

        for (int i = 0; i < syncValues.Length; i++)
        {
            // A door is active when the enum member name contains its letter, and Contains is
            // case-sensitive, so the names must spell open sides in lowercase. NONE has no
            // lowercase n, w, s or e, so all four doors deactivate.
            if (roomDoorList.Contains(syncValues[i]))
            {
                syncLookUp[syncValues[i]].Activate();
            }
            else
            {
                syncLookUp[syncValues[i]].Deactivate();
            }
        }

        // The name carries the grid coordinates, for example dungeonRoom_2_3.
        this.gameObject.name = "dungeonRoom_" + raw.room_xPos + "_" + raw.room_yPos;
    }

    public void HandleRoomDoors()
    {
        // Flips the state on each call; RenderRoomDoors then applies it.
        if (isRoomClosed)
        {
            isRoomClosed = false;
        }
        else
        {
            isRoomClosed = true;
        }

        RenderRoomDoors();
    }

    void RenderRoomDoors()
    {
        if (isRoomClosed)
        {
            // Acts on every door in the list, including ones Build deactivated.
            foreach (DoorHandler d in doors)
            {
                d.Close();
            }
        }
        else
        {
            foreach (DoorHandler d in doors)
            {
                d.Open();
            }
        }
    }

    public void LinkRooms()
    {
        // Each 3x3 mask marks cells around this room: mask index [x, y] maps to offset (x - 1, y -
        // 1). With the room at (4,4), cell [1,2] checks (4,5). If several marked cells hold rooms,
        // the last found in x-then-y order wins. A slot with no room found keeps its old value
        // rather than being reset to null.
        int[,] targetMask = DungeonLoader.Instance.dungeonMask_n;

        int x_coord = 0;
        int y_coord = 0;

        for (int x = 0; x < 3; x++)
        {
            for (int y = 0; y < 3; y++)
            {
                if (targetMask[x, y] == 1)
                {
                    x_coord = _raw.room_xPos + x - 1;
                    y_coord = _raw.room_yPos + y - 1;

                    // Cells outside the grid give no room.
                    Room targetRoom = RoomAt(x_coord, y_coord);

                    if (targetRoom != null)
                    {
                        this.room_neighbours["n"] = targetRoom;
                    }
                }
            }
        }

        // Same scan as above for the west slot.
        targetMask = DungeonLoader.Instance.dungeonMask_w;
        x_coord = 0;
        y_coord = 0;

        for (int x = 0; x < 3; x++)
        {
            for (int y = 0; y < 3; y++)
            {
                if (targetMask[x, y] == 1)
                {
                    x_coord = _raw.room_xPos + x - 1;
                    y_coord = _raw.room_yPos + y - 1;

                    Room targetRoom = RoomAt(x_coord, y_coord);

                    if (targetRoom != null)
                    {
                        this.room_neighbours["w"] = targetRoom;
                    }
                }
            }
        }

        // Same scan for the south slot.
        targetMask = DungeonLoader.Instance.dungeonMask_s;
        x_coord = 0;
        y_coord = 0;

        for (int x = 0; x < 3; x++)
        {
            for (int y = 0; y < 3; y++)
            {
                if (targetMask[x, y] == 1)
                {
                    x_coord = _raw.room_xPos + x - 1;
                    y_coord = _raw.room_yPos + y - 1;

                    Room targetRoom = RoomAt(x_coord, y_coord);

                    if (targetRoom != null)
                    {
                        this.room_neighbours["s"] = targetRoom;
                    }
                }
            }
        }

        // Same scan for the east slot.
        targetMask = DungeonLoader.Instance.dungeonMask_e;
        x_coord = 0;
        y_coord = 0;

        for (int x = 0; x < 3; x++)
        {
            for (int y = 0; y < 3; y++)
            {
                if (targetMask[x, y] == 1)
                {
                    x_coord = _raw.room_xPos + x - 1;
                    y_coord = _raw.room_yPos + y - 1;

                    Room targetRoom = RoomAt(x_coord, y_coord);

                    if (targetRoom != null)
                    {
                        this.room_neighbours["e"] = targetRoom;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks rooms up by row-major index y * size + x in the loader's list; with size 5, (2,3)
    /// gives 17. Negative x or y, x at or past size, or an index past the list end returns null.
    /// </summary>
    private Room RoomAt(int x_coord, int y_coord)
    {
        int size = DungeonLoader.Instance.dungeonRaw.dungeonSize;
        int index = y_coord * size + x_coord;
        if (x_coord < 0 || x_coord >= size || y_coord < 0 || index >= DungeonLoader.Instance.List_dungeonRooms.Count)
        {
            return null;
        }
        return DungeonLoader.Instance.List_dungeonRooms[index];
    }
}
