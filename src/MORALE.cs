/// <summary>
/// Values 0..4, normal (2) is neutral; each step away from it weighs 0.1 in HeroSpec.MoraleValues.
/// </summary>
public enum MORALE
{
	poor,
	weak,
	normal,
	good,
	great
}
