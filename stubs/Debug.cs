// Stand-in for UnityEngine.Debug (to Host.Logs and the console) and Gizmos (draw nothing); UnityEngine.Assertions is only imported.
using System;
namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string kind, object m) { string s = kind + (m ?? "Null"); Host.Logs.Add(s); if (Host.LogToConsole) Console.WriteLine(s); }
        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        /// <summary>
        /// Unity keeps the log type apart from the message. Here, warnings and errors only become a
        /// prefix on the logged text.
        /// </summary>
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.Assertions { internal static class NamespaceMarker { } }
