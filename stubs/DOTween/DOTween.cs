// Stand-in for DOTween (tween library, namespace DG.Tweening): tweens run each frame from a hidden MonoBehaviour, with ease, loops, relative values and completion callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, OutQuad, InBack, OutBack, InOutSine }

	public enum LoopType { Restart, Yoyo }

	public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }

	public class Tweener
	{
		readonly float duration;
		readonly UnityEngine.Object target;
		// Called when the tween starts; returns what sets the value for an eased progress.
		readonly Func<Tweener, Action<float>> starter;
		Action<float> apply;
		Action onComplete;
		Ease ease = Ease.OutQuad;
		LoopType loopType = LoopType.Restart;
		int loops = 1, loop;
		float elapsed;
		internal bool relative, killed;

		internal Tweener(float duration, UnityEngine.Object target, Func<Tweener, Action<float>> starter)
		{
			this.duration = duration;
			this.target = target;
			this.starter = starter;
			DOTween.Add(this);
		}

		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		/// <summary>End values count from the start values.</summary>
		public Tweener SetRelative(bool isRelative = true) { relative = isRelative; return this; }
		/// <summary>Plays loops times (-1: forever); Yoyo plays every second loop backwards.</summary>
		public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart) { this.loops = loops; this.loopType = loopType; return this; }
		/// <summary>
		/// Each call adds another callback in this stub; DOTween's OnComplete replaces the one set
		/// before.
		/// </summary>
		public Tweener OnComplete(Action action) { onComplete += action; return this; }

		/// <summary>Advances by dt; true once finished.</summary>
		internal bool Update(float dt)
		{
			if (killed) return true;
			if (!ReferenceEquals(target, null) && target == null) return killed = true;
			if (apply == null) apply = starter(this) ?? (p => { });
			elapsed += dt;
			while (duration > 0f && elapsed >= duration && (loops < 0 || loop + 1 < loops))
			{
				elapsed -= duration;
				loop++;
			}
			bool done = duration <= 0f || (elapsed >= duration && loops >= 0);
			float t = done ? 1f : elapsed / duration;
			if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
			apply(Evaluate(t));
			if (!done) return false;
			killed = true;
			onComplete?.Invoke();
			return true;
		}

		float Evaluate(float t)
		{
			const float s = 1.70158f;
			switch (ease)
			{
				case Ease.OutQuad: return t * (2f - t);
				case Ease.InBack: return t * t * ((s + 1f) * t - s);
				case Ease.OutBack: { float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
				case Ease.InOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2f;
				default: return t;
			}
		}

		/// <summary>A tween of some float components read by get and written by set.</summary>
		internal static Tweener Values(float duration, UnityEngine.Object target, Func<float[]> get, Action<float[]> set, params float[] end)
		{
			return new Tweener(duration, target, tw =>
			{
				float[] from = get(), to = (float[])end.Clone();
				if (tw.relative) for (int i = 0; i < to.Length; i++) to[i] += from[i];
				return p =>
				{
					var v = new float[to.Length];
					for (int i = 0; i < v.Length; i++) v[i] = from[i] + (to[i] - from[i]) * p;
					set(v);
				};
			});
		}
	}

	public static class DOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();
		static GameObject host;

		sealed class DOTweenRunner : MonoBehaviour
		{
			void Update()
			{
				foreach (Tweener tween in tweens.ToArray())
					if (tween.Update(Time.deltaTime)) tweens.Remove(tween);
			}
		}

		internal static void Add(Tweener tween)
		{
			if (host == null)
			{
				// The host is gone only after the engine was reset: what ran on it is gone too.
				if (!ReferenceEquals(host, null)) tweens.Clear();
				host = new GameObject("DOTween");
				host.AddComponent<DOTweenRunner>();
				UnityEngine.Object.DontDestroyOnLoad(host);
			}
			tweens.Add(tween);
		}

		public static Tweener To(Func<Vector2> getter, Action<Vector2> setter, Vector2 endValue, float duration)
		{
			return Tweener.Values(duration, null, () => { Vector2 v = getter(); return new[] { v.x, v.y }; },
				v => setter(new Vector2(v[0], v[1])), endValue.x, endValue.y);
		}
	}

	public static class DOVirtual
	{
		/// <summary>Calls callback after delay seconds.</summary>
		public static Tweener DelayedCall(float delay, Action callback)
		{
			// This stub counts scaled Time.deltaTime; DOTween's DelayedCall ignores the time scale
			// unless told otherwise.
			return new Tweener(delay, null, tw => null).OnComplete(callback);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return Tweener.Values(duration, target, () => new[] { target.localScale.x, target.localScale.y, target.localScale.z },
				v => target.localScale = new Vector3(v[0], v[1], v[2]), endValue, endValue, endValue);
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			return Tweener.Values(duration, target, () => new[] { target.localScale.x },
				v => target.localScale = new Vector3(v[0], target.localScale.y, target.localScale.z), endValue);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return Tweener.Values(duration, target, () => new[] { target.localScale.y },
				v => target.localScale = new Vector3(target.localScale.x, v[0], target.localScale.z), endValue);
		}

		/// <summary>snapping rounds the moving coordinate to whole units.</summary>
		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Tweener.Values(duration, target, () => new[] { target.position.y },
				v => target.position = new Vector3(target.position.x, snapping ? (float)Math.Round(v[0]) : v[0], target.position.z), endValue);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Tweener.Values(duration, target, () => new[] { target.localPosition.x },
				v => target.localPosition = new Vector3(snapping ? (float)Math.Round(v[0]) : v[0], target.localPosition.y, target.localPosition.z), endValue);
		}
	}
}
