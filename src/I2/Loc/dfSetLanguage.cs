/*
 * On OnClick, switches to Language only if LocalizationManager reports it available.
 */
using UnityEngine;

namespace I2.Loc
{
	public class dfSetLanguage : MonoBehaviour 
	{
		
		public string Language;
		
		void OnClick()
		{
			if (LocalizationManager.HasLanguage (Language, true, true)) {
				LocalizationManager.CurrentLanguage = Language;
			}
		}
	}
}
