/*
 * While enabled, the options menu listens for Messenger events from its buttons; each handler
 * changes a setting in GlobalData, saves it and applies it to SoundManager, the screen or
 * GlobalController. Volumes are integer steps from 0 to 10 shown in two text meshes. CheckToggles
 * sets the toggle buttons from the saved values on each enable, and leaving tweens the camera back
 * to the main menu.
 */
using DG.Tweening;
using UnityEngine;

public class ControllerMenuOptions : MonoBehaviour
{
	[SerializeField]
	private Button_renderer[] btns;

	[SerializeField]
	private GameObject objMenu;

	[SerializeField]
	private GameObject obj_alternativeUI;

	[SerializeField]
	private tk2dTextMesh tmesh_musVolume;

	[SerializeField]
	private tk2dTextMesh tmesh_soundVolume;

	[SerializeField]
	private void OnEnable()
	{
		Messenger.AddListener("event_MusicLower", event_MusicLower);
		Messenger.AddListener("event_MusicHigher", event_MusicHigher);
		Messenger.AddListener("event_SoundLower", event_SoundLower);
		Messenger.AddListener("event_SoundHigher", event_SoundHigher);
		Messenger.AddListener("event_opResolution", event_opResolution);
		Messenger.AddListener("event_opAlternativeUI", event_opAlternativeUI);
		Messenger.AddListener("event_opShowcase", event_opShowcase);
		Messenger.AddListener("event_opMusic", event_opMusic);
		Messenger.AddListener("event_opSound", event_opSound);
		// The options screen listens on event_returntomainmenuOptions, a different name from the
		// one the credits screen uses.
		Messenger.AddListener("event_returntomainmenuOptions", event_returntomainmenu);
		// The parent of the fifth button is switched on and straight off again, so it ends
		// inactive before CheckToggles sets its state.
		btns[4].transform.parent.gameObject.SetActive(true);
		btns[4].transform.parent.gameObject.SetActive(false);
		CheckToggles();
	}

	private void event_returntomainmenu()
	{
		MainMenu.Instance.ReINIMenu();

		Go.to(Camera.main.transform, 0.5f, new GoTweenConfig().vector3Prop("localPosition", new Vector3(0f, 1180f, -1000f), false).setEaseType(GoEaseType.ExpoInOut));

		// A one-second tween with no animated properties only delays ContinueStart until its
		// completion.
		Go.to(this, 1f, new GoTweenConfig().onComplete(delegate
		{
			MainMenu.Instance.ContinueStart();
		}));

		// The menu object is hidden after 0.5 s, the length of the camera tween.
		Go.Wait(this, 0.5f, delegate
		{
			objMenu.SetActive(false);
		});
	}

	private void OnDisable()
	{
		Messenger.RemoveListener("event_MusicLower", event_MusicLower);
		Messenger.RemoveListener("event_MusicHigher", event_MusicHigher);
		Messenger.RemoveListener("event_SoundLower", event_SoundLower);
		Messenger.RemoveListener("event_SoundHigher", event_SoundHigher);
		Messenger.RemoveListener("event_opAlternativeUI", event_opAlternativeUI);
		Messenger.RemoveListener("event_opResolution", event_opResolution);
		Messenger.RemoveListener("event_opShowcase", event_opShowcase);
		Messenger.RemoveListener("event_opMusic", event_opMusic);
		Messenger.RemoveListener("event_opSound", event_opSound);
		Messenger.RemoveListener("event_returntomainmenuOptions", event_returntomainmenu);
	}

	/// <summary>
	/// Lowers music by one step; the clamp holds it at 0, so at 0 it stays 0.
	/// </summary>
	private void event_MusicLower()
	{
		GlobalData.Instance.musicPower--;
		GlobalData.Instance.musicPower = Mathf.Clamp(GlobalData.Instance.musicPower, 0, 10);

		tmesh_musVolume.text = GlobalData.Instance.musicPower.ToString();

		GlobalData.Instance.Save();

		// The step becomes a 0 to 1 volume: step 7 gives 7 * 10 * 0.01 = 0.7.
		SoundManager.SetVolumeMusic(GlobalData.Instance.musicPower * 10 * 0.01f);
	}

