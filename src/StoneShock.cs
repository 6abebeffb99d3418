/// <summary>
/// Elemental stone of lightning, dropped by shock monsters and won at the blacksmith; crafting
/// ingredient of the shock bomb.
/// </summary>
public class StoneShock : CraftingMaterial
{
	public StoneShock() : base("StoneShock", "item_Stone_Lighting", ELEMENT.shock)
	{
	}
}
