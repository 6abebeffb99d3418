/// <summary>
/// Keys of HeroSpec.EffectsIds.
/// </summary>
public static class GameEffKey
{
	public const string eff_cast = "eff_cast";
}
