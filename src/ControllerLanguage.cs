/*
 * Keeps the localization language and a flag sprite in step with GlobalData's stored language,
 * then fires the global language event and saves.
 */
using I2.Loc;
using UnityEngine;

public class ControllerLanguage : MonoBehaviour
{
	[SerializeField]
	private tk2dSprite iconSpr;

	private int id;

	private void Start()
	{
		id = (int)GlobalData.Instance.CurrentLanguage;

		SetLang(GlobalData.Instance.CurrentLanguage);
	}

	private void SetLang(LANGS l)
	{
		switch (l)
		{
		case LANGS.english:
			LocalizationManager.CurrentLanguage = "English";
			iconSpr.SetSprite("english_flag");
			break;
		case LANGS.russian:
			LocalizationManager.CurrentLanguage = "Russian";
			iconSpr.SetSprite("russia_flag");
			break;
		}
		
		GlobalController.Instance.GlobalLangEvent.Invoke();
		GlobalData.Instance.Save();
	}

	/// <summary>
	/// Cycles languages: with id at 1 or above it wraps to english and id 0; otherwise both advance
	/// by one.
	/// </summary>
	private void ChangeLang()
	{
		if (id >= 1)
		{
			GlobalData.Instance.CurrentLanguage = LANGS.english;
			SetLang(GlobalData.Instance.CurrentLanguage);
			id = 0;
		}
		else
		{
			GlobalData.Instance.CurrentLanguage++;
			id++;
			SetLang(GlobalData.Instance.CurrentLanguage);
		}
	}
}
