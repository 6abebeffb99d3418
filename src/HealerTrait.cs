using UnityEngine;

/// <summary>
/// Healer trait: once opened, on every second turn the monster heals the most wounded opened
/// monster (itself included) by 2 HP.
/// </summary>
public class HealerTrait : EverySecondTurnTrait
{
	protected override void Act()
	{
		ObjectMonster wounded = null;
		float mostLost = 0;
		foreach (ObjectMonster m in ObjectMonster.ActiveMonster_list)
		{
			Vital hp = m.ReturnObjectData().VitalParameteres.Params["HP"];
			float lost = hp.adjustedBaseValue - hp.CurrentValue;
			if (lost > mostLost)
			{
				mostLost = lost;
				wounded = m;
			}
		}
		if (wounded == null)
			return;

		wounded.HP_VALUE += 2;
		Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs("eff_heal2", "pool_fx", wounded.CenterPointTransform.position, Quaternion.identity));
	}
}
