/// <summary>
/// Holds a single case, Dungeon, which has the value 0.
/// </summary>
public enum COLLECTIONLINKS
{
	Dungeon
}
