using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Diff.Shared.Cli;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.UI;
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

            CoreProject.IsGuiMode = false;
            Commons.ApplicationKind = ApplicationKind.CLI;
            Commons.RootDiffProject = Commons.CreateProject();
            GuiOptions.Instance.SetDefaults();
            int exitCode = new DiffCliProcessor().Process(new[] { "/sf1:" + source, "/sf2:" + destination, "/ot:html", "/on:" + report });

            Assert.Equal(0, exitCode);
            string html = File.ReadAllText(report);
            Assert.Contains(">Orders<", html);
            Assert.Contains("&lt;&gt;", html); // the table differs: the source has a column more
        }

        [Fact]
        public void AScriptFolderIsComparedWithARepositoryFolderAndSynchronizedIntoIt()
        {
            string source = Write("source", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL, [Note] nvarchar(50) NULL)");
            string repository = Write("repository", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
            string report = Path.Combine(m_folder, "report.html");
            string[] destination = { "/sf1:" + source, "/sct2:folder", "/scr2:" + repository, "/scu2:tester", "/scf2:" + Path.Combine(m_folder, "work") };

            Assert.Equal(0, Process(destination.Concat(new[] { "/ot:html", "/on:" + report })));
            Assert.Contains("&lt;&gt;", File.ReadAllText(report));

            Assert.Equal(0, Process(destination.Concat(new[] { "/sync", "/scsc:Add the note", "/scsl:v2" })));
            Assert.Contains("[Note]", File.ReadAllText(Path.Combine(repository, "Tables", "dbo.Orders.sql")));
            Assert.Contains("\ttester\tAdd the note\t$/Tables/dbo.Orders.sql", File.ReadAllText(Path.Combine(repository, ".folder-sc", "log")));
            Assert.Contains("[Note]", File.ReadAllText(Path.Combine(repository, ".folder-sc", "labels", "v2", "Tables", "dbo.Orders.sql")));
        }

        private static int Process(IEnumerable<string> args)
        {
            CoreProject.IsGuiMode = false;
            Commons.ApplicationKind = ApplicationKind.CLI;
            Commons.RootDiffProject = Commons.CreateProject();
            GuiOptions.Instance.SetDefaults();
            return new DiffCliProcessor().Process(args.ToArray());
        }

        private string Write(string name, string script)
        {
            string tables = Path.Combine(m_folder, name, "Tables");
            Directory.CreateDirectory(tables);
            File.WriteAllText(Path.Combine(tables, "dbo.Orders.sql"), script + Environment.NewLine + "GO" + Environment.NewLine);
            return Path.Combine(m_folder, name);
        }
    }
}
