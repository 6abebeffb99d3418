using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

/// <summary>
/// A bomb of one element: base damage 1 plus the bomb bonus, dealt as its element, then its effect on the
/// target; brewed from iron and the stone of its element.
/// </summary>
public abstract class ElementBomb:ItemData
{
	Transform prefabEff;
	private ObjectCore _Target;
	private float attackVal = 1;
	private string effectID;
	protected ElementBomb(string id, ELEMENT element, string prefabID, string stoneID, string effectID, string hitSoundEnd = "")
	{
		this.effectID = effectID;
		itemQuestType = ITEMQUESTTYPE.bomb;
		this.id = id;
		picID = "item_" + id;
		ChanceToDrop = 0.6f;
		dungeonItemType = DUNGEONITEMTYPE.consumable;
		dungeonItemUseType = DUNGEONITEMUSETYPE.single;
		itemCastType = ITEMCASTTYPE.throwEffect;
		this.element = element;
		Load();
		TargetCoreAction=ThrowBomb;
		valsID.Add("@val0",attackVal+DataController.CurrentData.gameStatistics.data.bombDamage);
		TradeItemsData ts = TradeItemsData.TradeData[ToString()];
		sell_value = ts.sellValue;
		buy_value = ts.buyValue;

		if(prefabEff==null)
		{
			prefabEff=Resources.Load<Transform>(prefabID);
		}
		// Same cost as the shock bomb, with the stone of this bomb's element.
		RecipePriceList.Add(new ReceipPrice("IronIngot", 2));
		RecipePriceList.Add(new ReceipPrice(stoneID, 1));
		throwHitSoundEnd=hitSoundEnd;
		Load();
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
		Target.RecieveDamageWithoutMissAction.Invoke(new AttackData(attackVal+DataController.CurrentData.gameStatistics.data.bombDamage, element, 0, new List<MODIFIERTYPE>() { MODIFIERTYPE.Bomb }, null));
		GameController.Instance.GameEventItemUsed.Invoke(this);
	}
	void AddEffect()
	{
		// Detached first so the effect is added for this hit only.
		_Target.GetBuffAferAttackEvent -= AddEffect;
		_Target.AddEffect(effectID, 100, 3);
	}
}
