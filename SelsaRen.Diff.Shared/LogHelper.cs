using System;
using System.Globalization;
using System.IO;
using SelsaRen.Common.Logging;
using SelsaRen.Diff.Shared.Engine.SSIS;

namespace SelsaRen.Diff.Shared
{
    /// <summary>
    /// The program's log entries about the machine it runs on. Its callers (Startup, MainForm,
    /// ComparisonWizard, PackageProject) sit in namespaces under SelsaRen.Diff.Shared, which is why
    /// it lives there: an enclosing namespace is searched before the imported ones, so a LogHelper
    /// of an imported library does not clash with it.
    /// </summary>
    internal static class LogHelper
    {
        private static bool s_ssisLogged;

        /// <summary>
        /// Writes the runtime, process and culture the program runs with; Startup calls it when the
        /// logging switch turns verbose logging on.
        /// </summary>
        public static void LogSystemInfo()
        {
            Logger.Info("System info:");
            Logger.Info("\tOS version: {0}", Environment.OSVersion);
            Logger.Info("\tRuntime version: {0}", Environment.Version);
            Logger.Info("\t64-bit process: {0}", Environment.Is64BitProcess);
            Logger.Info("\tCulture: {0}, UI culture: {1}", CultureInfo.CurrentCulture.Name, CultureInfo.CurrentUICulture.Name);
            Logger.Info("\tWorking set: {0} MB", Environment.WorkingSet / (1024 * 1024));
        }

        /// <summary>
        /// Writes, once per run, which of the SSIS library folders next to the program are present;
        /// called when an SSIS comparison starts.
        /// </summary>
        public static void LogSSIS()
        {
            if (s_ssisLogged)
            {
                return;
            }
            s_ssisLogged = true;
            Logger.Info("SSIS library folders:");
            foreach (string path in new[] { SSISConnection.LocalPath2005, SSISConnection.LocalPath2008, SSISConnection.LocalPath2012,
                SSISConnection.LocalPath2014, SSISConnection.LocalPath2016, SSISConnection.LocalPath2017, SSISConnection.LocalPath2019 })
            {
                Logger.Info("\t{0}: {1}", path, Directory.Exists(path) ? "present" : "missing");
            }
        }
    }
}
