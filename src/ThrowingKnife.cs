using System.Collections.Generic;

/// <summary>
/// Knives thrown at a chosen monster: each throw spends one of the ammo and deals physical damage;
/// the slot empties with the last knife.
/// </summary>
public class ThrowingKnife : ItemData
{
	float damage = 1f;

	public ThrowingKnife()
	{
		id = "ThrowingKnife";
		picID = "item_ThrowingKnife";
		ChanceToDrop = 0.5f;
		dungeonItemType = DUNGEONITEMTYPE.weapon;
		dungeonItemUseType = DUNGEONITEMUSETYPE.single;
		itemCastType = ITEMCASTTYPE.throwEffect;
		element = ELEMENT.phys;
		merge = false;
		haveAmmo = true;
		ammoValue = 3;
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
