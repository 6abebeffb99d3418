/// <summary>
/// Door set of a room; Room shows a door when its letter is in the value's name.
/// </summary>
[System.Flags]
public enum ROOMDOORS
{
	NONE = 0,
	n = 1,
	w = 2,
	s = 4,
	e = 8
}
