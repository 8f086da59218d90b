// A plain stand-in for the Unity engine: preferences, JSON and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityEngineStandIn");

		// The host can point it elsewhere
		public static string persistentDataPath
		{
			get => dataPath;
			set => dataPath = value;
		}

		public static event Action quitting;

		public static void Quit() => quitting?.Invoke();
	}

	/// <summary>
	/// Kept in a file in persistentDataPath, so that they last from one run to the next. A missing
	/// key reads "" or 0.
	/// </summary>
	public static class PlayerPrefs
	{
		class Prefs
		{
			public Dictionary<string, string> strings = new Dictionary<string, string>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
		}

		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		static Prefs prefs;
		static string loadedFrom;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Prefs Current()
		{
			if (loadedFrom != FilePath)
			{
				loadedFrom = FilePath;
				prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Prefs>(File.ReadAllText(FilePath), options) : new Prefs();
			}
			return prefs;
		}

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs, options));
		}

		public static bool HasKey(string key) => Current().strings.ContainsKey(key) || Current().floats.ContainsKey(key);

		public static string GetString(string key) => Current().strings.TryGetValue(key, out string value) ? value : string.Empty;

		public static float GetFloat(string key) => Current().floats.TryGetValue(key, out float value) ? value : 0;

		public static void SetString(string key, string value)
		{
			Current().floats.Remove(key);
			prefs.strings[key] = value;
			Save();
		}

		public static void SetFloat(string key, float value)
		{
			Current().strings.Remove(key);
			prefs.floats[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Current();
			prefs = new Prefs();
			Save();
		}
	}

	// Public fields to JSON and back, handed on to System.Text.Json
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

		// Empty text gives null; malformed text throws ArgumentException
		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrEmpty(json))
				return default;
			try
			{
				return JsonSerializer.Deserialize<T>(json, options);
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message, e);
			}
		}
	}
}
