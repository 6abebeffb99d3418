/// <summary>
/// Axes thrown at a chosen monster: each throw spends one of the ammo and deals physical damage;
/// the slot empties with the last axe.
/// </summary>
public class ThrowingAxe : ThrownWeapon
{
	public ThrowingAxe() : base("ThrowingAxe", 2f, 2)
	{
	}
}
