// Stand-in for UnityEngine.PlayerPrefs: an in-memory key store for the process (cleared by Host.Reset).
using System.Collections.Generic;
namespace UnityEngine;

public class PlayerPrefs
{
    static readonly Dictionary<string, object> store = new();
    static T Get<T>(string key, T d) => store.TryGetValue(key, out var v) && v is T t ? t : d;
    public static void SetInt(string key, int value) => store[key] = value;
    public static void SetFloat(string key, float value) => store[key] = value;
    public static void SetString(string key, string value) => store[key] = value;
    public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
    public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
    public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
    public static bool HasKey(string key) => store.ContainsKey(key);
    public static void DeleteKey(string key) => store.Remove(key);
    public static void DeleteAll() => store.Clear();
    /// <summary>
    /// Nothing is written here, while Unity's Save writes the prefs to disk.
    /// </summary>
    public static void Save() { }
}
