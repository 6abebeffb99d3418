// Stand-in for the Unity engine (UnityEngine): Camera maps screen points to the world (orthographic or perspective) and draws nothing.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get { return Engine.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }

		/// <summary>
		/// A new camera is orthographic here, while a new Unity camera starts as perspective.
		/// </summary>
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public int cullingMask { get; set; } = -1;
		/// <summary>
		/// Read-only here and always the screen's width over its height (1 when the height is
		/// zero); Unity also lets a script set it.
		/// </summary>
		public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

		// screen point -> point on the plane at distance z in front of the camera, in camera space
		Vector3 ScreenToLocal(Vector3 p, float z)
		{
			float nx = (p.x / Math.Max(1, Screen.width)) * 2f - 1f, ny = (p.y / Math.Max(1, Screen.height)) * 2f - 1f;
			float halfH = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(nx * halfH * aspect, ny * halfH, z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * ScreenToLocal(position, position.z); }
		public Ray ScreenPointToRay(Vector3 position)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = orthographic ? orthographicSize : l.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (halfH == 0) halfH = 1e-6f;
			float nx = l.x / (halfH * aspect), ny = l.y / halfH;
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, l.z);
		}
	}
}
