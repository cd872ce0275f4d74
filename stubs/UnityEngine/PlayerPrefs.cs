// Stand-in for the Unity engine: PlayerPrefs, kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Keeps every value as a string in a JSON file under Application.persistentDataPath. The file
	/// is reloaded whenever that path changes and is written only by Save, which
	/// PlayerLoop.RunUntil calls when it stops.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;
		static string s_LoadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null || s_LoadedFrom != FilePath)
				{
					s_LoadedFrom = FilePath;
					s_Values = File.Exists(s_LoadedFrom) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(s_LoadedFrom)) : new Dictionary<string, string>();
				}
				return s_Values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key) { Values.Remove(key); }

		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue; }

		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }

		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue; }

		public static void SetString(string key, string value) { Values[key] = value; }

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }

		public static void Save()
		{
			if (s_Values == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(s_LoadedFrom));
			File.WriteAllText(s_LoadedFrom, JsonSerializer.Serialize(s_Values));
		}
	}
}
