/// <summary>
/// Poison bomb: base damage 1 plus the bomb bonus, then Blight on the target; brewed from iron and a poison stone.
/// </summary>
public class BombPoison:ElementBomb
{
	public BombPoison() : base("BombPoison", ELEMENT.venom, "Bomb_poison", "StonePoison", "Blight", "acid_bomb")
	{
	}
}
