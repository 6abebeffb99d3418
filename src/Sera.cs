/// <summary>
/// Sulphur, dropped by monsters; crafting ingredient of the enchanted bombs.
/// </summary>
public class Sera : CraftingMaterial
{
	public Sera() : base("Sera", "item_Sera", ELEMENT.none)
	{
	}
}
