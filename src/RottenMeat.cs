/// <summary>
/// Spoilt meat: still one portion of food, but eating it poisons the hero (Blight). Quests that ask
/// for food, and the animals' quest that asks for it by name, take it.
/// </summary>
public class RottenMeat : ItemData
{
	int food = 1;

	public RottenMeat()
	{
		itemQuestType = ITEMQUESTTYPE.food;
		id = "RottenMeat";
		picID = "item_RottenMeat";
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
		ObjectHero.Instance.AddEffect("Blight", 100f, -1);
	}
}
