/// <summary>
/// Three kinds of goods for map blocks, numbered 0 to 2 in order.
/// </summary>
public enum MAPBLOCKGOODTYPE
{
	ico_gold,
	item_greenCrystal,
	item_redCrystal
}
