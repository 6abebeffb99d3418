/*
 * Weapon that, once initialised on the hero, handles each hero attack by subscribing to the
 * target's after-attack buff event. When that event fires, the handler unsubscribes itself and
 * applies Bleed to the target with bleedMod 35 and argument 2. Dropping the item removes the
 * attack handler.
 */
using UnityEngine;

public class Dagger : ItemData
{
	private ObjectCore _Target;

	private float damage = 1f;

	private float bleedMod = 35f;

	public Dagger()
	{
		ValuesWithKey.Add("AT", damage);
		vitalTypeFlag = VITALTYPE.AT;
		id = "Dagger";
		picID = "item_Dagger";
		ChanceToDrop = 0.6f;
		dungeonItemType = DUNGEONITEMTYPE.weapon;
		dungeonItemUseType = DUNGEONITEMUSETYPE.global;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.phys;
		merge = false;
		valsID.Add("@val0", damage);
		valsID.Add("@val1", bleedMod);
		itemstatus = ITEMSTATUS.CanBuy;
		armoryPrice = 100;
		Load();
	}

	public override void InitializeItemData()
	{
		if (ObjectHero.Instance != null)
		{
			base.hero_holder = ObjectHero.Instance;
			base.hero_holder.AttackAction -= Bleed;
			base.hero_holder.AttackAction += Bleed;
		}
	}

	public override void INI()
	{
		damage = 1f;
		valsID["@val0"] = damage;
	}

	public override float ReturnValue()
	{
		return damage;
	}

	private void AddEffect()
	{
		// Removing itself first means each subscription applies the bleed one time.
		_Target.GetBuffAferAttackEvent -= AddEffect;
		_Target.AddEffect("Bleed", bleedMod, 2);
	}

	private void ThrowDagger(ObjectCore Target)
	{
	}

	private void Bleed(ObjectCore Target)
	{
		_Target = Target;
		Target.GetBuffAferAttackEvent += AddEffect;
	}

	public override void DropItem()
	{
		if (base.hero_holder != null)
		{
			base.hero_holder.AttackAction -= Bleed;
		}
		base.DropItem();
	}
}
