/*
 * Static log writer that appends one line per call to SettingTool.log in the entry assembly's
 * folder, with a timestamp and a level tag; the four level methods all pass through Write.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.Common.Logger
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// プログラムと同じフォルダーのログファイルへ、時刻付きで1行ずつ書き込みます。
    /// </summary>
    public static class Logger
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// Resolved once when the class is first used; if GetEntryAssembly returns null, the
        /// executing assembly's folder is used instead.
        /// </summary>
        private static readonly string _logFilePath = Path.Combine(
            Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location), "SettingTool.log");

        public static void Debug(string message) => Write("DEBUG", message);

        public static void Info(string message) => Write("INFO", message);

        public static void Warn(string message) => Write("WARN", message);

        public static void Error(string message) => Write("ERROR", message);

        private static void Write(string level, string message)
        {
            // The lock keeps appends from different threads from interleaving, and each call opens
            // and closes the file; lines take the form "yyyy/MM/dd HH:mm:ss.fff [LEVEL] message".
            lock (_lock)
            {
                File.AppendAllText(_logFilePath, $"{DateTime.Now:yyyy/MM/dd HH:mm:ss.fff} [{level}] {message}{Environment.NewLine}");
            }
        }
    }
}
