/// <summary>
/// VitalPower trait: while the monster's HP is above half of its maximum it has 2 more AT.
/// </summary>
public class VitalPowerTrait : Skill
{
	bool isPowered;

	void Awake()
	{
		GetParentCreature();
		ParentCreature.OnHpChangeEvent += CheckPower;
		CheckPower();
	}

	void CheckPower()
	{
		Vital hp = ParentCreature.ReturnObjectData().VitalParameteres.Params["HP"];
		bool powered = hp.CurrentValue > hp.adjustedBaseValue * 0.5f;
		if (powered == isPowered)
			return;
		isPowered = powered;
		ParentCreature.ATBuffHandler(2, "VitalPower", powered ? ObjectCore.BUFFHANDLER.add : ObjectCore.BUFFHANDLER.kill);
	}
}
