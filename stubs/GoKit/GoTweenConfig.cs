// Stand-in for GoKit (tween library): GoTweenConfig (what a tween moves, how and with which callbacks) and the tween properties.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A GoTween copies the property list and settings gathered by these chained setters; when it
/// begins it asks each property's Begin for a state object, then on each step passes that state and
/// the eased progress to Apply. The base property finds, by name through reflection up the base
/// types, a readable, writable, unindexed property or any field on the target (straight on its
/// transform for the transform shortcuts), falling back to the transform. It turns the current and
/// end values into float arrays, blends them by the eased value and writes the result back,
/// rounding ints. Shake and path properties keep their own state and set the transform directly.
/// </summary>
public class GoTweenConfig
{
	internal readonly List<AbstractTweenProperty> properties = new List<AbstractTweenProperty>();
	internal float delay;
	internal int iterations = 1;
	internal GoLoopType loopType = GoLoopType.RestartFromBeginning;
	internal GoEaseType easeType = GoEaseType.Linear;
	internal int id;
	internal Action<AbstractGoTween> onInitHandler, onBeginHandler, onIterationStartHandler, onIterationEndHandler, onUpdateHandler, onCompleteHandler;

	public GoTweenConfig addTweenProperty(AbstractTweenProperty property) { properties.Add(property); return this; }

	GoTweenConfig Member(string name, object value, bool isRelative, bool onTransform = false)
	{
		return addTweenProperty(new AbstractTweenProperty(name, value, isRelative, onTransform));
	}

	// Transform shortcuts.
	public GoTweenConfig position(Vector3 endValue, bool isRelative = false) { return Member("position", endValue, isRelative, true); }
	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false) { return Member("localPosition", endValue, isRelative, true); }
	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false) { return addTweenProperty(new ScaleTweenProperty(endValue, isRelative)); }
	public GoTweenConfig scale(float endValue, bool isRelative = false) { return scale(new Vector3(endValue, endValue, endValue), isRelative); }
	public GoTweenConfig rotation(Vector3 endValue, bool isRelative = false) { return Member("eulerAngles", endValue, isRelative, true); }
	public GoTweenConfig localRotation(Vector3 endValue, bool isRelative = false) { return Member("localEulerAngles", endValue, isRelative, true); }
	public GoTweenConfig localEulerAngles(Vector3 endValue, bool isRelative = false) { return Member("localEulerAngles", endValue, isRelative, true); }

	public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
	{
		return addTweenProperty(new ShakeTweenProperty(shakeMagnitude, shakeType, frameMod, useLocalProperties));
	}

	public GoTweenConfig positionPath(GoSpline path, bool isRelative = false, GoLookAtType lookAtType = GoLookAtType.None, Transform lookTarget = null)
	{
		return addTweenProperty(new PositionPathTweenProperty(path, isRelative, lookAtType, lookTarget));
	}

	// Any float, int, Vector2, Vector3, Color or Rect property or field of the target, by name.
	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false) { return Member(propertyName, endValue, isRelative); }
	public GoTweenConfig intProp(string propertyName, int endValue, bool isRelative = false) { return Member(propertyName, endValue, isRelative); }
	public GoTweenConfig vector2Prop(string propertyName, Vector2 endValue, bool isRelative = false) { return Member(propertyName, endValue, isRelative); }
	public GoTweenConfig vector3Prop(string propertyName, Vector3 endValue, bool isRelative = false) { return Member(propertyName, endValue, isRelative); }
	public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false) { return Member(propertyName, endValue, isRelative); }
	public GoTweenConfig rectProp(string propertyName, Rect endValue, bool isRelative = false) { return Member(propertyName, endValue, isRelative); }

	// 2D Toolkit sprite/text colour.
	public GoTweenConfig tk2dColorProp(Color endValue, bool isRelative = false) { return Member("color", endValue, isRelative); }

	/// <summary>Tweens the "color" alpha to alpha, keeping the RGB of currentColor (relative: adds alpha).</summary>
	public GoTweenConfig tk2dAlpha(Color currentColor, float alpha, bool isRelative = false)
	{
		return Member("color", isRelative ? new Color(0f, 0f, 0f, alpha) : new Color(currentColor.r, currentColor.g, currentColor.b, alpha), isRelative);
	}

	public GoTweenConfig setDelay(float seconds) { delay = seconds; return this; }
	public GoTweenConfig setIterations(int iterations) { this.iterations = iterations; return this; }
	public GoTweenConfig setIterations(int iterations, GoLoopType loopType) { this.iterations = iterations; this.loopType = loopType; return this; }
	public GoTweenConfig setEaseType(GoEaseType easeType) { this.easeType = easeType; return this; }
	public GoTweenConfig setId(int id) { this.id = id; return this; }
	/// <summary>Tweens run from the current values to the given ones (the only direction here).</summary>
	public GoTweenConfig setIsTo() { return this; }

	public GoTweenConfig onInit(Action<AbstractGoTween> handler) { onInitHandler += handler; return this; }
	public GoTweenConfig onBegin(Action<AbstractGoTween> handler) { onBeginHandler += handler; return this; }
	public GoTweenConfig onIterationStart(Action<AbstractGoTween> handler) { onIterationStartHandler += handler; return this; }
	public GoTweenConfig onIterationEnd(Action<AbstractGoTween> handler) { onIterationEndHandler += handler; return this; }
	public GoTweenConfig onUpdate(Action<AbstractGoTween> handler) { onUpdateHandler += handler; return this; }
	public GoTweenConfig onComplete(Action<AbstractGoTween> handler) { onCompleteHandler += handler; return this; }
}

