using System;
using System.IO;
using System.Linq;
using SelsaRen.Diff.Shared.Cli;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Controls.MainGrid;
using SelsaRen.Diff.Shared.UI.Options;
using Xunit;

namespace SelsaRen.Tests.Program
{
    /// <summary>
    /// The command line's compare of two script folders to an HTML report, run through
    /// DiffCliProcessor as Startup runs it once the licence check has passed. Windows Forms on
    /// mono needs an X display (run under xvfb-run).
    /// </summary>
    public class CliCompareTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "ProgramCli" + Guid.NewGuid().ToString("N"));
        private readonly string m_home;

        public CliCompareTests()
        {
            Directory.CreateDirectory(m_folder);
            m_home = Environment.GetEnvironmentVariable("HOME");
            Environment.SetEnvironmentVariable("HOME", m_folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HOME", m_home);
            Directory.Delete(m_folder, true);
        }

        [Fact]
        public void TwoScriptFoldersAreComparedToAnHtmlReport()
        {
            string source = Write("source", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL, [Note] nvarchar(50) NULL)");
            string destination = Write("destination", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
            string report = Path.Combine(m_folder, "report.html");

            Assert.Equal(0, Process("/sf1:" + source, "/sf2:" + destination, "/ot:html", "/on:" + report));
            string html = File.ReadAllText(report);
            Assert.Contains(">Orders<", html);
            Assert.Contains("&lt;&gt;", html); // the table differs: the source has a column more
        }

        /// <summary>
        /// The synchronization of a table only in the source and a view only in the destination:
        /// its summary (the /aco file and the wizard's groups) lists the table's create and the
        /// view's drop.
        /// </summary>
        [Fact]
        public void SynchronizationSummaryListsTheTableCreatedAndTheViewDropped()
        {
            string actions = Path.Combine(m_folder, "actions.txt");

            Assert.Equal(0, Process("/sf1:" + SourceWithTable(), "/sf2:" + DestinationWithView(), "/ot:sql",
                "/on:" + Path.Combine(m_folder, "sync.sql"), "/aco:" + actions));
            string[] lines = File.ReadAllLines(actions);
            Assert.Contains("Create table [dbo].[Customers]", lines);
            Assert.Contains("Drop view [dbo].[vOrders]", lines);
            string[] groups = Commons.CurrentProject.Summaries.GetSummaryList().Select(s => s.Category).ToArray();
            Assert.Contains("Create table", groups);
            Assert.Contains("Drop view", groups);
        }

        /// <summary>
        /// The status bar's shown count (all objects less those filtered out) is the number of
        /// grid rows, also when the object filter hides one.
        /// </summary>
        [Fact]
        public void ShownCountIsTheRowsShownUnderAFilter()
        {
            Assert.Equal(0, Process("/sf1:" + SourceWithTable(), "/sf2:" + DestinationWithView(), "/ot:sql",
                "/on:" + Path.Combine(m_folder, "sync.sql")));
            MainGridDatasource grid = new MainGridDatasource();
            Assert.Equal(grid.Count, grid.Count - grid.FilteredOutCount);

            grid.GetRowObjectBindingList().OfType<GridRowObject>().First(r => r.Object.Name2 == "vOrders").Object.FilterMatched = false;
            Assert.Equal(grid.Count - 1, grid.Count - grid.FilteredOutCount);
            Assert.Equal(grid.GetRowObjectBindingList().Count(r => r.FilterMatched), grid.Count - grid.FilteredOutCount);
        }

        private static int Process(params string[] args)
        {
            CoreProject.IsGuiMode = false;
            Commons.ApplicationKind = ApplicationKind.CLI;
            Commons.RootDiffProject = Commons.CreateProject();
            GuiOptions.Instance.SetDefaults();
            return new DiffCliProcessor().Process(args);
        }

        private string SourceWithTable()
        {
            Write("source", "Tables", "dbo.Customers.sql", "CREATE TABLE [dbo].[Customers] ([Id] int NOT NULL)");
            return Write("source", "Tables", "dbo.Orders.sql", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
        }

        private string DestinationWithView()
        {
            Write("destination", "Views", "dbo.vOrders.sql", "CREATE VIEW [dbo].[vOrders] AS SELECT [Id] FROM [dbo].[Orders]");
            return Write("destination", "Tables", "dbo.Orders.sql", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL, [Note] int NULL)");
        }

        private string Write(string name, string script)
        {
            return Write(name, "Tables", "dbo.Orders.sql", script);
        }

        private string Write(string name, string kind, string file, string script)
        {
            string folder = Path.Combine(m_folder, name, kind);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, file), script + Environment.NewLine + "GO" + Environment.NewLine);
            return Path.Combine(m_folder, name);
        }
    }
}
