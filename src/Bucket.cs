/*
 * Gives the hero a MAGICRESIST buff of 10 when the item awakens and removes that same buff object
 * when it is dropped. The clear-game event nulls the stored buff.
 */
using UnityEngine;

public class Bucket : ItemData
{
	private VitalBuff b;

	public Bucket()
	{
		id = "Bucket";
		picID = "item_bucket";
		ChanceToDrop = 0.6f;
		dungeonItemType = DUNGEONITEMTYPE.nonusable;
		dungeonItemUseType = DUNGEONITEMUSETYPE.global;
		itemCastType = ITEMCASTTYPE.noCast;
		element = ELEMENT.phys;
		Load();
		merge = false;
		GlobalController.ClearGameEvent += delegate
		{
			b = null;
		};
	}

	public override void PassiveAwakeItem()
	{
		base.PassiveAwakeItem();
		Vital vital = ObjectHero.Instance.ReturnVital("MAGICRESIST");
		b = new VitalBuff(10f);
		vital.AddBuff(b);
	}

	public override void DropItem()
	{
		base.DropItem();
		Vital vital = ObjectHero.Instance.ReturnVital("MAGICRESIST");
		// Removes the instance created in PassiveAwakeItem, so it passes null if the item never
		// awoke or the clear event already ran.
		vital.RemoveBuff(b);
	}
}
