/// <summary>
/// MotherEarth trait: once opened, the monster regains 1 HP every turn.
/// </summary>
public class MotherEarthTrait : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.OpenAction += StartGrowing;
		ParentCreature.GetDestroyed += StopGrowing;
	}

	void StartGrowing(System.EventArgs args)
	{
		GameController.Instance.TurnEventNotAeffectedByBattle += Grow;
	}

	void StopGrowing(ObjectCore c)
	{
		GameController.Instance.TurnEventNotAeffectedByBattle -= Grow;
	}

	void Grow()
	{
		if (!ParentCreature.AllowSpecialAbilities())
			return;
		// The HP vital keeps the value at or below its maximum.
		((ObjectMonster)ParentCreature).HP_VALUE += 1;
	}

	void OnDestroy()
	{
		if (GameController.Instance != null)
			GameController.Instance.TurnEventNotAeffectedByBattle -= Grow;
	}
}
