/// <summary>
/// DeathMark trait: while the opened monster lives, the hero is marked and every hit on the hero
/// deals 2 more (see ObjectHero.GetDamage).
/// </summary>
public class DeathMarkTrait : Skill
{
	bool isMarking;

	void Awake()
	{
		GetParentCreature();
		ParentCreature.OpenAction += Mark;
		ParentCreature.GetDestroyed += Unmark;
	}

	void Mark(System.EventArgs args)
	{
		ObjectHero.Instance.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.DeathMark);
		isMarking = true;
	}

	void Unmark(ObjectCore c)
	{
		// One mark is taken off per monster, so another marking monster keeps the hero marked.
		if (!isMarking || ObjectHero.Instance == null)
			return;
		ObjectHero.Instance.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.DeathMark);
		isMarking = false;
	}

	void OnDestroy()
	{
		Unmark(ParentCreature);
	}
}
