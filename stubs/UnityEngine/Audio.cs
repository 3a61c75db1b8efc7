// Stand-in for the Unity engine (UnityEngine): audio without sound. A source remembers what it was asked to
// play so the host can read it back.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip() { }
		public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;
		public int priority = 128;
		/// <summary>Host side: every clip played with PlayOneShot, in order.</summary>
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		bool playing;
		float startedAt;

		/// <summary>Playing from Play until Stop, or until a non-looping clip with a length has run out.</summary>
		public bool isPlaying
		{
			get { return playing && (loop || clip == null || clip.length <= 0 || Time.time < startedAt + clip.length); }
		}
		public void Play() { PlayDelayed(0f); }
		public void Play(ulong delay) { PlayDelayed(delay / 44100f); }
		public void PlayDelayed(float delay) { playing = true; startedAt = Time.time + delay; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) oneShots.Add(clip); }
		public void Stop() { playing = false; }
	}
}
