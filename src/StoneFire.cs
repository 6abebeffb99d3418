/// <summary>
/// Elemental stone of fire, dropped by fire monsters and won at the blacksmith; crafting ingredient of the fire
/// bomb.
/// </summary>
public class StoneFire : ItemData
{
	public StoneFire()
	{
		id = "StoneFire";
		picID = "item_Stone_Fire";
		dungeonItemType = DUNGEONITEMTYPE.nonusable;
		// A crafting material: it has no use of its own, a recipe takes it from the bag.
		dungeonItemUseType = DUNGEONITEMUSETYPE.alchemy;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.fire;
		TradeItemsData tid = TradeItemsData.TradeData[ToString()];
		sell_value = tid.sellValue;
		buy_value = tid.buyValue;
		Load();
	}
}
