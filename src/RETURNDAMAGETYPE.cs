/// <summary>
/// Source of returned damage: the hero (0) or an item (1).
/// </summary>
public enum RETURNDAMAGETYPE
{
	byHero,
	byItem
}
