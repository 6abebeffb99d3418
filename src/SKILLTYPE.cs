/// <summary>
/// Whether a skill is active (0) or passive (1), in declared order.
/// </summary>
public enum SKILLTYPE
{
	active,
	passive
}
