/*
 * Artifact whose id comes from its ToString result, with sell and buy values read from
 * TradeItemsData under that same key. Initialising adds the DemonHeart modifier to the hero's
 * effect status list. Dropping removes one occurrence of it if present.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Demonsheart : ItemData
{
	public Demonsheart()
	{
		id = ToString();
		picID = "item_" + id;
		element = ELEMENT.phys;
		merge = false;
		dungeonItemType = DUNGEONITEMTYPE.artifact;
		dungeonItemUseType = DUNGEONITEMUSETYPE.equipArtifact;
		itemCastType = ITEMCASTTYPE.equip;
		itemstatus = ITEMSTATUS.CanFind;
		TradeItemsData tradeItemsData = TradeItemsData.TradeData[ToString()];
		sell_value = tradeItemsData.sellValue;
		buy_value = tradeItemsData.buyValue;
		Load();
	}

	public override void InitializeItemData()
	{
		if (ObjectHero.Instance != null)
		{
			ObjectHero.Instance.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.DemonHeart);
		}
	}

	public override void DropItem()
	{
		base.DropItem();
		if (ObjectHero.Instance.ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.DemonHeart))
		{
			ObjectHero.Instance.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.DemonHeart);
		}
	}
}
