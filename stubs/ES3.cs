// Stand-in for Easy Save 3 (ES3, ES3Settings): an in-memory store per file path for the process.
using System.Collections.Generic;

public class ES3Settings
{
    public static ES3Settings defaultSettings => new();
    public string path = "SaveFile.es3";
}

public static class ES3
{
    internal static readonly Dictionary<string, Dictionary<string, object>> store = new();
    static Dictionary<string, object> File(string path) => store.TryGetValue(path, out var f) ? f : store[path] = new();
    public static void Save<T>(string key, T value) => File(ES3Settings.defaultSettings.path)[key] = value;
    /// <summary>
    /// Load returns the very object saved, not the deserialized copy Easy Save gives for plain
    /// data.
    /// </summary>
    public static T Load<T>(string key) =>
        File(ES3Settings.defaultSettings.path).TryGetValue(key, out var v) ? (T)v : throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"SaveFile.es3\".");
    public static bool KeyExists(string key, ES3Settings settings) => File(settings.path).ContainsKey(key);
    public static void DeleteFile(string filePath) => store.Remove(filePath);
}
