/// <summary>
/// Food kept in the bag: eating it adds one portion to the hero's food;
/// quests that ask for food take it.
/// </summary>
public class Chocolate : Food
{
	public Chocolate() : base("Chocolate", 1)
	{
	}
}
