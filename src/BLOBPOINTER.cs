/// <summary>
/// Four directions, up, down, left and right, valued 0 to 3.
/// </summary>
public enum BLOBPOINTER
{
	up,
	down,
	left,
	right
}
