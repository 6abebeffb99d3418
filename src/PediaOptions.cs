/*
 * Options page for the pedia: toggles music and sound mute, saving each change, and forwards the
 * retire request to GameController. The button sprites are synced to the current mute state each
 * time the page is enabled.
 */
using UnityEngine;

public class PediaOptions : MonoBehaviour {

	[SerializeField]
	Button_renderer[] btns;


	void OnEnable(){
		Messenger.AddListener ("event_musicOption", event_musicOption);
		Messenger.AddListener ("event_soundOption", event_soundOption);
		Messenger.AddListener ("event_retire", event_retire);

		CheckToggles ();
	}
	
	void OnDisable(){
		Messenger.RemoveListener ("event_musicOption", event_musicOption);
		Messenger.RemoveListener ("event_soundOption", event_soundOption);
		Messenger.RemoveListener ("event_retire", event_retire);
	}



	void event_musicOption(){
		// Plain negation of the flag; the new state is saved straight away.
		GlobalData.Instance.isMusicMute = !GlobalData.Instance.isMusicMute ? true : false;
		SoundManager.MuteMusic ();
		GlobalData.Instance.Save ();
	}

	void event_soundOption(){
		GlobalData.Instance.isSoundMute = !GlobalData.Instance.isSoundMute ? true : false;
		SoundManager.MuteSFX ();
		GlobalData.Instance.Save ();
	}

	void event_retire(){
		GameController.Instance.Retire ();
	}


	void CheckToggles(){
		// btns[0] is music and btns[1] sound; press ID 1 shows muted, 0 unmuted.
		btns [0].ChangeSpriteAndPressID (SoundManager.IsMusicMuted () ? 1 : 0);
		btns [1].ChangeSpriteAndPressID (SoundManager.IsSFXMuted () ? 1 : 0);
	}

}
