// Stand-in for I2 Localization (I2.Loc.Localize, I2.Loc.LanguageSource): the components the scenes carry.
namespace I2.Loc
{
	public class Localize : UnityEngine.MonoBehaviour
	{
		// Text being applied by the localization in progress; callbacks may rewrite it.
		public static string MainTranslation;
	}

	public class LanguageSource : UnityEngine.MonoBehaviour
	{
	}
}
