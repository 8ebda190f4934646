// Stands in for PlayerPrefsX (ArrayPrefs2): int, float and string arrays kept in PlayerPrefs, each marked
// with its type; a missing key, or an array of another type, reads as an empty array.
using Newtonsoft.Json;
using UnityEngine;

public class PlayerPrefsX
{
	public static bool SetIntArray(string key, int[] intArray) { return Set(key, "int", intArray); }
	public static int[] GetIntArray(string key) { return Get<int>(key, "int"); }

	public static bool SetStringArray(string key, string[] stringArray)
	{
		foreach (string s in stringArray)
			if (s == null || s.Length > 255) { Debug.LogError("Can't save null entries or strings over 255 characters in the string array when setting " + key); return false; }
		return Set(key, "string", stringArray);
	}

	public static string[] GetStringArray(string key) { return Get<string>(key, "string"); }

	static bool Set<T>(string key, string type, T[] array)
	{
		PlayerPrefs.SetString(key, type + ":" + JsonConvert.SerializeObject(array));
		return true;
	}

	static T[] Get<T>(string key, string type)
	{
		if (!PlayerPrefs.HasKey(key)) return new T[0];
		string s = PlayerPrefs.GetString(key);
		if (!s.StartsWith(type + ":")) { Debug.LogError(key + " is not a " + type + " array"); return new T[0]; }
		return JsonConvert.DeserializeObject<T[]>(s.Substring(type.Length + 1));
	}
}
