/// <summary>
/// Left-hand shield against the elements: blocks one point of each fire, ice, shock or venom hit;
/// 15 durability, losing one point each battle turn, and dropped when worn out.
/// </summary>
public class ShieldElemental : ItemData
{
	int durabilityValueMax = 15;

	public ShieldElemental()
	{
		id = "ShieldElemental";
		picID = "item_ShieldElemental";
		ChanceToDrop = 0.6f;
		haveDurability = true;
		merge = false;
		durabilityValue = durabilityValueMax;
		dungeonItemType = DUNGEONITEMTYPE.leftHand;
		itemCastType = ITEMCASTTYPE.equip;
		dungeonItemUseType = DUNGEONITEMUSETYPE.equipLeft;
		element = ELEMENT.phys;
		Load();
		TradeItemsData tid = TradeItemsData.TradeData[ToString()];
		sell_value = tid.sellValue;
		buy_value = tid.buyValue;
	}

	public override string ReturnDurabilityString()
	{
		return durabilityValue + "/" + durabilityValueMax;
	}

	public override void InitializeItemData()
	{
		GameController.BattleTurnEvent += ChangeDurability;
		ObjectHero.Instance.ReturnObjectData().VitalParameteres.Params["ELEMENTBLOCK"].AddBuff(new VitalBuff(id, 1f));
	}

	public override void ChangeDurability()
	{
		durabilityValue--;
		if (durabilityValue <= 0)
		{
			btnItem.item = null;
			btnItem.amount = 0;
			btnItem.RenderButton();
			btnItem = null;
			DropItem();
		}
	}

	public override void DropItem()
	{
		base.DropItem();
		ObjectHero.Instance.ReturnObjectData().VitalParameteres.Params["ELEMENTBLOCK"].RemoveBuff(id);
		GameController.BattleTurnEvent -= ChangeDurability;
	}
}
