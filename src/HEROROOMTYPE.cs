/// <summary>
/// The two states of a hero room: choosing and chosen, 0 and 1.
/// </summary>
public enum HEROROOMTYPE
{
	choosing,
	chosen
}
