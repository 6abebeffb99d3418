/// <summary>
/// The weapon BowGlobalItem gives as a dungeon's reward.
/// </summary>
public class Bow : RewardWeapon
{
	public Bow() : base("Bow", "item_Bow") { }
}
