/// <summary>
/// Tested as flags; normal is 0 (Sleep takes only type 0). enemy names the plain hostile monster.
/// </summary>
[System.Flags]
public enum MONSTERTYPE
{
	normal = 0,
	elite = 1,
	boss = 2,
	ally = 4,
	none = 8,
	enemy = normal
}
