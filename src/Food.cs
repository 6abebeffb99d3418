/// <summary>
/// Food kept in the bag: eating it adds its portions to the hero's food; quests that ask for food
/// take it. A subclass names its id (its picture is item_ + id) and its portions.
/// </summary>
public abstract class Food : ItemData
{
	int food;

	protected Food(string id, int portions)
	{
		food = portions;
		itemQuestType = ITEMQUESTTYPE.food;
		this.id = id;
		picID = "item_" + id;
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

	protected virtual void Eat()
	{
		ObjectHero.Instance.Meat_VALUE += food;
	}
}
