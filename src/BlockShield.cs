/// <summary>
/// Left-hand shield that blocks one point of each hit its hero vital (blockKey, "PHYSBLOCK" or
/// "ELEMENTBLOCK") counts; it loses one point of durability each battle turn and is dropped when
/// worn out.
/// </summary>
public abstract class BlockShield : ItemData
{
	int durabilityValueMax;
	string blockKey;

	protected BlockShield(string id, string picID, int durabilityValueMax, string blockKey)
	{
		this.durabilityValueMax = durabilityValueMax;
		this.blockKey = blockKey;
		this.id = id;
		this.picID = picID;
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
		ObjectHero.Instance.ReturnObjectData().VitalParameteres.Params[blockKey].AddBuff(new VitalBuff(id, 1f));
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
		ObjectHero.Instance.ReturnObjectData().VitalParameteres.Params[blockKey].RemoveBuff(id);
		GameController.BattleTurnEvent -= ChangeDurability;
	}
}
