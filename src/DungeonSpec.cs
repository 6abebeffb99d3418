/*
 * Registers dungeon definitions by id and keeps them in creation order. For each one it loads
 * level data from a Base64 text resource holding BSON, indexed by that order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Bson;

public class DungeonSpec
{
	public enum STATUS
	{
		opened,
		canBeOpened,
		canBeBought
	}

	public string[] monster_ids;

	public string id;

	public int levelPassed;

	public STATUS dungeonStatus;

	public static Dictionary<string, DungeonSpec> dungeons = new Dictionary<string, DungeonSpec>();
	public static List<DungeonSpec> dungeonsList = new List<DungeonSpec>();

	public DungeonRawData dungeonRaw;

	public DungeonSpec(string id, STATUS dungeonStatus)
	{
		this.id = id;

		this.dungeonStatus = dungeonStatus;

		// Dictionary.Add throws on a duplicate id before the list is touched, so a repeated id
		// never reaches dungeonsList or the resource load.
		dungeons.Add (id, this);

		dungeonsList.Add (this);

		// The list was just appended, so Count - 1 is this dungeon's zero-based position; the
		// third dungeon created loads "DungeonLevels/Dungeon_2".
		TextAsset ta = (TextAsset)Resources.Load ("DungeonLevels/Dungeon_" + (dungeonsList.Count - 1));
		// With no matching resource, dungeonRaw stays null and the dungeon remains registered.
		if (ta == null) return;

		string data = ta.text;

		byte[] bData = System.Convert.FromBase64String (data);

		using (MemoryStream msSer = new MemoryStream(bData))
		using (BsonReader readerSer = new BsonReader(msSer))
		{
			Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
			
			dungeonRaw = serializer.Deserialize<DungeonRawData>(readerSer);
		}
		
	}

	public DungeonSpec AddMonsters(string[] ids)
	{
		monster_ids = ids;

		return this;
	}




}
