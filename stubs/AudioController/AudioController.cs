// Stand-in for the audio controller plug-in: keeps which named sounds and which music play; no sound is made.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	// Sounds started by Play and not stopped yet; a test reads these.
	public static readonly HashSet<string> playing = new HashSet<string>();
	// The music that plays, or null while none does.
	public static string music;

	public static void Play(string name)
	{
		playing.Add(name);
	}

	public static void Play(string name, Vector3 position)
	{
		playing.Add(name);
	}

	public static void Stop(string name)
	{
		playing.Remove(name);
		if (music == name)
			music = null;
	}

	public static bool IsPlaying(string name)
	{
		return playing.Contains(name) || music == name;
	}

	public static void PlayMusic(string name)
	{
		music = name;
	}

	public static void PauseMusic(float fadeOut)
	{
		music = null;
	}
}
