/// <summary>
/// Body armour a dungeon gives a hero as its reward (through its GlobalItem): armour and
/// durability, owned once found; a suit may add a third bonus as @val2.
/// </summary>
public abstract class RewardSuit : ItemData
{
	protected RewardSuit(string id, string picID, float baseArmor = 10, float durabilityMod = 20)
	{
		ValuesWithKey.Add("SH", baseArmor);
		ValuesWithKey.Add("DURABILITY", durabilityMod);
		vitalTypeFlag = VITALTYPE.SH | VITALTYPE.DURABILITY;
		this.id = id;
		this.picID = picID;
		dungeonItemType = DUNGEONITEMTYPE.armor;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.phys;
		merge = false;
		valsID.Add("@val0", baseArmor);
		valsID.Add("@val1", durabilityMod);
		itemstatus = ITEMSTATUS.CanFind;
		Load();
	}
}
