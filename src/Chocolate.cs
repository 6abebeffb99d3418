/// <summary>
/// Food kept in the bag: eating it adds one portion to the hero's food;
/// quests that ask for food take it.
/// </summary>
public class Chocolate : ItemData
{
	int food = 1;

	public Chocolate()
	{
		itemQuestType = ITEMQUESTTYPE.food;
		id = "Chocolate";
		picID = "item_Chocolate";
		ChanceToDrop = 0.5f;
		dungeonItemType = DUNGEONITEMTYPE.consumable;
		dungeonItemUseType = DUNGEONITEMUSETYPE.global;
		itemCastType = ITEMCASTTYPE.spellEffect;
		element = ELEMENT.none;
		Load();
		valsID.Add("@val0", food);
		GlobalAction = Eat;
		TradeItemsData tid = TradeItemsData.TradeData[ToString()];
		sell_value = tid.sellValue;
		buy_value = tid.buyValue;
	}

	void Eat()
	{
		ObjectHero.Instance.Meat_VALUE += food;
	}
}
