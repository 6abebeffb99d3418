// Stand-in for DOTween (tween library, namespace DG.Tweening): the fade and text shortcuts for 2D Toolkit sprites and TextMesh Pro texts.
using System;
using System.Text;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTweenPluginExtensions
	{
		public static Tweener DOFade(this tk2dBaseSprite target, float endValue, float duration)
		{
			return Tweener.Values(duration, target, () => new[] { target.color.a },
				v => { Color c = target.color; target.color = new Color(c.r, c.g, c.b, v[0]); }, endValue);
		}

		public static Tweener DOFade(this TMPro.TextMeshPro target, float endValue, float duration)
		{
			return Tweener.Values(duration, target, () => new[] { target.color.a },
				v => { Color c = target.color; target.color = new Color(c.r, c.g, c.b, v[0]); }, endValue);
		}

		/// <summary>
		/// Writes endValue over the current text character by character; the part not yet reached shows the rest of
		/// the old text, or random characters when scrambling. With rich text, tags are copied whole and not counted.
		/// </summary>
		public static Tweener DOText(this TMPro.TextMeshPro target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
		{
			return new Tweener(duration, target, tw =>
			{
				string start = target.text ?? "";
				string end = endValue ?? "";
				int total = Visible(end, richTextEnabled);
				string chars = ScrambleChars(scrambleMode, scrambleChars);
				return p =>
				{
					int shown = Math.Min(total, (int)(p * total));
					var sb = new StringBuilder(end.Substring(0, IndexAfter(end, shown, richTextEnabled)));
					if (shown < total)
					{
						if (chars.Length > 0)
							for (int i = shown; i < total; i++) sb.Append(chars[UnityEngine.Random.Range(0, chars.Length)]);
						else
							sb.Append(start.Substring(Math.Min(start.Length, IndexAfter(start, shown, richTextEnabled))));
					}
					target.text = sb.ToString();
				};
			});
		}

		static string ScrambleChars(ScrambleMode mode, string custom)
		{
			const string upper = "ABCDEFGHIJKLMNOPQRSTUVWXYZ", lower = "abcdefghijklmnopqrstuvwxyz", digits = "0123456789";
			switch (mode)
			{
				case ScrambleMode.All: return upper + lower + digits;
				case ScrambleMode.Uppercase: return upper;
				case ScrambleMode.Lowercase: return lower;
				case ScrambleMode.Numerals: return digits;
				case ScrambleMode.Custom: return custom ?? "";
				default: return "";
			}
		}

		static int Visible(string s, bool rich) { return s.Length - (rich ? TagChars(s, s.Length) : 0); }

		static int TagChars(string s, int upTo)
		{
			int n = 0;
			for (int i = 0; i < upTo; i++)
				if (s[i] == '<' && s.IndexOf('>', i) is int close && close > i) { n += close - i + 1; i = close; }
			return n;
		}

		/// <summary>Index just past the first count visible characters of s (tags that follow them included).</summary>
		static int IndexAfter(string s, int count, bool rich)
		{
			int i = 0, seen = 0;
			while (i < s.Length)
			{
				if (rich && s[i] == '<' && s.IndexOf('>', i) is int close && close > i) { i = close + 1; continue; }
				if (seen == count) break;
				seen++;
				i++;
			}
			return i;
		}
	}
}
