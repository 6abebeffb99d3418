// Stand-in for the Unity engine (UnityEngine): colliders and Physics/Physics2D queries, tested against box bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// A collider that does not override this is treated as a single point at its position, so
		/// a ray hits it only by passing exactly through that point. Unity uses the collider's real
		/// shape.
		/// </summary>
		internal virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			// A ray that starts inside the box counts here as a hit at distance 0. Unity's
			// raycasts do not detect a collider that the ray starts inside.
			if (!bounds.IntersectRay(ray, out float d) || d > maxDistance) return false;
			hitInfo = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d) };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// The box is kept axis-aligned, so the object's rotation has no effect on what a
				// ray hits. In Unity, a rotated BoxCollider is tested as rotated.
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
			}
		}
	}

	public class Collider2D : Behaviour
	{
		internal virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal bool OverlapPoint(Vector2 point) { Bounds b = bounds; return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);
		internal override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~4;
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : default;
			return hits.Length > 0;
		}
		static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Engine.FindObjects(typeof(Collider)).Cast<Collider>())
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out RaycastHit h, maxDistance)) hits.Add(h);
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public static class Physics2D
	{
		static IEnumerable<Collider2D> All(int layerMask, float minDepth, float maxDepth)
		{
			return Engine.FindObjects(typeof(Collider2D)).Cast<Collider2D>()
				.Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.transform.position.z >= minDepth && c.transform.position.z <= maxDepth);
		}
		public static Collider2D OverlapPoint(Vector2 point, int layerMask, float minDepth, float maxDepth)
		{
			return All(layerMask, minDepth, maxDepth).OrderBy(c => c.transform.position.z).FirstOrDefault(c => c.OverlapPoint(point));
		}
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
		{
			return All(layerMask, float.NegativeInfinity, float.PositiveInfinity).Where(c =>
			{
				Bounds b = c.bounds;
				float dx = Math.Max(b.min.x - point.x, Math.Max(0, point.x - b.max.x));
				float dy = Math.Max(b.min.y - point.y, Math.Max(0, point.y - b.max.y));
				return dx * dx + dy * dy <= radius * radius;
			}).ToArray();
		}
	}
}
