/// <summary>
/// Spoilt meat: still one portion of food, but eating it poisons the hero (Blight). Quests that ask
/// for food, and the animals' quest that asks for it by name, take it.
/// </summary>
public class RottenMeat : Food
{
	public RottenMeat() : base("RottenMeat", 1)
	{
	}

	protected override void Eat()
	{
		base.Eat();
		ObjectHero.Instance.AddEffect("Blight", 100f, -1);
	}
}
