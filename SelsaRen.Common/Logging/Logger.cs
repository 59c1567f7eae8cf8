using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SelsaRen.Common.Logging
{
    /// <summary>
    /// The application log: one text file (<see cref="LogFolder"/>\<see cref="LogFileName"/>) that every part writes to.
    /// </summary>
    public static class Logger
    {
        private static readonly object m_lock = new object();

        /// <summary>
        /// The highest level that is written.
        /// </summary>
        public static LoggingLevel Level { get; set; } = LoggingLevel.Error;

        /// <summary>
        /// The folder of the log file; the temporary folder when not set.
        /// </summary>
        public static string LogFolder { get; set; } = Path.GetTempPath();

        /// <summary>
        /// The name of the log file.
        /// </summary>
        public static string LogFileName { get; set; } = "SelsaRen.log";

        /// <summary>
        /// When the log file grows past this many bytes it is started anew; 0 means no limit.
        /// </summary>
        public static long MaxLogSize { get; set; }

        /// <summary>
        /// Writes an information message; <paramref name="args"/>, when given, are formatted into it.
        /// </summary>
        public static void Info(string message, params object[] args)
        {
            Write(LoggingLevel.Info, "INFO", message, args);
        }

        /// <summary>
        /// Writes a warning; <paramref name="args"/>, when given, are formatted into it.
        /// </summary>
        public static void Warning(string message, params object[] args)
        {
            Write(LoggingLevel.Warning, "WARNING", message, args);
        }

        /// <summary>
        /// Writes an error; <paramref name="args"/>, when given, are formatted into it.
        /// </summary>
        public static void Error(string message, params object[] args)
        {
            Write(LoggingLevel.Error, "ERROR", message, args);
        }

        /// <summary>
        /// Writes a debugging trace; <paramref name="args"/>, when given, are formatted into it.
        /// </summary>
        public static void Trace(string message, params object[] args)
        {
            Write(LoggingLevel.ErrorAndDebugging, "TRACE", message, args);
        }

        /// <summary>
        /// Writes an exception with its inner exceptions and stack trace.
        /// </summary>
        public static void Exception(Exception ex)
        {
            if (ex == null)
            {
                return;
            }
            Write(LoggingLevel.Error, "EXCEPTION", ex.ToString(), null);
        }

        /// <summary>
        /// The full path of the log file.
        /// </summary>
        public static string LogFilePath
        {
            get { return Path.Combine(LogFolder ?? Path.GetTempPath(), LogFileName ?? "SelsaRen.log"); }
        }

        private static void Write(LoggingLevel level, string kind, string message, object[] args)
        {
            if (level > Level || Level == LoggingLevel.NoLogging)
            {
                return;
            }
            string text = args != null && args.Length > 0 ? string.Format(CultureInfo.InvariantCulture, message ?? string.Empty, args) : message;
            string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}{4}",
                DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, kind, text, Environment.NewLine);
            lock (m_lock)
            {
                try
                {
                    string path = LogFilePath;
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    if (MaxLogSize > 0 && File.Exists(path) && new FileInfo(path).Length > MaxLogSize)
                    {
                        File.Delete(path);
                    }
                    File.AppendAllText(path, line, Encoding.UTF8);
                }
                catch (IOException)
                {
                    // A log that can't be written must not stop the work that is logged.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
