/// <summary>
/// The witch's robe, a relic the dungeon gives as its reward (MageRobeGlobalItem): body armour
/// strong against magic, owned once found.
/// </summary>
public class MageSuit : ItemData
{
	float baseArmor = 10;
	float durabilityMod = 20;
	float magicresistMod = 35;

	public MageSuit()
	{
		ValuesWithKey.Add("SH", baseArmor);
		ValuesWithKey.Add("DURABILITY", durabilityMod);
		ValuesWithKey.Add("MAGICRESIST", magicresistMod);
		vitalTypeFlag = VITALTYPE.SH | VITALTYPE.DURABILITY | VITALTYPE.MAGICRESIST;
		id = "MageSuit";
		picID = "item_MageArmor";
		dungeonItemType = DUNGEONITEMTYPE.armor;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.phys;
		merge = false;
		valsID.Add("@val0", baseArmor);
		valsID.Add("@val1", durabilityMod);
		valsID.Add("@val2", magicresistMod);
		itemstatus = ITEMSTATUS.CanFind;
		Load();
	}
}