/// <summary>
/// One thing a tween moves: a named property or field of the target (or of its transform). A config may be
/// shared by several tweens, so what a running tween needs is kept in the state object Begin returns.
/// </summary>
public class AbstractTweenProperty
{
	readonly string name;
	readonly object endValue;
	readonly bool isRelative, onTransform;

	internal AbstractTweenProperty(string name, object endValue, bool isRelative, bool onTransform)
	{
		this.name = name; this.endValue = endValue; this.isRelative = isRelative; this.onTransform = onTransform;
	}

	class State { public object owner; public MemberInfo member; public float[] from, to; public Type type; }

	internal static Transform TransformOf(object target)
	{
		if (target is Transform t) return t;
		if (target is Component c) return c.transform;
		if (target is GameObject g) return g.transform;
		return null;
	}

	internal virtual object Begin(object target)
	{
		object owner = onTransform ? TransformOf(target) : target;
		MemberInfo member = owner == null ? null : Find(owner.GetType(), name);
		if (member == null && !onTransform && TransformOf(target) != null)
		{
			owner = TransformOf(target);
			member = Find(owner.GetType(), name);
		}
		if (member == null)
		{
			Debug.LogError("GoKit: " + (target == null ? "null" : target.GetType().Name) + " has no property or field '" + name + "' to tween");
			return null;
		}
		var s = new State { owner = owner, member = member };
		object current = member is PropertyInfo p ? p.GetValue(owner) : ((FieldInfo)member).GetValue(owner);
		s.type = current.GetType();
		s.from = ToFloats(current);
		s.to = ToFloats(endValue);
		if (isRelative) for (int i = 0; i < s.to.Length; i++) s.to[i] += s.from[i];
		return s;
	}

	internal virtual void Apply(object state, float eased, bool final)
	{
		var s = state as State;
		if (s == null) return;
		var v = new float[s.from.Length];
		for (int i = 0; i < v.Length; i++) v[i] = s.from[i] + (s.to[i] - s.from[i]) * eased;
		object value = FromFloats(s.type, v);
		if (s.member is PropertyInfo p) p.SetValue(s.owner, value); else ((FieldInfo)s.member).SetValue(s.owner, value);
	}

	static MemberInfo Find(Type type, string name)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = type; t != null; t = t.BaseType)
		{
			PropertyInfo p = t.GetProperty(name, flags);
			if (p != null && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0) return p;
			FieldInfo f = t.GetField(name, flags);
			if (f != null) return f;
		}
		return null;
	}

	static float[] ToFloats(object v)
	{
		switch (v)
		{
			case float f: return new[] { f };
			case int i: return new[] { (float)i };
			case double d: return new[] { (float)d };
			case Vector2 a: return new[] { a.x, a.y };
			case Vector3 b: return new[] { b.x, b.y, b.z };
			case Color c: return new[] { c.r, c.g, c.b, c.a };
			case Rect r: return new[] { r.x, r.y, r.width, r.height };
			default: throw new NotSupportedException("GoKit cannot tween a " + v.GetType().Name);
		}
	}

	static object FromFloats(Type type, float[] v)
	{
		if (type == typeof(float)) return v[0];
		if (type == typeof(int)) return (int)Math.Round(v[0]);
		if (type == typeof(double)) return (double)v[0];
		if (type == typeof(Vector2)) return new Vector2(v[0], v[1]);
		if (type == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
		if (type == typeof(Color)) return new Color(v[0], v[1], v[2], v[3]);
		return new Rect(v[0], v[1], v[2], v[3]);
	}
}

