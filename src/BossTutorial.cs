/*
 * INI stores a callback, puts the PC panel in the first tutorial slot and starts a coroutine. The
 * coroutine shows one panel at a time and grows the background. Each left click hides the current
 * panel, plays a short pulse and shows the next one. A click on the third panel plays a closing
 * tween, runs the callback and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossTutorial : MonoBehaviour {
	[SerializeField]
	private GameObject obj_mobile;
	[SerializeField]
	private GameObject obj_pc;
	[SerializeField]
	private GameObject[] tutors = new GameObject[3];
	[SerializeField]
	private Transform bg;

	System.Action act;

	public void INI(System.Action act){
		this.act = act;

		tutors [0] = obj_pc;

		StartCoroutine (CoUpdate ());
	}

	IEnumerator CoUpdate(){
		int index = 0;
		tutors [index].SetActive (true);

		// The relative scale adds 1 on Y, so the background opens with a bounce.
		Go.to (bg, 0.50f, new GoTweenConfig ()
			.scale (new Vector3 (0, 1, 0), true)
			.setEaseType (GoEaseType.BounceOut));

		while (true) {
			if (Input.GetMouseButtonDown (0)) {
				// Leaving on index 2 keeps index inside the three default slots.
				if (index == 2) {
					break;
				}
				tutors [index].SetActive (false);

				// Finishing the running tweens first snaps the background to their end scale, so
				// the pulse starts from a settled size.
				Go.tweensWithTarget (bg, false).ForEach ((tw) => {
					tw.complete();
				});
				// Two ping-pong iterations add 0.1 on Y and take it back, ending at the same
				// scale.
				Go.to (bg, 0.2f, new GoTweenConfig ()
					.scale (new Vector3 (0, 0.1f, 0), true)
					.setEaseType (GoEaseType.SineInOut)
					.setIterations(2,GoLoopType.PingPong));
				
				index++;
				tutors [index].SetActive (true);
			}
			yield return 0;
		}
		Go.tweensWithTarget (bg, false).ForEach ((tw) => {
			tw.complete();
		});

		// The relative -1 on Y undoes the opening +1.
		Go.to (bg, 0.30f, new GoTweenConfig ()
			.scale (new Vector3 (0, -1, 0), true)
			.setEaseType (GoEaseType.SpringOut));

		act.Invoke ();

		// The 0.6 s wait outlasts the 0.3 s closing tween before the object is destroyed.
		Go.Wait (this, 0.6f, (obj) => {
			Destroy (gameObject);
		});
	}
}
