/*
 * Three seconds after Start, and every three seconds after that, switches to the next available
 * language.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace I2.Loc
{
	public class ToggleLanguage : MonoBehaviour 
	{
		
		void Start ()
		{
			Invoke ("test", 3f);
		}
		
		void test () {
			List<string> Languages = LocalizationManager.GetAllLanguages ();
			int CurrentIndex = Languages.IndexOf( LocalizationManager.CurrentLanguage );
			// An unknown current language restarts at index 0; otherwise the index wraps, so index
			// 2 of 3 languages becomes 0.
			if (CurrentIndex<0) CurrentIndex=0;
			else CurrentIndex = (CurrentIndex+1) % Languages.Count;
			LocalizationManager.CurrentLanguage = Languages[CurrentIndex];

			Invoke ("test", 3f);
		}
	}
}
