/*
 * Makes a sprite beam pulse as a light ray: it starts fully transparent, fades up to a random peak
 * alpha and back down, then repeats forever with a new random duration and peak each cycle. The
 * tweens are removed when the component is disabled.
 */
using UnityEngine;


public class ForestRayHandler : MonoBehaviour {

	[SerializeField]
	private tk2dBaseSprite Beam;
	[SerializeField]
	private Vector2 intensity = new Vector2 (0, 0.7f);
	[SerializeField]
	private Vector2 timerIntensity = new Vector2 (5, 10);

	private float timer = 5;

	void Awake()
	{
		Color c = Beam.color;

		timer = Random.Range (timerIntensity.x, timerIntensity.y);

		// Alpha is zeroed first so the first pulse rises from invisible. The tween below reads
		// this new colour as its base.
		Beam.color = new Color (c.r, c.g, c.b, 0);

		// Two PingPong iterations make one rise to the peak and one fall back. The completion
		// callback restarts the cycle through PlayLight.
		Go.to (Beam, timer, new GoTweenConfig ().tk2dAlpha (Beam.color, Random.Range (intensity.x, intensity.y), false).setEaseType (GoEaseType.Linear).setIterations (2, GoLoopType.PingPong).onComplete (delegate(AbstractGoTween obj) {
			PlayLight();
		}), true);
	}

	void PlayLight()
	{
		timer = Random.Range (timerIntensity.x, timerIntensity.y);
		Go.to (Beam, timer, new GoTweenConfig ().tk2dAlpha (Beam.color, Random.Range (intensity.x, intensity.y), false).setEaseType (GoEaseType.Linear).setIterations (2, GoLoopType.PingPong).onComplete (delegate(AbstractGoTween obj) {
			PlayLight();
		}), true);
	}

	void OnDisable()
	{
		// Kills the looping chain, which would otherwise keep rescheduling itself on the sprite.
		Go.killAllTweensWithTarget (Beam);
	}
}
