/*
 * Poses a clock's hands once from the local system time on Start, then starts an endless pendulum
 * tween; the hands are not updated again unless SetTime is called.
 */
using UnityEngine;
using System;

public class MansionClock : MansionGameItem
{
	[SerializeField]
	Transform transform_mayatnik;
	[SerializeField]
	Transform transform_minute;
	[SerializeField]
	Transform transform_hour;

	void Start ()
	{
		SetTime ();
		SetMayatnik ();
	}

	public void SetTime ()
	{
		DateTime nowTime = DateTime.Now;
		int hour = nowTime.Hour;
		int minute = nowTime.Minute;
		minute = Mathf.Clamp (minute, 0, 60);
		hour = Mathf.Clamp (hour, 0, 24);
		float x = ((float)minute / 60f * 360f) * -1;
		// The hour hand ignores minutes and wraps past 12: at 15:30, y is -450, which shows the
		// same as -90.
		float y = ((float)hour / 12f * 360f) * -1;
		transform_minute.localEulerAngles = new Vector3 (0, 0, x);
		transform_hour.localEulerAngles = new Vector3 (0, 0, y);
	}

	public void SetMayatnik ()
	{
		// The pendulum swings for 1 second toward 8.5 degrees on Z, then back, repeating
		// indefinitely because of -1 iterations with PingPong.
		Go.to (transform_mayatnik, 1f, new GoTweenConfig ().rotation (new Vector3 (0, 0, 8.5f), false).setEaseType (GoEaseType.SineInOut).setIterations (-1, GoLoopType.PingPong), true);
	}
}
