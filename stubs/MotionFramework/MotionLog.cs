// Stand-in for MotionFramework (an outside library): MotionLog, the framework's internal log
// helper. It sends (level, text) to the callback given to MotionEngine.Initialize, or to
// UnityEngine.Debug when no callback was given.
using System;

namespace MotionFramework
{
    internal static class MotionLog
    {
        static Action<ELogLevel, string> callback;

        internal static void SetCallback(Action<ELogLevel, string> logCallback)
        {
            callback = logCallback;
        }

        internal static void Log(string text) { Write(ELogLevel.Log, text); }
        internal static void Warning(string text) { Write(ELogLevel.Warning, text); }
        internal static void Error(string text) { Write(ELogLevel.Error, text); }
        internal static void Exception(string text) { Write(ELogLevel.Exception, text); }

        static void Write(ELogLevel level, string text)
        {
            var cb = callback;
            if (cb != null)
            {
                cb(level, text);
                return;
            }
            switch (level)
            {
                case ELogLevel.Log: UnityEngine.Debug.Log(text); break;
                case ELogLevel.Warning: UnityEngine.Debug.LogWarning(text); break;
                default: UnityEngine.Debug.LogError(text); break;
            }
        }
    }
}
