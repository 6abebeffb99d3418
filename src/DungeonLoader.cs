/*
 * Loads one dungeon layout from a Base64-encoded BSON resource, builds a grid of room prefabs
 * under the "dungeon" object and then links the rooms to each other. Instance is set while the
 * component is enabled, so other scripts can read dungeonRaw through it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;

public class DungeonLoader : MonoBehaviour {


    public static DungeonLoader Instance;

    public int[,] dungeonMask_n = new int[,]{
        { 0, 0, 0 },
        { 0, 0, 1 },
        { 0, 0, 0 }
    };
    public int[,] dungeonMask_w = new int[,]{
        { 0, 1, 0 },
        { 0, 0, 0 },
        { 0, 0, 0 }
    };
    public int[,] dungeonMask_s = new int[,]{
        { 0, 0, 0 },
        { 1, 0, 0 },
        { 0, 0, 0 }
    };
    public int[,] dungeonMask_e = new int[,]{
        { 0, 0, 0 },
        { 0, 0, 0 },
        { 0, 1, 0 }
    };

    /// <summary>
    /// World position of the grid cell at row 0, column 0; each further cell is SIZE_ROOM units
    /// further along.
    /// </summary>
    [SerializeField]
    private float OFFSET_X;
    [SerializeField]
    private float OFFSET_Y;
    private float SIZE_ROOM = 680f;

    public List<Room> List_dungeonRooms = new List<Room>();

    public DungeonRawData dungeonRaw;

    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }

    /// <summary>
    /// Returns false only when the chosen resource is missing, before anything else changes; any
    /// other failure shows up as an exception.
    /// </summary>
    public bool INI_Dungeon(int dTypeID, int maxID)
    {

        // The int overload of Random.Range excludes its upper bound, so maxID + 1 lets any layout
        // from 0 to maxID be chosen.
        int randomDungeon = Random.Range(0, maxID + 1);
        TextAsset txt = (TextAsset)Resources.Load("DungeonLevels/Dungeon_" + dTypeID + "_" + randomDungeon);

        if (txt == null)
        {
            return false;
        }

        string base64StringJson = txt.text;

        byte[] bson = System.Convert.FromBase64String(base64StringJson);

        using (MemoryStream ms = new MemoryStream(bson))
        {
            using (BsonReader reader = new BsonReader(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                
                // dungeonRaw is set before any room is instantiated, so rooms and doors that read
                // it in Awake see the new layout.
                dungeonRaw = serializer.Deserialize<DungeonRawData>(reader);

            }
        }

        GameObject prefabRoom = Resources.Load("room_dungeon") as GameObject;

        int dimm = dungeonRaw.dungeonSize;

        Transform dungeonHolder = GameObject.Find("dungeon").transform;

        for (int i = 0; i < dimm; i++)
        {
            for (int j = 0; j < dimm; j++)
            {
                // i is the row (y) and j is the column (x). With dimm 3, i 1 and j 2 this takes
                // roomData[7] and places it at (OFFSET_X + 1360, OFFSET_Y + 680).
                RoomRaw rData = dungeonRaw.roomData[j * dimm + i];
               
                GameObject nRoom = Instantiate(prefabRoom, new Vector3(OFFSET_X + j * SIZE_ROOM, OFFSET_Y + i * SIZE_ROOM, -1f), Quaternion.identity) as GameObject;
                nRoom.transform.parent = dungeonHolder;

                Room roomScript = nRoom.GetComponent<Room>();
                List_dungeonRooms.Add(roomScript);

                roomScript.Build(rData);
            }
        }

        // Linking waits until every room is built, so each room can reach its neighbours.
        foreach (Room r in List_dungeonRooms)
        {
            r.LinkRooms();
        }

        Debug.Log("Dungeon RAW: " + dungeonRaw);

        return true;

    }

    
    
}
