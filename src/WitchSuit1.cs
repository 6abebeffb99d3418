/// <summary>
/// The body armour WitchSuit1GlobalItem gives as a dungeon's reward.
/// </summary>
public class WitchSuit1 : RewardSuit
{
	public WitchSuit1() : base("WitchSuit1", "item_WitchSuit1") { }
}
