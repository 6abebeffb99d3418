// Stand-in for I2 Localization (I2.Loc.LocalizationManager): languages and terms read from one CSV table
// (Key,<language>,<language>...), found as the TextAsset "I2Languages" through Resources, or at DataPath when the host sets it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		// Path of the CSV file; when null the table is the TextAsset "I2Languages" from Resources.
		public static string DataPath;

		static List<string> languages;
		static Dictionary<string, string[]> terms;
		static string currentLanguage;

		public static string CurrentLanguage
		{
			get
			{
				Init();
				return currentLanguage;
			}
			set
			{
				Init();
				currentLanguage = value;
			}
		}

		public static List<string> GetAllLanguages()
		{
			Init();
			return new List<string>(languages);
		}

		// A name matches exactly; with allowRegionMatch, "English (Canada)" also matches "English" and back.
		public static bool HasLanguage(string language, bool allowRegionMatch, bool initialize)
		{
			Init();
			if (language == null)
				return false;
			foreach (string l in languages)
			{
				if (l == language || (allowRegionMatch && BaseName(l) == BaseName(language)))
					return true;
			}
			return false;
		}

		static string BaseName(string language)
		{
			int p = language.IndexOf('(');
			return (p < 0 ? language : language.Substring(0, p)).Trim();
		}

		// Translation of term in the current language; null when the term or its translation is missing.
		public static string GetTermTranslation(string term, bool fixForRTL)
		{
			Init();
			string[] row;
			if (term == null || !terms.TryGetValue(term, out row))
				return null;
			int i = languages.IndexOf(currentLanguage);
			if (i < 0 || i >= row.Length || row[i].Length == 0)
				return null;
			return row[i];
		}

		static void Init()
		{
			if (terms != null)
				return;
			string text;
			if (DataPath != null)
				text = File.ReadAllText(DataPath);
			else
			{
				UnityEngine.TextAsset asset = UnityEngine.Resources.Load<UnityEngine.TextAsset>("I2Languages");
				text = asset != null ? asset.text : "Key";
			}
			List<List<string>> rows = ParseCsv(text);
			languages = rows.Count > 0 ? rows[0].GetRange(1, rows[0].Count - 1) : new List<string>();
			terms = new Dictionary<string, string[]>();
			for (int r = 1; r < rows.Count; r++)
			{
				List<string> row = rows[r];
				if (row[0].Length > 0)
					terms[row[0]] = row.GetRange(1, row.Count - 1).ToArray();
			}
			if (currentLanguage == null && languages.Count > 0)
				currentLanguage = languages[0];
		}

		// Comma separated, fields in double quotes may hold commas, newlines and doubled quotes.
		static List<List<string>> ParseCsv(string text)
		{
			var rows = new List<List<string>>();
			var row = new List<string>();
			var field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quoted)
				{
					if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
					else if (c == '"') quoted = false;
					else field.Append(c);
				}
				else if (c == '"') quoted = true;
				else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
				else if (c == '\n' || c == '\r')
				{
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
					row.Add(field.ToString()); field.Clear();
					rows.Add(row); row = new List<string>();
				}
				else field.Append(c);
			}
			if (field.Length > 0 || row.Count > 0)
			{
				row.Add(field.ToString());
				rows.Add(row);
			}
			rows.RemoveAll(r => r.Count == 1 && r[0].Length == 0);
			return rows;
		}
	}
}
