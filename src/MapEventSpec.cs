/*
 * Holds one world's map state, and saves or loads the whole list of such records kept in
 * DataController.CurrentData.maps. Save turns that list into BSON with Json.NET, wraps the bytes
 * as Base64 text and stores it with ES2 under the MapStatistics tag of the current save file. Load
 * reads the tag from the cached ES2 data if it is present, otherwise from the save file, and
 * reverses those steps. If neither source has the tag, maps keeps its value.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System.Collections.Generic;
using PathologicalGames;
using System.IO;
using UnityEngine;

public class MapEventSpec
{
    public string OpenActionID;
    public bool isAvailable;
    public bool isFirstTime;

    public WORLDTYPE worldType;

    public List<MapBlockData> allBlocksData = new List<MapBlockData>();

    public MapEventSpec()
    {
    }

    public MapEventSpec(WORLDTYPE worldType, bool isAvailable, List<MapBlockData> allBlocksData, string OpenActionID)
    {
        this.OpenActionID = OpenActionID;
        this.isAvailable = isAvailable;
        this.worldType |= worldType;

        // Makes a new list, so adding or removing blocks later leaves the caller's list alone; the
        // MapBlockData items themselves are shared.
        this.allBlocksData = new List<MapBlockData>(allBlocksData);
    }

    public static void Save()
    {
        using (MemoryStream memStream = new MemoryStream())
        {
            using (BsonWriter bsonWriter = new BsonWriter(memStream))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(bsonWriter, DataController.CurrentData.maps);
            }

            // Base64 lets the binary BSON be stored as a string.
            string base64 = System.Convert.ToBase64String(memStream.ToArray());

            ES2.Save<string>(base64, "saveFile_" + DataController.CurrentData.id + ".rw?tag=MapStatistics");
        }
    }

    public static void Load()
    {
        string base64 = string.Empty;
        byte[] binaryData = new byte[0];

        ES2Data d = DataController.CurrentData.GetES2DATA();
        if (d != null && d.TagExists("MapStatistics"))
        {
            base64 = d.Load<string>("MapStatistics");
            binaryData = System.Convert.FromBase64String(base64);
            MemoryStream memStream = new MemoryStream(binaryData);
            using (BsonReader bsonReader = new BsonReader(memStream))
            {
                // The saved root is a list, and the BSON reader must be told to expect an array at
                // the root.
                bsonReader.ReadRootValueAsArray = true;
                JsonSerializer serializer = new JsonSerializer();
                var _maps = serializer.Deserialize<List<MapEventSpec>>(bsonReader);
                DataController.CurrentData.maps = new List<MapEventSpec>(_maps);
            }

            // Cached data takes precedence; the file is read only when the cache lacks the tag.
            return;
        }
        if (!ES2.Exists("saveFile_" + DataController.CurrentData.id + ".rw?tag=MapStatistics"))
        {
            return;
        }

        base64 = ES2.Load<string>("saveFile_" + DataController.CurrentData.id + ".rw?tag=MapStatistics");
        binaryData = System.Convert.FromBase64String(base64);
        MemoryStream fileStream = new MemoryStream(binaryData);
        using (BsonReader fileReader = new BsonReader(fileStream))
        {
            fileReader.ReadRootValueAsArray = true;
            JsonSerializer serializer = new JsonSerializer();
            var maps = serializer.Deserialize<List<MapEventSpec>>(fileReader);
            DataController.CurrentData.maps = new List<MapEventSpec>(maps);
        }
    }
}
