/// <summary>
/// Holds a single case, PHYSICAL, which has the value 0.
/// </summary>
public enum DAMAGETYPE
{
	PHYSICAL
}
