/// <summary>
/// sword, heart, skull are 0..2: BossElement casts its weighted pick index. The sword element is
/// the one BossHitButton checks as fist (the hero's attack), so the two names share a value.
/// </summary>
public enum TYPEBOSSELEMENT
{
	sword,
	heart,
	skull,
	fist = sword
}
