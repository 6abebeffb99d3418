/// <summary>
/// Eight text colours, from white (0) through red (7), in declared order.
/// </summary>
public enum TEXTCOLORTYPE
{
	white,
	silver,
	silverBlue,
	golden,
	orange,
	green,
	purple,
	red
}
