/// <summary>
/// Windfury trait: the monster may strike before the hero (see InputMonster).
/// </summary>
public class WindfuryTrait : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Windfury);
	}
}
