/// <summary>
/// Scout trait: when the monster is opened it warns the monsters still hidden on the floor, and
/// each of them gains 1 AT.
/// </summary>
public class ScoutTrait : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.OpenAction += Alarm;
	}

	void Alarm(System.EventArgs args)
	{
		if (!ParentCreature.AllowSpecialAbilities())
			return;
		foreach (ObjectMonster m in ObjectMonster.AllMonsterList)
		{
			if (m == ParentCreature || ObjectMonster.ActiveMonster_list.Contains(m))
				continue;
			m.ATBuffHandler(1, "Scout", ObjectCore.BUFFHANDLER.add);
		}
	}
}
