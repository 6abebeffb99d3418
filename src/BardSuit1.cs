/// <summary>
/// The body armour BardSuit1GlobalItem gives as a dungeon's reward.
/// </summary>
public class BardSuit1 : RewardSuit
{
	public BardSuit1() : base("BardSuit1", "item_BardSuit1") { }
}
