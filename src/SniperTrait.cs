/// <summary>
/// Sniper trait: the monster aims well, with 25 more CRIT.
/// </summary>
public class SniperTrait : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.ReturnObjectData().VitalParameteres.Params["CRIT"].AddBuff(new VitalBuff("Sniper", 25));
	}
}
