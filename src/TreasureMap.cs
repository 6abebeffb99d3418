using System.Collections.Generic;

/// <summary>
/// Marks the closed blocks of the floor that hide gold, bags or chests, as the lantern marks
/// monsters; a used map is gone.
/// </summary>
public class TreasureMap : ItemData
{
	public TreasureMap()
	{
		id = "TreasureMap";
		picID = "item_TreasureMap";
		ChanceToDrop = 0.3f;
		dungeonItemType = DUNGEONITEMTYPE.consumable;
		dungeonItemUseType = DUNGEONITEMUSETYPE.global;
		itemCastType = ITEMCASTTYPE.spellEffect;
		element = ELEMENT.none;
		Load();
		GlobalAction = ReadMap;
		TradeItemsData tid = TradeItemsData.TradeData[ToString()];
		sell_value = tid.sellValue;
		buy_value = tid.buyValue;
	}

	void ReadMap()
	{
		GameController.Instance.GameEventItemUsed(this);
		List<Block> closed = Block.allBlocks.FindAll(_block => _block.BLOCKSTATE != DUNGEONBLOCKSTATE.opened && _block.childObject != null);
		for (int i = 0; i < closed.Count; i++)
		{
			closed[i].DefineSymbols(new List<OBJECTTYPE>() { OBJECTTYPE.coin, OBJECTTYPE.bag, OBJECTTYPE.chest });
		}
	}
}
