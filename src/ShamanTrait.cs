using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shaman trait: once opened, on every second turn the monster gives 1 AT to a random other
/// opened monster.
/// </summary>
public class ShamanTrait : EverySecondTurnTrait
{
	protected override void Act()
	{
		List<ObjectMonster> others = ObjectMonster.ActiveMonster_list.FindAll(_m => _m != ParentCreature);
		if (others.Count == 0)
			return;
		ObjectMonster m = others[Random.Range(0, others.Count)];
		m.ATBuffHandler(1, "Shaman", ObjectCore.BUFFHANDLER.add);
		Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs("Buff1", "pool_fx", m.CenterPointTransform.position, Quaternion.identity));
	}
}
