// A plain stand-in for the Unity engine, which cannot run here and is not rebuilt.
// It holds only what SoundHandler and the example that does the engine's part use.
// No sound is played: an AudioSource prints one line for each clip it would play.
// PlayerPrefs keeps its values in memory.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Object
	{
		public AudioClip clip;
		public float volume = 1.0f;
		public bool loop;

		public void Play()
		{
			Console.WriteLine(Describe("plays", clip, volume, loop));
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Console.WriteLine(Describe("plays", clip, volumeScale, false));
		}

		public override string ToString()
		{
			return Describe("holds", clip, volume, loop);
		}

		string Describe(string verb, AudioClip clip, float volume, bool loop)
		{
			return name + " " + verb + " " + (clip == null ? "none" : clip.name) + ", volume " + volume + ", loop " + loop;
		}
	}

	public class MonoBehaviour : Object
	{
		// The AudioSource on the same object, as the engine hands it in.
		public AudioSource audio;

		// As the engine calls Start and Update: by name, private or not.
		public void SendMessage(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// A missing method is skipped silently here, unlike Unity, whose SendMessage by
			// default logs an error when nothing receives it.
			if (method != null)
				method.Invoke(this, null);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return values.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Application
	{
		// The scene the engine has loaded.
		public static string loadedLevelName;
	}
}
