// Stand-in for 2D Toolkit (tk2d): tk2dUIItem (press events the host raises) and tk2dUIScrollableArea, plus tk2dCamera.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnRelease;
	public GameObject sendMessageTarget;
	public string SendMessageOnUpMethodName = "";

	// Host side: a press, a lift over the item (which also sends SendMessageOnUpMethodName to the target), a release.
	public void RaiseDown() { if (OnDown != null) OnDown(); }
	public void RaiseUp()
	{
		if (OnUp != null) OnUp();
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnUpMethodName)) sendMessageTarget.SendMessage(SendMessageOnUpMethodName);
	}
	public void RaiseRelease() { if (OnRelease != null) OnRelease(); }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	[SerializeField] float contentLength;
	public float ContentLength { get { return contentLength; } set { contentLength = value; } }
}

public class tk2dCamera : MonoBehaviour
{
}
