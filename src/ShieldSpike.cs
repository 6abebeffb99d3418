using System.Collections.Generic;

/// <summary>
/// Spiked left-hand shield: blocks one point of each physical hit and strikes back one point at a
/// creature that hits the hero with its weapon; 15 durability, losing one point each battle turn,
/// and dropped when worn out.
/// </summary>
public class ShieldSpike : ItemData
{
	int durabilityValueMax = 15;
	float spikeDamage = 1f;

	public ShieldSpike()
	{
		id = "ShieldSpike";
		picID = "item_ShieldSpike";
		ChanceToDrop = 0.6f;
		haveDurability = true;
		merge = false;
		durabilityValue = durabilityValueMax;
		dungeonItemType = DUNGEONITEMTYPE.leftHand;
		itemCastType = ITEMCASTTYPE.equip;
		dungeonItemUseType = DUNGEONITEMUSETYPE.equipLeft;
		element = ELEMENT.phys;
		Load();
		valsID.Add("@val0", spikeDamage);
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
		ObjectHero.Instance.RecieveDamageActionEnd += Spikes;
	}

	void Spikes(AttackData args)
	{
		if (args.Attacker == null || !args.modifierType.Contains(MODIFIERTYPE.Weapon))
			return;
		args.Attacker.RecieveDamageAction(new AttackData(spikeDamage, ELEMENT.phys, 0f, new List<MODIFIERTYPE>() { MODIFIERTYPE.none }, null));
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
		ObjectHero.Instance.RecieveDamageActionEnd -= Spikes;
		GameController.BattleTurnEvent -= ChangeDurability;
	}
}
