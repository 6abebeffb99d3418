/// <summary>
/// Sharp stone, dropped by monsters that strike with plain force and won at the blacksmith; a crafting
/// ingredient.
/// </summary>
public class StoneSharp : ItemData
{
	public StoneSharp()
	{
		id = "StoneSharp";
		picID = "item_Stone_Sharp";
		dungeonItemType = DUNGEONITEMTYPE.nonusable;
		// A crafting material: it has no use of its own, a recipe takes it from the bag.
		dungeonItemUseType = DUNGEONITEMUSETYPE.alchemy;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.phys;
		TradeItemsData tid = TradeItemsData.TradeData[ToString()];
		sell_value = tid.sellValue;
		buy_value = tid.buyValue;
		Load();
	}
}
