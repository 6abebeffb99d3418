using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Archer trait: the monster shoots from its block. Once opened, it shoots the hero on every
/// second turn for its AT. Only opened neighbours without an archer make it reachable (see
/// Block.CheckOpenedBlocksArcher).
/// </summary>
public class Archer : Skill
{
	public int turn = 0;

	void Awake()
	{
		GetParentCreature();
		ParentCreature.OpenAction += StartShooting;
		ParentCreature.GetDestroyed += StopShooting;
	}

	void StartShooting(System.EventArgs args)
	{
		GameController.Instance.TurnEventNotAeffectedByBattle += Shoot;
	}

	void StopShooting(ObjectCore c)
	{
		GameController.Instance.TurnEventNotAeffectedByBattle -= Shoot;
	}

	void Shoot()
	{
		if (!enabled || !ParentCreature.AllowSpecialAbilities())
			return;

		turn++;
		if (turn < 2)
			return;
		turn = 0;

		ParentCreature.GetComponent<AttackCreatureBehaviour>().PlayAttackAnimation();

		// The arrow flies 0.4 s; the hit lands when it arrives.
		GameObject arrow = Instantiate(Resources.Load("projectile_arrow"), ParentCreature.CenterPointTransform.position, Quaternion.identity) as GameObject;
		Go.to(arrow.transform, 0.4f, new GoTweenConfig().position(ObjectHero.Instance.CenterPointTransform.position).setEaseType(GoEaseType.Linear));
		float damage = ParentCreature.TakeRawDamage();
		Go.Wait(this, 0.4f, (obj) =>
		{
			Destroy(arrow);
			ObjectHero.Instance.RecieveDamageAction(new AttackData(damage, ELEMENT.phys, 0, new List<MODIFIERTYPE>() { MODIFIERTYPE.Weapon }, ParentCreature));
		});
	}

	void OnDestroy()
	{
		if (GameController.Instance != null)
			GameController.Instance.TurnEventNotAeffectedByBattle -= Shoot;
	}
}
