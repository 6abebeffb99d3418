// Stand-in for GoKit (tween library): Go, which runs every tween each frame from a hidden MonoBehaviour, and the Transform shortcuts.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Go
{
	static readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();
	static GameObject host;

	sealed class GoRunner : MonoBehaviour
	{
		void Update() { Go.update(Time.deltaTime); }
	}

	static void ensureHost()
	{
		if (host != null) return;
		// The host is gone only after the engine was reset: what ran on it is gone too.
		if (!ReferenceEquals(host, null)) tweens.Clear();
		host = new GameObject("GoKit");
		host.AddComponent<GoRunner>();
		UnityEngine.Object.DontDestroyOnLoad(host);
	}

	static void update(float dt)
	{
		foreach (AbstractGoTween tween in tweens.ToArray())
		{
			// Every tween advances here in Update by scaled Time.deltaTime; GoKit lets a tween's
			// config pick another update type, such as LateUpdate, FixedUpdate or time-scale
			// independent.
			if (tween.state == AbstractGoTween.State.Running) tween.update(dt);
			if (tween.state == AbstractGoTween.State.Destroyed || (tween.state == AbstractGoTween.State.Complete && tween.autoRemoveOnComplete))
				tweens.Remove(tween);
		}
	}

	public static GoTween to(object target, float duration, GoTweenConfig config, bool autoRemoveOnComplete = true)
	{
		var tween = new GoTween(target, duration, config);
		tween.autoRemoveOnComplete = autoRemoveOnComplete;
		addTween(tween);
		return tween;
	}

	/// <summary>Calls onComplete after duration seconds.</summary>
	public static GoTween Wait(object target, float duration, Action<AbstractGoTween> onComplete)
	{
		return to(target, duration, new GoTweenConfig().onComplete(onComplete));
	}

	/// <summary>Hands a tween to Go; it starts running.</summary>
	public static void addTween(AbstractGoTween tween)
	{
		ensureHost();
		if (tween.finished) return;
		if (tween.state == AbstractGoTween.State.Paused && !tweens.Contains(tween)) tween.state = AbstractGoTween.State.Running;
		if (!tweens.Contains(tween)) tweens.Add(tween);
	}

	internal static void removeTween(AbstractGoTween tween) { tweens.Remove(tween); }

	/// <summary>Running and paused tweens on target; with traverseCollections also those inside chains.</summary>
	public static List<GoTween> tweensWithTarget(object target, bool traverseCollections = true)
	{
		return find(t => ReferenceEquals(t.target, target), traverseCollections);
	}

	public static List<GoTween> tweensWithId(int id)
	{
		return find(t => t.id == id, true);
	}

	public static void killAllTweensWithTarget(object target, bool traverseCollections = true)
	{
		foreach (GoTween tween in tweensWithTarget(target, traverseCollections)) tween.destroy();
	}

	static List<GoTween> find(Predicate<GoTween> match, bool traverseCollections)
	{
		var found = new List<GoTween>();
		foreach (AbstractGoTween tween in tweens.ToArray())
		{
			if (tween is GoTween t && !t.finished && match(t)) found.Add(t);
			if (tween is GoTweenChain chain && traverseCollections)
				foreach (AbstractGoTween child in chain.children)
					if (child is GoTween c && !c.finished && match(c)) found.Add(c);
		}
		return found;
	}
}

public static class GoKitTweenExtensions
{
	public static GoTween positionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().position(endValue, isRelative));
	}

	public static GoTween localPositionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().localPosition(endValue, isRelative));
	}

	public static GoTween scaleTo(this Transform self, float duration, float endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().scale(endValue, isRelative));
	}

	public static GoTween localEulerAnglesTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().localEulerAngles(endValue, isRelative));
	}
}
