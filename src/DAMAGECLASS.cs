/// <summary>
/// Two cases, melee and ranged, with the values 0 and 1.
/// </summary>
public enum DAMAGECLASS
{
	melee,
	ranged
}
