/// <summary>
/// The weapon BardWeapon1GlobalItem gives as a dungeon's reward.
/// </summary>
public class BardWeapon1 : RewardWeapon
{
	public BardWeapon1() : base("BardWeapon1", "item_BardWeapon1") { }
}
