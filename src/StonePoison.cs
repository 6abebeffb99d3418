/// <summary>
/// Elemental stone of poison, dropped by venom monsters and won at the blacksmith; crafting ingredient of the
/// poison bomb.
/// </summary>
public class StonePoison : CraftingMaterial
{
	public StonePoison() : base("StonePoison", "item_Stone_Poison", ELEMENT.venom)
	{
	}
}
