using SelsaRen.Common.Logging;

namespace SelsaRen.Diff.Shared.Engine
{
    /// <summary>
    /// Class that has all methods to log custom actions in the application log file.
    /// </summary>
    internal static class AppLog
    {
        /// <summary>
        /// Enables/Disables logging actions in the log file.
        /// </summary>
        static private bool logging = false;
        /// <summary>
        /// Write-only switch. Logging is off until it is set to true.
        /// </summary>
        internal static bool Logging { set { logging = value; } } 

        /// <summary>
        /// Logs the message as info in the log file.
        /// </summary>
        /// <param name="msg">The description of desired function.</param>
        internal static void Info(string msg)
        {
            if (logging)
                Logger.Info(msg);
        }

        internal static void Warning(string msg)
        {
            if (logging)
                Logger.Warning(msg);
        }
    }
}
