/// <summary>
/// Small left-hand shield: blocks one point of each physical hit; 10 durability, losing one point
/// each battle turn, and dropped when worn out.
/// </summary>
public class SmallBuckler : BlockShield
{
	public SmallBuckler() : base("SmallBuckler", "item_SmallBuckler", 10, "PHYSBLOCK")
	{
	}
}
