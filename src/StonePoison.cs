/// <summary>
/// Elemental stone of poison, dropped by venom monsters and won at the blacksmith; crafting ingredient of the
/// poison bomb.
/// </summary>
public class StonePoison : ItemData
{
	public StonePoison()
	{
		id = "StonePoison";
		picID = "item_Stone_Poison";
		dungeonItemType = DUNGEONITEMTYPE.nonusable;
		// A crafting material: it has no use of its own, a recipe takes it from the bag.
		dungeonItemUseType = DUNGEONITEMUSETYPE.alchemy;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.venom;
		TradeItemsData tid = TradeItemsData.TradeData[ToString()];
		sell_value = tid.sellValue;
		buy_value = tid.buyValue;
		Load();
	}
}
