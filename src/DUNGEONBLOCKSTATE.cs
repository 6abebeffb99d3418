/// <summary>
/// Four block states, undiscovered (0), discovered, opened and blocked (3).
/// </summary>
public enum DUNGEONBLOCKSTATE
{
	undiscovered,
	discovered,
	opened,
	blocked
}