/// <summary>Tweens the transform's localScale.</summary>
public class ScaleTweenProperty : AbstractTweenProperty
{
	public ScaleTweenProperty(Vector3 endValue, bool isRelative = false) : base("localScale", endValue, isRelative, true) { }
}

/// <summary>Jitters position (or local position) or the y scale by up to the magnitude, dying out over the tween; puts it back at the end.</summary>
class ShakeTweenProperty : AbstractTweenProperty
{
	readonly Vector3 magnitude;
	readonly GoShakeType type;
	readonly int frameMod;
	readonly bool local;

	internal ShakeTweenProperty(Vector3 magnitude, GoShakeType type, int frameMod, bool local) : base(null, null, false, true)
	{
		this.magnitude = magnitude; this.type = type; this.frameMod = Math.Max(1, frameMod); this.local = local;
	}

	class State { public Transform t; public Vector3 original; public int frame; }

	internal override object Begin(object target)
	{
		Transform t = TransformOf(target);
		if (t == null) return null;
		return new State { t = t, original = Get(t) };
	}

	Vector3 Get(Transform t) { return type == GoShakeType.ScaleY ? t.localScale : local ? t.localPosition : t.position; }

	void Set(Transform t, Vector3 v) { if (type == GoShakeType.ScaleY) t.localScale = v; else if (local) t.localPosition = v; else t.position = v; }

	internal override void Apply(object state, float eased, bool final)
	{
		var s = state as State;
		if (s == null) return;
		if (final) { Set(s.t, s.original); return; }
		if (s.frame++ % frameMod != 0) return;
		float strength = 1f - eased;
		Vector3 offset = type == GoShakeType.ScaleY
			? new Vector3(0f, UnityEngine.Random.Range(-magnitude.y, magnitude.y), 0f)
			: new Vector3(UnityEngine.Random.Range(-magnitude.x, magnitude.x), UnityEngine.Random.Range(-magnitude.y, magnitude.y), UnityEngine.Random.Range(-magnitude.z, magnitude.z));
		Set(s.t, s.original + offset * strength);
	}
}

/// <summary>Moves the transform's position along a GoSpline, optionally turning it (about z) to face along the path.</summary>
class PositionPathTweenProperty : AbstractTweenProperty
{
	readonly GoSpline path;
	readonly bool relative;
	readonly GoLookAtType lookAt;
	readonly Transform lookTarget;

	internal PositionPathTweenProperty(GoSpline path, bool relative, GoLookAtType lookAt, Transform lookTarget) : base(null, null, false, true)
	{
		this.path = path; this.relative = relative; this.lookAt = lookAt; this.lookTarget = lookTarget;
	}

	class State { public Transform t; public Vector3 offset; }

	internal override object Begin(object target)
	{
		Transform t = TransformOf(target);
		return t == null ? null : new State { t = t, offset = relative ? t.position : Vector3.zero };
	}

	internal override void Apply(object state, float eased, bool final)
	{
		var s = state as State;
		if (s == null) return;
		Vector3 pos = path.getPointOnPath(eased) + s.offset;
		Vector3 toward;
		if (lookTarget != null) toward = lookTarget.position - pos;
		else if (lookAt == GoLookAtType.NextPathNode) toward = path.nextNode(eased) + s.offset - pos;
		else toward = path.getPointOnPath(Math.Min(1f, eased + 0.01f)) - path.getPointOnPath(Math.Max(0f, eased - 0.01f));
		s.t.position = pos;
		// Facing along the path only sets a z rotation from the direction's angle in the x-y
		// plane, where GoKit's path tween turns the transform with Transform.LookAt; a direction
		// with zero x and y leaves the rotation as it was.
		if ((lookAt != GoLookAtType.None || lookTarget != null) && (toward.x != 0f || toward.y != 0f))
			s.t.eulerAngles = new Vector3(0f, 0f, (float)(Math.Atan2(toward.y, toward.x) * 180.0 / Math.PI));
	}
}
