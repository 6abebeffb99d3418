/// <summary>
/// Item kinds a quest can ask for; ItemData holds this as nullable, null for none.
/// </summary>
public enum ITEMQUESTTYPE
{
	food,
	bomb
}
