/// <summary>
/// Monster trait that, once its monster is opened, acts whenever another monster dies while the
/// monster may use its special abilities; stops when the monster is destroyed.
/// </summary>
public abstract class MonsterDeathTrait : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.OpenAction += StartWatching;
		ParentCreature.GetDestroyed += StopWatching;
	}

	void StartWatching(System.EventArgs args)
	{
		ObjectCore.GetDestroyedGlobal += Watch;
	}

	void StopWatching(ObjectCore c)
	{
		ObjectCore.GetDestroyedGlobal -= Watch;
	}

	void Watch(ObjectCore dead)
	{
		if (dead == ParentCreature || !(dead is ObjectMonster) || !ParentCreature.AllowSpecialAbilities())
			return;
		Act();
	}

	/// <summary>
	/// What the trait does on another monster's death.
	/// </summary>
	protected abstract void Act();

	void OnDestroy()
	{
		ObjectCore.GetDestroyedGlobal -= Watch;
	}
}
