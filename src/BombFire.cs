/// <summary>
/// Fire bomb: base damage 1 plus the bomb bonus, then Burn on the target; brewed from iron and a fire stone.
/// </summary>
public class BombFire:ElementBomb
{
	public BombFire() : base("BombFire", ELEMENT.fire, "Bomb_fire", "StoneFire", "Burn")
	{
	}
}
