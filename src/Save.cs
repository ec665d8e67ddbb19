using UnityEngine;

/// <summary>
/// Writes arrays and flags to PlayerPrefs; Load reads them back.
/// </summary>
public static class Save {
	// The fields of a record are joined with '|', which no field holds.
	public static void SaveStringArray(string key, string[] values){
		PlayerPrefs.SetString(key, string.Join("|", values));
	}

	public static void SaveBool(string key, bool value){
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
