/// <summary>
/// Piercing trait: the monster's strikes go through the hero's armour (see
/// AttackCreatureBehaviour and ObjectHero.ReduceByFromArmor).
/// </summary>
public class PiercingTrait : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Piercing);
	}
}
