/// <summary>
/// Interface with no members, so implementing it requires nothing.
/// </summary>
public interface Idamagable
{
}
