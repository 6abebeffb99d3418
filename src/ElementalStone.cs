/// <summary>
/// Elemental stone a monster drops when its damage has no element of its own (the others drop the stone of
/// their element instead).
/// </summary>
public class ElementalStone : CraftingMaterial
{
	public ElementalStone() : base("ElementalStone", "item_ElementalStone", ELEMENT.none)
	{
	}
}
