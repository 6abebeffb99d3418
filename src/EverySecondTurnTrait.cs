/// <summary>
/// Monster trait that, once its monster is opened, acts on every second turn (battle or not) while
/// the monster may use its special abilities; stops when the monster is destroyed.
/// </summary>
public abstract class EverySecondTurnTrait : Skill
{
	public int turn = 0;

	void Awake()
	{
		GetParentCreature();
		ParentCreature.OpenAction += StartTurns;
		ParentCreature.GetDestroyed += StopTurns;
	}

	void StartTurns(System.EventArgs args)
	{
		GameController.Instance.TurnEventNotAeffectedByBattle += CountTurn;
	}

	void StopTurns(ObjectCore c)
	{
		GameController.Instance.TurnEventNotAeffectedByBattle -= CountTurn;
	}

	void CountTurn()
	{
		if (!ParentCreature.AllowSpecialAbilities())
			return;

		turn++;
		if (turn < 2)
			return;
		turn = 0;

		Act();
	}

	/// <summary>
	/// What the trait does on its turn.
	/// </summary>
	protected abstract void Act();

	void OnDestroy()
	{
		if (GameController.Instance != null)
			GameController.Instance.TurnEventNotAeffectedByBattle -= CountTurn;
	}
}
