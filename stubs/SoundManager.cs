// Stand-in for the SoundManager plug-in, which can't be had here. There is no sound device: it keeps
// what plays and its mute state, and prints each play.
using System.Collections.Generic;
using UnityEngine;

public static class SoundManager
{
	public static readonly List<string> effects = new List<string>();
	public static string music { get; private set; }
	public static float musicVolume { get; private set; } = 1f;
	public static bool musicMuted { get; private set; }
	public static bool effectsMuted { get; private set; }

	public static void PlayConnection(string connectionName, bool immediately, int index)
	{
		music = connectionName;
		Debug.Log("Music: " + connectionName + (musicMuted ? " (muted)" : ""));
	}

	public static void PlaySFX(string clipName) { PlaySFX(clipName, false); }

	// Nothing plays while effects are muted.
	public static void PlaySFX(string clipName, bool loop)
	{
		if (effectsMuted) return;
		effects.Add(clipName);
		Debug.Log("Effect: " + clipName + (loop ? " (loop)" : ""));
	}

	// Each call switches the mute.
	public static void MuteMusic() { musicMuted = !musicMuted; }

	public static void MuteSFX() { effectsMuted = !effectsMuted; }

	public static void SetVolumeMusic(float volume) { musicVolume = volume; }

	internal static void Clear()
	{
		effects.Clear();
		music = null;
		musicVolume = 1f;
		musicMuted = effectsMuted = false;
	}
}
