/// <summary>
/// Knives thrown at a chosen monster: each throw spends one of the ammo and deals physical damage;
/// the slot empties with the last knife.
/// </summary>
public class ThrowingKnife : ThrownWeapon
{
	public ThrowingKnife() : base("ThrowingKnife", 1f, 3)
	{
	}
}
