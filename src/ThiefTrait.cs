/// <summary>
/// Thief trait: every strike of the monster on the hero steals up to 5 gold; the gold comes back
/// when the thief dies.
/// </summary>
public class ThiefTrait : Skill
{
	int stolenGold;

	void Awake()
	{
		GetParentCreature();
		ParentCreature.AttackAction += Steal;
		ParentCreature.GetDestroyed += GiveBack;
	}

	void Steal(ObjectCore target)
	{
		if (target != ObjectHero.Instance || !ParentCreature.AllowSpecialAbilities())
			return;
		int gold = System.Math.Min(5, ObjectHero.Instance.Gold_VALUE);
		if (gold <= 0)
			return;
		stolenGold += gold;
		ObjectHero.Instance.Gold_VALUE -= gold;
	}

	void GiveBack(ObjectCore c)
	{
		if (stolenGold == 0)
			return;
		ObjectHero.Instance.Gold_VALUE += stolenGold;
		stolenGold = 0;
	}
}
