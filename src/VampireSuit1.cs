/// <summary>
/// The body armour VampireSuit1GlobalItem gives as a dungeon's reward.
/// </summary>
public class VampireSuit1 : RewardSuit
{
	public VampireSuit1() : base("VampireSuit1", "item_VampireSuit1") { }
}
