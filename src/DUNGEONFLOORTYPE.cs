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
	// The normal floor as Block reads it: its contents come from the floor's ObjectGenerator.
	random = normal
}
