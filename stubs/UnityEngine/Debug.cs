// Stand-in for the Unity engine: log messages go to standard output and to
// Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, string.Empty, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, string.Empty, LogType.Warning);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Write(string.Format(format, args), string.Empty, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, Environment.StackTrace, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Write(exception, exception.StackTrace, LogType.Exception);
        }

        /// <summary>
        /// Logs and warnings get no stack trace here, and exceptions give their whole ToString();
        /// Unity gives a trace and "Type: message".
        /// </summary>
        private static void Write(object message, string stackTrace, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.RaiseLogMessage(text, stackTrace ?? string.Empty, type);
        }
    }
}
