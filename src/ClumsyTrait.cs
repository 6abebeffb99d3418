/// <summary>
/// Clumsy trait: the monster's strikes may go astray (see AttackEvent).
/// </summary>
public class ClumsyTrait : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Clumsy);
	}
}
