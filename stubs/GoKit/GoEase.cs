// Stand-in for GoKit (tween library): the ease, loop, shake and look-at kinds the callers name, and the ease curves.
using System;

/// <summary>
/// Evaluate turns a linear progress t into an eased one by kind: several mirrored kinds (BackOut,
/// BounceIn, SpringIn) are computed as 1 - f(1 - t) of their counterpart, most InOut kinds join a
/// scaled In half and Out half at t = 0.5, and any kind without a case, Linear included, returns t
/// unchanged.
/// </summary>
public enum GoEaseType
{
	Linear, SineIn, SineOut, SineInOut, QuadIn, QuadOut, QuadEaseOut, QuadInOut, CubicIn, CubeIn, CubicOut,
	QuartOut, QuartInOut, QuintOut, QuintInOut, ExpoIn, ExpoOut, ExpoInOut, CircOut,
	BackIn, BackOut, BackInOut, BounceIn, BounceOut, BounceInOut, ElasticOut, ElasticInOut,
	SpringIn, SpringOut, Punch, PingPong
}

public enum GoLoopType { RestartFromBeginning, PingPong, Yoyo }

public enum GoShakeType { Position, ScaleY }

public enum GoLookAtType { None, NextPathNode, PositiveX }

/// <summary>Maps a linear progress 0..1 to the eased progress (may leave 0..1 while overshooting).</summary>
static class GoEase
{
	const float Back = 1.70158f;

	public static float Evaluate(GoEaseType type, float t)
	{
		switch (type)
		{
			case GoEaseType.SineIn: return 1f - (float)Math.Cos(t * Math.PI / 2);
			case GoEaseType.SineOut: return (float)Math.Sin(t * Math.PI / 2);
			case GoEaseType.SineInOut: return (float)(1 - Math.Cos(t * Math.PI)) / 2f;
			case GoEaseType.QuadIn: return t * t;
			case GoEaseType.QuadOut:
			case GoEaseType.QuadEaseOut: return t * (2f - t);
			case GoEaseType.QuadInOut: return InOut(t, 2);
			case GoEaseType.CubicIn:
			case GoEaseType.CubeIn: return t * t * t;
			case GoEaseType.CubicOut: return Out(t, 3);
			case GoEaseType.QuartOut: return Out(t, 4);
			case GoEaseType.QuartInOut: return InOut(t, 4);
			case GoEaseType.QuintOut: return Out(t, 5);
			case GoEaseType.QuintInOut: return InOut(t, 5);
			case GoEaseType.ExpoIn: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
			case GoEaseType.ExpoOut: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
			case GoEaseType.ExpoInOut:
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;
			case GoEaseType.CircOut: return (float)Math.Sqrt(Math.Max(0f, 1f - (t - 1f) * (t - 1f)));
			case GoEaseType.BackIn: return t * t * ((Back + 1f) * t - Back);
			case GoEaseType.BackOut: return 1f - Evaluate(GoEaseType.BackIn, 1f - t);
			case GoEaseType.BackInOut:
				{
					float s = Back * 1.525f;
					if (t < 0.5f) { float u = 2f * t; return u * u * ((s + 1f) * u - s) / 2f; }
					float v = 2f * t - 2f; return (v * v * ((s + 1f) * v + s) + 2f) / 2f;
				}
			case GoEaseType.BounceOut: return BounceOut(t);
			case GoEaseType.BounceIn: return 1f - BounceOut(1f - t);
			case GoEaseType.BounceInOut: return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) / 2f : (1f + BounceOut(2f * t - 1f)) / 2f;
			case GoEaseType.ElasticOut:
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
			case GoEaseType.ElasticInOut:
				{
					if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
					double c = 2 * Math.PI / 4.5;
					return t < 0.5f
						? (float)(-(Math.Pow(2, 20 * t - 10) * Math.Sin((20 * t - 11.125) * c)) / 2)
						: (float)(Math.Pow(2, -20 * t + 10) * Math.Sin((20 * t - 11.125) * c) / 2 + 1);
				}
			// A damped spring: overshoots the end and settles on it.
			case GoEaseType.SpringOut: return 1f - (1f - t) * (1f - t) * (float)Math.Cos(t * 4.5 * Math.PI);
			case GoEaseType.SpringIn: return 1f - Evaluate(GoEaseType.SpringOut, 1f - t);
			// A sharp hit past the end that swings back and settles on it.
			case GoEaseType.Punch: return 1f - (1f - t) * (float)Math.Cos(t * 3 * Math.PI);
			// Goes to the end in the first half and back to the start in the second.
			case GoEaseType.PingPong: return t < 0.5f ? 2f * t : 2f - 2f * t;
			default: return t;
		}
	}

	static float Out(float t, int p) { return 1f - (float)Math.Pow(1f - t, p); }

	static float InOut(float t, int p) { return t < 0.5f ? (float)Math.Pow(2f * t, p) / 2f : 1f - (float)Math.Pow(2f - 2f * t, p) / 2f; }

	static float BounceOut(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1f / d) return n * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d; return n * t * t + 0.984375f;
	}
}
