// Stand-in for TextMesh Pro (TMPro): TextMeshPro, a text component that keeps text and colour as set and draws nothing.
using UnityEngine;

namespace TMPro
{
	[RequireComponent(typeof(MeshRenderer))]
	public class TextMeshPro : MonoBehaviour
	{
		[SerializeField] string _text = "";
		[SerializeField] Color _color = Color.white;

		public string text { get { return _text; } set { _text = value; } }
		public Color color { get { return _color; } set { _color = value; } }
	}
}
