/*
 * Equippable artifact whose effect is the WingBoots modifier in the hero's EffectStatusList.
 * InitializeItemData adds the modifier when a hero exists, and DropItem removes it after the base
 * drop logic. Prices come from the trade table.
 */
using UnityEngine;
using System;
using PathologicalGames;

public class BootsWing:ItemData
{

	public BootsWing ()
	{
		id=this.ToString();
		picID="item_"+id;
		element=ELEMENT.phys;
		Load();
		merge=false;
		dungeonItemType=DUNGEONITEMTYPE.artifact;
		dungeonItemUseType=DUNGEONITEMUSETYPE.equipArtifact;
		itemCastType=ITEMCASTTYPE.equip;
        itemstatus=ITEMSTATUS.CanFind;
		TradeItemsData ts=TradeItemsData.TradeData[ToString()];
		sell_value=ts.sellValue;
		buy_value=ts.buyValue;

	}
	public override void InitializeItemData()
    {
		if(ObjectHero.Instance!=null)
		{
			hero_holder=ObjectHero.Instance;
			// Adds the modifier only when a hero instance exists; otherwise equipping changes
			// nothing.
			ObjectHero.Instance.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.WingBoots);
		
		
		}



    }

    public override void InitializeObject(ButtonGameItem btnItem)
    {
        this.btnItem=btnItem;
    }

    public override void DropItem ()
    {
        base.DropItem ();
		// The check skips removal when the modifier is already gone.
		if(ObjectHero.Instance.ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.WingBoots))
		{
			ObjectHero.Instance.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.WingBoots);
		}
    }

	

	



}
