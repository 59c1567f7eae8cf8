// Test helper: runs the SSMS stand-in host with the add-in loader in a process of its own. The loader
// looks for the studio's SqlWorkbench.Interfaces.dll beside the running program, which under a test
// runner is the runner's. It prints what the studio shows, one fact a line, for SsmsAddinTests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Diff.Integration.UI.Controls.Compare;
using SelsaRen.Diff.Shared.UI.Controls.Compare;
using SsmsStandIn;

namespace SelsaRen.Tests.Ssms
{
    /// <summary>
    /// Loads the loader add-in (args[0]) into the stand-in studio, with two servers in Object
    /// Explorer, and goes through the add-in's menus.
    /// </summary>
    public static class SsmsAddinDriver
    {
        /// <summary>
        /// Runs the add-in in the stand-in studio and prints the menus, the tool windows and the
        /// compare window's data sources.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            var host = new SsmsHost();
            host.Connect("SRV1", null, null, "Sales", "Stock");
            host.Connect("SRV2", "tester", "secret", "Ledger");
            host.LoadAddIn(args[0]);
            Print("menu", host.GetMenuItems());

            // A query window on SRV2.Ledger is the active window while SRV1.Sales is set as source.
            host.SelectNode("SRV2", "Ledger");
            host.OpenQueryWindow();
            host.SelectNode("SRV1", "Sales");
            Print("node", host.GetNodeMenuItems());
            host.ClickNodeMenu("SelsaRen Diff/Set As Source Database");
            host.SelectNode("SRV2", "Ledger");
            host.ClickNodeMenu("SelsaRen Diff/Set As Destination Database");

            Print("window", host.ToolWindows.Select(w => w.GetType().FullName));
            if (IntegrationCompareControl.Instance != null)
            {
                var panel = IntegrationCompareControl.Instance.Controls.OfType<AxConnectTo2DB>().Single();
                Print("source", new[] { Describe(panel.SourceDataSource) });
                Print("destination", new[] { Describe(panel.DestinationDataSource) });
            }

            host.UnloadAddIn();
            host.LoadAddIn(args[0]);
            Print("reloaded", host.GetMenuItems());
            host.UnloadAddIn();
            return 0;
        }

        private static string Describe(AxConnectToDBDiff dataSource)
        {
            var session = dataSource.Session;
            return session.ServerName + "|" + session.DatabaseName + "|" + session.Login;
        }

        private static void Print(string kind, IEnumerable<string> lines)
        {
            foreach (var line in lines)
            {
                Console.WriteLine(kind + ": " + line);
            }
        }
    }
}
