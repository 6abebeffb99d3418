/// <summary>
/// The paladin's pike, a relic the dungeon gives as its reward (PikeGlobalItem).
/// </summary>
public class Pike : RewardWeapon
{
	public Pike() : base("Pike", "item_Pike") { }
}
