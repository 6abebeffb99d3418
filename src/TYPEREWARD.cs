/// <summary>
/// Reward kinds: gold (0) or a red crystal (1), in declared order.
/// </summary>
public enum TYPEREWARD
{
	gold,
	redCrystal
}
