/*
 * Tests that run the command-line compare through DiffCliProcessor.Process with switch arrays,
 * then check the exit code, the files it writes and the static state it leaves behind. Each test
 * instance gets its own temp folder, and HOME points there, so the options and projects written
 * during a run stay inside it until Dispose restores HOME and deletes the folder. Run clears the
 * static application state before each call: GUI mode off, CLI kind, a fresh root project and
 * default options. Later checks read that state through Commons.CurrentProject,
 * Commons.RootDiffProject and GuiOptions. Write builds the script folders that the runs compare.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Diff.Shared.Cli;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.DiffCommon.ProjectActions;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.SSIS;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Controls.Compare;
using SelsaRen.Diff.Shared.UI.Controls.MainGrid;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Diff.Shared.UI.ProgressInfos;
using Xunit;

namespace SelsaRen.Tests.Program
{
    /// <summary>
    /// The command line's compare of two script folders to an HTML report and sync script, its
    /// synchronization of a script folder and its errors, run through DiffCliProcessor as Startup
    /// runs it once the licence check has passed; the project of such a compare saved and read
    /// back, the options read back as at start, its synchronization summary and the grid's shown
    /// count, the compare wizard's check of a package side and the steps of the progress windows.
    /// Windows Forms on mono needs an X display (run under xvfb-run).
    /// </summary>
    public class CliCompareTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so each test instance has a folder
        /// name of its own and tests never read each other's files.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "ProgramCli" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// HOME as it was before the constructor changed it, kept so Dispose can put it back; null
        /// if the variable was unset.
        /// </summary>
        private readonly string m_home;

        /// <summary>
        /// xUnit builds a new instance for every test, so this setup and Dispose bracket each test
        /// on its own.
        /// </summary>
        public CliCompareTests()
        {
            Directory.CreateDirectory(m_folder);
            m_home = Environment.GetEnvironmentVariable("HOME");
            // Anything the code under test writes under the user's home now lands in the temp
            // folder, which Dispose deletes.
            Environment.SetEnvironmentVariable("HOME", m_folder);
        }

        /// <summary>
        /// Restores HOME before deleting the folder, so no later code resolves paths into a folder
        /// that no longer exists.
        /// </summary>
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HOME", m_home);
            // Clears this static so a value set during the test does not carry into the next test.
            Commons.LocalAppChangesLogFileName = null;
            // The recursive delete removes the script folders, reports, scripts and project files
            // that the test wrote.
            Directory.Delete(m_folder, true);
        }

        [Fact]
        public void TwoScriptFoldersAreComparedToAnHtmlReport()
        {
            string source = Write("source", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL, [Note] nvarchar(50) NULL)");
            string destination = Write("destination", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
            string report = Path.Combine(m_folder, "report.html");

            // These are the same four resets that Run performs, written out in full before the
            // call to Process.
            CoreProject.IsGuiMode = false;
            Commons.ApplicationKind = ApplicationKind.CLI;
            Commons.RootDiffProject = Commons.CreateProject();
            GuiOptions.Instance.SetDefaults();
            // Each switch is one array element, with its value after the colon; Process returns
            // the exit code, which is 0 on success.
            int exitCode = new DiffCliProcessor().Process(new[] { "/sf1:" + source, "/sf2:" + destination, "/ot:html", "/on:" + report });

            Assert.Equal(0, exitCode);
            string html = File.ReadAllText(report);
            // The table name appears as element text, between the angle brackets of an HTML tag.
            Assert.Contains(">Orders<", html);
            Assert.Contains("&lt;&gt;", html); // the table differs: the source has a column more
        }

        [Fact]
        public void ASavedProjectIsReadBackWithItsSourcesAndIsRecent()
        {
            string source = Write("source", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
            string destination = Write("destination", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
            string file = Path.Combine(m_folder, "one.axds");

            Run("/sf1:" + source, "/sf2:" + destination);
            DiffProject project = Commons.RootDiffProject;
            // False is saved here, and true is set in memory at the end, so the final assert can
            // only pass if the value was read from the file.
            project.ReportSettings.Xml.Different = false;
            // The current project's settings go into the project document before Save writes it.
            project.FillProjectDocument(Commons.CurrentProject);
            project.Save(file);
            project.UpdateComparedDate(); // as the compare of a saved project does

            SampleProject sample = new SampleProject();
            Assert.True(sample.LoadFromFile(file));
            // A separate SampleProject reading the same file must yield the same compared date as
            // the project that wrote it.
            Assert.Equal(project.ProcessedAsString, sample.ProcessedAsString);
            ProjectAccessor accessor = new DefaultProjectAccessorFactory().GetProjectAccessor(file);
            // The accessor reads the two sides and the first side's type straight from the file,
            // without loading it as a full project.
            Assert.Equal(new[] { source, destination, "Script folder" }, new[] { accessor.Database, accessor.Database2, accessor.DatasourceType1 });
            // After the save and the compare date update, this file heads the recent-projects list
            // of the shared options instance.
            Assert.Equal(file, GuiOptions.Instance.RecentProjects[0].FilePath);
            project.ReportSettings.Xml.Different = true;
            File.WriteAllText(file, File.ReadAllText(file).Replace("<StructureHtml>", "<StructureHtml><RecSourceOnly>true</RecSourceOnly>")); // as an older version wrote it
            // LoadFromFile returns true when the file was read; the edited file must still load.
            Assert.True(project.LoadFromFile(file));
            Assert.False(project.ReportSettings.Xml.Different);
        }

        [Fact]
        public void TheComparedDateOfASavedProjectIsReadBackOnADayFirstMachine()
        {
            string file = Path.Combine(m_folder, "one.axds");
            // Day 5 and month 6 were chosen so that reading the date month-first gives a different
            // valid date, 6 May, instead of failing.
            DateTime compared = new DateTime(2023, 6, 5, 14, 30, 0);
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // en-GB writes dates day first, so a save or read that depends on culture would mix up
            // day and month.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            // The finally block puts the thread culture back even when an assert fails, since the
            // tests run one after another on shared state.
            try
            {
                Run("/sf1:" + SourceWithTable(), "/sf2:" + DestinationWithView());
                Commons.RootDiffProject.Processed = compared;
                Commons.RootDiffProject.FillProjectDocument(Commons.CurrentProject);
                Commons.RootDiffProject.Save(file);

                SampleProject sample = new SampleProject();
                Assert.True(sample.LoadFromFile(file));
                DateTime listed = new DefaultProjectAccessorFactory().GetProjectAccessor(file).DateProcessed;
                // All three readers must agree: the project in memory, a full load of the file and
                // the accessor's quick read.
                Assert.Equal(new[] { compared, compared, compared }, new[] { Commons.RootDiffProject.Processed, sample.Processed, listed });
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TheSyncWizardSettingsOfASavedProjectAreReadBack()
        {
            string file = Path.Combine(m_folder, "one.axds");
            Run("/sf1:" + SourceWithTable(), "/sf2:" + DestinationWithView());
            Commons.RootDiffProject.SynchronizationWizardOptions.SourceControlComments = "Nightly sync";
            Commons.RootDiffProject.FillProjectDocument(Commons.CurrentProject);
            Commons.RootDiffProject.Save(file);

            // A new project replaces the one that was saved, so the comment can only come from the
            // file.
            Commons.RootDiffProject = Commons.CreateProject();
            Assert.True(Commons.RootDiffProject.LoadFromFile(file));
            Assert.Equal("Nightly sync", Commons.RootDiffProject.SynchronizationWizardOptions.SourceControlComments);
        }

        [Fact]
        public void ThePasswordOfAnOlderProjectIsReadBack()
        {
            // The element is built on its own rather than as a whole project file, with the
            // password encrypted by EncryptMachineIndepended.
            System.Xml.XmlElement database = new System.Xml.XmlDocument().CreateElement("Database");
            database.SetAttribute("Password", SelsaRen.Diff.Shared.DiffCommon.Crypto.EncryptMachineIndepended("secret"));
            SelsaRen.Diff.Shared.Engine.Db.DiffSession session = new SelsaRen.Diff.Shared.Engine.Db.DiffSession();
            SelsaRen.Diff.Shared.Engine.Db.DiffSession.ParseDatabaseInfoXml(session, database, true, false);
            // ParseDatabaseInfoXml must decrypt the attribute back to the plain text it started
            // from.
            Assert.Equal("secret", session.Password);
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
            // Each of the three values set before Save must survive both the write and the read.
            GuiOptions read = GuiOptions.LastOptions;

            Assert.True(read.ShowDefaultQualification);
            Assert.Equal(file, read.RecentProjects[0].FilePath);
            Assert.Equal("Tester", read.Author);
        }

        [Fact]
        public void CancelInTheOptionsFormKeepsTheTemplatesAfterDefaults()
        {
            GuiOptions options = new GuiOptions();
            options.SetDefaults();
            options.SyncScriptFileNameTemplate = "Mine";
            GuiOptions kept = new GuiOptions();
            options.Copy(kept); // the options form opens

            options.SetDefaults(); // Defaults, then Cancel
            // The template is checked through ExportTemplateMapper rather than the property, so
            // copying back must restore the mapper's entry as well.
            kept.Copy(options);

            Assert.Equal("Mine", options.ExportTemplateMapper["Synchronization script"]);
        }

        [Fact]
        public void AGitSideOfASavedProjectKeepsItsWorkingFolder()
        {
            // A Git side with a working folder ending in a backslash; LocalScriptPath is the value
            // compared after the round trip.
            DiffDatabaseInfo side = new DiffDatabaseInfo { DiffSourceType = DiffDataSourceType.SourceControl, SourceControlType = "Git", ProjectPath = "$/db", WorkingFolder = @"C:\work\" };
            XmlDocument doc = new XmlDocument();
            // The side is written to XML and loaded into a document, so the parse below reads
            // exactly what was written.
            doc.LoadXml(DiffSession.GetXmlString(side, 1, false, false));

            DiffDatabaseInfo read = new DiffDatabaseInfo();
            DiffSession.ParseDatabaseInfoXml(read, doc.DocumentElement, false, false);

            // The derived path must match, so every field it depends on has to survive being
            // written and read back.
            Assert.Equal(side.LocalScriptPath, read.LocalScriptPath);
        }

        [Fact]
        public void AScriptFolderIsComparedWithARepositoryFolderAndSynchronizedIntoIt()
        {
            string source = Write("source", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL, [Note] nvarchar(50) NULL)");
            string repository = Write("repository", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
            string report = Path.Combine(m_folder, "report.html");
            // The same destination switches serve both the compare run and the sync run, so both
            // use one repository and one working folder.
            string[] destination = { "/sf1:" + source, "/sct2:folder", "/scr2:" + repository, "/scu2:tester", "/scf2:" + Path.Combine(m_folder, "work") };

            // The report must show the table as different, since the source has the extra Note
            // column.
            Assert.Equal(0, Run(destination.Concat(new[] { "/ot:html", "/on:" + report }).ToArray()));
            Assert.Contains("&lt;&gt;", File.ReadAllText(report));

            // The second run synchronizes into the repository, passing a comment and a label.
            Assert.Equal(0, Run(destination.Concat(new[] { "/sync", "/scsc:Add the note", "/scsl:v2" }).ToArray()));
            // The repository's copy of the table now has the source's column.
            Assert.Contains("[Note]", File.ReadAllText(Path.Combine(repository, "Tables", "dbo.Orders.sql")));
            // The log gets a tab-separated entry with the user, the comment and the repository
            // path of the changed file.
            Assert.Contains("\ttester\tAdd the note\t$/Tables/dbo.Orders.sql", File.ReadAllText(Path.Combine(repository, ".folder-sc", "log")));
            // The label keeps its own copy of the changed file under labels/v2.
            Assert.Contains("[Note]", File.ReadAllText(Path.Combine(repository, ".folder-sc", "labels", "v2", "Tables", "dbo.Orders.sql")));
        }

        [Fact]
        public void ASyncIntoARepositoryWhoseFileIsLockedEndsInFailure()
        {
            string source = Write("source", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL, [Note] nvarchar(50) NULL)");
            string repository = Write("repository", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");

            // The file is held open with FileShare.Read, so any attempt to write it fails while
            // the stream is open.
            using (File.Open(Path.Combine(repository, "Tables", "dbo.Orders.sql"), FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // A sync that cannot write the locked file returns exit code 19, not 0.
                Assert.Equal(19, Run("/sf1:" + source, "/sct2:folder", "/scr2:" + repository, "/scu2:tester", "/scf2:" + Path.Combine(m_folder, "work"), "/sync"));
            }
            // Once the stream is closed the file still lacks the column, so the failed sync left
            // it unchanged.
            Assert.DoesNotContain("[Note]", File.ReadAllText(Path.Combine(repository, "Tables", "dbo.Orders.sql")));
        }

        [Fact]
        public void ATableOnlyInTheDestinationIsDroppedByTheSyncScript()
        {
            string source = Write("source", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
            string destination = Write("destination", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
            // A second file in the destination, under its own name, adds a table that the source
            // lacks.
            Write("destination", "CREATE TABLE [dbo].[Old] ([Id] int NOT NULL)", "Tables/dbo.Old.sql");
            string script = Path.Combine(m_folder, "sync.sql");

            Assert.Equal(0, Run("/sf1:" + source, "/sf2:" + destination, "/ot:sql", "/on:" + script));
            Assert.Contains("DROP TABLE [dbo].[Old]", File.ReadAllText(script));
        }

        [Fact]
        public void AnAnsiSyncScriptKeepsNonAsciiNames()
        {
            // Both the table name and its file name contain a non-ASCII letter.
            string source = Write("source", "CREATE TABLE [dbo].[Caf\u00e9] ([Id] int NOT NULL)", "Tables/dbo.Caf\u00e9.sql");
            string destination = Write("destination", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
            string script = Path.Combine(m_folder, "sync.sql");

            Assert.Equal(0, Run("/sf1:" + source, "/sf2:" + destination, "/ot:sql", "/on:" + script, "/enc:Ansi"));
            // The script is decoded with Encoding.Default, so the name matches only if the script
            // was written in that encoding.
            Assert.Contains("CREATE TABLE [dbo].[Caf\u00e9]", File.ReadAllText(script, System.Text.Encoding.Default));
        }

        [Fact]
        public void SynchronizingTheDestinationToTheSourceFolderCountsInThatDirection()
        {
            string source = Write("source", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL, [Note] nvarchar(50) NULL)");
            Write("source", "CREATE VIEW [dbo].[vOrders] AS SELECT [Id] FROM [dbo].[Orders]", "Views/dbo.vOrders.sql");
            string destination = Write("destination", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
            Write("destination", "CREATE TABLE [dbo].[Old] ([Id] int NOT NULL)", "Tables/dbo.Old.sql");
            Write("destination", "CREATE VIEW [dbo].[vOld] AS SELECT [Id] FROM [dbo].[Old]", "Views/dbo.vOld.sql");
            string summary = Path.Combine(m_folder, "changes.log");

            // Source: Orders with two columns, plus vOrders. Destination: Orders with one column,
            // plus Old and vOld.
            Assert.Equal(0, Run("/sf1:" + source, "/sf2:" + destination, "/sync", "/dts", "/suo:" + summary));

            // The change table: updated, additional and deleted objects of each type.
            string changes = Regex.Replace(File.ReadAllText(summary), " +", " ");
            // Runs of spaces were collapsed to one, so column widths do not matter. Tables: Orders
            // updated, Old additional. Views: vOld additional, vOrders deleted.
            Assert.Contains("Tables 1 1 0" + Environment.NewLine, changes);
            Assert.Contains("Views 0 1 1" + Environment.NewLine, changes);
        }

        /// <summary>
        /// Each row gives the arguments with a {folder} placeholder, the expected exit code and
        /// text expected on standard error.
        /// </summary>
        [Theory]
        [InlineData("/sf1:{folder}/source /sf2:{folder}/destination /ot:html /on:{folder}/report.html /inc:Bogus:x", 8, "The object type should be a bitwise constant: Bogus")]
        [InlineData("/pfs1:{folder}/package.dtsx /pfs2:{folder}/other.dtsx", 1, "is not an SSIS package")]
        [InlineData("/isps1:MyServer /pfs2:{folder}/package.dtsx", 7, "The value MyServer for switch isps1 is invalid")]
        public void AWrongObjectTypeOrPackageEndsInItsExitCodeAndMessage(string arguments, int exitCode, string message)
        {
            Write("source", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
            Write("destination", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
            // package.dtsx is a minimal package element, while other.dtsx is XML with no package
            // in it.
            File.WriteAllText(Path.Combine(m_folder, "package.dtsx"), "<?xml version=\"1.0\"?><DTS:Executable xmlns:DTS=\"www.microsoft.com/SqlServer/Dts\" " +
                "DTS:refId=\"Package\" DTS:ExecutableType=\"Microsoft.Package\" DTS:DTSID=\"{6F1C2A4E-1111-4B22-9C33-0A1B2C3D4E5F}\" DTS:ObjectName=\"Orders\" />");
            File.WriteAllText(Path.Combine(m_folder, "other.dtsx"), "<?xml version=\"1.0\"?><Project><Item /></Project>");
            StringWriter error = new StringWriter();
            TextWriter console = Console.Error;
            // Console.Error is redirected so the run's error message can be checked; the finally
            // block restores it.
            Console.SetError(error);
            try
            {
                // The placeholder is filled in before the string is split into switches.
                Assert.Equal(exitCode, Run(arguments.Replace("{folder}", m_folder).Split(' ')));
            }
            finally
            {
                Console.SetError(console);
            }

            Assert.Contains(message, error.ToString());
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

            // The /aco switch names the file that receives one line per synchronization action.
            Assert.Equal(0, Run("/sf1:" + SourceWithTable(), "/sf2:" + DestinationWithView(), "/ot:sql",
                "/on:" + Path.Combine(m_folder, "sync.sql"), "/aco:" + actions));
            string[] lines = File.ReadAllLines(actions);
            Assert.Contains("Create table [dbo].[Customers]", lines);
            Assert.Contains("Drop view [dbo].[vOrders]", lines);
            // The same actions appear as category names in the summaries of the current project.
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
            Assert.Equal(0, Run("/sf1:" + SourceWithTable(), "/sf2:" + DestinationWithView(), "/ot:sql",
                "/on:" + Path.Combine(m_folder, "sync.sql")));
            // The data source is built after the run, from the compare that the run left in the
            // current project.
            MainGridDatasource grid = new MainGridDatasource();
            // With no filter applied, nothing is filtered out, so the shown count equals the
            // total.
            Assert.Equal(grid.Count, grid.Count - grid.FilteredOutCount);

            // Clearing FilterMatched on the vOrders row is how the filter hides that one object.
            grid.GetRowObjectBindingList().OfType<GridRowObject>().First(r => r.Object.Name2 == "vOrders").Object.FilterMatched = false;
            Assert.Equal(grid.Count - 1, grid.Count - grid.FilteredOutCount);
            // The shown count must equal the number of rows that still match the filter.
            Assert.Equal(grid.GetRowObjectBindingList().Count(r => r.FilterMatched), grid.Count - grid.FilteredOutCount);
        }

        /// <summary>
        /// A saved project's managed owners are kept when the run gives no /mo.
        /// </summary>
        [Fact]
        public void ASavedProjectKeepsItsManagedOwners()
        {
            string file = Path.Combine(m_folder, "one.axds");
            // The first run builds a project to save; ManageOwners is set on it before saving.
            Run("/sf1:" + SourceWithTable(), "/sf2:" + DestinationWithView());
            Commons.CurrentProject.Options.ManageOwners = true;
            Commons.RootDiffProject.FillProjectDocument(Commons.CurrentProject);
            Commons.RootDiffProject.Save(file);

            // The second run loads the saved project with /pr and gives no /mo, and Run has
            // already replaced the root project, so the option can only come from the file.
            Assert.Equal(0, Run("/pr:" + file, "/ot:sql", "/on:" + Path.Combine(m_folder, "sync.sql")));
            Assert.True(Commons.CurrentProject.Options.ManageOwners);
        }

        /// <summary>
        /// The secondary report's schema options go with the secondary output's schema format.
        /// </summary>
        [Fact]
        public void SchemaReportOptionsOfTheSecondOutputFollowItsType()
        {
            string report = Path.Combine(m_folder, "schema.html");

            // The secondary output's type and its schema report option are given together; the run
            // must succeed and write the report.
            Assert.Equal(0, Run("/sf1:" + SourceWithTable(), "/sf2:" + DestinationWithView(), "/ot:sql",
                "/on:" + Path.Combine(m_folder, "sync.sql"), "/ot2:html_schema_source", "/on2:" + report, "/hsro2:d"));
            Assert.True(File.Exists(report));
        }

        /// <summary>
        /// A package side with no package checked fails the check also in silent mode.
        /// </summary>
        [Fact]
        public void APackageSideWithNothingCheckedFailsTheSilentCheck()
        {
            // The control is disposed by the using block when the check is done.
            using (axConnectTo2Pkg control = new axConnectTo2Pkg())
            {
                // An empty package project leaves no package checked on either side.
                control.Fill(new PackageProject());
                Assert.False(control.CheckConnection(true, true));
            }
        }

        /// <summary>
        /// The export to a script folder or a snapshot and the reload of the object lists start one
        /// step per listed step: reloading runs under the first, which the progress base opens.
        /// </summary>
        [Fact]
        public void EachProgressStartsOneStepPerListedStep()
        {
            // Each progress gets a project of its own, so its stage events reach only its own
            // counter.
            CoreProject folderProject = new CoreProject(), snapshotProject = new CoreProject(), listProject = new CoreProject();
            ExportingToScriptFolderProgressInfo folder = new ExportingToScriptFolderProgressInfo { Project = folderProject };
            folder.OnStartWork += () => StartStages(folderProject, ProgressStage.ExportingToSF);
            ExportingToSnapshotProgressInfo snapshot = new ExportingToSnapshotProgressInfo { Project = snapshotProject };
            snapshot.OnStartWork += () => StartStages(snapshotProject, ProgressStage.GenerationSnapshot);
            ReloadingObjectListProgressInfo list = new ReloadingObjectListProgressInfo { Project = listProject };
            list.OnStartWork += () => StartStages(listProject, ProgressStage.Matching);

            foreach (DiffProgressInfo info in new DiffProgressInfo[] { folder, snapshot, list })
            {
                StepCounter counter = new StepCounter();
                info.ProgressUpdate = counter;
                // StartWork is called through the interface IProgressInfo.
                Assert.True(((IProgressInfo)info).StartWork());
                // Each info must have started exactly as many steps as its InitializeSteps lists.
                Assert.Equal(info.InitializeSteps().Count, counter.Steps);
            }
        }

        /// <summary>
        /// Starts Reloading first and then the given stage, the order the three progress infos are
        /// checked against.
        /// </summary>
        private static void StartStages(CoreProject project, ProgressStage second)
        {
            project.StageStart(ProgressStage.Reloading, -1);
            project.StageStart(second, 1);
        }

        /// <summary>
        /// Counts StartStep calls and ignores the step number passed in.
        /// </summary>
        private class StepCounter : IProgressUpdate
        {
            public int Steps;

            public void StartStep(int step)
            {
                Steps++;
            }
        }

        /// <summary>
        /// Resets the static state before every call so that no run inherits a project or options
        /// from an earlier run or test.
        /// </summary>
        private static int Run(params string[] args)
        {
            CoreProject.IsGuiMode = false;
            Commons.ApplicationKind = ApplicationKind.CLI;
            Commons.RootDiffProject = Commons.CreateProject();
            GuiOptions.Instance.SetDefaults();
            // Returns Process's exit code, which tests compare with 0 or with an expected error
            // code.
            return new DiffCliProcessor().Process(args);
        }

        /// <summary>
        /// Customers exists only in the source, and Orders here has one column; the root of the
        /// source folder is returned.
        /// </summary>
        private string SourceWithTable()
        {
            Write("source", "CREATE TABLE [dbo].[Customers] ([Id] int NOT NULL)", "Tables/dbo.Customers.sql");
            return Write("source", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL)");
        }

        /// <summary>
        /// vOrders exists only in the destination, and Orders has an extra Note column, so it
        /// differs from SourceWithTable's Orders.
        /// </summary>
        private string DestinationWithView()
        {
            Write("destination", "CREATE VIEW [dbo].[vOrders] AS SELECT [Id] FROM [dbo].[Orders]", "Views/dbo.vOrders.sql");
            return Write("destination", "CREATE TABLE [dbo].[Orders] ([Id] int NOT NULL, [Note] int NULL)");
        }

        /// <summary>
        /// Writes one script under name/file, overwriting any earlier file there, and returns the
        /// folder root rather than the file path.
        /// </summary>
        private string Write(string name, string script, string file = "Tables/dbo.Orders.sql")
        {
            string path = Path.Combine(m_folder, name, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Each script ends with GO on a line of its own, after its statement.
            File.WriteAllText(path, script + Environment.NewLine + "GO" + Environment.NewLine);
            return Path.Combine(m_folder, name);
        }
    }
}
