/// <summary>
/// Ice bomb: base damage 1 plus the bomb bonus, then Silence on the target (the ice hit's effect); brewed from iron and
/// an ice stone.
/// </summary>
public class BombIce:ElementBomb
{
	public BombIce() : base("BombIce", ELEMENT.ice, "Bomb_ice", "StoneIce", "Silence")
	{
	}
}
