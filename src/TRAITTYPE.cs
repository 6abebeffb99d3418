/// <summary>
/// Trait kinds: a plain trait (0), a battlecry (1) or a deathrattle (2).
/// </summary>
public enum TRAITTYPE
{
	trait,
	battlecry,
	deathrattle
}
