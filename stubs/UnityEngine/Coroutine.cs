// Stand-in for the Unity engine (UnityEngine): coroutines and what they wait on (a frame, WaitForSeconds in game time, another Coroutine, a WWW).
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		internal int waitFrame;
		Func<bool> until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal void Stop() { done = true; owner.coroutines.Remove(this); }

		// resumed from the frame after the one it yielded in, once what it waits on is over
		internal bool Ready() { return Time.frameCount > waitFrame && (until == null || until()); }

		internal void Step()
		{
			if (done) return;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Engine.Report(e); more = false; }
			if (!more || done) { Stop(); return; }
			waitFrame = Time.frameCount;
			until = null;
			switch (routine.Current)
			{
				case WaitForSeconds w:
					float at = Time.time + w.seconds;
					until = () => Time.time >= at;
					break;
				case Coroutine c:
					until = () => c.done;
					break;
				case WWW www:
					until = () => www.isDone;
					break;
			}
		}
	}
}
