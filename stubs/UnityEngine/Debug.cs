// Stand-in for UnityEngine.Debug (Unity engine): the log, written to standard output.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Prints each message to standard output and ignores the context object; errors and exceptions
    /// also raise errorCount, a counter that Unity's Debug lacks.
    /// </summary>
    public static class Debug
    {
        /// <summary>How many errors and exceptions were logged since the engine was reset.</summary>
        public static int errorCount { get; internal set; }

        public static void Log(object message) => Console.Out.WriteLine(message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));

        public static void LogError(object message)
        {
            errorCount++;
            Console.Out.WriteLine("Error: " + message);
        }

        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) => LogError(exception);
    }
}
