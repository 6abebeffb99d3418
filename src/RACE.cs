/// <summary>
/// Creature races with no explicit values, so they count from 0 to 4.
/// </summary>
public enum RACE
{
	CommonRace,
	UndeadRace,
	SandRace,
	GreenskinRace,
	DemonRace
}
