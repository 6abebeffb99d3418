/*
 * Gives a creature a recurring ranged attack on the hero. Once the creature's OpenAction event
 * fires, every second turn tick from GameController plays the attack animation and sometimes shows
 * a dialog bubble. It then sends two staggered balls along randomly curved paths to the hero, each
 * dealing 2 physical damage on arrival. The turn subscription is removed when the creature or this
 * component is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class AgressionTrait : Skill
{

	/// <summary>
	/// Counts ticks since the last attack; MakeHit resets it to 0 on every second tick.
	/// </summary>
	public int			turn	= 0;
	private void Awake()
	{
		GetParentCreature();
		// Turn ticks are hooked only after OpenAction fires, so there are no attacks before then.
		ParentCreature.OpenAction += SetAgression;

		ParentCreature.GetDestroyed += RemoveTrait;
	}

	void RemoveTrait(ObjectCore c)
	{
		GameController.Instance.TurnEventNotAeffectedByBattle -= MakeHit;
	}

	void SetAgression(System.EventArgs args)
	{
		GameController.Instance.TurnEventNotAeffectedByBattle += MakeHit;
	}

	void MakeHit()
	{
		if (!ParentCreature.AllowSpecialAbilities())
			return;

		turn++;
		// Ticks alternate: the first raises turn to 1 and returns, and the second reaches 2,
		// resets and attacks. Ticks blocked by AllowSpecialAbilities are not counted.
		if (turn < 2)
			return;

		turn = 0;

		ParentCreature.GetComponent<AttackCreatureBehaviour>().PlayAttackAnimation();

		// About one attack in three shows the bubble.
		if (Random.value <= 0.33f)
			ParentCreature.MakeDialogBuble(I2.Loc.ScriptLocalization.Get("Effects/eff_agression"));


		// do the damage

		// 1. create a ball from the monster to the hero
		for (var i = 0; i < 2; ++i)
		{
			var x = i;

			var pos1 = ParentCreature.CenterPointTransform.position;
			var path1 = new List<Vector3>();
			// The path starts at the creature, bends through a point up to 400 units off in x and
			// y, and ends at the hero.
			path1.Add(pos1); path1.Add(pos1 + new Vector3(Random.Range(-400, 400), Random.Range(-400, 400), 0)); path1.Add(ObjectHero.Instance.CenterPointTransform.position);

			var spline = new GoSpline(path1);

			// Delays are 0.01 s and 0.41 s; spline is declared inside the loop, so each callback
			// keeps its own path.
			Go.Wait(this, ((float)x) * 0.4f + 0.01f, (obj) =>
			{
				Blast(spline);
			});
		}
	}

	#region Blast
	private void Blast(GoSpline spline)
	{
		// 2. blast
		var ball = PathologicalGames.PoolManager.Pools["pool_fx"].Spawn("StrikeBall", ParentCreature.CenterPointTransform.position, Quaternion.identity);
		// The one-second tween matches the wait below, so damage lands as the ball arrives.
		Go.to(ball, 1.0f, new GoTweenConfig()
			.positionPath(spline,false,GoLookAtType.PositiveX)
			.setEaseType(GoEaseType.Linear));


		// 3. blast animation and damage after 1 seconds
		Go.Wait(this, 1.0f, (obj) =>
		{
			ObjectHero.Instance.RecieveDamageAction(new AttackData(2, ELEMENT.phys, 0, new List<MODIFIERTYPE>() { MODIFIERTYPE.Weapon }, null));        // 2 damage
			Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs
				 ("ThunderHit", string.Empty, ObjectHero.Instance.CenterPointTransform.position,Quaternion.identity));
		});
	}
	#endregion

	void OnDestroy()
	{
		if (GameController.Instance != null)
		{
			GameController.Instance.TurnEventNotAeffectedByBattle -= MakeHit;
		}
	}
}
