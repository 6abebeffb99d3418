/// <summary>
/// How an item is cast; MaceOfPurity, a weapon, sets noCast.
/// </summary>
public enum ITEMCASTTYPE
{
	noCast,
	equip,
	selfEffect,
	spellEffect,
	throwEffect
}
