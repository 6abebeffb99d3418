// Stand-in for the SoundManager audio plug-in (SoundManager, SoundDuckingSetting, AudioSourcePro): a device that remembers what was asked (mute, volume, music, sound effects, ducking) and plays nothing.
using System;
using UnityEngine;

public enum SoundDuckingSetting
{
	DoNotDuck,
	OnlyDuckMusic,
}

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance { get; private set; }

	public static bool musicMuted, sfxMuted;
	public static float volumeMusic = 1f, volumeSFX = 1f, crossDuration;
	public static string currentConnection;
	public static AudioClip currentSong;
	public static string lastSFX;
	public static SoundDuckingSetting lastDucking;

	void Awake() { Instance = this; }
	void OnDestroy() { if (Instance == this) Instance = null; }

	// A clip asked for by name (under an optional Resources folder) is the engine's clip of that name, or a named empty clip.
	public static AudioClip Load(string clipName) { return Load(clipName, ""); }
	public static AudioClip LoadByPath(string clipName) { return Load(clipName, ""); }
	public static AudioClip LoadByPath(string clipName, string path) { return Load(clipName, path); }
	static AudioClip Load(string clipName, string path)
	{
		string full = string.IsNullOrEmpty(path) ? clipName : path + "/" + clipName;
		AudioClip clip = Resources.Load<AudioClip>(full);
		// A clip that isn't in Resources gives a new empty clip with the requested name here,
		// where Resources.Load on its own gives null.
		if (clip == null) clip = new AudioClip { name = clipName };
		return clip;
	}

	/// <summary>
	/// Only the clip name and ducking setting are kept and every other argument is ignored, so
	/// runOnEndFunction never runs, unlike the plug-in, which calls it when the sound ends.
	/// </summary>
	public static void PlaySFX(string clipName, bool looping = false, float delay = 0f, float volume = float.MaxValue, float pitch = float.MaxValue, Vector3 location = default(Vector3), Action<AudioSource> runOnEndFunction = null, SoundDuckingSetting duckingSetting = SoundDuckingSetting.DoNotDuck, float duckVolume = 0f, float duckPitch = 1f)
	{
		lastSFX = clipName;
		lastDucking = duckingSetting;
	}
	public static void PlaySFX(AudioClip clip, bool looping = false, float delay = 0f, float volume = float.MaxValue, float pitch = float.MaxValue, Vector3 location = default(Vector3), Action<AudioSource> runOnEndFunction = null, SoundDuckingSetting duckingSetting = SoundDuckingSetting.DoNotDuck, float duckVolume = 0f, float duckPitch = 1f)
	{
		PlaySFX(clip != null ? clip.name : null, looping, delay, volume, pitch, location, runOnEndFunction, duckingSetting, duckVolume, duckPitch);
	}

	public static void PlayConnection(string connectionName, bool immediately = false, int songIndex = 0) { currentConnection = connectionName; }
	public static void PlayImmediately(AudioClip clip, bool loop = true) { currentSong = clip; }
	public static void StopMusic() { currentSong = null; currentConnection = null; }
	public static void SetCrossDuration(float duration) { crossDuration = duration; }

	public static void MuteMusic() { musicMuted = !musicMuted; }
	public static void MuteMusic(bool toggle) { musicMuted = toggle; }
	public static void MuteSFX() { sfxMuted = !sfxMuted; }
	public static void MuteSFX(bool toggle) { sfxMuted = toggle; }
	public static bool IsMusicMuted() { return musicMuted; }
	public static bool IsSFXMuted() { return sfxMuted; }
	public static void SetVolumeMusic(float volume) { volumeMusic = volume; }
	public static void SetVolumeSFX(float volume) { volumeSFX = volume; }
}

public class AudioSourcePro : MonoBehaviour
{
	public bool isPlaying { get; private set; }
	public void Play() { isPlaying = true; }
}
