/// <summary>
/// Its single member, poisoned, is also the enum's default value 0.
/// </summary>
public enum TYPEBLOCKEFFECT
{
	poisoned
}
