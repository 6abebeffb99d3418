/// <summary>
/// The paladin's pike, a relic the dungeon gives as its reward (PikeGlobalItem): a weapon adding to
/// the hero's attack, owned once found.
/// </summary>
public class Pike : ItemData
{
	float damage = 2f;

	public Pike()
	{
		ValuesWithKey.Add("AT", damage);
		vitalTypeFlag = VITALTYPE.AT;
		id = "Pike";
		picID = "item_Pike";
		dungeonItemType = DUNGEONITEMTYPE.weapon;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.phys;
		merge = false;
		valsID.Add("@val0", damage);
		itemstatus = ITEMSTATUS.CanFind;
		Load();
	}
}
