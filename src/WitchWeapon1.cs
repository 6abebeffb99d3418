/// <summary>
/// The weapon WitchWeapon1GlobalItem gives as a dungeon's reward.
/// </summary>
public class WitchWeapon1 : RewardWeapon
{
	public WitchWeapon1() : base("WitchWeapon1", "item_WitchWeapon1") { }
}
