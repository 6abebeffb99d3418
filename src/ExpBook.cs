/// <summary>
/// Book of experience, the loot of a chest that has no list of items to drop: taken on the spot,
/// it opens the level-up book as a reached experience step does.
/// </summary>
public class ExpBook : ItemData
{
	public ExpBook()
	{
		id = "ExpBook";
		picID = "item_ExpBook";
		dungeonItemType = DUNGEONITEMTYPE.instantEffect;
		dungeonItemUseType = DUNGEONITEMUSETYPE.global;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.none;
		Load();
		GlobalAction = LevelUp;
	}

	void LevelUp()
	{
		AdvanceSingleton<GlobalController>.Instance.AddMenu("MenuLevelUpBook", null, true, "Menus");
	}
}
