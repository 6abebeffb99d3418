/*
 * Holds a LanguageSource reference assigned in the inspector.
 */
using UnityEngine;

namespace I2.Loc
{
	public class LanguagePopup : MonoBehaviour 
	{
		public LanguageSource Source ;
	}
}
