/*
 * Consumable shock bomb. It plays a throw sound, shows a pooled electric effect on the target
 * after 0.1 s, and lands the hit after 0.5 s. The damage is attackVal plus the saved bombDamage
 * bonus, and "@val0" shows the same sum. The buy and sell prices come from the trade table entry
 * keyed by ToString(). AddEffect is subscribed just before the hit, adds Shock once after that
 * attack, and then removes itself.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

public class BombShock:ItemData
{
	Transform prefabEff;
    /// <summary>
    /// Target of the latest throw. AddEffect reads it when the target's buff event fires.
    /// </summary>
    private ObjectCore _Target;
    /// <summary>
    /// Base damage. With a saved bombDamage of 1, a hit deals 1 + 1 = 2.
    /// </summary>
    private float attackVal = 1;
	public BombShock()
	{
		itemQuestType = ITEMQUESTTYPE.bomb;
		id = "BombShock";
		picID = "item_BombShock";
		ChanceToDrop = 0.6f;
		dungeonItemType = DUNGEONITEMTYPE.consumable;
		dungeonItemUseType = DUNGEONITEMUSETYPE.single;
		itemCastType = ITEMCASTTYPE.throwEffect;
		element = ELEMENT.shock;
		Load();
		TargetCoreAction=ThrowBomb;
		valsID.Add("@val0",attackVal+DataController.CurrentData.gameStatistics.data.bombDamage);
		// The trade table must hold an entry under this item's ToString() key, or the lookup
		// fails.
		TradeItemsData ts = TradeItemsData.TradeData[ToString()];
		sell_value = ts.sellValue;
		buy_value = ts.buyValue;

		if(prefabEff==null)
		{
			prefabEff=Resources.Load<Transform>("Bomb_electro");
		}
		RecipePriceList.Add(new ReceipPrice("IronIngot", 2));
		RecipePriceList.Add(new ReceipPrice("StoneShock", 1));
		Load();
	}
	public override void INI ()
	{
		// Refreshes the shown damage so it matches the current bombDamage.
		valsID["@val0"] =attackVal+DataController.CurrentData.gameStatistics.data.bombDamage;	
	}
    public override float ReturnValue()
	{
		// Returns only the base value, without the bombDamage bonus.
		return attackVal;
	}
	void ThrowBomb(ObjectCore Target)
	{
		SoundManager.PlaySFX("axeThrow");
		Go.Wait(this,0.1f,delegate (AbstractGoTween obj) {
			PoolManager.Pools["pool_fx"].Spawn(prefabEff,Target.CenterPointTransform.position,Quaternion.Euler(0, 0,0));
		});
		Go.Wait(this,0.5f,delegate (AbstractGoTween obj) 
			{
				endThrowBomb(Target);
		});	


	}
	void endThrowBomb(ObjectCore Target)
	{
		SoundManager.PlaySFX("shock_bomb");
        _Target = Target;
        // Subscribing before the damage call lets the shock follow this hit.
        Target.GetBuffAferAttackEvent += AddEffect;
        Target.RecieveDamageWithoutMissAction.Invoke(new AttackData(attackVal+DataController.CurrentData.gameStatistics.data.bombDamage, ELEMENT.shock, 0, new List<MODIFIERTYPE>() { MODIFIERTYPE.Bomb }, null));
		GameController.Instance.GameEventItemUsed.Invoke(this);
	}
    void AddEffect()
    {
        // Removes itself before acting, so only one attack triggers the shock.
        _Target.GetBuffAferAttackEvent -= AddEffect;
        _Target.AddEffect("Shock", 100, -1);
    }
}
