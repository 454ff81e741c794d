// Stand-in for Unity's time, screen, input, saved settings, application and logging: the engine
// can't be had here. The host (Engine) steps the time and presses the keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		// Scaled; inside FixedUpdate, the fixed step.
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Screen
	{
		public static int width = 1136;
		public static int height = 640;
	}

	public enum KeyCode { Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
		internal static int tapFrame = -1;

		public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }

		// The first frame of a press only.
		public static bool GetKeyDown(KeyCode key)
		{
			int frame;
			return held.TryGetValue(key, out frame) && frame == Engine.frame;
		}

		public static int touchCount { get { return tapFrame == Engine.frame ? 1 : 0; } }

		public static Touch GetTouch(int index) { return new Touch { phase = TouchPhase.Began }; }
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.loadedLevel; } }

		// Whether the host registered a scene under that name.
		public static bool CanStreamedLevelBeLoaded(string levelName) { return Engine.scenes.ContainsKey(levelName); }

		// At the end of the frame.
		public static void LoadLevel(string name)
		{
			if (CanStreamedLevelBeLoaded(name)) Engine.pendingLevel = name;
			else Debug.Log("No scene named '" + name + "' to load.");
		}

		// No browser here: prints the address.
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public struct LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", null, null, null, "Blue", "Blue2", "Blue3", "Ambient" };

		// Unity's built-in layers, then the project's from 8 on; -1 for another name.
		public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
	}

	// No sound device here: prints what plays.
	public class AudioSource : Behaviour
	{
		public void Play() { Debug.Log("Sound: " + gameObject.name); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
