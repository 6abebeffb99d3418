/// <summary>
/// The two languages listed: english is 0 and russian is 1.
/// </summary>
public enum LANGS
{
	english,
	russian
}
