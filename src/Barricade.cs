/// <summary>
/// Barricade trait: the monster stands behind cover and blocks 2 points of every physical hit.
/// </summary>
public class Barricade : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.ReturnObjectData().VitalParameteres.Params["PHYSBLOCK"].AddBuff(new VitalBuff("Barricade", 2));
	}
}
