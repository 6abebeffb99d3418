/// <summary>
/// Mansion item status; MansionController treats alreadyHave as owned and hides the rest.
/// </summary>
public enum MANSIONITEMSTATUS
{
	canBuy,
	alreadyHave
}
