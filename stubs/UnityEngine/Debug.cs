// Stand-in for Unity's Debug (engine not rebuilt): every line goes to Host.onLog (the console when
// unset); logged exceptions are counted (Host.ExceptionCount).
using System;

namespace UnityEngine {
    public static class Debug {
        public static bool isDebugBuild;   // settable by the host

        public static void Log(object message) { Host.Write(Format(message)); }
        public static void LogWarning(object message) { Host.Write("Warning: " + Format(message)); }
        public static void LogError(object message) { Host.Write("Error: " + Format(message)); }
        public static void LogException(Exception exception) {
            Host.ExceptionCount++;
            Host.Write("Exception: " + exception);
        }

        static string Format(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
