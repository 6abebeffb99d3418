/// <summary>
/// A weapon a dungeon gives a hero as its reward (through its GlobalItem): it adds to the hero's
/// attack and is owned once found.
/// </summary>
public abstract class RewardWeapon : ItemData
{
	float damage = 2f;

	protected RewardWeapon(string id, string picID)
	{
		ValuesWithKey.Add("AT", damage);
		vitalTypeFlag = VITALTYPE.AT;
		this.id = id;
		this.picID = picID;
		dungeonItemType = DUNGEONITEMTYPE.weapon;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.phys;
		merge = false;
		valsID.Add("@val0", damage);
		itemstatus = ITEMSTATUS.CanFind;
		Load();
	}
}
