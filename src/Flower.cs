/// <summary>
/// Crafting ingredient of the potions (two for a mana, agile or berserker potion); stacks in the
/// bag.
/// </summary>
public class Flower : ItemData
{
	public Flower()
	{
		id = "Flower";
		picID = "item_Flower";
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
