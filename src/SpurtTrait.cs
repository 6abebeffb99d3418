using System.Collections.Generic;

/// <summary>
/// Spurt trait: every weapon hit on the monster makes it spurt venom, 1 damage to the hero.
/// </summary>
public class SpurtTrait : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.RecieveDamageActionEnd += Spurt;
	}

	void Spurt(AttackData args)
	{
		if (args == null || !args.modifierType.Contains(MODIFIERTYPE.Weapon))
			return;
		if (!ParentCreature.AllowSpecialAbilities())
			return;
		ObjectHero.Instance.RecieveDamageAction(new AttackData(1, ELEMENT.venom, 0, new List<MODIFIERTYPE>() { MODIFIERTYPE.none }, ParentCreature));
	}
}
