/// <summary>
/// Stealth trait: an opened monster stays disguised and cannot be attacked (see InputMonster) until
/// three turns have passed or a light (the Lantern) has shown it.
/// </summary>
public class StealthTrait : Skill
{
	int turnsHidden = 3;

	void Awake()
	{
		GetParentCreature();
		ParentCreature.OpenAction += Hide;
	}

	void Hide(System.EventArgs args)
	{
		ParentCreature.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Disguised);
		GameController.Instance.TurnEventNotAeffectedByBattle += CountTurn;
	}

	void CountTurn()
	{
		turnsHidden--;
		if (turnsHidden > 0 && !ParentCreature.ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.Lighten))
			return;
		GameController.Instance.TurnEventNotAeffectedByBattle -= CountTurn;
		ParentCreature.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.Disguised);
	}

	void OnDestroy()
	{
		if (GameController.Instance != null)
			GameController.Instance.TurnEventNotAeffectedByBattle -= CountTurn;
	}
}
