/*
 * Makes a lamp sprite flicker by tweening its color toward a target alpha and back, then waiting
 * out the cycle before picking a new random length.
 */
using UnityEngine;
using System.Collections;


public class MansionLampLight : MonoBehaviour
{

	[SerializeField] private tk2dSprite spr_light;

	void Start ()
	{
		StartCoroutine (coUpdate ());
	}

	IEnumerator coUpdate ()
	{
		float timer = UnityEngine.Random.Range (2f, 3f);
		// The peak brightness is drawn once per lamp, and only the cycle length changes each loop.
		float brightnessMax = UnityEngine.Random.Range (0.25f, 0.4f);
		while (true) {
			Go.to (spr_light, timer * 0.5f, new GoTweenConfig ()
						.tk2dColorProp (new Color (0, 0, 0, brightnessMax), true)
						.setEaseType (GoEaseType.QuadInOut).setIterations (2, GoLoopType.PingPong));
			yield return new WaitForSeconds (timer);
			timer = UnityEngine.Random.Range (2f, 3f);
		}
	}
}
