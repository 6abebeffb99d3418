/// <summary>
/// The bard's suit, a relic the dungeon gives as its reward (NinjasuitGlobalItem): light body
/// armour that helps dodge, owned once found.
/// </summary>
public class NinjaSuit : RewardSuit
{
	float dodgeMod = 15;

	public NinjaSuit() : base("NinjaSuit", "item_NinjaArmor")
	{
		ValuesWithKey.Add("Dodge", dodgeMod);
		vitalTypeFlag |= VITALTYPE.Dodge;
		valsID.Add("@val2", dodgeMod);
	}
}
