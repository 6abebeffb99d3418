/// <summary>
/// Has no named members, but a ROOMTYPE variable still defaults to 0.
/// </summary>
public enum ROOMTYPE
{
}
