/// <summary>
/// Six stat bars, hp through durabArmor, numbered 0 to 5 in order.
/// </summary>
public enum STATBARTYPE
{
	hp,
	at,
	sh,
	crit,
	magicResist,
	durabArmor
}
