using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

/// <summary>
/// Poison bomb: base damage 1 plus the bomb bonus, then Blight on the target; brewed from iron and a poison stone.
/// </summary>
public class BombPoison:ItemData
{
	Transform prefabEff;
	private ObjectCore _Target;
	private float attackVal = 1;
	public BombPoison()
	{
		itemQuestType = ITEMQUESTTYPE.bomb;
		id = "BombPoison";
		picID = "item_BombPoison";
		ChanceToDrop = 0.6f;
		dungeonItemType = DUNGEONITEMTYPE.consumable;
		dungeonItemUseType = DUNGEONITEMUSETYPE.single;
		itemCastType = ITEMCASTTYPE.throwEffect;
		element = ELEMENT.venom;
		Load();
		TargetCoreAction=ThrowBomb;
		valsID.Add("@val0",attackVal+DataController.CurrentData.gameStatistics.data.bombDamage);
		TradeItemsData ts = TradeItemsData.TradeData[ToString()];
		sell_value = ts.sellValue;
		buy_value = ts.buyValue;

		if(prefabEff==null)
		{
			prefabEff=Resources.Load<Transform>("Bomb_poison");
		}
		// Same cost as the shock bomb, with the stone of this bomb's element.
		RecipePriceList.Add(new ReceipPrice("IronIngot", 2));
		RecipePriceList.Add(new ReceipPrice("StonePoison", 1));
		Load();
		throwHitSoundEnd="acid_bomb";
	}
	public override void INI ()
	{
		valsID["@val0"] =attackVal+DataController.CurrentData.gameStatistics.data.bombDamage;
	}
	public override float ReturnValue()
	{
		return attackVal;
	}
	void ThrowBomb(ObjectCore Target)
	{
		SoundManager.PlaySFX("axeThrow");
		Go.Wait(this,0.1f,delegate (AbstractGoTween obj) {
			PoolManager.Pools["pool_fx"].Spawn(prefabEff,Target.CenterPointTransform.position,Quaternion.Euler(0, 0,0));
		});
		// The hit lands 0.5 s after the throw, after the effect spawned at 0.1 s.
		Go.Wait(this,0.5f,delegate (AbstractGoTween obj)
			{
				endThrowBomb(Target);
		});
	}
	void endThrowBomb(ObjectCore Target)
	{
		_Target = Target;
		// Hooked before the damage so the effect goes on in this hit's buff step.
		Target.GetBuffAferAttackEvent += AddEffect;
		Target.RecieveDamageWithoutMissAction.Invoke(new AttackData(attackVal+DataController.CurrentData.gameStatistics.data.bombDamage, ELEMENT.venom, 0, new List<MODIFIERTYPE>() { MODIFIERTYPE.Bomb }, null));
		GameController.Instance.GameEventItemUsed.Invoke(this);
	}
	void AddEffect()
	{
		// Detached first so the effect is added for this hit only.
		_Target.GetBuffAferAttackEvent -= AddEffect;
		_Target.AddEffect("Blight", 100, 3);
	}
}
