/// <summary>
/// Elemental stone of ice, dropped by ice monsters and won at the blacksmith; crafting ingredient of the ice bomb.
/// </summary>
public class StoneIce : ItemData
{
	public StoneIce()
	{
		id = "StoneIce";
		picID = "item_Stone_ice";
		dungeonItemType = DUNGEONITEMTYPE.nonusable;
		// A crafting material: it has no use of its own, a recipe takes it from the bag.
		dungeonItemUseType = DUNGEONITEMUSETYPE.alchemy;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.ice;
		TradeItemsData tid = TradeItemsData.TradeData[ToString()];
		sell_value = tid.sellValue;
		buy_value = tid.buyValue;
		Load();
	}
}
