// Stand-in for UnityEngine.Application, Screen, Input and KeyCode: settable records; a key press comes from Host.PressKey.
using System.Collections.Generic;
namespace UnityEngine;

public class Application
{
    public static bool isPlaying => true;
    public static string version { get; set; } = "1.0";
}

public class Screen
{
    public static int width { get; set; } = 1080;
    public static int height { get; set; } = 1920;
}

public class Input
{
    internal static readonly HashSet<KeyCode> down = new();
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
}

public enum KeyCode { None = 0, K = 107 }
