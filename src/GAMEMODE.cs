/// <summary>
/// regular is the plain dungeon mode (Lantern checks it while gameMode is dungeon).
/// </summary>
public enum GAMEMODE
{
	dungeon,
	tavern,
	bossLevel,
	minigame,
	alchemist,
	sharper,
	regular = dungeon
}
