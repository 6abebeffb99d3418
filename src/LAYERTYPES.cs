/// <summary>
/// Member names are sorting layer names (used through ToString).
/// </summary>
public enum LAYERTYPES
{
	Default,
	bg,
	efx,
	gui,
	efx_aboveGui,
	select_target
}
