using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace SelsaRen.Tests.Ssms
{
    public class SsmsAddinTests
    {
        private const string LOADER = "SelsaRen.Diff.SsmsLoader.dll";

        /// <summary>
        /// Runs SsmsAddinDriver (the stand-in studio with the loader add-in) and returns its lines.
        /// </summary>
        private static List<string> RunInStudio()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // A fresh HOME per run keeps the driver's settings apart from the user's profile and
            // from other runs; the finally block removes it again.
            string home = Path.Combine(Path.GetTempPath(), "ssms-addin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var startInfo = new ProcessStartInfo("mono",
                "\"" + Path.Combine(folder, "SsmsAddinDriver.exe") + "\" \"" + Path.Combine(folder, LOADER) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = folder
            };
            startInfo.EnvironmentVariables["HOME"] = home;
            // Makes mono ignore case and backslash differences in the paths the add-in uses.
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            try
            {
                using (var process = Process.Start(startInfo))
                {
                    // Stdout is read before waiting, so a full pipe can't hold the child while we
                    // wait for it to exit.
                    var output = process.StandardOutput.ReadToEndAsync();
                    if (!process.WaitForExit(120000))
                    {
                        process.Kill();
                        // This throws, so the method never returns here, and the finally block
                        // still deletes the home folder.
                        Assert.True(false, "the studio did not end: " + output.Result);
                    }
                    Assert.True(process.ExitCode == 0, output.Result);
                    // Splitting on '\n' and trimming '\r' lets the lines match with either line
                    // ending.
                    return output.Result.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
                }
            }
            finally
            {
                Directory.Delete(home, true);
            }
        }

        [Fact]
        public void AddinShowsItsMenusAndSetsTheClickedNodesAsSourceAndDestination()
        {
            List<string> lines = RunInStudio();
            string all = string.Join("\n", lines);

            foreach (string item in new[] { "About SelsaRen Diff", "Help", "Support Forum", "SelsaRen Diff..." })
            {
                Assert.True(lines.Contains("menu: SelsaRen/SelsaRen Diff/" + item), all);
                // loading the add-in again after it was unloaded builds its menu again
                Assert.True(lines.Contains("reloaded: SelsaRen/SelsaRen Diff/" + item), all);
            }
            Assert.True(lines.Contains("node: SelsaRen Diff/Set As Source Database"), all);
            Assert.True(lines.Contains("node: SelsaRen Diff/Set As Destination Database"), all);
            Assert.True(lines.Contains("window: SelsaRen.Diff.Integration.Ssms.UI.SsmsAddinCompareControl"), all);
            // the clicked node's server, database and login, not the active query window's
            Assert.True(lines.Contains("source: SRV1|Sales|"), all);
            Assert.True(lines.Contains("destination: SRV2|Ledger|tester"), all);
        }
    }
}
