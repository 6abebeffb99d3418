/// <summary>
/// The paladin's armour, a relic the dungeon gives as its reward (CrusaderArmorGlobalItem): body
/// armour adding armour, durability and magic resistance, owned once found.
/// </summary>
public class CrusaderArmor : ItemData
{
	float baseArmor = 25;
	float durabilityMod = 40;
	float magicresistMod = 15;

	public CrusaderArmor()
	{
		ValuesWithKey.Add("SH", baseArmor);
		ValuesWithKey.Add("DURABILITY", durabilityMod);
		ValuesWithKey.Add("MAGICRESIST", magicresistMod);
		vitalTypeFlag = VITALTYPE.SH | VITALTYPE.DURABILITY | VITALTYPE.MAGICRESIST;
		id = "CrusaderArmor";
		picID = "item_PaladinArmor_1";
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
