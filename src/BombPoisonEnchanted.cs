/*
 * Consumable venom bomb. When it is thrown at a target, a pooled poison effect appears at the
 * target's center after 0.1 s, and the hit lands after 0.5 s. The damage is attackVal plus the
 * saved bombDamage bonus, and "@val0" shows the same sum. Just before the hit, AddEffect is hooked
 * to the target's post-attack buff event, so Blight is added once, after that hit.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

public class BombPoisonEnchanted:ItemData
{
	Transform prefabEff;
	/// <summary>
	/// Base damage for this bomb. With a saved bombDamage of 2, a hit deals 3 + 2 = 5.
	/// </summary>
	private float attackVal = 3;
	public BombPoisonEnchanted()
	{	
		itemQuestType = ITEMQUESTTYPE.bomb;
		id = "BombPoisonEnchanted";
		picID = "item_BombPoisonEnchanted";
		ChanceToDrop = 0.6f;
		dungeonItemType = DUNGEONITEMTYPE.consumable;
		dungeonItemUseType = DUNGEONITEMUSETYPE.single;
		itemCastType = ITEMCASTTYPE.throwEffect;
		element = ELEMENT.venom;
		Load();
		TargetCoreAction=ThrowBomb;
		valsID.Add("@val0",attackVal+DataController.CurrentData.gameStatistics.data.bombDamage);
		if(prefabEff==null)
		{
			prefabEff=Resources.Load<Transform>("Bomb_poison");
		}
		RecipePriceList.Add(new ReceipPrice("Sera", 1));
		Load();
		throwHitSoundEnd="acid_bomb";
	}
	public override void INI ()
	{
		// Overwrites the entry the constructor added, so the shown value follows later changes to
		// bombDamage.
		valsID["@val0"] =attackVal+DataController.CurrentData.gameStatistics.data.bombDamage;	
    }
    public override float ReturnValue()
	{
		// Returns only the base value, without the bombDamage bonus that the hit and "@val0"
		// include.
		return attackVal;
	}
	void ThrowBomb(ObjectCore Target)
	{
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
        _Target = Target;
        // The handler is attached before the damage call, so it can fire during this hit's buff
        // stage.
        Target.GetBuffAferAttackEvent += AddEffect;
		Target.RecieveDamageWithoutMissAction.Invoke(new AttackData(attackVal+DataController.CurrentData.gameStatistics.data.bombDamage, ELEMENT.venom, 0, new List<MODIFIERTYPE>() { MODIFIERTYPE.Bomb }, null));
		GameController.Instance.GameEventItemUsed.Invoke(this);
	}
    ObjectCore _Target;
    void AddEffect()
    {
        // Unhooks itself first so the effect is added once for this target, not on every later
        // attack.
        _Target.GetBuffAferAttackEvent -= AddEffect;
        _Target.AddEffect("Blight", 100, 4); //добавлен 100 чтобы был с гарантией 
	}
}
