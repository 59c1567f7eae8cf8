using System;
using System.Globalization;
using System.IO;
using System.Linq;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Logging
{
    /// <summary>
    /// Writes what helps to read a log: the system the program runs on, and the Integration
    /// Services runtimes that SSIS comparison can use.
    /// </summary>
    public static class LogHelper
    {
        private const string ManagedDts = "Microsoft.SqlServer.ManagedDTS";

        /// <summary>
        /// Logs the product, the operating system, the runtime and the process.
        /// </summary>
        public static void LogSystemInfo()
        {
            Logger.Info("Product: {0} {1}", ProductInfo.Instance.ProductName, ProductInfo.Instance.FormatVersion);
            Logger.Info("Operating system: {0}", Environment.OSVersion.VersionString);
            Logger.Info("Runtime: {0} ({1}-bit process on a {2}-bit system)", Environment.Version,
                Environment.Is64BitProcess ? 64 : 32, Environment.Is64BitOperatingSystem ? 64 : 32);
            Logger.Info("Culture: {0}, UI culture: {1}", CultureInfo.CurrentCulture.Name, CultureInfo.CurrentUICulture.Name);
            Logger.Info("Processors: {0}, working set: {1} bytes", Environment.ProcessorCount, Environment.WorkingSet);
        }

        /// <summary>
        /// Logs the versions of the Integration Services runtime (<c>Microsoft.SqlServer.ManagedDTS</c>)
        /// installed in the global assembly cache.
        /// </summary>
        public static void LogSSIS()
        {
            string windows = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            string[] caches =
            {
                Path.Combine(windows, @"Microsoft.NET\assembly\GAC_MSIL", ManagedDts),
                Path.Combine(windows, @"assembly\GAC_MSIL", ManagedDts)
            };
            string[] versions = caches.Where(Directory.Exists)
                .SelectMany(Directory.GetDirectories)
                .Select(Path.GetFileName)
                .ToArray();
            Logger.Info("Integration Services runtimes ({0}): {1}", ManagedDts,
                versions.Length == 0 ? "none found" : string.Join(", ", versions));
        }
    }
}
