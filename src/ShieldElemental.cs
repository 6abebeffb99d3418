/// <summary>
/// Left-hand shield against the elements: blocks one point of each fire, ice, shock or venom hit;
/// 15 durability, losing one point each battle turn, and dropped when worn out.
/// </summary>
public class ShieldElemental : BlockShield
{
	public ShieldElemental() : base("ShieldElemental", "item_ShieldElemental", 15, "ELEMENTBLOCK")
	{
	}
}
