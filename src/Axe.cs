/// <summary>
/// The weapon AxeGlobalItem gives as a dungeon's reward.
/// </summary>
public class Axe : RewardWeapon
{
	public Axe() : base("Axe", "item_Axe") { }
}
