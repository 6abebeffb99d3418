/// <summary>
/// A crafting material kept in the bag: it has no use of its own, a recipe takes it from the bag.
/// A subclass names its id, its picture and its element.
/// </summary>
public abstract class CraftingMaterial : ItemData
{
	protected CraftingMaterial(string id, string picID, ELEMENT element)
	{
		this.id = id;
		this.picID = picID;
		dungeonItemType = DUNGEONITEMTYPE.nonusable;
		dungeonItemUseType = DUNGEONITEMUSETYPE.alchemy;
		itemCastType = ITEMCASTTYPE.noCast;
		this.element = element;
		TradeItemsData tid = TradeItemsData.TradeData[ToString()];
		sell_value = tid.sellValue;
		buy_value = tid.buyValue;
		Load();
	}
}
