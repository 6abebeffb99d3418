/// <summary>
/// The weapon VampireWeapon1GlobalItem gives as a dungeon's reward.
/// </summary>
public class VampireWeapon1 : RewardWeapon
{
	public VampireWeapon1() : base("VampireWeapon1", "item_VampireWeapon1") { }
}
