// Stand-in for the Unity engine (UnityEngine): Time, advanced by Engine.Frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		internal static void Reset()
		{
			deltaTime = time = 0;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
