/// <summary>
/// A rare blue mushroom: eating it fills one charge of the skill bar, as a mana potion does.
/// </summary>
public class BlueMushroom : ItemData
{
	float charge = 1f;

	public BlueMushroom()
	{
		id = "BlueMushroom";
		picID = "item_BlueMushroom";
		ChanceToDrop = 0.3f;
		dungeonItemType = DUNGEONITEMTYPE.consumable;
		dungeonItemUseType = DUNGEONITEMUSETYPE.global;
		itemCastType = ITEMCASTTYPE.spellEffect;
		element = ELEMENT.none;
		Load();
		valsID.Add("@val0", charge);
		GlobalAction = Eat;
		TradeItemsData tid = TradeItemsData.TradeData[ToString()];
		sell_value = tid.sellValue;
		buy_value = tid.buyValue;
	}

	void Eat()
	{
		HeroBar.Instance.AddCharge(charge);
		GameController.Instance.GameEventItemUsed(this);
	}
}
