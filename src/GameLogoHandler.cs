/*
 * Fades a logo's sprites in or out and slides the first sprite, driven by "ShowLogo" and
 * "HideLogo" messages it listens for only while enabled. Showing also starts two endless
 * coroutines that jitter and blink the second sprite, so the list needs at least two entries.
 * Hiding deactivates the GameObject once the slide ends, which stops those coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;


public class GameLogoHandler : MonoBehaviour {

	[SerializeField]
	List<SpriteRenderer> sprites;
	[SerializeField]
	Transform transform_eye;

	void OnEnable()
	{
		Messenger.AddListener ("ShowLogo", ShowLogo);
		Messenger.AddListener ("HideLogo", HideLogo);
	}

	void OnDisable()
	{
		// Removing the listeners here means a deactivated logo no longer reacts to either message.
		Messenger.RemoveListener ("ShowLogo", ShowLogo);
		Messenger.RemoveListener ("HideLogo", HideLogo);
	}

	void ShowLogo()
	{
		sprites.ForEach (delegate(SpriteRenderer obj) {
			Go.to(obj,0.8f,
				new GoTweenConfig()
				.colorProp("color",new Color(1f,1f,1f,1f))
				.setEaseType(GoEaseType.ExpoOut)
			);
		});
		Go.to (sprites [0].transform, 0.8f,
			new GoTweenConfig()
			.vector3Prop("localPosition",new Vector3(0f,-200f,0f),true)
			.setEaseType(GoEaseType.ExpoOut)
		);
		StartCoroutine (MoveEye ());
		StartCoroutine (BlinkEye ());
	}

	void HideLogo()
	{
		sprites.ForEach (delegate(SpriteRenderer obj) {
			Go.to(obj,0.8f,
				new GoTweenConfig()
				.colorProp("color",new Color(1f,1f,1f,0f))
				.setEaseType(GoEaseType.ExpoOut)
			);
		});
		// The 0.9-second slide outlasts the 0.8-second fades, so the deactivation in onComplete
		// comes after they finish.
		Go.to (sprites [0].transform, 0.9f,
			new GoTweenConfig ()
			.vector3Prop ("localPosition", new Vector3 (0f, 200f, 0f), true)
			.setEaseType (GoEaseType.ExpoOut)
			.onComplete(delegate(AbstractGoTween _obj) {
				gameObject.SetActive(false);
			})
		);
	}

	IEnumerator MoveEye()
	{
		// Waits for the 0.8-second show tweens before the jitter starts.
		yield return new WaitForSeconds(0.8f);
		// The base position is read once, so targets stay within ±5 of it; for example, p.x = 10
		// gives target x in 5..15.
		var p = sprites [1].transform.localPosition;
		while (true) 
		{
			Go.to (sprites [1].transform, 0.2f, new GoTweenConfig ().vector3Prop ("localPosition", 
				new Vector3 (Random.Range(-5f,5f)+p.x, Random.Range(-5f,5f)+p.y,0f)
				)
				.setEaseType (GoEaseType.SineOut)
			);
			yield return new WaitForSeconds(Random.Range(0.3f,3f));
		}
	}

	IEnumerator BlinkEye()
	{
		while (true) 
		{
			yield return new WaitForSeconds(Random.Range(0.5f,5f));
			// Squashes the eye to zero height and ping-pongs back over two iterations, once every
			// 0.5 to 5 seconds.
			Go.to (sprites [1].transform, 0.2f, new GoTweenConfig ().vector3Prop ("localScale", 
				new Vector3 (1f, 0f,1f)
			)
				.setEaseType (GoEaseType.SineInOut)
				.setIterations(2, GoLoopType.PingPong)
			);
		}
	}

}
