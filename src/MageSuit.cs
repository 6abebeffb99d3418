/// <summary>
/// The witch's robe, a relic the dungeon gives as its reward (MageRobeGlobalItem): body armour
/// strong against magic, owned once found.
/// </summary>
public class MageSuit : RewardSuit
{
	float magicresistMod = 35;

	public MageSuit() : base("MageSuit", "item_MageArmor")
	{
		ValuesWithKey.Add("MAGICRESIST", magicresistMod);
		vitalTypeFlag |= VITALTYPE.MAGICRESIST;
		valsID.Add("@val2", magicresistMod);
	}
}
