/*
 * Replaces {PLAYER_COLOR} in the current localized text with the "Color/Red" translation, and does
 * nothing when the text is empty.
 */
using UnityEngine;
using System;

namespace I2.Loc
{
	public class CallbackNotification : MonoBehaviour
	{
		public void OnModifyLocalization ()
		{
			if (string.IsNullOrEmpty (Localize.MainTranslation))
				return;
			
			string PlayerColor = LocalizationManager.GetTermTranslation ("Color/Red", false);
			Localize.MainTranslation = Localize.MainTranslation.Replace ("{PLAYER_COLOR}", PlayerColor);
		}

	}
}
