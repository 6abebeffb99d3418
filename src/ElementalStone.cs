/// <summary>
/// Elemental stone a monster drops when its damage has no element of its own (the others drop the stone of
/// their element instead).
/// </summary>
public class ElementalStone : ItemData
{
	public ElementalStone()
	{
		id = "ElementalStone";
		picID = "item_ElementalStone";
		dungeonItemType = DUNGEONITEMTYPE.nonusable;
		// A crafting material: it has no use of its own, a recipe takes it from the bag.
		dungeonItemUseType = DUNGEONITEMUSETYPE.alchemy;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.none;
		TradeItemsData tid = TradeItemsData.TradeData[ToString()];
		sell_value = tid.sellValue;
		buy_value = tid.buyValue;
		Load();
	}
}
