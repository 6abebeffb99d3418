/// <summary>
/// Item status that ItemData saves and loads; MaceOfPurity starts as CanFind.
/// </summary>
public enum ITEMSTATUS
{
	CanFind,
	CanBuy,
	AlreadyHave
}
