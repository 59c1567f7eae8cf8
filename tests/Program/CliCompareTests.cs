using System;
using System.IO;
using SelsaRen.Diff.Shared.Cli;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.DiffCommon.ProjectActions;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.UI.Options;
using Xunit;

namespace SelsaRen.Tests.Program
{
    /// <summary>
    /// The command line's compare of two script folders to an HTML report, run through
    /// DiffCliProcessor as Startup runs it once the licence check has passed; the project of such
    /// a compare saved and read back, and the options read back as at start. Windows Forms on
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
        public void ASavedProjectIsReadBackWithItsSourcesAndIsRecent()
        {
            string source = Write("source", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
            string destination = Write("destination", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
            string file = Path.Combine(m_folder, "one.axds");

            CoreProject.IsGuiMode = false;
            Commons.ApplicationKind = ApplicationKind.CLI;
            Commons.RootDiffProject = Commons.CreateProject();
            GuiOptions.Instance.SetDefaults();
            new DiffCliProcessor().Process(new[] { "/sf1:" + source, "/sf2:" + destination });
            DiffProject project = Commons.RootDiffProject;
            project.FillProjectDocument(Commons.CurrentProject);
            project.Save(file);
            project.UpdateComparedDate(); // as the compare of a saved project does

            SampleProject sample = new SampleProject();
            Assert.True(sample.LoadFromFile(file));
            Assert.Equal(project.ProcessedAsString, sample.ProcessedAsString);
            ProjectAccessor accessor = new DefaultProjectAccessorFactory().GetProjectAccessor(file);
            Assert.Equal(new[] { source, destination, "Script folder" }, new[] { accessor.Database, accessor.Database2, accessor.DatasourceType1 });
            Assert.Equal(file, GuiOptions.Instance.RecentProjects[0].FilePath);
        }

        [Fact]
        public void OptionsWrittenWithAnAuthorAreReadBackWhole()
        {
            string file = Path.Combine(m_folder, "one.axds");
            File.WriteAllText(file, string.Empty);
            GuiOptions options = new GuiOptions();
            options.SetDefaults();
            options.Author = "Tester";
            options.ShowDefaultQualification = true;
            options.RecentProjects.AddFirst(file);
            // The options path is fixed at its first use, which may be under another test's HOME.
            Directory.CreateDirectory(Path.GetDirectoryName(GuiOptionsBase.Filename.Replace('\\', '/')));
            options.Save();

            // At start the options are read before the first project is made.
            Core.StructureProject = null;
            Core.TempProject = null;
            GuiOptions read = GuiOptions.LastOptions;

            Assert.True(read.ShowDefaultQualification);
            Assert.Equal(file, read.RecentProjects[0].FilePath);
            Assert.Equal("Tester", read.Author);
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
