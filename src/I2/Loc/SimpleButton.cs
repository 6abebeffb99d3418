/*
 * On mouse release, sends OnClick to this GameObject without requiring a receiver.
 */
using UnityEngine;

namespace I2.Loc
{
	public class SimpleButton : MonoBehaviour 
	{
		public void OnMouseUp()
		{
			gameObject.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}
