// Stand-in for Unity (UnityEngine.Debug): logs to the console; drawing calls do nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string line = type == LogType.Log ? text : type + ": " + text;
            lock (typeof(Debug)) Console.Out.WriteLine(line);
            Application.RaiseLog(text, type);
        }
    }

    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }
}
