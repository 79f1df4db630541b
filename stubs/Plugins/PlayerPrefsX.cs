// Stand-in for the PlayerPrefsX helper: string arrays kept in PlayerPrefs, as JSON text.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetStringArray(string key, string[] stringArray)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray));
	}

	/// <summary>An empty array when nothing is saved under the key.</summary>
	public static string[] GetStringArray(string key)
	{
		string saved = PlayerPrefs.GetString(key, "");
		return saved == "" ? new string[0] : JsonSerializer.Deserialize<string[]>(saved);
	}
}
