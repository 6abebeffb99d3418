/// <summary>
/// Adds nothing to DungeonData; it only gives the same data its own type.
/// </summary>
public class GreedyDoorData : DungeonData {}
