/*
 * Stronger shock bomb that costs one Sera to craft. A pooled electric effect appears on the target
 * after 0.1 s, and the hit lands after 0.5 s. The hit plays the shock sound and deals attackVal
 * plus the saved bombDamage bonus. A one-shot handler on the target's post-attack buff event then
 * adds Shock.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

public class BombShockEnchanted:ItemData
{
	Transform prefabEff;
    private ObjectCore _Target;
    /// <summary>
    /// Base damage. With a bombDamage of 2, a hit deals 3 + 2 = 5.
    /// </summary>
    private float attackVal = 3;
	public BombShockEnchanted()
	{
		itemQuestType = ITEMQUESTTYPE.bomb;
		id = "BombShockEnchanted";
		picID = "item_BombShockEnchanted";
		ChanceToDrop = 0.6f;
		dungeonItemType = DUNGEONITEMTYPE.consumable;
		dungeonItemUseType = DUNGEONITEMUSETYPE.single;
		itemCastType = ITEMCASTTYPE.throwEffect;
		element = ELEMENT.shock;
		Load();
		TargetCoreAction=ThrowBomb;
		valsID.Add("@val0",attackVal+DataController.CurrentData.gameStatistics.data.bombDamage);
		if(prefabEff==null)
		{
			prefabEff=Resources.Load<Transform>("Bomb_electro");
		}
		RecipePriceList.Add(new ReceipPrice("Sera", 1));
		Load();
	}
	public override void INI ()
	{
		// Keeps "@val0" in step with the current bombDamage after construction.
		valsID["@val0"] =attackVal+DataController.CurrentData.gameStatistics.data.bombDamage;	
    }
    public override float ReturnValue()
	{
		// Returns only the base value, without the bombDamage bonus.
		return attackVal;
	}
	void ThrowBomb(ObjectCore Target)
	{
		Go.Wait(this,0.1f,delegate (AbstractGoTween obj) {
			PoolManager.Pools["pool_fx"].Spawn(prefabEff,Target.CenterPointTransform.position,Quaternion.Euler(0, 0,0));
		});
		// The 0.5 s delay puts the hit after the 0.1 s effect spawn.
		Go.Wait(this,0.5f,delegate (AbstractGoTween obj) 
			{
				endThrowBomb(Target);
		});	


	}
	void endThrowBomb(ObjectCore Target)
    {
        SoundManager.PlaySFX("shock_bomb");
        _Target = Target;
        // The handler is hooked before the damage, so Shock is added after this hit's buff stage.
        Target.GetBuffAferAttackEvent += AddEffect;
        Target.RecieveDamageWithoutMissAction.Invoke(new AttackData(attackVal + DataController.CurrentData.gameStatistics.data.bombDamage, ELEMENT.shock, 0, new List<MODIFIERTYPE>() { MODIFIERTYPE.Bomb }, null));
        GameController.Instance.GameEventItemUsed.Invoke(this);
    }
    void AddEffect()
    {
        // Unsubscribes first, so only the first attack after the throw adds Shock.
        _Target.GetBuffAferAttackEvent -= AddEffect;
        _Target.AddEffect("Shock", 100, -1);
    }
}
