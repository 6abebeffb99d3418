/// <summary>
/// Elemental stone of lightning, dropped by shock monsters and won at the blacksmith; crafting
/// ingredient of the shock bomb.
/// </summary>
public class StoneShock : ItemData
{
	public StoneShock()
	{
		id = "StoneShock";
		picID = "item_Stone_Lighting";
		dungeonItemType = DUNGEONITEMTYPE.nonusable;
		// Shown as a crafting material; it has no use of its own, a recipe takes it from the bag.
		dungeonItemUseType = DUNGEONITEMUSETYPE.alchemy;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.shock;
		TradeItemsData tid = TradeItemsData.TradeData[ToString()];
		sell_value = tid.sellValue;
		buy_value = tid.buyValue;
		Load();
	}
}
