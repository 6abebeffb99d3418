// Stand-in for the Unity engine (UnityEngine): Input reports what the host sets (nothing pressed by default); Screen sizes the host can set.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<int> buttonsHeld = new HashSet<int>(), buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		// host side: set before Engine.Frame; a press or release counts as "Down"/"Up" until the end of that frame
		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed && buttonsHeld.Add(button)) buttonsDown.Add(button);
			if (!pressed && buttonsHeld.Remove(button)) buttonsUp.Add(button);
		}
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		internal static void EndFrame() { buttonsDown.Clear(); buttonsUp.Clear(); keysDown.Clear(); }
		internal static void Reset()
		{
			EndFrame(); buttonsHeld.Clear(); axes.Clear();
			mousePosition = Vector3.zero; touches = new Touch[0];
		}

		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static bool GetMouseButton(int button) { return buttonsHeld.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// An axis name that was never set gives 0 in this stub, unlike Unity, which throws an
		/// ArgumentException for an axis not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
	}

	public static class Screen
	{
		/// <summary>
		/// These default to 1024 by 768 here rather than the real screen size Unity reports.
		/// </summary>
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; } = true;
	}
}
