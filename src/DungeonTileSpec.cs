/*
 * Maps a tile side to a block id string for one world type. Corner sides get fixed suffixes, edge
 * and middle sides get a random variant number, and each spec registers itself per world in a
 * static dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonTileSpec
{
	public enum SIDE{mid,top,down,righ,left,ctLeft,ctRight,cdLeft,cdRight,opened}
	public static Dictionary<WORLDTYPE,DungeonTileSpec> DungeonTileSpecDictionary = new Dictionary<WORLDTYPE, DungeonTileSpec> ();

	string block_openID="cell_floor_";
	string block_closeID="cell_mid_";
	string block_closeCornerID="cell_cornerdown_";
	string block_closeSideDownID="cell_sidedown_";
	string block_closeSideLeftID="cell_sideleft_";
	string block_closeSideRightID="cell_sideright_";
	string block_closeSideUpID="cell_sideup_";
	string block_closeCornerUpID="cell_cornerup_";

	/// <summary>
	/// Variant counts per side; Random.Range with ints excludes the maximum, so a count of 2 yields
	/// suffix 0 or 1.
	/// </summary>
	int block_closeIDval=2;
	int block_closeSideDownIDval = 2;
	int block_closeSideLeftIDval=2;
	int block_closeSideRightIDval=2;
	int block_closeSideUpIDval=2;
	public DungeonTileSpec (WORLDTYPE worldType, int block_closeIDVal, int block_closeSideDownIDVal
	                        , int block_closeSideLeftIDVal, int block_closeSideRightIDVal
	                        , int block_closeSideUpIDVal) {
		block_closeIDval=block_closeIDVal;
		block_closeSideDownIDval=block_closeSideDownIDVal;
		block_closeSideLeftIDval=block_closeSideLeftIDVal;
		block_closeSideRightIDval=block_closeSideRightIDVal;
		block_closeSideUpIDval=block_closeSideUpIDVal;
		// Dictionary.Add throws if a spec for the same world type already exists.
		DungeonTileSpecDictionary.Add (worldType, this);
	}

	public string GetBlockID(SIDE side){
		switch(side){
		case SIDE.opened:
			return block_openID;
		case SIDE.cdLeft:
			return block_closeCornerID+"0";
		case SIDE.cdRight:
			return block_closeCornerID+"1";
		case SIDE.ctLeft:
			return block_closeCornerUpID+"0";
		case SIDE.ctRight:
			return block_closeCornerUpID+"1";

		case SIDE.down:
			// With block_closeSideDownIDval 2 this returns "cell_sidedown_0" or "cell_sidedown_1".
			return block_closeSideDownID+Random.Range(0,block_closeSideDownIDval);
		case SIDE.left:
			return block_closeSideLeftID+Random.Range(0,block_closeSideLeftIDval);
		case SIDE.mid:
			return block_closeID+Random.Range(0,block_closeIDval);
		case SIDE.righ:
			return block_closeSideRightID+Random.Range(0,block_closeSideRightIDval);
		case SIDE.top:
			return block_closeSideUpID+Random.Range(0,block_closeSideUpIDval);

		// Reached only for values outside the named SIDE members.
		default:
			return string.Empty;
		}
	}


}
