/// <summary>
/// Elemental stone of ice, dropped by ice monsters and won at the blacksmith; crafting ingredient of the ice bomb.
/// </summary>
public class StoneIce : CraftingMaterial
{
	public StoneIce() : base("StoneIce", "item_Stone_ice", ELEMENT.ice)
	{
	}
}
