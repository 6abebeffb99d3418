/// <summary>
/// Crafting ingredient of the shock bomb; the ingots carried at the end of a run are counted
/// (Menu_GameOver).
/// </summary>
public class IronIngot : CraftingMaterial
{
	public IronIngot() : base("IronIngot", "item_IronIngot", ELEMENT.none)
	{
	}
}
