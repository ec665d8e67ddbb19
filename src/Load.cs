using UnityEngine;

/// <summary>
/// Reads back what Save wrote to PlayerPrefs.
/// </summary>
public static class Load {
	// Null when nothing was saved under the key, so callers can write their defaults.
	public static string[] LoadStringArray(string key){
		if (!PlayerPrefs.HasKey(key))
			return null;
		return PlayerPrefs.GetString(key).Split('|');
	}

	// A missing key reads as false.
	public static bool LoadBool(string key){
		return PlayerPrefs.GetInt(key) == 1;
	}
}
