/// <summary>
/// Rage trait: every hit the monster survives gives it 1 AT.
/// </summary>
public class RageTrait : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.RecieveDamageActionEnd += Enrage;
	}

	void Enrage(AttackData args)
	{
		if (((ObjectMonster)ParentCreature).HP_VALUE <= 0 || !ParentCreature.AllowSpecialAbilities())
			return;
		ParentCreature.ATBuffHandler(1, "RAGE", ObjectCore.BUFFHANDLER.add);
	}
}
