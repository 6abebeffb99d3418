// Stand-in for the EasySprite shader controls: EasySprite_Circle_Fade and EasySprite_GrayScale keep their shader values as set and draw nothing.
using UnityEngine;

public class EasySprite_Circle_Fade : MonoBehaviour
{
	[SerializeField] float _alpha = 1f;
	[SerializeField] float _offset;

	// Callers set it as "alpha" and tween it as "Alpha": one value.
	public float Alpha { get { return _alpha; } set { _alpha = value; } }
	public float alpha { get { return _alpha; } set { _alpha = value; } }
	public float Offset { get { return _offset; } set { _offset = value; } }
}

public class EasySprite_GrayScale : MonoBehaviour
{
}
