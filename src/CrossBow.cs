/*
 * Ranged weapon that, once initialised on the hero, hooks a power shot onto each hero attack. A
 * power shot picks a random active monster other than the one attacked. An arrow is spawned at the
 * attacked monster and tweened to the chosen one, and damage lands 0.4 s later if that monster
 * still has HP. DropItem unhooks the handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CrossBow : ItemData
{
	private GameObject obj_projectile;

	public int damage = 1;

	public int extraDamage = 1;

	public int extraDamage2 = 2;

	public float powerShotMod = 50f;

	public CrossBow()
	{
		ValuesWithKey.Add("AT", damage);
		vitalTypeFlag = VITALTYPE.AT;
		isTwoHanded = false;
		id = "CrossBow";
		picID = "item_CrossBow";
		ChanceToDrop = 0.5f;
		dungeonItemType = DUNGEONITEMTYPE.weapon;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.phys;
		merge = false;
		haveAmmo = false;
		valsID.Add("@val0", damage);
		valsID.Add("@val1", extraDamage);
		valsID.Add("@val2", extraDamage2);
		valsID.Add("@val3", powerShotMod);
		itemstatus = ITEMSTATUS.CanBuy;
		armoryPrice = 500;
		Load();
	}

	public override void InitializeItemData()
	{
		if (ObjectHero.Instance != null)
		{
			base.hero_holder = ObjectHero.Instance;
			base.hero_holder.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Ranged);
			// Unsubscribing first keeps repeated initialisation from attaching the handler twice.
			base.hero_holder.AttackAction -= PowerShot;
			base.hero_holder.AttackAction += PowerShot;
			obj_projectile = Resources.Load("projectile_arrow") as GameObject;
		}
	}

	private void PowerShot(ObjectCore t)
	{
		// The float roll lies between 0 and 101, so with powerShotMod 50 a shot fires when the
		// roll is at most 50, about half of attacks. An empty monster list skips it.
		if (!(UnityEngine.Random.Range(0f, 101f) > powerShotMod) && ObjectMonster.ActiveMonster_list.Count != 0)
		{
			ObjectMonster m = ObjectMonster.ActiveMonster_list.GetRandomFromList2();
			// If the random pick is the monster just attacked, no extra shot happens on this
			// attack.
			if (!(m == null) && !(m == t.GetComponent<ObjectMonster>()))
			{
				ObjectMonster origin = t.GetComponent<ObjectMonster>();
				// The integer Range excludes its upper bound, hence the +1. With extraDamage 1 and
				// extraDamage2 2, the damage is 1 or 2.
				float damage = UnityEngine.Random.Range(extraDamage, extraDamage2 + 1);
				// The hit is applied near the end of the 0.5 s flight tween, and only if the
				// target is still alive at that moment.
				Go.Wait(this, 0.4f, delegate
				{
					if (m.HP_VALUE > 0f)
					{
						m.RecieveDamageAction.Invoke(new AttackData(damage, ELEMENT.phys, 0f, new List<MODIFIERTYPE> { MODIFIERTYPE.none }, null));
					}
				});
				GameObject gameObject = UnityEngine.Object.Instantiate(obj_projectile, origin.CenterPointTransform.position - new Vector3(0f, 0f, 25f), Quaternion.identity) as GameObject;
				gameObject.transform.LookAt(m.CenterPointTransform.position, Vector3.back);
				Vector3 vector = m.CenterPointTransform.position - gameObject.transform.position;
				// 57.29578 converts radians to degrees. The arrow is turned about z to face along
				// the 2D direction to the target, replacing the LookAt rotation.
				float z = Mathf.Atan2(vector.y, vector.x) * 57.29578f;
				gameObject.transform.rotation = Quaternion.AngleAxis(z, Vector3.forward);
				Go.to(gameObject.transform, 0.2f, new GoTweenConfig().scale(1f));
				Go.to(gameObject.transform, 0.5f, new GoTweenConfig().setEaseType(GoEaseType.ExpoIn).vector3Prop("position", m.CenterPointTransform.position));
				// Once the 0.5 s flight ends, the arrow shrinks to zero over 0.1 s and is
				// destroyed on completion.
				Go.to(gameObject.transform, 0.1f, new GoTweenConfig().scale(0f).setDelay(0.5f).onComplete(delegate
				{
					UnityEngine.Object.Destroy(gameObject);
				}));
			}
		}
	}

	public override void InitializeObject(ButtonGameItem btnItem)
	{
		base.btnItem = btnItem;
	}

	public override void PassiveAwakeItem()
	{
	}

	public override void DropItem()
	{
		if (base.hero_holder != null)
		{
			base.hero_holder.AttackAction -= PowerShot;
		}
		base.DropItem();
	}
}
