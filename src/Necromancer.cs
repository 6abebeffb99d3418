/// <summary>
/// Necromancer trait: once opened, the monster takes 1 AT from the soul of every other monster
/// that dies.
/// </summary>
public class Necromancer : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.OpenAction += StartHarvest;
		ParentCreature.GetDestroyed += StopHarvest;
	}

	void StartHarvest(System.EventArgs args)
	{
		ObjectCore.GetDestroyedGlobal += Harvest;
	}

	void StopHarvest(ObjectCore c)
	{
		ObjectCore.GetDestroyedGlobal -= Harvest;
	}

	void Harvest(ObjectCore dead)
	{
		if (dead == ParentCreature || !(dead is ObjectMonster) || !ParentCreature.AllowSpecialAbilities())
			return;
		ParentCreature.ATBuffHandler(1, "Necromancer", ObjectCore.BUFFHANDLER.add);
	}

	void OnDestroy()
	{
		ObjectCore.GetDestroyedGlobal -= Harvest;
	}
}
