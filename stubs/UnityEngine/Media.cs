// Stand-in for the Unity engine's rendering, audio, GUI, asset and storage parts. Nothing is drawn
// or heard: AudioSource.Play writes a line naming the clip (the speaker), Resources.Load hands out a
// blank clip named by its path (the asset folder: the art is missing), PlayerPrefs keeps its keys in
// one file (the device's storage), GUI answers the host's clicks and typing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		Material _material;

		public Material material { get { return _material ?? (_material = new Material()); } }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioLowPassFilter : Component
	{
		public float cutoffFrequency = 5000;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Debug.Log(string.Format(CultureInfo.InvariantCulture, "play {0} at volume {1:0.##}{2}", clip ? clip.name : "nothing", volume, loop ? ", looped" : ""));
		}

		public void Stop() { isPlaying = false; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return new AudioClip { name = path }; }
	}

	public static class PlayerPrefs
	{
		public static string path = Path.Combine(Path.GetTempPath(), "playerprefs.json");

		static Dictionary<string, string> _prefs;

		static Dictionary<string, string> prefs
		{
			get
			{
				if (_prefs == null)
					_prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				return _prefs;
			}
		}

		// Forgets what was read, so the next read comes from the file, as after a restart.
		internal static void Reload() { _prefs = null; }

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return prefs.ContainsKey(key) ? prefs[key] : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void Save() { File.WriteAllText(path, JsonSerializer.Serialize(prefs)); }
	}

	public static class GUI
	{
		public static string TextField(Rect position, string text, int maxLength)
		{
			if (Engine.typed.ContainsKey(position)) text = Engine.typed[position];
			return text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}

		public static bool Button(Rect position, string text) { return Engine.clicks.Contains(text); }
	}
}
