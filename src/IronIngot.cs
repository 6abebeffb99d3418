/// <summary>
/// Crafting ingredient of the shock bomb; the ingots carried at the end of a run are counted
/// (Menu_GameOver).
/// </summary>
public class IronIngot : ItemData
{
	public IronIngot()
	{
		id = "IronIngot";
		picID = "item_IronIngot";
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
