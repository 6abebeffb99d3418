public enum DUNGEONITEMUSETYPE
{
	single,
	singleFriendly,
	global,
	// The bag's use handler names the items used on the hero at once (set as global) by this name.
	selfSkill = global,
	alchemy,
	equipArtifact,
	equipLeft
}
