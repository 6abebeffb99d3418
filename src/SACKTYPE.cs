/// <summary>
/// Three sack sizes, ordered from small to big as values 0 to 2.
/// </summary>
public enum SACKTYPE
{
	small,
	medium,
	big
}
