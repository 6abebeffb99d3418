/// <summary>
/// Small left-hand shield: blocks one point of each physical hit; 10 durability, losing one point
/// each battle turn, and dropped when worn out.
/// </summary>
public class SmallBuckler : ItemData
{
	int durabilityValueMax = 10;

	public SmallBuckler()
	{
		id = "SmallBuckler";
		picID = "item_SmallBuckler";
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
		ObjectHero.Instance.ReturnObjectData().VitalParameteres.Params["PHYSBLOCK"].AddBuff(new VitalBuff(id, 1f));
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
		ObjectHero.Instance.ReturnObjectData().VitalParameteres.Params["PHYSBLOCK"].RemoveBuff(id);
		GameController.BattleTurnEvent -= ChangeDurability;
	}
}
