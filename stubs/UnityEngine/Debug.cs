// Stand-in for UnityEngine.Debug: every message goes to EngineHost.Log.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Write("Log", message);
        }

        public static void LogWarning(object message)
        {
            EngineHost.Write("Warning", message);
        }

        public static void LogError(object message)
        {
            EngineHost.Write("Error", message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            EngineHost.Write("Log", string.Format(format, args));
        }

        /// <summary>
        /// Internal in this stub, unlike Unity's public Debug.LogException; it also records the
        /// exception in EngineHost.Exceptions.
        /// </summary>
        internal static void LogException(Exception exception)
        {
            lock (EngineHost.Exceptions) EngineHost.Exceptions.Add(exception);
            EngineHost.Write("Exception", exception);
        }
    }
}
