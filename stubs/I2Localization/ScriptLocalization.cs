// Stand-in for I2 Localization (I2.Loc.ScriptLocalization): term lookup by key and the term properties the code reads.
#pragma warning disable CS8981 // the term category classes are named as the terms are
namespace I2.Loc
{
	public static class ScriptLocalization
	{
		public static string Get(string Term, bool FixForRTL = true)
		{
			return LocalizationManager.GetTermTranslation(Term, FixForRTL);
		}

		public static class Effects
		{
			public static string eff_silence { get { return Get("Effects/eff_silence"); } }
		}

		public static class descr
		{
			public static string descr_spellUnknown2 { get { return Get("descr/descr_spellUnknown2"); } }
			public static string descr_spellUnknown3 { get { return Get("descr/descr_spellUnknown3"); } }
			public static string descr_spellUnknown4 { get { return Get("descr/descr_spellUnknown4"); } }
		}
	}
}
