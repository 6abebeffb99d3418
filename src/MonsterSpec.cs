/*
 * Registers monster definitions by id and in creation order, with level, appearance timing,
 * dungeon list and a stat modifier vector. Optional settings such as the archer flag and a grid
 * mask are applied through chained calls that return the same instance.
 */
using UnityEngine;
using System.Collections.Generic;

using Newtonsoft.Json.Bson;
using DungelotDataClassLibrary;

public class MonsterSpec : DungelotListFormat
{
	public List<string> dungeons;

	public string id;
	public int id_power;

	public int base_level;

	public List<float> appear_time;

	public float delay_time;

	public Vector2 statsMOD = new Vector2();

	public int[,] monsterMask;

	public bool isArcher;
	public int extraLayerNumber;

	/// <summary>
	/// This constructor does not register the instance in the static collections.
	/// </summary>
	public MonsterSpec()
	{

	}

	public MonsterSpec(string id, int base_level, List<float> appear_time, List<string> dungeons, Vector2 statsMOD)
	{
		this.dungeons = dungeons;

		this.id = id;

		this.base_level = base_level;

		this.appear_time = appear_time;

		this.statsMOD = statsMOD;

		// Dictionary.Add throws on a duplicate id before the list is touched.
		monster_specs.Add (id, this);

		monster_specsList.Add (this);
	}

	public static Dictionary<string, MonsterSpec> monster_specs = new Dictionary<string, MonsterSpec>();

	public static List<MonsterSpec> monster_specsList = new List<MonsterSpec>();

	public MonsterSpec IsArcherMob ()
	{
		isArcher = true;

		return this;
	}

	public MonsterSpec AddLayer()
	{
		return this;
	}

	public MonsterSpec AddMask(int[,] mask)
	{
		monsterMask = mask;

		return this;
	}



}
