public enum DUNGEONITEMUSETYPE
{
	single,
	singleFriendly,
	global,
	selfSkill,
	alchemy,
	equipArtifact,
	equipLeft
}
