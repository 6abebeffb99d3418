// Stand-in for 2D Toolkit (tk2d): tk2dTextMesh, a text component that keeps text, colours, scale, anchor and sorting order as set and draws nothing.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;
	[SerializeField] Color _color2 = Color.white;
	[SerializeField] bool _useGradient;
	[SerializeField] Vector3 _scale = Vector3.one;
	[SerializeField] TextAnchor _anchor = TextAnchor.LowerLeft;
	[SerializeField] int _maxChars = 16;
	[SerializeField] int sortingOrder;

	public string text { get { return _text; } set { _text = value; } }
	public Color color { get { return _color; } set { _color = value; } }
	public Color color2 { get { return _color2; } set { _color2 = value; } }
	public bool useGradient { get { return _useGradient; } set { _useGradient = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }
	public TextAnchor anchor { get { return _anchor; } set { _anchor = value; } }
	public int maxChars { get { return _maxChars; } set { _maxChars = value; } }

	public int SortingOrder
	{
		get { return renderer != null ? renderer.sortingOrder : sortingOrder; }
		set { sortingOrder = value; if (renderer != null) renderer.sortingOrder = value; }
	}

	// Nothing is drawn, so there is no mesh to rebuild.
	public void Commit() { }

	// Each character is taken as one unit square, scaled: the width is the longest line, the height the line count.
	public Bounds GetEstimatedMeshBoundsForString(string str)
	{
		string[] lines = (str ?? "").Split('\n');
		int longest = 0;
		foreach (string line in lines) if (line.Length > longest) longest = line.Length;
		return new Bounds(Vector3.zero, new Vector3(longest * scale.x, lines.Length * scale.y, 0f));
	}
}
