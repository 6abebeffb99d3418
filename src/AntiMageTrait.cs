/*
 * Makes a creature punish skill use. Whenever GameController raises SkillUseEvents, the creature
 * plays its attack animation and fires two purple fireballs along randomly curved paths at the
 * hero. Each fireball deals 3 physical damage one second after launch. The subscription is made in
 * Start and dropped in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class AntiMageTrait : Skill
{

	// Use this for initialization
	void Start () {

		GetParentCreature();
		GameController.Instance.SkillUseEvents += SkillUsed;

	}

	private void SkillUsed(Skill sk)
	{
		// Every skill event that passes this check fires a full volley, with no counter or
		// cooldown.
		if (!ParentCreature.AllowSpecialAbilities())
			return;


		// 1. Play attack animation
		var animator = GetComponentInChildren<Animator>();
		animator.SetTrigger("attack");

		for (var i = 0; i < 2; ++i)
		{
			var x = i;

			var pos1 = GetComponent<ObjectCore>().CenterPointTransform.position;
			var path1 = new List<Vector3>();
			path1.Add(pos1); path1.Add(pos1 + new Vector3(Random.Range(-400, 400), Random.Range(-400, 400), 0)); path1.Add(ObjectHero.Instance.CenterPointTransform.position);

			var spline = new GoSpline(path1);

			// Balls launch at 0.01 s and 0.41 s, each callback holding the spline made in its own
			// iteration.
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
		var ball = PathologicalGames.PoolManager.Pools["pool_fx"].Spawn("DoubleFireBallPurple", GetComponent<ObjectCore>().CenterPointTransform.position, Quaternion.identity);
		Go.to(ball, 1.0f, new GoTweenConfig()
			.positionPath(spline, false, GoLookAtType.PositiveX)
			.setEaseType(GoEaseType.Linear));

		// 3. blast animation and damage after 1 seconds
		Go.Wait(this, 1.0f, (obj) =>
		{
			ObjectHero.Instance.RecieveDamageAction(new AttackData(3, ELEMENT.phys,0, new List<MODIFIERTYPE>() { MODIFIERTYPE.none }, null));        // 3 damage
			Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs
				 ("2D_DarkHit_01", string.Empty, ObjectHero.Instance.CenterPointTransform.position, Quaternion.identity));
		});
	}
	#endregion

	void OnDestroy()
	{
		// The null check keeps teardown from failing when the GameController instance is already
		// gone.
		if (GameController.Instance != null)
		{
			GameController.Instance.SkillUseEvents -= SkillUsed;

		}
	}
}
