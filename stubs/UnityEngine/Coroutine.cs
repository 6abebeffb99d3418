// Stand-in for the Unity engine (UnityEngine): coroutines and the yield instructions they wait on.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum WaitKind { Frame, FixedUpdate, EndOfFrame }
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal bool done;
		internal int startFrame;
		WaitKind kind;
		Func<bool> until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; }

		internal void Stop() { done = true; owner.coroutines.Remove(this); }

		internal bool Ready(WaitKind k) { return k == kind && (until == null || until()); }

		internal void Step()
		{
			if (done) return;
			bool more;
			try { more = root.MoveNext(); }
			catch (Exception e) { Engine.Report(e); more = false; }
			if (!more || done) { Stop(); return; }
			startFrame = Time.frameCount;
			kind = WaitKind.Frame;
			until = null;
			int frame = Time.frameCount;
			switch (root.Current)
			{
				case WaitForSeconds w:
					float at = Time.time + w.seconds;
					until = () => Time.time >= at;
					break;
				case WaitForEndOfFrame _:
					kind = WaitKind.EndOfFrame;
					startFrame = frame - 1;
					break;
				case WaitForFixedUpdate _:
					kind = WaitKind.FixedUpdate;
					break;
				case Coroutine c:
					until = () => c.done;
					break;
				case WWW www:
					until = () => www.isDone;
					break;
				case IEnumerator e:
					Coroutine nested = Engine.StartCoroutine(owner, e);
					until = () => nested == null || nested.done;
					break;
			}
		}
	}
}
