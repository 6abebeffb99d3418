/// <summary>
/// Base class with empty hooks, plus subclasses that each subscribe a handler to one game event and
/// raise the progress of the item given to SetData. SetData must run before any event fires, since
/// every handler writes to Data. Register adds the handler and Unregister removes it, first
/// checking that the singleton still exists. Most subclasses add one per event, while the cash,
/// hurt and healed conditions add the event's amount.
/// </summary>
public class ItemDataDescriptionCondition
{
	protected ItemDataDescription Data;

	public void SetData (ItemDataDescription Data)
	{
		this.Data = Data;
	}

	public virtual void RegisterDataCondition ()
	{

	}

	public virtual void UnregisterDataCondition ()
	{

	}
}

public class HeroEatCondition : ItemDataDescriptionCondition
{
	public override void RegisterDataCondition ()
	{
		// Register has no null check, so the hero singleton must exist when registering, and
		// registering twice attaches the handler twice.
		ObjectHero.Instance.Eat_Event += Increment;
	}

	public override void UnregisterDataCondition ()
	{
		// The null check lets unregistering run during teardown, after the hero singleton is gone.
		if (ObjectHero.Instance != null)
			ObjectHero.Instance.Eat_Event -= Increment;
	}

	void Increment ()
	{
		Data.progress += 1;
	}
}


public class HeroSpendCashCondition : ItemDataDescriptionCondition
{
	public override void RegisterDataCondition ()
	{
		ObjectHero.Instance.COINS_SpendEvent += Increment;
	}

	public override void UnregisterDataCondition ()
	{
		if (ObjectHero.Instance != null)
			ObjectHero.Instance.COINS_SpendEvent -= Increment;
	}

	void Increment (int val)
	{
		// Adds the amount spent, so spending 30 coins with progress 10 gives 40.
		Data.progress += val;
	}
}

public class HeroDeathCondition : ItemDataDescriptionCondition
{
	public override void RegisterDataCondition ()
	{
		ObjectHero.Instance.Death_Event += Increment;

	}

	public override void UnregisterDataCondition ()
	{
		if (ObjectHero.Instance != null)
			ObjectHero.Instance.Death_Event -= Increment;
	}

	void Increment ()
	{
		Data.progress += 1;
	}
}

public class HeroCritCondition : ItemDataDescriptionCondition
{
	public override void RegisterDataCondition ()
	{
		ObjectHero.Instance.MakeCrit_Event += Increment;

	}

	public override void UnregisterDataCondition ()
	{
		if (ObjectHero.Instance != null)
			ObjectHero.Instance.MakeCrit_Event -= Increment;
	}

	void Increment ()
	{
		Data.progress += 1;
	}
}


public class HeroMoodCondition : ItemDataDescriptionCondition
{
	public override void RegisterDataCondition ()
	{
		GameController.Instance.ChangeMoraleEvent += Increment;
	}

	public override void UnregisterDataCondition ()
	{
		if (GameController.Instance != null)
			GameController.Instance.ChangeMoraleEvent -= Increment;
	}

	void Increment (int i)
	{
		// The morale value is ignored, and each change counts as one whatever its size or sign.
		Data.progress += 1;
	}
}

public class HeroUseSpellCondition : ItemDataDescriptionCondition
{
	public override void RegisterDataCondition ()
	{
		GameController.Instance.SkillUseEvents += Increment;
	}

	public override void UnregisterDataCondition ()
	{
		if (GameController.Instance != null)
			GameController.Instance.SkillUseEvents -= Increment;
	}

	void Increment (Skill s)
	{
		Data.progress += 1;
	}
}

public class HeroHurtCondition : ItemDataDescriptionCondition
{
	public override void RegisterDataCondition ()
	{
		ObjectHero.Instance.HP_MinusEvent += Increment;
	}

	public override void UnregisterDataCondition ()
	{
		if (ObjectHero.Instance != null)
			ObjectHero.Instance.HP_MinusEvent -= Increment;
	}

	/// <summary>
	/// Adds the raw event value, the health lost.
	/// </summary>
	void Increment (int val)
	{
		Data.progress += val;
	}
}

public class HeroHealedCondition : ItemDataDescriptionCondition
{
	public override void RegisterDataCondition ()
	{
		ObjectHero.Instance.HP_AddedEvent += Increment;
	}

	public override void UnregisterDataCondition ()
	{
		if (ObjectHero.Instance != null)
			ObjectHero.Instance.HP_AddedEvent -= Increment;
	}

	void Increment (int val)
	{
		// Adds the healed amount, so healing 5 with progress 20 gives 25.
		Data.progress += val;
	}
}


public class ItemUsedCondition : ItemDataDescriptionCondition
{
	string id;

	public ItemUsedCondition (string id)
	{
		this.id = id;
	}

	public override void RegisterDataCondition ()
	{
		GameController.Instance.GameEventItemUsed += Increment;
	}

	public override void UnregisterDataCondition ()
	{
		if (GameController.Instance != null)
			GameController.Instance.GameEventItemUsed -= Increment;
	}

	void Increment (ItemData data)
	{
		// Only uses of the item whose id was given at construction count.
		if (data.id == id) {
			Data.progress++;
		}
	}
}

public class ItemDataExploreCondition : ItemDataDescriptionCondition
{
	public override void RegisterDataCondition ()
	{
		GameController.Instance.EachFloorEvents += Increment;
	}

	public override void UnregisterDataCondition ()
	{
		if (GameController.Instance != null)
			GameController.Instance.EachFloorEvents -= Increment;
	}

	void Increment ()
	{
		Data.progress++;
	}
}

public class ItemDataKillingMonstersTypeCondition : ItemDataDescriptionCondition
{
	MONSTERTYPE monsterID;

	public ItemDataKillingMonstersTypeCondition (MONSTERTYPE monsterID)
	{
		this.monsterID = monsterID;

	}

	public override void RegisterDataCondition ()
	{
		ObjectCore.GetDestroyedGlobal += Increment;
	}

	public override void UnregisterDataCondition ()
	{
		// GetDestroyedGlobal is static, so there is no instance to check, and the test only looks
		// at whether any handler is attached.
		if (ObjectCore.GetDestroyedGlobal != null)
			ObjectCore.GetDestroyedGlobal -= Increment;
	}

	void Increment (ObjectCore _args)
	{
		ObjectMonster mc = _args as ObjectMonster;
		// Destroyed objects that are not monsters are ignored.
		if (mc == null)
			return;

		// Counts when every bit of the monster's type is in monsterID: with monsterID A|B, a B
		// monster gives (A|B)&B == B and counts.
		if ((monsterID & mc.monsterType) == mc.monsterType) {
			Data.progress++;
		}
	}
}
