// Stand-in for GoKit (tween library): GoSpline, a path through nodes (a smooth curve, or straight lines) for positionPath tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoSpline
{
	public List<Vector3> nodes;
	readonly bool straight;

	public GoSpline(List<Vector3> nodes, bool useStraightLines = false)
	{
		this.nodes = nodes;
		straight = useStraightLines;
	}

	/// <summary>The point at t (0..1); each stretch between two nodes takes an equal share of t.</summary>
	internal Vector3 getPointOnPath(float t)
	{
		int segments = nodes.Count - 1;
		if (segments < 1) return nodes.Count == 1 ? nodes[0] : Vector3.zero;
		float x = Math.Clamp(t, 0f, 1f) * segments;
		int i = Math.Min((int)x, segments - 1);
		float u = x - i;
		Vector3 p1 = nodes[i], p2 = nodes[i + 1];
		if (straight) return p1 + (p2 - p1) * u;
		// Catmull-Rom through the nodes, the end nodes doubled.
		Vector3 p0 = nodes[Math.Max(i - 1, 0)], p3 = nodes[Math.Min(i + 2, segments)];
		float u2 = u * u, u3 = u2 * u;
		return (p1 * 2f + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * u2 + (p1 * 3f - p0 - p2 * 3f + p3) * u3) * 0.5f;
	}

	/// <summary>The first node after the point at t.</summary>
	internal Vector3 nextNode(float t)
	{
		int segments = Math.Max(nodes.Count - 1, 0);
		int i = Math.Min((int)(Math.Clamp(t, 0f, 1f) * segments) + 1, segments);
		return nodes[i];
	}
}
