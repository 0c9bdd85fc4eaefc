// Stand-in for Unity (UnityEngine.Application): the running player, reporting Android; its data folders and log hook.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Always Android in this stub, while Unity reports the platform the player is actually
        /// running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// Always true in this stub, while Unity gives false in the Editor outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static string version = "1.0";
        public static string productName = "Game";
        public static string companyName = "DefaultCompany";
        public static string identifier = "com.DefaultCompany.Game";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        internal static bool quitRequested;
        public static bool isQuitting { get { return quitRequested; } }

        // The project folder holding Assets/, found upward from the working folder or the program's folder;
        // GAME_PROJECT_PATH points elsewhere.
        static string s_dataPath;
        public static string dataPath
        {
            get
            {
                if (s_dataPath != null) return s_dataPath;
                string set = Environment.GetEnvironmentVariable("GAME_PROJECT_PATH");
                if (!string.IsNullOrEmpty(set)) return s_dataPath = Path.Combine(set, "Assets");
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources"))) return s_dataPath = Path.Combine(d.FullName, "Assets");
                return s_dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
            }
        }

        // Saved data lives in GAME_DATA_PATH when set (tests use a temporary folder), else in the user's local data folder.
        public static string persistentDataPath
        {
            get
            {
                string set = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                string path = !string.IsNullOrEmpty(set) ? set
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), companyName, productName);
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string temporaryCachePath { get { string p = Path.Combine(persistentDataPath, "cache"); Directory.CreateDirectory(p); return p; } }

        /// <summary>
        /// This only sets the quitting flag and logs, while Unity shuts the player down.
        /// </summary>
        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }

        internal static void RaiseLog(string text, LogType type)
        {
            LogCallback cb = logMessageReceived;
            // The stack trace is always empty in this stub, while Unity passes the trace of the
            // logged message.
            if (cb != null) cb(text, "", type);
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }
}
