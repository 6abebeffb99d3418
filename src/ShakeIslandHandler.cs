/*
 * Bobs a transform up and down forever by ShakeAmplitude on local Y with a ping-pong tween.
 */
using System;
using UnityEngine;

public class ShakeIslandHandler : MonoBehaviour
{
	[SerializeField]
	private Transform _selfTransform;
	[SerializeField]
	private float ShakeAmplitude;
	private void Start()
	{
		GoTweenConfig conf = new GoTweenConfig().setEaseType(GoEaseType.SineInOut).setIterations(-1, GoLoopType.PingPong)
			.vector3Prop("localPosition", new Vector3(0, ShakeAmplitude, 0), true).setIsTo ();
		// The int overload of Random.Range excludes its upper bound, so each tween gets a duration
		// of 4 or 5 seconds.
		GoTween tw = new GoTween(_selfTransform, UnityEngine.Random.Range(4,6), conf, null);
		tw.autoRemoveOnComplete = true;
		Go.addTween(tw);
	}
}
