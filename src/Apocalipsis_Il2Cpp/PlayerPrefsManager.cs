/*
 * Passes int reads and writes straight to PlayerPrefs, with 0 as default.
 */
using UnityEngine;

public static class PlayerPrefsManager
{
	public static int GetInt(string key, int defaultValue = 0)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
}
