/// <summary>
/// The paladin's mace, a relic the dungeon gives as its reward (MaceOfPurityGlobalItem): a weapon
/// adding to the hero's attack, owned once found. Its wrapper shows the localized text without
/// values, so the text names the bonus itself.
/// </summary>
public class MaceOfPurity : ItemData
{
	float damage = 3f;

	public MaceOfPurity()
	{
		ValuesWithKey.Add("AT", damage);
		vitalTypeFlag = VITALTYPE.AT;
		id = "MaceOfPurity";
		picID = "item_MaceOfPurity";
		dungeonItemType = DUNGEONITEMTYPE.weapon;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.phys;
		merge = false;
		itemstatus = ITEMSTATUS.CanFind;
		Load();
	}
}
