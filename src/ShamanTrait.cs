using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shaman trait: once opened, on every second turn the monster gives 1 AT to a random other
/// opened monster.
/// </summary>
public class ShamanTrait : Skill
{
	public int turn = 0;

	void Awake()
	{
		GetParentCreature();
		ParentCreature.OpenAction += StartRitual;
		ParentCreature.GetDestroyed += StopRitual;
	}

	void StartRitual(System.EventArgs args)
	{
		GameController.Instance.TurnEventNotAeffectedByBattle += Buff;
	}

	void StopRitual(ObjectCore c)
	{
		GameController.Instance.TurnEventNotAeffectedByBattle -= Buff;
	}

	void Buff()
	{
		if (!ParentCreature.AllowSpecialAbilities())
			return;

		turn++;
		if (turn < 2)
			return;
		turn = 0;

		List<ObjectMonster> others = ObjectMonster.ActiveMonster_list.FindAll(_m => _m != ParentCreature);
		if (others.Count == 0)
			return;
		ObjectMonster m = others[Random.Range(0, others.Count)];
		m.ATBuffHandler(1, "Shaman", ObjectCore.BUFFHANDLER.add);
		Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs("Buff1", "pool_fx", m.CenterPointTransform.position, Quaternion.identity));
	}

	void OnDestroy()
	{
		if (GameController.Instance != null)
			GameController.Instance.TurnEventNotAeffectedByBattle -= Buff;
	}
}
