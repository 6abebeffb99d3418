/*
 * The first access to pInstance builds a GameObject that is hidden from the hierarchy, not saved
 * and not editable, and that hosts this component.
 */
using UnityEngine;

namespace I2.Loc
{
	public class CoroutineManager : MonoBehaviour
	{
		private static CoroutineManager mInstance;
		public static CoroutineManager pInstance
		{
			get
			{
				if (mInstance == null)
				{
					var go = new GameObject("GoogleTranslation");
					go.hideFlags |= HideFlags.HideInHierarchy | HideFlags.DontSaveInEditor | HideFlags.NotEditable;
					mInstance = go.AddComponent<CoroutineManager>();
				}
				
				return mInstance;
			}
		}
	}
}
