/// <summary>
/// Has no named members, but a SKILLRES variable still defaults to 0.
/// </summary>
public enum SKILLRES
{
}
