/// <summary>
/// Crafting ingredient of the potions (two for a mana, agile or berserker potion); stacks in the
/// bag.
/// </summary>
public class Flower : CraftingMaterial
{
	public Flower() : base("Flower", "item_Flower", ELEMENT.none)
	{
	}
}