	private void event_MusicHigher()
	{
		GlobalData.Instance.musicPower++;
		GlobalData.Instance.musicPower = Mathf.Clamp(GlobalData.Instance.musicPower, 0, 10);

		tmesh_musVolume.text = GlobalData.Instance.musicPower.ToString();

		GlobalData.Instance.Save();

		SoundManager.SetVolumeMusic(GlobalData.Instance.musicPower * 10 * 0.01f);
	}

	/// <summary>
	/// Same clamping and scaling as music, applied to sound effects.
	/// </summary>
	private void event_SoundLower()
	{
		GlobalData.Instance.soundPower--;
		GlobalData.Instance.soundPower = Mathf.Clamp(GlobalData.Instance.soundPower, 0, 10);

		tmesh_soundVolume.text = GlobalData.Instance.soundPower.ToString();

		GlobalData.Instance.Save();

		SoundManager.SetVolumeSFX(GlobalData.Instance.soundPower * 10 * 0.01f);
	}

	private void event_SoundHigher()
	{
		GlobalData.Instance.soundPower++;
		GlobalData.Instance.soundPower = Mathf.Clamp(GlobalData.Instance.soundPower, 0, 10);

		tmesh_soundVolume.text = GlobalData.Instance.soundPower.ToString();

		GlobalData.Instance.Save();

		SoundManager.SetVolumeSFX(GlobalData.Instance.soundPower * 10 * 0.01f);
	}

	/// <summary>
	/// Only saves GlobalData; isShowcase is not changed here.
	/// </summary>
	public void event_opShowcase()
	{
		GlobalData.Instance.Save();
	}

	//setting start pos buttons
	public void CheckToggles()
	{
		// The stored fullscreen flag is taken from the actual screen before the buttons read it.
		GlobalData.Instance.isFullScreen = Screen.fullScreen;
		if (SoundManager.Instance != null)
		{
		}
		if (GlobalData.Instance != null)
		{
			tmesh_musVolume.text = GlobalData.Instance.musicPower.ToString();

			tmesh_soundVolume.text = GlobalData.Instance.soundPower.ToString();

			// For buttons 2 to 4, a true setting maps to press ID 0 and false to press ID 1.
			if (GlobalData.Instance.isFullScreen == true)
				btns[2].ChangeSpriteAndPressID(0);
			else
				btns[2].ChangeSpriteAndPressID(1);

			if (GlobalData.Instance.isShowcase == true)
				btns[3].ChangeSpriteAndPressID(0);
			else
				btns[3].ChangeSpriteAndPressID(1);

			if (GlobalData.Instance.isAlternativeUI == true)
				btns[4].ChangeSpriteAndPressID(0);
			else
				btns[4].ChangeSpriteAndPressID(1);
		}
	}

	/// <summary>
	/// Flips the alternative UI flag, saves it, then copies it to GlobalController.
	/// </summary>
	private void event_opAlternativeUI()
	{
		if (GlobalData.Instance.isAlternativeUI == false)
		{
			GlobalData.Instance.isAlternativeUI = true;
		}
		else
		{
			GlobalData.Instance.isAlternativeUI = false;
		}
		GlobalData.Instance.Save();
		GlobalController.Instance.isAlternativeGui = GlobalData.Instance.isAlternativeUI;
	}

	/// <summary>
	/// Flips fullscreen on the screen and stores the resulting value in GlobalData before saving.
	/// </summary>
	private void event_opResolution()
	{
		if (Screen.fullScreen == true)
		{
			Screen.fullScreen = false;
		}
		else
		{
			Screen.fullScreen = true;
		}
		GlobalData.Instance.isFullScreen = Screen.fullScreen;
		GlobalData.Instance.Save();
	}

	private void event_opMusic()
	{
		if (GlobalData.Instance.isMusicMute == false)
		{
			GlobalData.Instance.isMusicMute = true;
		}
		else
		{
			GlobalData.Instance.isMusicMute = false;
		}
		// The mute flag is flipped and stored here, while MuteMusic is called with no argument.
		SoundManager.MuteMusic();
		GlobalData.Instance.Save();
	}

	private void event_opSound()
	{
		if (GlobalData.Instance.isSoundMute == false)
		{
			GlobalData.Instance.isSoundMute = true;
		}
		else
		{
			GlobalData.Instance.isSoundMute = false;
		}
		// As with music, the flag is flipped here and MuteSFX is called with no argument.
		SoundManager.MuteSFX();
		GlobalData.Instance.Save();
	}
}
