/// <summary>
/// Bloodhunger trait: once opened, the monster gains 1 AT every time the hero loses HP.
/// </summary>
public class BloodHungerTrait : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.OpenAction += StartHunger;
		ParentCreature.GetDestroyed += StopHunger;
	}

	void StartHunger(System.EventArgs args)
	{
		ObjectHero.Instance.HP_MinusEvent += SmellBlood;
	}

	void StopHunger(ObjectCore c)
	{
		ObjectHero.Instance.HP_MinusEvent -= SmellBlood;
	}

	void SmellBlood(int lost)
	{
		if (!ParentCreature.AllowSpecialAbilities())
			return;
		ParentCreature.ATBuffHandler(1, "Bloodhunger", ObjectCore.BUFFHANDLER.add);
	}

	void OnDestroy()
	{
		if (ObjectHero.Instance != null)
			ObjectHero.Instance.HP_MinusEvent -= SmellBlood;
	}
}
