// Stand-in for UnityEngine.Application (Unity engine). Version, platform and the data folders come
// from Assets/PlayerSettings.json beside the program (Unity's player settings); relative folders
// are taken from the program's folder.
using System;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Application
    {
        internal class PlayerSettings
        {
            public string version = "1.0";
            public string platform = "Android";
            public bool debugBuild;
            public string identifier = "";
            public string productName = "";
            public string persistentDataPath = "persistent";
            public string streamingAssetsPath = "Assets/StreamingAssets";
            public string dataPath = "Assets";
        }

        static PlayerSettings settings;
        static string persistent, streaming, data;

        internal static PlayerSettings Settings
        {
            get
            {
                if (settings == null)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Assets", "PlayerSettings.json");
                    settings = File.Exists(file) ? JsonConvert.DeserializeObject<PlayerSettings>(File.ReadAllText(file)) : new PlayerSettings();
                }
                return settings;
            }
        }

        static string Full(string path) { return Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, path)); }

        public static string version { get { return Settings.version; } set { Settings.version = value; } }
        public static RuntimePlatform platform
        {
            get { return (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), Settings.platform); }
            set { Settings.platform = value.ToString(); }
        }
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                {
                    persistent = Full(Settings.persistentDataPath);
                    Directory.CreateDirectory(persistent);
                }
                return persistent;
            }
            set { persistent = value; Directory.CreateDirectory(value); }
        }
        public static string streamingAssetsPath { get { return streaming ?? (streaming = Full(Settings.streamingAssetsPath)); } set { streaming = value; } }
        public static string dataPath { get { return data ?? (data = Full(Settings.dataPath)); } set { data = value; } }
        public static string identifier { get { return Settings.identifier; } }
        public static string productName { get { return Settings.productName; } }
        /// <summary>
        /// Always false in this stub, whereas Unity gives true while the game runs inside the
        /// editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Always true in this stub, whereas Unity reports whether the player window has focus.
        /// </summary>
        public static bool isFocused { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Set once Quit was called; the host stops its loop.</summary>
        public static bool quitRequested { get; private set; }
        /// <summary>The last address OpenURL was asked to open (no browser here).</summary>
        public static string lastOpenedURL { get; private set; }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        /// <summary>
        /// Unlike a Unity player, nothing shuts down here: only the flag is set and quitting is
        /// raised at once.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
            quitting?.Invoke();
        }
        /// <summary>
        /// The exit code is ignored in this stub, whereas a Unity player hands it back as the
        /// process exit code.
        /// </summary>
        public static void Quit(int exitCode) { Quit(); }
        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("OpenURL " + url);
        }
    }
}
