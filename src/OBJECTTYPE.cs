/// <summary>
/// Kinds of dungeon object; none comes first, so it is the default value.
/// </summary>
public enum OBJECTTYPE
{
	none,
	coin,
	bag,
	meat,
	monster,
	chest,
	scroll,
	crystall,
	chopTrap,
	elite,
	masterkey,
	chasm
}
