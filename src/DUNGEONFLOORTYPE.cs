public enum DUNGEONFLOORTYPE
{
	normal,
	tavern,
	boss,
	bigBoss,
	tutorial,
	custom,
	grave,
	pit,
	pitPrep,
	pitReward,
	random
}
