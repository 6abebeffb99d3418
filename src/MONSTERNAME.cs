/// <summary>
/// none (also spelled None) makes a kill achievement count every monster.
/// </summary>
public enum MONSTERNAME
{
	none,
	None = none,
	Dummy,
	Bat,
	Zombie,
	Lich,
	Ghost,
	Ghoul,
	SkeletonArcher,
	Slime,
	BigUndeadCow,
	Goblin,
	Orc,
	Beholder,
	GoblinThief,
	GoblinThrower,
	Shaman,
	Kobold,
	Ogr,
	BigGoblinKing,
	BigPharaon
}
