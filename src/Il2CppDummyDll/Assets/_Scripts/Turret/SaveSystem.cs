/*
 * Stores a bool as 1 or 0 under category and key concatenated; SaveBool takes the key last.
 */
using UnityEngine;

public static class SaveSystem
{
    public static bool LoadBool(string category, string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(category + key, defaultValue ? 1 : 0) == 1;
    }

    public static void SaveBool(string category, bool value, string key)
    {
        PlayerPrefs.SetInt(category + key, value ? 1 : 0);
    }
}
