// Stand-in for Debugger.Logger (the game's logging library, Debugger): log calls go to
// UnityEngine.Debug. The game's files only name it (`using Logger = Debugger.Logger;`).
using System;

namespace Debugger
{
    public static class Logger
    {
        /// <summary>Whether Log and LogWarning write anything; errors are always written.</summary>
        public static bool Enabled { get; set; } = true;

        public static void Log(object message) { if (Enabled) UnityEngine.Debug.Log(message); }
        public static void Log(string format, params object[] args) { if (Enabled) UnityEngine.Debug.Log(Format(format, args)); }
        public static void LogWarning(object message) { if (Enabled) UnityEngine.Debug.LogWarning(message); }
        public static void LogWarning(string format, params object[] args) { if (Enabled) UnityEngine.Debug.LogWarning(Format(format, args)); }
        public static void LogError(object message) { UnityEngine.Debug.LogError(message); }
        public static void LogError(string format, params object[] args) { UnityEngine.Debug.LogError(Format(format, args)); }
        public static void LogException(Exception e) { UnityEngine.Debug.LogException(e); }

        static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
