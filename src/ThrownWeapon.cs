using System.Collections.Generic;

/// <summary>
/// A weapon used on a chosen monster from the bag, as a throw: each use spends one of its ammo and
/// deals its physical damage; the slot empties with the last. A subclass names its id (its picture
/// is item_ + id), its damage and its ammo.
/// </summary>
public abstract class ThrownWeapon : ItemData
{
	float damage;

	protected ThrownWeapon(string id, float damage, int ammo)
	{
		this.damage = damage;
		this.id = id;
		picID = "item_" + id;
		ChanceToDrop = 0.5f;
		dungeonItemType = DUNGEONITEMTYPE.weapon;
		dungeonItemUseType = DUNGEONITEMUSETYPE.single;
		itemCastType = ITEMCASTTYPE.throwEffect;
		element = ELEMENT.phys;
		merge = false;
		haveAmmo = true;
		ammoValue = ammo;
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
