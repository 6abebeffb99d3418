/// <summary>
/// Elemental stone of fire, dropped by fire monsters and won at the blacksmith; crafting ingredient of the fire
/// bomb.
/// </summary>
public class StoneFire : CraftingMaterial
{
	public StoneFire() : base("StoneFire", "item_Stone_Fire", ELEMENT.fire)
	{
	}
}
