using System.Collections.Generic;

/// <summary>
/// Axes thrown at a chosen monster: each throw spends one of the ammo and deals physical damage;
/// the slot empties with the last axe.
/// </summary>
public class ThrowingAxe : ItemData
{
	float damage = 2f;

	public ThrowingAxe()
	{
		id = "ThrowingAxe";
		picID = "item_ThrowingAxe";
		ChanceToDrop = 0.5f;
		dungeonItemType = DUNGEONITEMTYPE.weapon;
		dungeonItemUseType = DUNGEONITEMUSETYPE.single;
		itemCastType = ITEMCASTTYPE.throwEffect;
		element = ELEMENT.phys;
		merge = false;
		haveAmmo = true;
		ammoValue = 2;
		Load();
		valsID.Add("@val0", damage);
		TargetCoreAction = Hit;
		TradeItemsData tid = TradeItemsData.TradeData[ToString()];
		sell_value = tid.sellValue;
		buy_value = tid.buyValue;
	}

	void Hit(ObjectCore Target)
	{
		Target.RecieveDamageAction(new AttackData(damage, ELEMENT.phys, 0f, new List<MODIFIERTYPE>() { MODIFIERTYPE.none }, null));
		GameController.Instance.GameEventItemUsed(this);
	}
}
