// Stand-in for the Easing helper (ease curves for coroutine tweens); its MathHelper lives in the game's own code.
using System;

public enum EasingType { Linear, Sine }

public static class Easing
{
	/// <summary>Eased progress for a linear step; values past 1 are clamped.</summary>
	public static float EaseIn(double linearStep, EasingType type)
	{
		double t = Math.Min(Math.Max(linearStep, 0.0), 1.0);
		return type == EasingType.Sine ? (float)(1.0 - Math.Cos(t * Math.PI / 2)) : (float)t;
	}

	public static float EaseOut(double linearStep, EasingType type)
	{
		double t = Math.Min(Math.Max(linearStep, 0.0), 1.0);
		return type == EasingType.Sine ? (float)Math.Sin(t * Math.PI / 2) : (float)t;
	}
}
