using SelsaRen.Common.Logging;

namespace SelsaRen.Common.MergeDiff.Configuration
{
    /// <summary>
    /// The settings of the script comparison.
    /// </summary>
    public class Configuration
    {
        /// <summary>The settings.</summary>
        public static readonly Configuration INSTANCE = new Configuration();

        /// <summary>True when long lines wrap in the panes.</summary>
        public bool WordWrap { get; set; }

        /// <summary>
        /// Makes the comparison log to the application log.
        /// </summary>
        public void initLogging()
        {
            Logger.Info("Script comparison logs to {0}", Logger.LogFilePath);
        }
    }
}
