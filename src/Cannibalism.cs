using UnityEngine;

/// <summary>
/// Cannibalism trait: once opened, the monster heals 3 HP whenever another monster dies.
/// </summary>
public class Cannibalism : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.OpenAction += StartEating;
		ParentCreature.GetDestroyed += StopEating;
	}

	void StartEating(System.EventArgs args)
	{
		ObjectCore.GetDestroyedGlobal += Eat;
	}

	void StopEating(ObjectCore c)
	{
		ObjectCore.GetDestroyedGlobal -= Eat;
	}

	void Eat(ObjectCore dead)
	{
		if (dead == ParentCreature || !(dead is ObjectMonster) || !ParentCreature.AllowSpecialAbilities())
			return;
		((ObjectMonster)ParentCreature).HP_VALUE += 3;
		Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs("eff_heal2", "pool_fx", ParentCreature.CenterPointTransform.position, Quaternion.identity));
	}

	void OnDestroy()
	{
		ObjectCore.GetDestroyedGlobal -= Eat;
	}
}
