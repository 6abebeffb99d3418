/// <summary>
/// SpellEater trait: once opened, the monster feeds on every skill the hero uses and gains 1 HP.
/// </summary>
public class SpellEaterTrait : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.OpenAction += StartEating;
		ParentCreature.GetDestroyed += StopEating;
	}

	void StartEating(System.EventArgs args)
	{
		GameController.Instance.SkillUseEvents += EatSpell;
	}

	void StopEating(ObjectCore c)
	{
		GameController.Instance.SkillUseEvents -= EatSpell;
	}

	void EatSpell(Skill sk)
	{
		if (!ParentCreature.AllowSpecialAbilities())
			return;
		ParentCreature.HPBuffHandler(1, "SpellEater", ObjectCore.BUFFHANDLER.add);
	}

	void OnDestroy()
	{
		if (GameController.Instance != null)
			GameController.Instance.SkillUseEvents -= EatSpell;
	}
}
