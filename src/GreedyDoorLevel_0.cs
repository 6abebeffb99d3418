/*
 * A dungeon level that inherits DungeonLevel unchanged, with no members of its own.
 */
using UnityEngine;

public class GreedyDoorLevel_0 : DungeonLevel {

}
