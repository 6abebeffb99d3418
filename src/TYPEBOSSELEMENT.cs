/// <summary>
/// sword, heart, skull are 0..2: BossElement casts its weighted pick index.
/// </summary>
public enum TYPEBOSSELEMENT
{
	sword,
	heart,
	skull,
	fist
}
