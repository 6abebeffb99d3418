/// <summary>
/// Greedy trait: the monster can be bribed with a lucky coin (see LuckyCoin). Once it holds the
/// coin it takes it and leaves its block, leaving its loot behind.
/// </summary>
public class Greedy : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.GetBuffEvent += TakeBribe;
	}

	void TakeBribe()
	{
		ObjectDataCreature data = ParentCreature.ReturnObjectData() as ObjectDataCreature;
		if (data.isKilled || !data.EffectStatusList.Contains(MODIFIERTYPE.GotLuckyCoin))
			return;
		data.isKilled = true;
		ParentCreature.GetDestroyed(ParentCreature);
		ObjectCore.GetDestroyedGlobal(ParentCreature);
		ParentCreature.RemoveCreature();
	}
}
