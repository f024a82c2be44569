// Plain stand-in for the Unity engine (a host program, not rebuilt here): only the members that
// src/ calls. Debug writes to the console and hands each message to the registered log callback.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public class MonoBehaviour
    {
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static LogCallback mLogCallback;

        // The folder that the running program sits in, without a trailing slash.
        public static string persistentDataPath
        {
            get { return Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory); }
        }

        // One handler at a time: a new one replaces the old.
        public static void RegisterLogCallback(LogCallback handler)
        {
            mLogCallback = handler;
        }

        internal static void CallLogCallback(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = mLogCallback;
            if (handler != null)
                handler(condition, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            string condition = exception.GetType().Name + ": " + exception.Message;
            Console.WriteLine(condition);
            Application.CallLogCallback(condition, exception.StackTrace, LogType.Exception);
        }

        private static void Write(object message, LogType type)
        {
            string condition = message == null ? "Null" : message.ToString();
            Console.WriteLine(condition);
            Application.CallLogCallback(condition, Environment.StackTrace, type);
        }
    }
}
