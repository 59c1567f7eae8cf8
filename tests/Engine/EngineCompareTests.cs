using System;
using System.IO;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Cli;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Options;
using Xunit;

namespace SelsaRen.Tests.Engine
{
    /// <summary>
    /// The program's comparison engine on the SQL object model, through its command line (behind
    /// the licence check, as Startup.Main runs it after the check): two script folders compared,
    /// the synchronization script and the HTML report that result, and a snapshot of a folder
    /// that loads back equal to it. One class, so the runs, which share the program's static
    /// state, do not overlap, and a collection that runs alone, so no other test's run does.
    /// </summary>
    [Collection(Name)]
    public class EngineCompareTests : IDisposable
    {
        /// <summary>The collection of the tests that run the program's engine.</summary>
        public const string Name = "The program's engine";

        private readonly string m_root;
        private readonly string m_source;
        private readonly string m_destination;

        public EngineCompareTests()
        {
            m_root = Path.Combine(Path.GetTempPath(), "eng_" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("HOME", m_root);
            m_source = Path.Combine(m_root, "source");
            m_destination = Path.Combine(m_root, "destination");

            // The default folder layout: a subfolder per object class.
            Write(m_source, @"Tables\dbo.Customers.sql",
                "CREATE TABLE [dbo].[Customers] ([Id] int NOT NULL CONSTRAINT [PK_Customers] PRIMARY KEY, [Name] nvarchar(100) NOT NULL)\r\nGO\r\n"
                + "CREATE TRIGGER dbo.trCustomers ON dbo.Customers AFTER INSERT AS SELECT 1\r\nGO\r\n");
            Write(m_source, @"Tables\dbo.Log.sql", "CREATE TABLE dbo.Log (Id int NOT NULL)\r\nGO\r\nCREATE TRIGGER dbo.trLog ON dbo.Log AFTER INSERT AS SELECT 1\r\nGO\r\n");
            Write(m_source, @"Tables\dbo.Orders.sql",
                "CREATE TABLE dbo.Orders (Id int NOT NULL, CustomerId int NOT NULL, Total decimal(10, 2) NULL CONSTRAINT DF_Orders_Total DEFAULT (0))\r\nGO\r\n"
                + "CREATE INDEX IX_Orders_Customer ON dbo.Orders (CustomerId)\r\nGO\r\n");
            Write(m_source, @"Stored Procedures\dbo.GetCustomer.sql",
                "CREATE PROCEDURE dbo.GetCustomer @Id int AS SELECT Name FROM dbo.Customers WHERE Id = @Id\r\nGO\r\n");
            Write(m_source, @"Roles\Readers.sql", "CREATE ROLE [Readers]\r\nGO\r\n");
            Write(m_source, @"Application Roles\Reporting.sql", "CREATE APPLICATION ROLE [Reporting] WITH PASSWORD = N'x', DEFAULT_SCHEMA = [dbo]\r\nGO\r\n");
            Write(m_source, @"Functions\dbo.Twice.sql", "CREATE FUNCTION dbo.Twice (@n int) RETURNS int AS BEGIN RETURN 2 * @n END\r\nGO\r\n");

            Write(m_destination, @"Tables\dbo.Customers.sql",
                "CREATE TABLE [dbo].[Customers] ([Id] int NOT NULL CONSTRAINT [PK_Customers] PRIMARY KEY, [Name] nvarchar(50) NOT NULL)\r\nGO\r\n"
                + "CREATE TRIGGER dbo.trCustomers ON dbo.Customers AFTER INSERT AS SELECT 2\r\nGO\r\n");
            Write(m_destination, @"Tables\dbo.Log.sql", "CREATE TABLE dbo.Log (Id int NOT NULL)\r\nGO\r\nCREATE TRIGGER dbo.trLog ON dbo.Log AFTER INSERT AS SELECT 2\r\nGO\r\n");
            Write(m_destination, @"Stored Procedures\dbo.GetCustomer.sql",
                "CREATE PROCEDURE dbo.GetCustomer @Id int AS SELECT Name FROM dbo.Customers WHERE Id = @Id\r\nGO\r\n");
            Write(m_destination, @"Roles\Readers.sql", "CREATE ROLE [Readers]\r\nGO\r\n");
            Write(m_destination, @"Views\dbo.BigOrders.sql", "CREATE VIEW dbo.BigOrders AS SELECT 1 AS X\r\nGO\r\n");
        }

        public void Dispose()
        {
            Directory.Delete(m_root, true);
        }

        private static void Write(string folder, string relativePath, string text)
        {
            string path = Path.Combine(folder, relativePath.Replace('\\', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// One command-line run as the program's Main makes it (once the licence lets it): a new
        /// root project, default options, then the processor. Each run starts the engine's
        /// projects afresh, as each run of the program does.
        /// </summary>
        private static int Run(params string[] args)
        {
            CoreProject.IsGuiMode = false;
            Commons.ApplicationKind = ApplicationKind.CLI;
            Core.StructureProject = null;
            Core.TempProject = null;
            Commons.RootDiffProject = Commons.CreateProject();
            GuiOptions.Instance.SetDefaults();
            return new DiffCliProcessor().Process(args);
        }

        private static CatalogObject Compared(string name)
        {
            return Commons.CurrentProject.Catalog.Compared.Cast<CatalogObject>().Single(o => o.Name == name);
        }

        [Fact]
        public void ScriptFoldersCompareToTheirDifferencesSyncScriptAndReport()
        {
            string script = Path.Combine(m_root, "sync.sql");
            string report = Path.Combine(m_root, "report.html");

            Assert.Equal(0, Run("/sf1:" + m_source, "/sf2:" + m_destination, "/ot:sql", "/on:" + script, "/ot2:html", "/on2:" + report));

            CatalogObject customers = Compared("Customers");
            Assert.True(customers.Different);
            Assert.True(customers.Diff.Get(DiffCode.Columns));
            Assert.True(Compared("Orders").InSourceOnly);
            Assert.True(Compared("BigOrders").InTargetOnly);
            Assert.True(Compared("GetCustomer").Equal);
            Assert.True(Compared("Readers").Equal);
            Assert.True(Compared("trLog").Different);

            string sync = File.ReadAllText(script);
            int drop = sync.IndexOf("DROP VIEW [dbo].[BigOrders]\r\nGO", StringComparison.Ordinal);
            int alter = sync.IndexOf("ALTER COLUMN [Name] [nvarchar](100) NOT NULL\r\nGO", StringComparison.Ordinal);
            int create = sync.IndexOf("CREATE TABLE [dbo].[Orders]", StringComparison.Ordinal);
            Assert.True(drop >= 0 && alter > drop && create > alter, sync);
            Assert.Contains("CREATE NONCLUSTERED INDEX [IX_Orders_Customer] ON [dbo].[Orders]", sync);
            Assert.Contains("ALTER TRIGGER dbo.trLog ON dbo.Log AFTER INSERT AS SELECT 1\r\nGO", sync);
            Assert.DoesNotContain("SELECT 2", sync);
            Assert.Contains("CREATE APPLICATION ROLE [Reporting]", sync);

            string html = File.ReadAllText(report);
            Assert.Contains("BigOrders", html);
            Assert.Contains("Orders", html);
            Assert.Contains("Customers", html);
            Assert.Contains("trLog", html);
            Assert.Contains("Reporting", html);
        }

        [Fact]
        public void ManyNewObjectsOfOneClassAllGoIntoTheSyncScript()
        {
            // Roles take their script order from their class: more than a few of them to sort.
            for (int i = 0; i < 20; i++)
            {
                Write(m_source, @"Roles\Role" + i + ".sql", "CREATE ROLE [Role" + i + "]\r\nGO\r\n");
            }
            string script = Path.Combine(m_root, "sync.sql");

            Assert.Equal(0, Run("/sf1:" + m_source, "/sf2:" + m_destination, "/ot:sql", "/on:" + script));

            string sync = File.ReadAllText(script);
            for (int i = 0; i < 20; i++)
            {
                Assert.Contains("CREATE ROLE [Role" + i + "]", sync);
            }
        }

        [Fact]
        public void SnapshotOfAScriptFolderLoadsBackEqualToIt()
        {
            string snapshot = Path.Combine(m_root, "source.snp");

            Assert.Equal(0, Run("/ex", "/sf1:" + m_source, "/sn2:" + snapshot));
            Assert.True(File.Exists(snapshot));

            // Exit code 102: no differences.
            Assert.Equal(102, Run("/rece", "/sf1:" + m_source, "/sn2:" + snapshot));
            Assert.Equal(new[] { "Customers", "GetCustomer", "Log", "Orders", "Readers", "Reporting", "trCustomers", "trLog", "Twice" },
                Commons.CurrentProject.Catalog.Compared.Cast<CatalogObject>().Select(o => o.Name).OrderBy(n => n));
            Assert.All(Commons.CurrentProject.Catalog.Compared.Cast<CatalogObject>(), o => Assert.True(o.Equal));
        }

        [Fact]
        public void AScriptFolderKeepsTheServerVersionItWasSavedWith()
        {
            DatabaseSettingsInfo.Save(m_source, "Latin1_General_CI_AS", ScriptCompatibilityLevel.Sql2016, "Server", "Db");

            DatabaseSettingsInfo settings = new DatabaseSettingsInfo();
            Assert.True(settings.Load(m_source));
            Assert.Equal(ScriptCompatibilityLevel.Sql2016, settings.ServerVersion);
        }
    }

    /// <summary>
    /// The tests that run the program's engine share its static state (the current projects, the
    /// options): they run alone.
    /// </summary>
    [CollectionDefinition(EngineCompareTests.Name, DisableParallelization = true)]
    public class EngineCollection
    {
    }
}
