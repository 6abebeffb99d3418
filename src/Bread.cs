/// <summary>
/// Food kept in the bag: eating it adds two portions to the hero's food;
/// quests that ask for food take it.
/// </summary>
public class Bread : Food
{
	public Bread() : base("Bread", 2)
	{
	}
}
