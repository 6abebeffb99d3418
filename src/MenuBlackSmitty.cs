/*
 * Fills the blacksmith stats menu from the BlackSmithFloor spec: the localized rank, best gold,
 * hits and the multiplier for the current level, plus a rank line where the level's level-up sum
 * replaces #val.
 */
using UnityEngine;
using System.Collections;

public class MenuBlackSmitty : Menu_base
{
    [SerializeField]
	tk2dTextMesh tmesh_stats, tmesh_rank;

	enum Ranks{Apprentice, Artisan, Master}

	Ranks _ranks;

	BlackSmithFloor floorData;

	protected override void INI (Hashtable h)
	{
		floorData = CustomFloorSpec.allFloorSpecs.Find((CustomFloorSpec fl) => fl.id == "BlackSmithFloorEvent") as BlackSmithFloor;

		// level is used as a Ranks value (0..2) and as an index into modLevel and levelUpSum.
		_ranks = (Ranks)floorData.level;

		tmesh_stats.text = I2.Loc.ScriptLocalization.Get ("Blacksmith/" + _ranks.ToString ()) + "\n" 
			+ floorData.maxGoldEarned + "\n" + floorData.hitsMade + "\n" + "x" + floorData.modLevel [floorData.level];

		string s3 = I2.Loc.ScriptLocalization.Get ("descr/descr_rankValue").Replace ("#val", floorData.levelUpSum [floorData.level].ToString ());
		tmesh_rank.text = s3;

	}
}
