/// <summary>
/// Terrifying trait: while the opened monster lives, the hero's morale is one step lower.
/// </summary>
public class Terrifying : Skill
{
	bool isTerrifying;

	void Awake()
	{
		GetParentCreature();
		ParentCreature.OpenAction += Terrify;
		ParentCreature.GetDestroyed += Release;
	}

	void Terrify(System.EventArgs args)
	{
		ObjectHero.Instance.ChangeMorale(-1);
		isTerrifying = true;
	}

	void Release(ObjectCore c)
	{
		if (!isTerrifying || ObjectHero.Instance == null)
			return;
		isTerrifying = false;
		ObjectHero.Instance.ChangeMorale(1);
	}

	void OnDestroy()
	{
		Release(ParentCreature);
	}
}
