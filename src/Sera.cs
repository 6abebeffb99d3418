/// <summary>
/// Sulphur, dropped by monsters; crafting ingredient of the enchanted bombs.
/// </summary>
public class Sera : ItemData
{
	public Sera()
	{
		id = "Sera";
		picID = "item_Sera";
		dungeonItemType = DUNGEONITEMTYPE.nonusable;
		// Shown as a crafting material; it has no use of its own, a recipe takes it from the bag.
		dungeonItemUseType = DUNGEONITEMUSETYPE.alchemy;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.none;
		TradeItemsData tid = TradeItemsData.TradeData[ToString()];
		sell_value = tid.sellValue;
		buy_value = tid.buyValue;
		Load();
	}
}
