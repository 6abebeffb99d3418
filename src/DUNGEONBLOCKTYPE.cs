/// <summary>
/// A cleared block is reset to empty; CheckReward looks for normal blocks to place its chest,
/// so both name the same plain block.
/// </summary>
public enum DUNGEONBLOCKTYPE
{
	empty,
	normal = empty,
	monster,
	misc,
	chasm
}
