// Stand-in for Unity's Debug: logs to the console (stdout).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Each call prints one line: its prefix, then the message, or "Null" for a null message.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);
        public static void LogException(Exception exception, Object context) => Write("Exception: ", exception);

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void Break() { }

        static void Write(string kind, object message) => Console.Out.WriteLine(kind + (message == null ? "Null" : message.ToString()));
    }
}
