/// <summary>
/// Damage kinds an attack carries; none marks stones and items without element.
/// </summary>
public enum ELEMENT
{
	none,
	phys,
	fire,
	ice,
	venom,
	shock
}
