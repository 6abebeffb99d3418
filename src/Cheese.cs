/// <summary>
/// Food kept in the bag: eating it adds one portion to the hero's food;
/// quests that ask for food take it.
/// </summary>
public class Cheese : Food
{
	public Cheese() : base("Cheese", 1)
	{
	}
}
