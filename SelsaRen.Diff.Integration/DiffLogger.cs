using System;
using SelsaRen.Diff.Integration;
using SelsaRen.Common.Logging.Logging;

namespace SelsaRen.Diff.Integration
{
    /// <summary>
    /// Logger singleton whose header tags every entry with the integration version.
    /// </summary>
    public class DiffLogger : AddinLogger
    {
        //Singleton reference
        private static readonly Lazy<DiffLogger> s_instance = new Lazy<DiffLogger>(() => new DiffLogger());

        //C-tor
        private DiffLogger()
        {
            Header = @"DIFF:: " + DiffInfo.Instance.Version;
        }
     
        public static DiffLogger Instance => s_instance.Value;

        /// <summary>
        /// Name of the log file; the shared logger writes to it.
        /// </summary>
        public static string LogFileName
        {
            get { return Common.Logging.Logger.LogFileName; }
            set { Common.Logging.Logger.LogFileName = value; }
        }

        /// <summary>
        /// Folder of the log file.
        /// </summary>
        public static string LogFolder
        {
            get { return Common.Logging.Logger.LogFolder; }
            set { Common.Logging.Logger.LogFolder = value; }
        }

        //Store the header to add the type of the integration process
        protected override string Header { get; set; }
    }
}
