/// <summary>
/// Has no named cases, so its only named value is default 0.
/// </summary>
public enum CREATURETYPE
{
}
