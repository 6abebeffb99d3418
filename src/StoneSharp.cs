/// <summary>
/// Sharp stone, dropped by monsters that strike with plain force and won at the blacksmith; a crafting
/// ingredient.
/// </summary>
public class StoneSharp : CraftingMaterial
{
	public StoneSharp() : base("StoneSharp", "item_Stone_Sharp", ELEMENT.phys)
	{
	}
}
