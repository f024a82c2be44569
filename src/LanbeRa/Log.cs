/*
 * Routes messages at four levels to the Unity console and appends them to a text file under the
 * persistent data path, skipping any level below the threshold set by SetLogType. The first write
 * of each run deletes the old file, and each write reopens and closes it. SetLogType also hooks
 * Unity's log stream so that the first exception Unity reports is written to the file with its
 * stack trace, even when it did not pass through this class.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Application = UnityEngine.Application;

namespace LanbeRa
{
    /// <summary>
    /// 日志管理
    /// </summary>
    public class Log
    {
        /// <summary>
        /// 输出的日志等级
        /// </summary>
        public enum LogType
        {
            Info = 0,
            Warning,
            Error,
            Exception,

            /// <summary>
            /// No message method runs at this level, since each returns when mLogType is above its
            /// own. CatchLog uses it as the label of captured lines.
            /// </summary>
            None
        }
        private static LogType mLogType = LogType.Info;

        private static string path = Application.persistentDataPath + "/ZPDebug.txt";
        /// <summary>
        /// True until the first write of the process clears the old file.
        /// </summary>
        private static bool launch = true;
        /// <summary>
        /// Set by the first captured exception, so later exceptions are not written by CatchLog.
        /// </summary>
        private static bool catchOnce = false;

        /// <summary>
        /// 输出等级
        /// </summary>
        public static void SetLogType(LogType type)
        {
            mLogType = type;
            // 截获日志
            Application.RegisterLogCallback(CatchLog);
        }

        private static void CatchLog(string logString, string stackTrace, UnityEngine.LogType type)
        {
            if (!catchOnce && type == UnityEngine.LogType.Exception)
            {
                catchOnce = true;
                WriteToFile(logString, LogType.None);
                WriteToFile(stackTrace, LogType.None);
            }
        }

        // 信息查看
        public static void Info(string msg)
        {
            // A message passes when its level is at or above the threshold. With Warning set, Info
            // returns here while Warning and Error pass.
            if (mLogType > LogType.Info)
                return;

            UnityEngine.Debug.Log(msg);
            // 写入本地文件
            WriteToFile(msg, LogType.Info);
        }
        public static void Info(string format, params object[] args)
        {
            // A null or empty format drops the message, and placeholders beyond args make
            // string.Format throw FormatException.
            if (string.IsNullOrEmpty(format))
                return;

            string msg = string.Format(format, args);
            Info(msg);
        }

        // 警告性信息查看
        public static void Warning(string msg)
        {
            if (mLogType > LogType.Warning)
                return;

            UnityEngine.Debug.LogWarning(msg);
            // 写入本地文件
            WriteToFile(msg, LogType.Warning);
        }
        public static void Warning(string format, params object[] args)
        {
            if (string.IsNullOrEmpty(format))
                return;

            string msg = string.Format(format, args);
            Warning(msg);
        }

        // 错误性信息查看
        public static void Error(string msg)
        {
            if (mLogType > LogType.Error)
                return;

            UnityEngine.Debug.LogError(msg);
            // 写入本地文件
            WriteToFile(msg, LogType.Error);
        }
        public static void Error(string format, params object[] args)
        {
            if (string.IsNullOrEmpty(format))
                return;

            string msg = string.Format(format, args);
            Error(msg);
        }

        // 异常查看
        public static void Exception(Exception e)
        {
            if (e == null || mLogType > LogType.Exception)
                return;

            UnityEngine.Debug.LogException(e);
            // 写入本地文件
            WriteToFile(e.ToString(), LogType.Exception);
        }

        // 断言查看, 将会输出提示框 -- release 版本去掉
        // 默认情况下，条件失败(System.Diagnostics.Debug.Assert(bool condition))不会弹出提示框
        public static void Assert(bool condition, string message = null, string details = null)
        {
            // Picks the overload by which texts were given. System.Diagnostics.Debug.Assert is
            // compiled in only when the DEBUG symbol is defined.
            if (details != null)
                System.Diagnostics.Debug.Assert(condition, message, details);
            else if (message != null)
                System.Diagnostics.Debug.Assert(condition, message);
            else
                System.Diagnostics.Debug.Assert(condition);
        }

        protected static void WriteToFile(string msg, LogType type = LogType.Info)
        {
            if (launch)
            {
                ResetFile();
                launch = false;
            }

            DateTime now = System.DateTime.Now;
            string time = now.ToString("yyyy-MM-dd HH:mm:ss");
            using (StreamWriter sw = new StreamWriter(path,true,System.Text.Encoding.UTF8))
            {
                // Each entry is the level name, the message, two spaces and the local time,
                // followed by an extra line break so entries are separated by a blank line.
                sw.WriteLine(type + ": " + msg + "  " + time + "\r\n");
            }
        }

        protected static void ResetFile()
        {
            if (File.Exists(path))
            {
                // 删除文件
                File.Delete(path);
            }
        }
    }
}
