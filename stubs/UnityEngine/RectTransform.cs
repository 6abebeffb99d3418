// Stand-in for the Unity engine (UnityEngine): RectTransform, a Transform with a UI rectangle (pivot, size, position against its anchors).
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 anchoredPosition { get; set; }
		// lower-left corner against the anchors: anchoredPosition - sizeDelta * pivot; setting it keeps the upper-right corner
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set
			{
				Vector2 max = anchoredPosition + Vector2.Scale(sizeDelta, new Vector2(1f, 1f) - pivot);
				sizeDelta = max - value;
				anchoredPosition = value + Vector2.Scale(sizeDelta, pivot);
			}
		}
	}
}
