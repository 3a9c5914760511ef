// Stand-in for Easy Save 3 (ES3, ES3Settings): an in-memory store per file path for the process; values are stored as copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

public class ES3Settings
{
    public static ES3Settings defaultSettings => new ES3Settings();
    public string path = "SaveFile.es3";
    public ES3Settings() { }
    public ES3Settings(string path) { this.path = path; }
}

public static class ES3
{
    internal static readonly Dictionary<string, Dictionary<string, object>> store = new Dictionary<string, Dictionary<string, object>>();
    static Dictionary<string, object> File(string path, bool create)
    {
        if (!store.TryGetValue(path, out var f) && create) store[path] = f = new Dictionary<string, object>();
        return f;
    }
    public static void Save<T>(string key, T value) => Save(key, value, ES3Settings.defaultSettings);
    public static void Save<T>(string key, T value, string filePath) => Save(key, value, new ES3Settings(filePath));
    public static void Save<T>(string key, T value, ES3Settings settings) => File(settings.path, true)[key] = Copy(value, 0);
    public static T Load<T>(string key) => Load<T>(key, ES3Settings.defaultSettings);
    public static T Load<T>(string key, string filePath) => Load<T>(key, new ES3Settings(filePath));
    public static T Load<T>(string key, ES3Settings settings)
    {
        var f = File(settings.path, false);
        if (f == null) throw new FileNotFoundException("File \"" + settings.path + "\" could not be found.");
        if (!f.TryGetValue(key, out var v)) throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + settings.path + "\".");
        return Convert<T>(v);
    }
    public static T Load<T>(string key, T defaultValue) => Load(key, defaultValue, ES3Settings.defaultSettings);
    public static T Load<T>(string key, string filePath, T defaultValue) => Load(key, defaultValue, new ES3Settings(filePath));
    public static T Load<T>(string key, T defaultValue, ES3Settings settings) => KeyExists(key, settings) ? Convert<T>(File(settings.path, false)[key]) : defaultValue;
    static T Convert<T>(object v) => v is T t ? (T)Copy(t, 0) : v is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)) ? (T)System.Convert.ChangeType(v, typeof(T)) : (T)v;
    public static bool KeyExists(string key) => KeyExists(key, ES3Settings.defaultSettings);
    public static bool KeyExists(string key, string filePath) => KeyExists(key, new ES3Settings(filePath));
    public static bool KeyExists(string key, ES3Settings settings) => File(settings.path, false)?.ContainsKey(key) == true;
    public static bool FileExists() => FileExists(ES3Settings.defaultSettings);
    public static bool FileExists(string filePath) => FileExists(new ES3Settings(filePath));
    public static bool FileExists(ES3Settings settings) => store.ContainsKey(settings.path);
    public static void DeleteKey(string key) => DeleteKey(key, ES3Settings.defaultSettings);
    public static void DeleteKey(string key, string filePath) => DeleteKey(key, new ES3Settings(filePath));
    public static void DeleteKey(string key, ES3Settings settings) => File(settings.path, false)?.Remove(key);
    public static void DeleteFile() => DeleteFile(ES3Settings.defaultSettings);
    public static void DeleteFile(string filePath) => DeleteFile(new ES3Settings(filePath));
    public static void DeleteFile(ES3Settings settings) => store.Remove(settings.path);
    public static string[] GetKeys() => GetKeys(ES3Settings.defaultSettings);
    public static string[] GetKeys(string filePath) => GetKeys(new ES3Settings(filePath));
    public static string[] GetKeys(ES3Settings settings) => File(settings.path, false)?.Keys.ToArray() ?? new string[0];

    static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
    static object Copy(object v, int depth)
    {
        if (v == null || v is string || v is UnityEngine.Object || depth > 32) return v;
        var t = v.GetType();
        if (t.IsPrimitive || t.IsEnum) return v;
        if (v is Array a) { var n = Array.CreateInstance(t.GetElementType(), a.Length); for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), depth + 1), i); return n; }
        if (v is IDictionary d) { var n = (IDictionary)Activator.CreateInstance(t); foreach (DictionaryEntry e in d) n[Copy(e.Key, depth + 1)] = Copy(e.Value, depth + 1); return n; }
        if (v is IList l) { var n = (IList)Activator.CreateInstance(t); foreach (var e in l) n.Add(Copy(e, depth + 1)); return n; }
        if (v is Delegate) return v;
        var c = memberwise.Invoke(v, null);
        for (var b = t; b != null && b != typeof(object); b = b.BaseType)
            foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.FieldType.IsPrimitive) f.SetValue(c, Copy(f.GetValue(v), depth + 1));
        return c;
    }
}
