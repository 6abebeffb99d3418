/// <summary>
/// Cast kinds for heroes; active is the only value, numbered 0.
/// </summary>
public enum HEROCASTTYPE
{
	active
}
