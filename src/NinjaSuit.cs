/// <summary>
/// The bard's suit, a relic the dungeon gives as its reward (NinjasuitGlobalItem): light body
/// armour that helps dodge, owned once found.
/// </summary>
public class NinjaSuit : ItemData
{
	float baseArmor = 10;
	float durabilityMod = 20;
	float dodgeMod = 15;

	public NinjaSuit()
	{
		ValuesWithKey.Add("SH", baseArmor);
		ValuesWithKey.Add("DURABILITY", durabilityMod);
		ValuesWithKey.Add("Dodge", dodgeMod);
		vitalTypeFlag = VITALTYPE.SH | VITALTYPE.DURABILITY | VITALTYPE.Dodge;
		id = "NinjaSuit";
		picID = "item_NinjaArmor";
		dungeonItemType = DUNGEONITEMTYPE.armor;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.phys;
		merge = false;
		valsID.Add("@val0", baseArmor);
		valsID.Add("@val1", durabilityMod);
		valsID.Add("@val2", dodgeMod);
		itemstatus = ITEMSTATUS.CanFind;
		Load();
	}
}
