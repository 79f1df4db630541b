// Stand-in for Unity's PlayerPrefs: kept in a JSON file named by Engine.PrefsFile (the
// PLAYERPREFS_FILE environment variable), written on every change, so a second start sees it.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// Each value is stored with its type's letter in front: i, f or s.
		static Dictionary<string, string> values;

		internal static void Reload()
		{
			values = File.Exists(Engine.PrefsFile)
				? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Engine.PrefsFile))
				: new Dictionary<string, string>();
		}

		static Dictionary<string, string> Values { get { if (values == null) Reload(); return values; } }

		static string Get(string key, char type)
		{
			string v;
			return Values.TryGetValue(key, out v) && v[0] == type ? v.Substring(1) : null;
		}

		static void Set(string key, char type, string value)
		{
			Values[key] = type + value;
			Save();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString()); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, 's', value); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save() { File.WriteAllText(Engine.PrefsFile, JsonSerializer.Serialize(Values)); }
	}
}
