// Stand-in for the Unity engine (UnityEngine): Animator, ParticleSystem and audio keep what is set on them and play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly HashSet<string> triggers = new HashSet<string>();
		public float speed { get; set; } = 1f;
		public string state { get; private set; }
		public void Play(string stateName) { state = stateName; }
		public IEnumerable<string> triggersSet { get { return triggers; } }
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class ParticleSystemRenderer : Renderer { }

	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		bool playing;
		float startedAt;
		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public float startLifetime { get; set; } = 5f;
		public bool enableEmission { get; set; } = true;
		public void Play() { Play(true); }
		public void Play(bool withChildren) { playing = true; startedAt = Time.time; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { playing = false; }
		/// <summary>
		/// Turns false as soon as Stop is called here, while Unity's IsAlive stays true as long as
		/// emitted particles still live.
		/// </summary>
		public bool IsAlive(bool withChildren) { return playing && (loop || Time.time - startedAt < duration + startLifetime); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour { }
}
