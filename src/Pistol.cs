using System.Collections.Generic;

/// <summary>
/// A one-shot pistol fired at a chosen monster for heavy physical damage; the shot spends its ammo
/// and the pistol is gone.
/// </summary>
public class Pistol : ItemData
{
	float damage = 4f;

	public Pistol()
	{
		id = "Pistol";
		picID = "item_Pistol";
		ChanceToDrop = 0.5f;
		dungeonItemType = DUNGEONITEMTYPE.weapon;
		dungeonItemUseType = DUNGEONITEMUSETYPE.single;
		itemCastType = ITEMCASTTYPE.throwEffect;
		element = ELEMENT.phys;
		merge = false;
		haveAmmo = true;
		ammoValue = 1;
		// The shot sounds and flies after this delay (ControllerItemsMenu.UseEffectThrow).
		shootDelayTime = 0.2f;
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
