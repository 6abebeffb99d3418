/// <summary>
/// ManaEater trait: once opened, every skill the hero uses also eats 0.2 of the hero's charge.
/// </summary>
public class ManaEaterTrait : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.OpenAction += StartEating;
		ParentCreature.GetDestroyed += StopEating;
	}

	void StartEating(System.EventArgs args)
	{
		GameController.Instance.SkillUseEvents += EatMana;
	}

	void StopEating(ObjectCore c)
	{
		GameController.Instance.SkillUseEvents -= EatMana;
	}

	void EatMana(Skill sk)
	{
		if (!ParentCreature.AllowSpecialAbilities())
			return;
		// Charge is eaten only while there is some.
		if (HeroBar.Instance.chargeAmount > 0)
			HeroBar.Instance.AddCharge(-0.2f);
	}

	void OnDestroy()
	{
		if (GameController.Instance != null)
			GameController.Instance.SkillUseEvents -= EatMana;
	}
}
