using UnityEngine;

/// <summary>
/// Cannibalism trait: once opened, the monster heals 3 HP whenever another monster dies.
/// </summary>
public class Cannibalism : MonsterDeathTrait
{
	protected override void Act()
	{
		((ObjectMonster)ParentCreature).HP_VALUE += 3;
		Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs("eff_heal2", "pool_fx", ParentCreature.CenterPointTransform.position, Quaternion.identity));
	}
}
