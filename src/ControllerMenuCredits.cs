/*
 * When event_returntomainmenu arrives, the credits screen re-initialises the main menu, tweens the
 * camera back, resumes the menu after one second and hides the credits object.
 */
using DG.Tweening;
using UnityEngine;

public class ControllerMenuCredits : MonoBehaviour
{
	[SerializeField]
	private GameObject objMenu;

	private void OnEnable()
	{
		Messenger.AddListener("event_returntomainmenu", event_returntomainmenu);
	}

	private void OnDisable()
	{
		Messenger.RemoveListener("event_returntomainmenu", event_returntomainmenu);
	}

	private void event_returntomainmenu()
	{
		MainMenu.Instance.ReINIMenu();

		Go.to(Camera.main.transform, 0.5f, new GoTweenConfig().vector3Prop("localPosition", new Vector3(0f, 1180f, -1000f), false).setEaseType(GoEaseType.ExpoInOut));
		
		Go.to(this, 1f, new GoTweenConfig().onComplete(delegate
		{
			MainMenu.Instance.ContinueStart();
		}));

		Go.Wait(this, 1f, delegate
		{
			objMenu.SetActive(false);
		});
	}
}
