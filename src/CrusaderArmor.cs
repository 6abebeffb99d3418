/// <summary>
/// The paladin's armour, a relic the dungeon gives as its reward (CrusaderArmorGlobalItem): body
/// armour adding armour, durability and magic resistance, owned once found.
/// </summary>
public class CrusaderArmor : RewardSuit
{
	float magicresistMod = 15;

	public CrusaderArmor() : base("CrusaderArmor", "item_PaladinArmor_1", 25, 40)
	{
		ValuesWithKey.Add("MAGICRESIST", magicresistMod);
		vitalTypeFlag |= VITALTYPE.MAGICRESIST;
		valsID.Add("@val2", magicresistMod);
	}
}
