/// <summary>
/// Contrattacker trait: a hit that is no weapon strike (a spell, a bomb, a trap) and leaves the
/// monster alive is answered at once with a strike on the hero.
/// </summary>
public class ContrattackerTrait : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.RecieveDamageActionEnd += Contrattack;
	}

	void Contrattack(AttackData args)
	{
		if (args == null || args.modifierType.Contains(MODIFIERTYPE.Weapon))
			return;
		if (((ObjectMonster)ParentCreature).HP_VALUE <= 0 || !ParentCreature.AllowSpecialAbilities())
			return;
		ParentCreature.GetComponent<AttackCreatureBehaviour>().SendHitAgainst(ObjectHero.Instance.gameObject, 0.4f);
	}
}
