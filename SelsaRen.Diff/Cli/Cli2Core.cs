using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.Misc;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Engine.Package;
using SelsaRen.Diff.Engine.SourceControls;
using SelsaRen.Diff.Engine.SSIS;
using SelsaRen.Diff.Exports;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI;
using SelsaRen.Diff.UI.Controls.Synchronize;

namespace SelsaRen.Diff.Cli
{
    /// <summary>
    /// Drives one command-line run: loads a project or builds one from switches, connects both
    /// sides, compares them, then writes scripts, reports and packages or synchronizes the target.
    /// Every failure leaves as a CliException whose first argument is the process exit code.
    /// </summary>
    internal class Cli2Core : IDisposable
    {
        internal const int SCRIPT_EXECUTION_ERROR = 50;
        /// <summary>
        /// Private exception whose name hides System.IO.FileNotFoundException inside this class, so
        /// the catch for this name in BuildScript only sees what LoadIncludes throws. A real I/O
        /// file-not-found error derives from IOException and reaches the IOException handler in
        /// EntryPoint instead, which also maps it to code 16.
        /// </summary>
        [Serializable]
        class FileNotFoundException : Exception
        {
            public FileNotFoundException(string message)
                : base(message)
            {
            }
        }
        /// <summary>
        /// Static so the static se_CheckError handler can append to it. It gathers the server error
        /// text of one script execution, and ExecuteSyncScript prints it when execution fails.
        /// Being static, every instance in the process shares it.
        /// </summary>
        static string syncExecutionErrors = string.Empty;

        /// <summary>
        /// Set the first time GenerateScript prints the package header for a csharp or executable
        /// output. A second package output in the same run then skips the header.
        /// </summary>
        bool m_isPackageAlreadyGenerated;
        /// <summary>
        /// Parsed switches of the run. Every switch check, every output line and every exit-code
        /// decision in this class reads from it.
        /// </summary>
        private readonly DiffCliProcessor cli;
        /// <summary>
        /// Progress sink built on the processor. It is passed to the project, the exporters and the
        /// source-control synchronizer so their progress is written through the command line.
        /// </summary>
        private readonly CliProgress clip;
        /// <summary>
        /// Commit comment and label for source-control targets. A loaded SQL Server project seeds
        /// both from its synchronization wizard options, and the SCSC and SCSL switches replace
        /// them in SynchronizeFilesWithSourceControl.
        /// </summary>
        private string m_SCComment = string.Empty;
        private string m_SCLabel = string.Empty;
        /// <summary>
        /// Prints the project's warnings, in short or verbose form, when AbortOnWarnings runs.
        /// </summary>
        private CliOutputHelper m_outputHelper;
        /// <summary>
        /// Path of the generated synchronization script. GenerateScript writes it after Synchronize
        /// succeeds; ExecuteSyncScript, GenerateSyncReport and a later GenerateScript call for a
        /// package read it. While it is still empty, ExecuteSyncScript returns 16.
        /// </summary>
        private string m_outSyncScript = string.Empty;
        /// <summary>
        /// Lost-connection flag. The probes in CheckDatabaseConnectionAvailable set it to true, and
        /// only the network handler's assignment can put it back to false.
        /// </summary>
        private bool m_connectionLost = false;
        /// <summary>
        /// Looked up on every access, so once EntryPoint makes the loaded TempProject current,
        /// every later member works on that project rather than the one present at construction.
        /// </summary>
        private CoreProject CP => Commons.CurrentProject;
        /// <summary>
        /// Read from the switch on each access. When true, the object selection saved in a project
        /// file is not used and the project's load options and checks are widened instead.
        /// </summary>
        private bool IsIgnoreProjectSelection => cli.IgnoreProjectObjectSelectionSettings.BooleanValue;
        /// <summary>
        /// Object filter loaded from the OFS switch file by ApplyObjectsFilterSettings. That method
        /// is called from the script-folder branch of BuildScript and from GenerateScript. Dispose
        /// releases it.
        /// </summary>
        private ObjectFilterItemCollection objectFilter = new ObjectFilterItemCollection();

        /// <summary>
        /// Hooks the current project's console output to the verbose writer and subscribes to
        /// system network-availability changes, so a network drop can set m_connectionLost while a
        /// stage is running.
        /// </summary>
        public Cli2Core(DiffCliProcessor cliProcessor)
        {
            this.cli = cliProcessor;
            clip = new CliProgress(cli);
            m_outputHelper = new CliOutputHelper(cli);
            // Attached to whatever project is current at construction. EntryPoint subscribes again
            // after creating a project of its own.
            CP.OnConsoleWriteLine += CP_OnConsoleWriteLine;
            NetworkChange.NetworkAvailabilityChanged += NetworkChange_NetworkAvailabilityChanged;
        }

        /// <summary>
        /// Releases the object filter only. The event subscriptions made in the constructor stay in
        /// place.
        /// </summary>
        public void Dispose()
        {
            if (objectFilter != null)
            {
                objectFilter.Dispose();
            }
        }

        /// <summary>
        /// Return value:
        ///   0 - successfully operation;
        ///   1 - general error;
        ///   16 - trying to write a file without /f switch but file already exists
        /// </summary>
        public int EntryPoint()
        {
            // The outer handlers map exceptions from setup and from BuildScript to exit codes. I/O
            // errors become 16, SQL and invalid-operation errors become 1, and out-of-memory
            // prints a message and returns 1 instead of throwing.
            try
            {
                // Loading a project without exporting. Export with a project is handled in the
                // else branch, because export initializes only the source side.
                if (cli.PF.IsApplied && !cli.ExportDatasource.IsApplied)
                {
                    // Message goes to the verbose writer, so this header shows only as far as the
                    // processor prints verbose lines.
                    Message(" ");
                    Message("Loading project:");
                    // The new project is stored as TempProject and becomes current only after the
                    // file loads and Commons.Init has run further down.
                    Core.TempProject = Core.NewProject();
                    CoreProject.IsConsoleMode = true;
                    CP.OnConsoleWriteLine += CP_OnConsoleWriteLine;

                    try
                    {
                        // The PF switch value is the project file path. It is also used in the
                        // code-1 message when LoadFromFile reports failure.
                        var fileName = cli.PF.StringValue;
                        Commons.RootDiffProject.IgnoreObjectSelection = IsIgnoreProjectSelection;
                        // LoadFromFile signals a soft failure with false, which maps to code 1. A
                        // thrown failure maps to code 10 in the handler below.
                        if (!Commons.RootDiffProject.LoadFromFile(fileName))
                        {
                            throw new CliException(1,
                                string.Format(CultureInfo.CurrentCulture, strings.CantLoadProject, fileName));
                        }
                    }
                    catch (CliException)
                    {
                        // CliExceptions already carry their exit code, so they pass through
                        // unchanged. Other load failures become code 10.
                        throw;
                    }
                    catch (Exception err)
                    {
                        throw new CliException(10, err.Message, err);
                    }
                    finally
                    {
                        // Reset after the load so that later project operations see the object
                        // selection as ignored.
                        Commons.RootDiffProject.IgnoreObjectSelection = true;
                    }

                    // Commons.Init runs only after a successful load. The loaded TempProject then
                    // becomes current, so from here on CP refers to it.
                    Commons.Init();
                    Commons.CurrentProject = Core.TempProject;
                    CoreProject.IsConsoleMode = true;
                    // Routes the loaded project's progress through the command-line progress sink
                    // before any data source connects.
                    CP.SetProgressInfo(clip);

                    // SQL Server projects get database-style data sources. Any other project is
                    // treated as an SSIS package comparison with package connections.
                    if (Commons.RootDiffProject.IsSqlServerProject)
                    {
                        // Source first (false), then target (true). Switches given on the command
                        // line replace the project's data source for that side, and each side is
                        // then configured and connected through InitDatasource.
                        ValidateDatasourceSwitchesForProject(CP.Database1, cli.DatasourceSwitches1, false);
                        ValidateDatasourceSwitchesForProject(CP.Database2, cli.DatasourceSwitches2, true);

                        // Label and comment for a source-control target come from the project's
                        // synchronization wizard. The SCSL and SCSC switches can still replace
                        // them when the target is written.
                        this.m_SCLabel = Commons.RootDiffProject.SynchronizationWizardOptions.SourceControlLabelName;
                        this.m_SCComment = Commons.RootDiffProject.SynchronizationWizardOptions.SourceControlComments;

                        // When the saved selection is ignored, every object class of the structure
                        // is marked for loading, whatever the project's own load options say.
                        if (IsIgnoreProjectSelection)
                        {
                            LoadOption loadOption = CP.Options.Load;
                            foreach (SqlObjClass soc in CP.Structure.CollectionsByObjectClass.Keys)
                            {
                                loadOption[soc] = true;
                            }
                        }
                    }
                    else
                    {
                        // SSIS projects take their package sources from the SSIS switch sets. A
                        // side with no package switch keeps the connection that the loaded project
                        // already had.
                        InitDatasource(CP.PackageProject, cli.SSISDatasourceSwitches1, false);
                        InitDatasource(CP.PackageProject, cli.SSISDatasourceSwitches2, true);
                    }
                }
                else
                {
                    // Branch for runs without a project file, and for any export run. Commons.Init
                    // runs before any data source is set up from the switches.
                    Commons.Init();
                    CoreProject.IsConsoleMode = true;
                    // An export reads only the source side and writes it to the target given by
                    // the second data-source switches. It returns here without comparing anything.
                    if (cli.ExportDatasource.IsApplied)
                    {
                        // Same load sequence as the non-export branch, with the same exit codes 1
                        // and 10 and the same reset of IgnoreObjectSelection after the load.
                        if (cli.PF.IsApplied)
                        {
                            Message(" ");
                            Message("Loading project:");
                            Core.TempProject = Core.NewProject();
                            CoreProject.IsConsoleMode = true;
                            CP.OnConsoleWriteLine += CP_OnConsoleWriteLine;

                            try
                            {
                                var fileName = cli.PF.StringValue;
                                Commons.RootDiffProject.IgnoreObjectSelection = IsIgnoreProjectSelection;
                                if (!Commons.RootDiffProject.LoadFromFile(fileName))
                                    throw new CliException(1,
                                        string.Format(CultureInfo.CurrentCulture, strings.CantLoadProject, fileName));
                            }
                            catch (CliException)
                            {
                                throw;
                            }
                            catch (Exception err)
                            {
                                throw new CliException(10, err.Message, err);
                            }
                            finally
                            {
                                Commons.RootDiffProject.IgnoreObjectSelection = true;
                            }

                            Commons.Init();
                            Commons.CurrentProject = Core.TempProject;
                            CoreProject.IsConsoleMode = true;
                            CP.SetProgressInfo(clip);
                        }

                        // Both folder maps are built before the export. MakeSnapshot reads the
                        // source map, while the script-folder and source-control exporters write
                        // with the target map.
                        ApplyFolderMapping(cli.FolderMapping1);
                        ApplyFolderMapping(cli.FolderMapping2);
                        // Only the source is initialized. Because destDataSource is false, the
                        // InitDatasource shortcut for exports does not apply, so the source
                        // connects.
                        InitDatasource(CP.Database1, cli.DatasourceSwitches1, false);
                        // The export result is the exit code of the whole run. Override switches,
                        // headers and reports below are not applied to an export.
                        return HandleDatasourceExport();
                    }

                    // Comparison without a project file: both sides come purely from switches.
                    // Database is passed as the fallback when no source-type switch is given.
                    if (Commons.RootDiffProject.IsSqlServerProject)
                    {
                        Message(" ");
                        // Printed only for SQL Server comparisons; the SSIS branch below connects
                        // without this header.
                        Message(CliStrings.Connecting);
                        InitDatasource(CP.Database1, cli.DatasourceSwitches1, false);
                        InitDatasource(CP.Database2, cli.DatasourceSwitches2, true);
                    }
                    else
                    {
                        InitDatasource(CP.PackageProject, cli.SSISDatasourceSwitches1, false);
                        InitDatasource(CP.PackageProject, cli.SSISDatasourceSwitches2, true);
                    }
                }

                if (Commons.RootDiffProject.IsSqlServerProject)
                {
                    // The rights check runs once both sides are set up. Its result is printed as a
                    // warning line and does not stop the run.
                    cli.WriteWarningLine(Commons.CheckDboRights(this.CP));
                }

                // Override switches are applied after the data sources are set up, so they win
                // over the project's values.
                cli.ApplyOverrideSwitches();

                // The legal text goes into the project options and into both the SSIS and the
                // script headers. It also turns both headers on, so the switch alone is enough to
                // produce a header.
                if (cli.Legal.IsApplied)
                {
                    Commons.CurrentProjectOptions.Legal = cli.Legal.StringValue;
                    Commons.CurrentProject.Options.SSISOptions.UseHeader = true;
                    Commons.CurrentProject.Options.SSISOptions.LegalHeader = cli.Legal.StringValue;
                    Commons.CurrentProject.Options.SSISOptions.UseLegalHeader = true;
                    Commons.CurrentProject.Options.ScriptHeader.UseHeader = true;
                    Commons.CurrentProject.Options.ScriptHeader.LegalHeader = cli.Legal.StringValue;
                    Commons.CurrentProject.Options.ScriptHeader.UseLegalHeader = true;
                }

                // Same handling as the legal switch, for the author line. Both switches can be
                // combined; each sets only its own header field plus UseHeader.
                if (cli.Author.IsApplied)
                {
                    Commons.CurrentProjectOptions.Author = cli.Author.StringValue;
                    Commons.CurrentProject.Options.SSISOptions.UseHeader = true;
                    Commons.CurrentProject.Options.SSISOptions.AuthorHeader = cli.Author.StringValue;
                    Commons.CurrentProject.Options.SSISOptions.UseAuthorHeader = true;
                    Commons.CurrentProject.Options.ScriptHeader.UseHeader = true;
                    Commons.CurrentProject.Options.ScriptHeader.AuthorHeader = cli.Author.StringValue;
                    Commons.CurrentProject.Options.ScriptHeader.UseAuthorHeader = true;
                }

                // Folder maps for a comparison are built here, after the data sources are
                // connected and the overrides applied. Without the switches each side still gets a
                // fresh default map.
                if (Commons.RootDiffProject.IsSqlServerProject)
                {
                    ApplyFolderMapping(cli.FolderMapping1);
                    ApplyFolderMapping(cli.FolderMapping2);
                }

                // An applied but empty value switches pre-processing off. A non-empty value makes
                // it an external script read from that file.
                if (cli.PreScriptFile.IsApplied)
                {
                    if (!string.IsNullOrEmpty(cli.PreScriptFile.StringValue))
                    {
                        Commons.CurrentProject.Options.PreProcessingScript.ProcessingScriptType = ProcessingType.External;
                        Commons.CurrentProject.Options.PreProcessingScript.ProcessingFile =
                            cli.PreScriptFile.StringValue;
                    }
                    else
                    {
                        Commons.CurrentProject.Options.PreProcessingScript.ProcessingScriptType = ProcessingType.None;
                    }
                }
                // Same rule as the pre-processing switch: an empty value switches post-processing
                // off, and a non-empty one points it at an external file.
                if (cli.PostScriptFile.IsApplied)
                {
                    if (!string.IsNullOrEmpty(cli.PostScriptFile.StringValue))
                    {
                        Commons.CurrentProject.Options.PostProcessingScript.ProcessingScriptType = ProcessingType.External;
                        Commons.CurrentProject.Options.PostProcessingScript.ProcessingFile =
                            cli.PostScriptFile.StringValue;
                    }
                    else
                    {
                        Commons.CurrentProject.Options.PostProcessingScript.ProcessingScriptType = ProcessingType.None;
                    }
                }

                // Access-denied errors while writing outputs get code 16, the same code as an
                // existing output file without the force switch.
                try
                {
                    return BuildScript();
                }
                catch (UnauthorizedAccessException uae)
                {
                    throw new CliException(16, uae.Message, uae);
                }
            }
            catch (IOException ioe)
            {
                throw new CliException(16, ioe.Message, ioe);
            }
            catch (SqlException sqle)
            {
                throw new CliException(1, sqle.Message, sqle);
            }
            catch (InvalidOperationException ioe)
            {
                // The inner exception is dropped here, unlike in the other handlers.
                throw new CliException(1, ioe.Message);
            }
            catch (OutOfMemoryException)
            {
                // Out-of-memory returns 1 directly rather than throwing, so the message printed
                // here is the only report of it.
                cli.WriteLine(strings.OutOfMemory);
                return 1;
            }
        }

        /// <summary>
        /// Runs before each output file is written. A null or empty name is skipped, which lets
        /// BuildScript pass the empty second path when no second output type is given.
        /// </summary>
        public void PrepareToSaveFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            bool isFile = File.Exists(fileName);
            bool isDir = Directory.Exists(fileName);
            // Both existing files and existing directories need the force switch. Only files are
            // deleted; a directory is left in place.
            if (!cli.csc.ForceOverwrite && isFile | isDir)
            {
                throw new CliException(16, string.Format(CultureInfo.CurrentCulture, CliStrings.UseFKey, fileName));
            }
            // Reached only with the force switch or when nothing exists at the path. The old file
            // is deleted so the writers start from an empty path.
            if (isFile)
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Returns null, empty and short values unchanged; longer values are cut around an
        /// ellipsis.
        /// </summary>
        private static string BuildShortString(string value, int maxlen)
        {
            if (string.IsNullOrEmpty(value) || value.Length <= maxlen)
            {
                return value;
            }
            // Keeps the head and tail of the string around "...". For maxlen 20 and a 30-character
            // value this is the first 8 characters, "..." and the last 12, so 23 characters in
            // all; the result can run past maxlen, and a maxlen under 4 makes the first Substring
            // length negative.
            return value.Substring(0, maxlen / 2 - 2) + "..." + value.Substring(value.Length - (maxlen / 2 + 2));
        }

        /// <summary>
        /// Connects the shared SrcControl singleton. A failure exits with code 15 and the
        /// singleton's own error message.
        /// </summary>
        private static void ConnectToSC()
        {
            SrcControl sc = SrcControl.Instance;
            if (!sc.Connect())
            {
                throw new CliException(15, SrcControl.Instance.ErrorMessage);
            }
        }

        /// <summary>
        /// Maps the server-version switch to a script compatibility level. Any value not listed,
        /// including newer versions the switch may carry, gives SQLServerNone.
        /// </summary>
        private static ScriptCompatibilityLevel GetCompatibilityLevel(CliEnumSwitch sw)
        {
            switch ((CliServerVersion)sw.Value)
            {
                case CliServerVersion.SQL2005:
                    return ScriptCompatibilityLevel.SQLServer2005;
                case CliServerVersion.SQL2008:
                    return ScriptCompatibilityLevel.SQLServer2008;
                case CliServerVersion.SQL2012:
                    return ScriptCompatibilityLevel.SQLServer2012;
                case CliServerVersion.SQL2014:
                    return ScriptCompatibilityLevel.SQLServer2014;
                case CliServerVersion.SQL2016:
                    return ScriptCompatibilityLevel.SQLServer2016;
                case CliServerVersion.SQL2017:
                    return ScriptCompatibilityLevel.SQLServer2017;
                case CliServerVersion.SQL2019:
                    return ScriptCompatibilityLevel.SQLServer2019;
                default:
                    return ScriptCompatibilityLevel.SQLServerNone;
            }
        }

        /// <summary>
        /// Looks a driver up by its unique name with spaces removed, compared case-insensitively.
        /// For example the name "Team Foundation Server" matches the short name
        /// "teamfoundationserver". The first match wins, and no match exits with code 1.
        /// </summary>
        private static SourceControlDriver GetScDriver(string shortName)
        {
            SourceControlDriver scDriver = null;
            foreach (SourceControlDriver driver in SourceControlDriverCollection.Instance)
            {
                if (string.Equals(driver.Descriptor.UniqueName.Replace(" ", string.Empty), shortName, StringComparison.InvariantCultureIgnoreCase))
                {
                    scDriver = driver; break;
                }
            }
            if (scDriver == null)
            {
                var msg = string.Format(CultureInfo.CurrentCulture, CliStrings.SourceControlDriverNotFound,
                    shortName);
                throw new CliException(1, msg);
            }
            return scDriver;
        }

        /// <summary>
        /// Prepares the SrcControl singleton from the target's connection info in a fixed order:
        /// implementor, connection string, working folder, then connect. It then resolves the root
        /// folder and narrows it to the project path when one is set. Failures exit with code 1,
        /// except the connect, which exits with 15.
        /// </summary>
        private static ISourceControlFolder GetSourceControlRoot()
        {
            ISCConnectionInfo dbInfo = Commons.CurrentProject.DestinationDatabase.DatabaseInfo;
            if (!SrcControl.Instance.SetActiveSourceControlImplementor(dbInfo.SourceControlType))
            {
                throw new CliException(1, SrcControl.Instance.ErrorMessage);
            }
            SrcControl.Instance.SetConnectionString(dbInfo);
            SrcControl.Instance.SetWorkingFolder(dbInfo.WorkingFolder);
            ConnectToSC();
            var root = SrcControl.Instance.RootFolder;
            if (root == null)
            {
                throw new CliException(1, SrcControl.Instance.ErrorMessage);
            }
            // With a project path, the root found above is replaced by the node at that path,
            // searched without the tree having been expanded.
            if (!string.IsNullOrEmpty(dbInfo.ProjectPath))
            {
                root = SrcControl.Instance.FindRepositoryNodeWhenTreeDoesntExpanded(dbInfo.ProjectPath);
                if (root == null)
                {
                    var msg = string.Format(CultureInfo.CurrentCulture, CliStrings.SourceControlProjectNotFound,
                        dbInfo.ProjectPath);
                    throw new CliException(1, msg);
                }
            }
            return root;
        }

        /// <summary>
        /// Marks the side as a backup source. Backup files come from the switch, and the backup set
        /// is read only together with the files, so a set switch without a files switch changes
        /// nothing.
        /// </summary>
        private static void InitBackup(DatabaseMetadataCatalog cat, DatasourceSwitchSet dss)
        {
            var info = cat.DatabaseInfo;
            info.DiffSourceType = DiffDataSourceType.Backup;

            if (dss.BackupFiles.IsApplied)
            {
                if (dss.BackupSet.IsApplied)
                {
                    cat.BackupSetId = dss.BackupSet.StringValue;
                    info.BackupFiles = dss.BackupFiles.StringArray;
                }
                else
                {
                    info.BackupFiles = dss.BackupFiles.StringArray;
                }
            }
        }

        /// <summary>
        /// Copies the connection switches into the side's info. The local flag records whether any
        /// of the four was applied; only then is the trusted-connection setting recomputed, so a
        /// project's authentication stays as it was when no switch is given.
        /// </summary>
        private static void InitDatabase(DatabaseMetadataCatalog cat, DatasourceSwitchSet dss)
        {
            var info = cat.DatabaseInfo;
            bool something = false;

            info.DiffSourceType = DiffDataSourceType.Database;

            if (dss.ServerName.IsApplied)
            {
                info.ServerName = dss.ServerName.StringValue; something = true;
            }
            if (dss.DatabaseName.IsApplied)
            {
                info.DatabaseName = dss.DatabaseName.StringValue; something = true;
            }
            if (dss.User.IsApplied)
            {
                info.Login = dss.User.StringValue; something = true;
            }
            if (dss.Password.IsApplied)
            {
                info.Password = dss.Password.StringValue; something = true;
            }
            if (something)
            {
                // Trusted connection is used exactly when Login is empty after the switches,
                // whether the login came from a switch or from the loaded project. For example,
                // server and database switches alone leave Windows authentication on.
                info.TrustedConnection = string.IsNullOrEmpty(info.Login);
            }
            // With the Active Directory switch, user and password together select password
            // authentication; any other combination selects integrated. Without the switch the
            // method is left unchanged.
            if (dss.ActiveDirectory.IsApplied)
            {
                if (dss.User.IsApplied && dss.Password.IsApplied)
                {
                    info.AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryPassword;
                }
                else
                {
                    info.AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryIntegrated;
                }
            }
        }

        /// <summary>
        /// Marks the side as a snapshot source. The file name is set only when the switch is
        /// applied, so a project's snapshot path is kept otherwise.
        /// </summary>
        private static void InitSnapshot(DatabaseMetadataCatalog cat, DatasourceSwitchSet dss)
        {
            var info = cat.DatabaseInfo;
            info.DiffSourceType = DiffDataSourceType.Snapshot;

            if (dss.SnapshotFile.IsApplied)
            {
                info.SnapshotFilename = dss.SnapshotFile.StringValue;
            }
        }

        /// <summary>
        /// Backslashes are escaped before quotes; the other order would double the backslash just
        /// added before each quote. For example a\b"c becomes a\\b\"c, and null becomes an empty
        /// string.
        /// </summary>
        private static string Normalize(string s)
        {
            return s?.Replace(@"\", @"\\").Replace(@"""", @"\""") ?? string.Empty;
        }

        /// <summary>
        /// Raised by ScriptExecutor, which passes itself as sender. The handler scans the messages
        /// of the executor's database connection and cancels on the first error it finds.
        /// </summary>
        private static void se_CheckError(object sender, CancelEventArgs e)
        {
            ScriptExecutor se = (ScriptExecutor)sender;
            Database db = se.DB;
            foreach (SQLServerMessage msg in db.SQLServerMessages)
            {
                if (msg.IsError)
                {
                    // The first error message is collected with its continuation lines indented
                    // one tab, and the run is cancelled. Later messages are not looked at.
                    syncExecutionErrors += "\t" + msg.Message.Replace("\r\n", "\r\n\t") + Environment.NewLine;
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Prints the warnings whenever any exist, then lets the warning-handling switch decide.
        /// Only the first matching setting is checked. For example, with abort-on-high and only
        /// medium warnings it returns false and the run goes on.
        /// </summary>
        private bool AbortOnWarnings()
        {
            if (CP.Warnings.Count > 0)
            {
                if (cli.Csc.Verbose)
                {
                    m_outputHelper.OutputWarningsVerbose();
                }
                else
                {
                    m_outputHelper.OutputWarnings();
                }

                if (cli.WarnHandling.HasValueOf(DiffCliProcessor.WarningHandling.AbortOnHighWarnings))
                {
                    if (CP.Warnings.GetWarningsByPriority(WarningPriority.High).Length > 0)
                    {
                        cli.WriteLine(CliStrings.AbortOnHigh);
                        return true;
                    }
                }
                else if (cli.WarnHandling.HasValueOf(DiffCliProcessor.WarningHandling.AbortOnMediumOrHighWarnings))
                {
                    if (CP.Warnings.GetWarningsByPriority(WarningPriority.High).Length > 0 ||
                        CP.Warnings.GetWarningsByPriority(WarningPriority.Medium).Length > 0)
                    {
                        cli.WriteLine(CliStrings.AbortOnMediumOrHigh);
                        return true;
                    }
                }
                else if (cli.WarnHandling.HasValueOf(DiffCliProcessor.WarningHandling.IgnoreWarnings))
                {
                    cli.WriteLine(CliStrings.IgnoreWarnings);
                    cli.WriteLine(" ");
                }
            }
            return false;
        }

        /// <summary>
        /// Decides which object classes the catalog loads. The return value reports whether the
        /// object-type switch was applied.
        /// </summary>
        private bool ApplyBitwiseObjectTypes()
        {
            LoadOption dstLO = CP.Options.Load;
            if (cli.ObjType.IsApplied)
            {
                // The switch is a bitmask of SqlObjClass values. Each class is loaded only when
                // its bit is set. A non-numeric value makes long.Parse throw.
                long allowedTypes = long.Parse(cli.ObjType.StringValue, CultureInfo.InvariantCulture);
                // For example, a switch value of 5 (binary 101) loads the classes whose value
                // shares bit 1 or bit 4 with the mask and skips a class whose value is 2.
                foreach (SqlObjClass soc in CP.Catalog.CollectionsByObjectClass.Keys)
                {
                    dstLO[soc] = (allowedTypes & (long)soc) > 0;
                }
                return true;
            }
            else if (!Commons.RootDiffProject.IsExists)
            {
                // A new project without the switch loads every class. An existing project keeps
                // the load options it was saved with.
                foreach (SqlObjClass soc in CP.Structure.CollectionsByObjectClass.Keys)
                {
                    dstLO[soc] = true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Builds a default map and loads it from the file when the switch is applied. The side
        /// gets this new map in either case, replacing any map already on the project.
        /// </summary>
        void ApplyFolderMapping(CliStringSwitch sw)
        {
            DbTypeToFileNameMap map = ScriptFolderInfo.CreateDbTypeToFileNameMap();
            if (sw.IsApplied)
            {
                try
                {
                    // A missing or malformed map file falls into the catch below and exits with
                    // code 1, with the original exception kept as the inner exception.
                    map.ImportFromFile(sw.StringValue);
                    Message(string.Format(CultureInfo.CurrentCulture, CliStrings.AppliedFolderMappingFile, sw.AppliedName));
                }
                catch (Exception exc)
                {
                    throw new CliException(1, CliStrings.FailedToLoadFolderMapping, exc);
                }
            }
            // The switch instance decides which side the map belongs to. Any switch other than
            // FolderMapping1 sets the target map.
            if (sw == cli.FolderMapping1)
            {
                CP.MapDbTypeToFileName1 = map;
            }
            else
            {
                CP.MapDbTypeToFileName2 = map;
            }
        }

        /// <summary>
        /// Applies the project's selection profile to the catalog. If applying it fails, the run
        /// does not stop: the error is printed as a warning and every object is checked and
        /// compared instead.
        /// </summary>
        private void ApplyIncludes()
        {
            try
            {
                Commons.RootDiffProject.ApplyProfile(CP);
            }
            catch (Exception profileEx)
            {
                cli.WriteWarningLine(profileEx.Message);
                Message(CliStrings.AllObjectsWillBeIncluded);
                CP.Catalog.SetCheck(true);
                CP.Catalog.CompareAll = true;
            }
        }

        /// <summary>
        /// Narrows the objects checked for synchronization using the filter file from the OFS
        /// switch. Import and BuildFilterConditions have to run before CheckCatalogObject.
        /// </summary>
        private void ApplyObjectsFilterSettings()
        {
            if (cli.OFS.IsApplied)
            {
                try
                {
                    objectFilter.Import(cli.OFS.StringValue);
                    objectFilter.BuildFilterConditions();
                    foreach (CatalogObject obj in Commons.CurrentProject.Catalog.Objects)
                    {
                        // The filter can only uncheck objects; it never checks an object that was
                        // unchecked before.
                        if (obj.CheckedForSynchronize)
                        {
                            obj.CheckedForSynchronize = objectFilter.CheckCatalogObject(obj);
                        }
                    }

                    Message(string.Format(CultureInfo.CurrentCulture, CliStrings.AppliedObjectsFilterSettings, cli.OFS.StringValue));
                }
                catch (Exception ex)
                {
                    // Any failure, from a bad path to a bad filter condition, exits with code 1
                    // and keeps the cause as the inner exception.
                    throw new CliException(1, CliStrings.FailedToLoadObjectsFilterSettings, ex);
                }
            }
        }

        /// <summary>
        /// Loads the owner mapping table from an XML file. A missing file exits with code 9; a read
        /// or parse failure exits with code 1 and a fixed message, without the original exception.
        /// </summary>
        private void ApplyOwnersMapping()
        {
            if (!cli.OM.IsApplied)
            {
                return;
            }

            string fn = cli.OM.StringValue;

            if (!File.Exists(fn))
            {
                throw new CliException(9, string.Format(CliStrings.SwitchHasIncorrectValue + " - " + CliStrings.OwnerMappingFileNotFound, cli.OM.AppliedName));
            }
            try
            {
                var xmlData = File.ReadAllText(fn);
                CP.Structure.OwnersMap.OwnersMap = DataXml.DataTableFromXml(xmlData);
            }
            catch
            {
                throw new CliException(1, CliStrings.OwnersMappingHasInvalidFormat);
            }
        }

        /// <summary>
        /// Runs the compare pipeline and returns the exit code. Both output paths are computed and
        /// checked against existing files first, so a file clash without the force switch fails
        /// before any slow reload.
        /// </summary>
        private int BuildScript()
        {
            // The second path stays empty unless a second output type is given, and
            // PrepareToSaveFile skips an empty path.
            string resultsFilepath = OutFilePath(cli.OutType, cli.OutName);
            string resultsFilepath2 = cli.OutType2.IsApplied ? OutFilePath(cli.OutType2, cli.OutName2) : "";
            // result carries the code of the script stage and reportResult the code of the report
            // stage. A nonzero script code is returned ahead of the report code.
            int result = 0;
            int reportResult = 0;
            PrepareToSaveFile(resultsFilepath);
            PrepareToSaveFile(resultsFilepath2);
            if (Commons.RootDiffProject.IsSqlServerProject)
            {
                // The load options have to be set before the catalog reload below, because they
                // decide which object classes are read.
                ApplyBitwiseObjectTypes();
                bool hasIncludes;
                try
                {
                    // Include lists are applied before the reload. A missing or invalid include
                    // file arrives as the private exception and exits with code 16.
                    hasIncludes = LoadIncludes();
                }
                catch (FileNotFoundException fnf)
                {
                    throw new CliException(16, fnf.Message);
                }

                try
                {
                    // Reloads and parses the script-folder structure; parse errors come back
                    // through the out parameter. With the ignore-parsing-errors switch they are
                    // printed and the run goes on, otherwise the run exits with code 1.
                    CP.Structure.ReloadAndParseScriptFolder(true, true, out string parsingError);
                    if (!string.IsNullOrEmpty(parsingError))
                    {
                        if (DiffCliProcessor.IgnoreParsingErrors.IsApplied)
                        {
                            Message(parsingError);
                        }
                        else
                        {
                            throw new CliException(1, parsingError);
                        }
                    }
                }
                catch (SourceControlErrorException sourceEx)
                {
                    throw new CliException(15, sourceEx.Message);
                }

                // The owners filter is saved before ReloadUsers and put back afterwards, but only
                // for a loaded project.
                string owners = CP.Structure.OwnersFilter.AsXml;
                // A false result from ReloadUsers ends the run with code 1 without a message from
                // this method.
                if (!CP.Structure.ReloadUsers())
                {
                    return 1;
                }

                if (cli.PF.IsApplied)
                {
                    CP.Structure.OwnersFilter.AsXml = owners;
                }

                // Without a project file, the include list is treated as an exclude list exactly
                // when the TE switch is given. A loaded project keeps its own setting.
                if (!cli.PF.IsApplied)
                {
                    CP.Options.CommonGeneral.TreatListAsExclude = cli.TE.IsApplied;
                }

                // The owner mapping is applied after the users are reloaded and before the catalog
                // reload.
                ApplyOwnersMapping();

                try
                {
                    CP.SetProgressInfo(clip);

                    // The connection check runs before and after the catalog reload, so a drop
                    // during the long load is reported as code 103.
                    CheckForInternetConnection();
                    // A false result from the catalog reload ends the run with code 1. A thrown
                    // failure maps to a code in the handlers below.
                    if (!CP.Catalog.Reload())
                    {
                        return 1;
                    }

                    CheckForInternetConnection();
                }
                catch (SqlException se)
                {
                    throw new CliException(1, se.Message);
                }
                catch (NotEnoughRightsException ex)
                {
                    // Missing permissions on a side exit with code 21; the other reload failures
                    // exit with code 1.
                    throw new CliException(21, ex.Message);
                }
                catch (InvalidOperationException ioe)
                {
                    throw new CliException(1, ioe.Message);
                }
                catch (ReloadingErrorException rex)
                {
                    throw new CliException(1, rex.Message);
                }

                // The project's own selection profile is used only when includes were loaded from
                // a file, or when a saved project exists and its selection is not ignored.
                var appliedIncludes = hasIncludes || Commons.RootDiffProject.IsExists && !IsIgnoreProjectSelection;
                // For example, a project file run with the ignore switch and no include file skips
                // the profile, so only the switches decide the selection.
                if (appliedIncludes)
                {
                    ApplyIncludes();
                }

                // Include and exclude switches are applied after the profile, so they refine or
                // override what the profile selected.
                cli.ApplyIncludeExclude();

                CheckForInternetConnection();

                var ww = SelsaRen.Common.MergeDiff.Configuration.Configuration.INSTANCE.WordWrap;

                // A failed comparison exits with code 19.
                if (!CP.Catalog.Compare())
                {
                    throw new CliException(19, CliStrings.ErrorDuringCompare);
                }

                // Objects that turned out equal are unchecked before the script and summary
                // stages.
                Commons.RootDiffProject.ResetCheckStateForEqualObjects(CP);

                //set output encoding
                Encoding encoding = Encoding.Unicode;
                // The default is UTF-16 (Encoding.Unicode). The switch can choose the system ANSI
                // code page, UTF-7 or UTF-8 instead.
                if (cli.Encoding.HasValueOf(DiffCliProcessor.Encodings.Ansi))
                {
                    encoding = Encoding.Default;
                }
                else if (cli.Encoding.HasValueOf(DiffCliProcessor.Encodings.UTF7))
                {
                    encoding = Encoding.UTF7;
                }
                else if (cli.Encoding.HasValueOf(DiffCliProcessor.Encodings.UTF8))
                {
                    encoding = Encoding.UTF8;
                }

                // Starts true and is cleared only by the script-folder branch below. It is then
                // recomputed to decide whether the script stage runs.
                var ofs = true;

                CheckForInternetConnection();

                // The comparison summary is printed for every SQL Server comparison, before any
                // object selection for synchronization.
                WriteComparisonSummary();

                if (CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
                    CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    // With a project file, everything is checked only when the project selection
                    // is ignored. Without one, everything is checked only when nothing was checked
                    // so far, so an explicit selection from switches survives.
                    if (cli.PF.IsApplied ? IsIgnoreProjectSelection : CP.Catalog.CountCheckedForSynchronize == 0)
                    {
                        CP.Catalog.SetCheckForSynchronize(true);
                    }

                    // The objects-to-sync switches and the filter file then narrow the checked
                    // set.
                    cli.ApplyObjectsToSync();
                    ApplyObjectsFilterSettings();

                    if (cli.Sync.IsApplied)
                    {
                        // With nothing checked, the run ends here, before any report, with 0 or
                        // the equal-objects code.
                        if (CP.Catalog.CountCheckedForSynchronize == 0)
                        {
                            Message(CliStrings.NoObjectsToSynchronize);
                            Message(" ");
                            return GetObjectsAreEqualCode();
                        }

                        if (CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
                            CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                        {
                            // Both pre-sync safety steps come from the project's synchronization
                            // wizard options. Each needs its flag and a non-empty path.
                            var snapshotFlag = Commons.RootDiffProject.SynchronizationWizardOptions.BackupScriptsBeforeSynchronization
                                               && !string.IsNullOrEmpty(Commons.RootDiffProject
                                                   .SynchronizationWizardOptions.BackupScriptsSnapshotFilePath);

                            var folderCopyFlag = Commons.RootDiffProject.SynchronizationWizardOptions.CopyScriptFolder &&
                                                 !string.IsNullOrEmpty(Commons.RootDiffProject
                                                         .SynchronizationWizardOptions.CopyScriptFolderDirectory);

                            // The separator line is printed once when either step will run.
                            if (snapshotFlag | folderCopyFlag)
                            {
                                Message(" ");
                                Message("-------------------------------------------------------------------------------");
                                Message(" ");
                            }

                            // Snapshot of the target folder taken before it is written, using the
                            // target's folder map. For a source-control target the message names
                            // the working folder.
                            if (snapshotFlag)
                            {
                                Message(
                                    $"Creating a snapshot of a script folder '{(CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ? this.CP.DestinationDatabase.ScriptFolderInfo.FolderPath : CP.DestinationDatabase.DatabaseInfo.WorkingFolder)}':");
                                Core.CreateSnapshot(CP.DestinationDatabase.DatabaseInfo,
                                    Commons.RootDiffProject.SynchronizationWizardOptions.BackupScriptsSnapshotFilePath,
                                    cli.WriteVerboseLine, this.CP.MapDbTypeToFileName2, false, null);

                                Message(
                                    $"\tSnapshot was successfully saved to '{Commons.RootDiffProject.SynchronizationWizardOptions.BackupScriptsSnapshotFilePath}'");
                                Message(" ");
                            }

                            // Copies the target's script folder to the configured backup directory
                            // before the synchronization writes to it.
                            if (folderCopyFlag)
                            {
                                Message(
                                    $"Creating a backup of a script folder '{(CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ? this.CP.DestinationDatabase.ScriptFolderInfo.FolderPath : CP.DestinationDatabase.DatabaseInfo.WorkingFolder)}':");
                                PreSyncOptions.CopyScriptsFolder(Commons.CurrentProject.DestinationDatabase.ScriptFolderInfo.FolderPath,
                                    Commons.RootDiffProject.SynchronizationWizardOptions.CopyScriptFolderDirectory);

                                Message($"\tFolder was successfully copied to '{Commons.RootDiffProject.SynchronizationWizardOptions.CopyScriptFolderDirectory}'");
                                Message(" ");
                            }
                        }

                        // Without an output name, clearing ofs means the script stage below can
                        // run for this target only through the sync-to-database condition.
                        if (!cli.OutName.IsApplied)
                        {
                            ofs = false;
                        }

                        CheckForInternetConnection();
                        // A nonzero result from the folder or source-control synchronization ends
                        // the run before any report is written.
                        int syncResult = SynchronizeToScriptFolder();
                        if (syncResult != 0)
                        {
                            return syncResult;
                        }
                    }
                }
                // The script stage runs whenever a live database is being synchronized, whatever
                // the output type. Otherwise it runs only if a sql, csharp or executable output
                // was asked for and the script-folder branch did not clear ofs.
                ofs = (cli.Sync.IsApplied && CP.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
                      || (ofs && (cli.OutType.HasValueOf(DiffCliProcessor.Formats.sql)
                                  || cli.OutType2.HasValueOf(DiffCliProcessor.Formats.sql)
                                  || cli.OutType.HasValueOf(DiffCliProcessor.Formats.csharp)
                                  || cli.OutType2.HasValueOf(DiffCliProcessor.Formats.csharp)
                                  || cli.OutType.HasValueOf(DiffCliProcessor.Formats.net_executable)
                                  || cli.OutType2.HasValueOf(DiffCliProcessor.Formats.net_executable)));
                if (ofs)
                {
                    // Tells GenerateScript whether a script already exists. It is set after the
                    // first output's call, so the second call skips the selection and Synchronize
                    // steps.
                    bool isScriptCreated = false;
                    if (cli.OutType.HasValueOf(DiffCliProcessor.Formats.sql)
                        || cli.OutType.HasValueOf(DiffCliProcessor.Formats.net_executable)
                        || cli.OutType.HasValueOf(DiffCliProcessor.Formats.csharp))
                    {
                        CheckForInternetConnection();
                        // The first output builds the script, and a package from it when the type
                        // asks for one.
                        result = GenerateScript(cli.OutType, resultsFilepath, encoding, isScriptCreated);
                        isScriptCreated = true;
                    }

                    // The second output runs only if the first returned 0.
                    if (result == 0 && cli.OutType2.IsApplied)
                    {
                        if (cli.OutType2.HasValueOf(DiffCliProcessor.Formats.sql)
                            || cli.OutType2.HasValueOf(DiffCliProcessor.Formats.net_executable)
                            || cli.OutType2.HasValueOf(DiffCliProcessor.Formats.csharp))
                        {
                            result = GenerateScript(cli.OutType2, resultsFilepath2, encoding, isScriptCreated);
                        }
                    }

                    // Synchronizing a live database needs a script file even when no script output
                    // was requested, so one goes to a temporary file. GenerateScript stores the
                    // path in m_outSyncScript for ExecuteSyncScript.
                    if (cli.Sync.IsApplied && !isScriptCreated)
                    {
                        // A throwaway switch with the sql format forces a plain script for the
                        // synchronization, written to a new temporary file.
                        CliEnumSwitch cli2 = new CliEnumSwitch("", "", "", typeof(DiffCliProcessor.Formats), DiffCliProcessor.Formats.sql);
                        result = GenerateScript(cli2, Path.GetTempFileName(), encoding, isScriptCreated);
                    }
                }

                // The sync report reads m_outSyncScript, so it has to come after the script stage.
                // A failed script stage still gets its report written and then returns its code.
                if (cli.SyncReport.IsApplied)
                {
                    reportResult = GenerateSyncReport(cli.SyncReport.StringValue, m_outSyncScript);
                    if (result != 0)
                    {
                        return result;
                    }
                }

                // Code 102 means "nothing to synchronize" when the caller asked for equality to be
                // reported as an error. It returns before any report is written.
                if (cli.ReturnErrorCodeOnEqual.BooleanValue && CP.Catalog.CountCheckedForSynchronize == 0)
                {
                    return DiffErrorCodes.ObjectsAreEqual;
                }

                // The second report first applies the secondary report options, and runs only if
                // the first report returned 0.
                reportResult = GenerateReport(cli.OutType, cli.OutName, encoding);
                if (reportResult == 0 && cli.OutType2.IsApplied)
                {
                    cli.ApplySecondaryReportOptions();
                    reportResult = GenerateReport(cli.OutType2, cli.OutName2, encoding);
                }

                // A script failure wins over a report result, but only after the reports have been
                // attempted.
                if (result != 0)
                {
                    return result;
                }

                // Code 19 has an empty message because ExecuteSyncScript already printed the
                // server errors.
                if (cli.Sync.IsApplied && CP.Catalog.CountCheckedForSynchronize > 0 && ofs)
                {
                    CheckForInternetConnection();
                    // The synchronization summary is printed only when ExecuteSyncScript returns
                    // 0.
                    if (ExecuteSyncScript(m_outSyncScript) == 0)
                    {
                        CreateSynchronizationSummary();
                    }
                    else
                    {
                        throw new CliException(19, "");
                    }
                }
            }
            else
            {
                // For SSIS projects
                //Reload the packages.
                try
                {
                    // SSIS packages are reloaded and compared in one call. Engine failures exit
                    // with code 1.
                    CP.PackageProject.ReloadAndCompare(CP.Options.SSISOptions);
                }
                catch (SsisPackageComparisonEngineException ex)
                {
                    throw new CliException(1, ex.Message);
                }

                Message("Generating report:");
                // SSIS runs write this HTML report whatever output type is given. Without an
                // output name it goes to SSISreport.html.
                var rep = new HtmlSSISReport(Commons.RootDiffProject.ReportSettings.SSIS, null);
                rep.WriteToFile(resultsFilepath);
                Message(string.Format(CultureInfo.InvariantCulture, "\t" + CliStrings.ReportWasSuccessfullyGenerated, resultsFilepath));
                Message(" ");
            }

            // Runs for both project kinds after everything else. It snapshots the source using the
            // source's folder map and passes true and the target's info, where the plain snapshots
            // pass false and null.
            if (cli.DifferentialSnapshotFileName.IsApplied)
            {
                Message("Generating the differential snapshot:");
                Core.CreateSnapshot(CP.SourceDatabase.DatabaseInfo, cli.DifferentialSnapshotFileName.StringValue,
                    cli.WriteVerboseLine, this.CP.MapDbTypeToFileName1, true, this.CP.DestinationDatabase.DatabaseInfo);
                Message("\tThe differential snapshot was successfully generated and saved to '" + cli.DifferentialSnapshotFileName.StringValue + "'");
                Message(" ");
            }

            // Script failures have already returned above, so this is the report stage's code, or
            // 0 when no report ran.
            return reportResult;
        }

        /// <summary>
        /// Probes one side by opening a connection and closing it again.
        /// </summary>
        private void CheckDatabaseConnectionAvailable(DatabaseMetadataCatalog db)
        {
            try
            {
                // Only live database sources that are not connected are probed. Snapshots, backups
                // and folders never count as lost.
                if (db.Connected || db.DatabaseInfo.DiffSourceType != DiffDataSourceType.Database)
                {
                    return;
                }

                // A successful probe closes its connection at once, so the probe leaves nothing
                // open.
                if (db.TryConnect())
                {
                    db.CloseConnection();
                }
                else
                {
                    // The flag is sticky. Once it is set, the next CheckForInternetConnection
                    // throws code 103.
                    m_connectionLost = true;
                }
            }
            catch
            {
                // Any exception from the probe counts as a lost connection instead of leaving this
                // method.
                m_connectionLost = true;
            }
        }

        /// <summary>
        /// Probes both sides, then throws the lost-connection code if a probe failed now or
        /// earlier, or if the network handler set the flag. BuildScript calls it between its slow
        /// stages and before executing the script.
        /// </summary>
        private void CheckForInternetConnection()
        {
            CheckDatabaseConnectionAvailable(this.CP.Database1);
            CheckDatabaseConnectionAvailable(this.CP.Database2);
            if (m_connectionLost)
            {
                throw new CliException(DiffErrorCodes.InternetConnectionIsLost, "Internet connection is lost");
            }
        }

        /// <summary>
        /// Opens or loads one side according to its source type. Script-folder and source-control
        /// sides match no case and stay as their Init methods left them.
        /// </summary>
        private void ConnectToDb(DatabaseMetadataCatalog db)
        {
            IDiffDatabaseInfo info = db.DatabaseInfo;
            switch (info.DiffSourceType)
            {
                // A combined Database|Snapshot source is matched before the single flags so that
                // it connects to nothing here.
                case DiffDataSourceType.Database | DiffDataSourceType.Snapshot:
                    break;
                case DiffDataSourceType.Database:
                case DiffDataSourceType.Snapshot:
                case DiffDataSourceType.Backup:
                    // Only a live database prints the server and database being connected to;
                    // snapshots and backups are loaded silently.
                    if (info.DiffSourceType == DiffDataSourceType.Database)
                    {
                        Message(string.Format(CultureInfo.CurrentCulture, "\t" + CliStrings.ConnectingTo, info.ServerName, info.DatabaseName));
                    }
                    try
                    {
                        // Snapshots and backups are read through ReloadDatasource, while a live
                        // database opens a connection.
                        if (info.DiffSourceType == DiffDataSourceType.Snapshot || info.DiffSourceType == DiffDataSourceType.Backup)
                        {
                            db.ReloadDatasource(true);
                        }
                        else
                        {
                            db.Connect();
                        }
                        switch (info.DiffSourceType)
                        {
                            case DiffDataSourceType.SourceControl:
                            case DiffDataSourceType.Database:
                                Message("\tConnected successfully");
                                break;
                            case DiffDataSourceType.ScriptFolder:
                            case DiffDataSourceType.Snapshot:
                            case DiffDataSourceType.Backup:
                                Message("\tLoaded successfully");
                                break;
                        }
                    }
                    catch (UnsupportedSqlServerException use)
                    {
                        // An unsupported server version exits with code 11. Any other failure
                        // while connecting or loading exits with code 15.
                        throw new CliException(11, use.ConstructProductMessage(null));
                    }
                    catch (Exception ex)
                    {
                        throw new CliException(15, string.Format(CultureInfo.CurrentCulture, CliStrings.ConnectionFailed, ex.Message));
                    }
                    break;
            }
        }

        /// <summary>
        /// Forwards the project's console output to the verbose writer.
        /// </summary>
        private void CP_OnConsoleWriteLine(string msg)
        {
            cli.WriteVerboseLine(msg);
        }

        /// <summary>
        /// Prints a header, the success line, notes on the backup and warnings, totals and a
        /// per-class table. The table is also written to the changes log file.
        /// </summary>
        private void CreateSynchronizationSummary()
        {
            // The time printed is the moment the summary is built, not when execution started.
            DateTime syncTime = DateTime.Now;

            var actions = new List<CliSyncSummary>();

            foreach (var coll in CP.Catalog.CollectionsByObjectClass.Values)
            {
                // Only collections with objects that were compared go into the summary.
                if (coll.Count > 0 && (coll.CompareAll || coll.CountCheckedForComparison > 0))
                {
                    var s = new CliSyncSummary();
                    s.CollectInfo(coll);
                    actions.Add(s);
                }
            }


            Message(" ");
            Message("-------------------------------------------------------------------------------");
            Message("Synchronization summary:");
            Message("-------------------------------------------------------------------------------");
            Message(" ");

            PrintSuccessfulMessage(syncTime);
            if (cli.BU.IsApplied)
            {
                Message(string.Format(CultureInfo.InvariantCulture, "\tBackup: Before the synchronization a backup was created: '{0}'", CP.Backup.BackupFilepath));
                Message(" ");
            }

            if (CP.Warnings != null && CP.Warnings.Count > 0)
            {
                // The label is left-aligned in 15 characters and the count right-aligned in 10.
                // "n0" adds group separators with no decimals in the current culture, for example
                // 1234 as 1,234 under an English culture.
                Message(string.Format(CultureInfo.InvariantCulture, "\t{0, -15} {1, 10}\t\tSee '{2}'", "Warnings:", CP.Warnings.Count.ToString("n0"), Commons.LocalAppWarningsLogFileName));
                Message(" ");
            }
            Message(string.Format(CultureInfo.InvariantCulture, "\t{0, -15} {1, 10}", "Updated:", actions.Sum(o => o.Updated).ToString("n0")));
            Message(string.Format(CultureInfo.InvariantCulture, "\t{0, -15} {1, 10}", "Additional:", actions.Sum(o => o.Added).ToString("n0")));
            Message(string.Format(CultureInfo.InvariantCulture, "\t{0, -15} {1, 10}", "Deleted:", actions.Sum(o => o.Deleted).ToString("n0")));
            // The synchronized count is the sum of updated, added and deleted over all collected
            // classes.
            Message(string.Format(CultureInfo.InvariantCulture, "\t{0, -15} {1, 10}\t\tSee '{2}'", "Synchronized:", actions.Sum(o => o.Updated + o.Added + o.Deleted).ToString("n0"), Commons.LocalAppChangesLogFileName));
            // The script path line is printed only when the script file still exists.
            if (!string.IsNullOrEmpty(Commons.SyncScriptFullFileName) && File.Exists(Commons.SyncScriptFullFileName))
            {
                Message(string.Format(CultureInfo.InvariantCulture, "\t{0, -15} {1, 10}\t\tSee '{2}'", string.Empty, string.Empty, Commons.SyncScriptFullFileName));
            }

            //Write changes
            var summaryBuilder = new StringBuilder();
            summaryBuilder.AppendLine(" ");
            summaryBuilder.AppendLine("-------------------------------------------------------------------------------");
            summaryBuilder.AppendLine("Changes:");
            summaryBuilder.AppendLine(" ");

            // Column layout: object caption left-aligned in 28 characters, each count
            // right-aligned in 16.
            summaryBuilder.AppendLine(string.Format("{0, -28} {1, 16} {2, 16} {3, 16}",
                "Object", "Updated", "Additional", "Deleted"));

            summaryBuilder.AppendLine("-------------------------------------------------------------------------------");

            foreach (var act in actions)
            {
                summaryBuilder.AppendLine(string.Format("{0, -28} {1, 16} {2, 16} {3, 16}",
                    act.SqlObjectCaption, act.Updated.ToString("n0"), act.Added.ToString("n0"), act.Deleted.ToString("n0")));
            }
            summaryBuilder.AppendLine(" ");
            // The totals row formats the sums without "n0", so it shows no group separators.
            summaryBuilder.AppendLine(string.Format("{0, -28} {1, 16} {2, 16} {3, 16}",
                "Total:", actions.Sum(s => s.Updated), actions.Sum(s => s.Added), actions.Sum(s => s.Deleted)));
            summaryBuilder.AppendLine("-------------------------------------------------------------------------------");

            Message(summaryBuilder.ToString());
            // The same table is written to the local changes log file that the summary line points
            // to.
            Commons.WriteToFile(summaryBuilder.ToString(), Commons.LocalAppChangesLogFileName);
        }

        /// <summary>
        /// Executes the synchronization script against a live target. It returns 16 when no script
        /// file exists, 1 when execution fails, and 0 when the script ran or nothing was executed.
        /// </summary>
        private int ExecuteSyncScript(string ofp)
        {
            if (string.IsNullOrEmpty(ofp) || !File.Exists(ofp))
            {
                return 16;
            }
            FileInfo fi = new FileInfo(ofp);
            // Script-folder and source-control targets are written by SynchronizeToScriptFolder,
            // so this path executes nothing for them and returns 0.
            if (cli.Sync.IsApplied && CP.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl && CP.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder)
            {
                // A target that still carries a snapshot file name cannot be synchronized and
                // exits with code 1.
                if (!string.IsNullOrEmpty(CP.DestinationDatabase.DatabaseInfo.SnapshotFilename))
                {
                    throw new CliException(1, strings.CantSyncSnapshot);
                }
                // This branch cannot be reached, because the enclosing condition already excludes
                // these two types.
                if (CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl || CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    throw new CliException(1, CliStrings.SynchronizationNotSupportedIfSourceControl);
                }
                // A backup target cannot be synchronized either and exits with code 1.
                if (CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup)
                {
                    throw new CliException(1, CliStrings.SynchronizationNotSupportedIfBackup);
                }
                if (CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
                {
                    // The metadata connection is forced closed first, so the executor is the only
                    // one holding the target.
                    CP.DestinationDatabase.CloseConnectionForce();
                }
                // The field is static and se_CheckError appends to it, so it has to be cleared
                // before each execution.
                syncExecutionErrors = string.Empty;
                // The executor runs the pre-processing, main and post-processing scripts against
                // the target's connection info.
                var se = new ScriptExecutor(Commons.RootDiffProject, CP, ofp);
                try
                {
                    // CheckError records the first server error and cancels the run. OnCliOutput
                    // forwards the executor's output as messages.
                    se.CheckError += se_CheckError;
                    se.OnCliOutput += se_OnCliOutput;
                    CheckForInternetConnection();
                    bool scriptExecutedSuccess = se.ExecuteFullScriptFromFile(CP.DestinationDatabase.DatabaseInfo);

                    // Execution results are saved before the failure check, so the file is written
                    // whether or not the script succeeded.
                    if (cli.ExecutionResultsPath.IsApplied)
                    {
                        try
                        {
                            Message("\tGenerating execution results output file");
                            ExecutionResultsReporter.SaveResults(se.ServerMsgs, cli.ExecutionResultsPath.StringValue);
                            Message("\tExecution results were successfully saved to '" + cli.ExecutionResultsPath.StringValue + "'");
                            Message(" ");
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }

                    // On failure the stage name and the collected server errors are printed, and 1
                    // is returned to BuildScript.
                    if (!scriptExecutedSuccess)
                    {
                        Message(" ");
                        // CurrentStep tells which stage failed. Anything other than PreScript or
                        // Script is reported as post-processing.
                        string scriptType = se.CurrentStep == ScriptExecutor.ScriptOrder.PreScript
                            ? "pre-processing"
                            : se.CurrentStep == ScriptExecutor.ScriptOrder.Script
                                ? "synchronization"
                                : "post-processing";

                        Message(
                            $"\t{string.Format(strings.ExecutionFinished, scriptType, "with errors")}{Environment.NewLine}{syncExecutionErrors}");
                        return 1;
                    }
                }
                finally
                {
                    se.CheckError -= se_CheckError;
                }
            }
            return 0;
        }

        /// <summary>
        /// Writes a text report: each dependent object's name, then each resolved dependency
        /// indented by one tab, then a blank line. A write failure is logged and returns false,
        /// which only leaves out the success message.
        /// </summary>
        private bool CreateDependenciesReport(string filePath)
        {
            var objects = new List<CatalogObjectWithDependencies>();

            var builder = new StringBuilder();

            foreach (CatalogObject co in Commons.CurrentProject.Structure.DependentObjects)
            {
                objects.Add(new CatalogObjectWithDependencies(co));
            }

            foreach (var obj in objects)
            {
                builder.AppendLine(obj.Name);

                foreach (DependentObject dep in obj.Dependencies)
                {
                    // Dependencies whose Object is null are skipped.
                    if (dep.Object != null)
                    {
                        builder.AppendLine("\t" + FormatString(dep));
                    }
                }

                builder.AppendLine("");
            }

            try
            {
                File.WriteAllText(filePath, builder.ToString());
                return true;
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
                return false;
            }
        }

        /// <summary>
        /// Pads the dependency type to 14 characters. For example "Table" becomes "Table" plus nine
        /// spaces, then a space and the name. Longer types are kept whole, because PadRight never
        /// cuts.
        /// </summary>
        private string FormatString(DependentObject dep)
        {
            const int DepTypeWidth = 14;
            const char Filler = ' ';
            var str = dep.DependencyType.PadRight(DepTypeWidth, Filler)
                             + " " + dep.Name;
            return str;
        }

        /// <summary>
        /// Writes the source side into the folder named by the second side's script-folder switch,
        /// creating it when missing. A non-empty folder without force returns 1; other failures
        /// exit with OutputFileCreatingFailed.
        /// </summary>
        private int ExportToScriptFolder(IDatabaseInfo dbi)
        {
            var folderPath = cli.DatasourceSwitches2.ScriptFolder.StringValue;

            Message(" ");
            Message("Exporting to a script folder:");
            try
            {
                if (Directory.Exists(folderPath))
                {
                    var folder = new DirectoryInfo(folderPath);
                    // A non-empty target folder is refused without the force switch. With it, the
                    // export writes into the existing contents.
                    if (folder.GetFileSystemInfos().Length > 0 && !cli.csc.ForceOverwrite)
                    {
                        var str = string.Format(CultureInfo.CurrentCulture, CliStrings.ExportToScriptFolderFailed, folderPath);
                        Message(str);
                        Message(string.Format(CultureInfo.CurrentCulture, strings.SelectedFolderIsNotEmpty, folder.FullName));
                        return 1;
                    }
                }
                else
                {
                    Directory.CreateDirectory(folderPath);
                    Message("\tThe directory '" + folderPath + "' has been created");
                }

                // The exporter writes with the target folder map and reports progress through the
                // command-line sink.
                ScriptExporter ex = new ScriptExporter(CP, dbi, folderPath, this.CP.MapDbTypeToFileName2, clip);
                ex.Export();

                if (!string.IsNullOrEmpty(ex.Warnings))
                {
                    Message(ex.Warnings);
                }
                Message("\t" + strings.DatabaseSuccessfullyExportedToScriptFolder + " '" + folderPath + "'");
            }
            catch (Exception err)
            {
                var str = string.Format(CultureInfo.CurrentCulture, CliStrings.ExportToScriptFolderFailed, folderPath);
                throw new CliException(DiffErrorCodes.OutputFileCreatingFailed, str, err);
            }
            return 0;
        }

        /// <summary>
        /// Exports the source side into a source-control repository described by the second-side
        /// switches. Every failure prints a message and returns 1 instead of throwing.
        /// </summary>
        private int ExportToSourceControl(IDatabaseInfo dbSource)
        {
            var folderPath = cli.DatasourceSwitches2.ScFolder.StringValue;
            // When no working folder is given, the export uses the shared temporary export folder.
            if (string.IsNullOrEmpty(folderPath))
            {
                folderPath = SrcControl.SourceControlTempFolderExport;
            }
            try
            {
                if (Directory.Exists(folderPath))
                {
                    var folder = new DirectoryInfo(folderPath);
                    if (folder.GetFileSystemInfos().Length > 0 && !cli.csc.ForceOverwrite)
                    {
                        Message(strings.ExportToSCFailed);
                        Message(string.Format(CultureInfo.CurrentCulture, strings.SelectedFolderIsNotEmpty, folder.FullName));
                        return 1;
                    }
                }
                else
                {
                    Directory.CreateDirectory(folderPath);
                }

                // A driver-name failure from GetScDriver is caught by the outer handler as well,
                // so it also returns 1 rather than its own exit code.
                SourceControlDriver scDriver = GetScDriver(cli.SCT2.Value.ToString());

                if (!SrcControl.Instance.SetActiveSourceControlImplementor(scDriver.Descriptor.UniqueName))
                {
                    Message(strings.ExportToSCFailed + Environment.NewLine + SrcControl.Instance.ErrorMessage);
                    return 1;
                }

                try
                {
                    // A fresh session object carries the source-control connection settings. Only
                    // the fields set below come from the switches.
                    var dbInfo = new DiffSession();
                    ISCConnectionInfo scInfo = dbInfo;

                    scInfo.WorkingFolder = folderPath;
                    scInfo.SourceControlType = scDriver.Descriptor.UniqueName;

                    // The user name is always copied from its switch; the password only when its
                    // switch is applied.
                    scInfo.UserName = cli.SCU2.StringValue;
                    if (cli.SCP2.IsApplied)
                    {
                        scInfo.Password = cli.SCP2.StringValue;
                    }

                    // Subversion, Git and Mercurial take the server from the repository switch.
                    // TFS and Perforce below take it from the server switch.
                    if (scInfo.SourceControlType.Equals("subversion", StringComparison.InvariantCultureIgnoreCase) ||
                        scInfo.SourceControlType.Equals("git", StringComparison.InvariantCultureIgnoreCase) ||
                        scInfo.SourceControlType.Equals("mercurial", StringComparison.InvariantCultureIgnoreCase))
                    {
                        scInfo.Server = cli.SCR2.StringValue;
                        if (cli.SCJ2.IsApplied)
                        {
                            scInfo.ProjectPath = cli.SCJ2.StringValue.Trim();
                        }
                        else
                        {
                            // "$" stands for the repository root when no project path is given.
                            scInfo.ProjectPath = "$";
                        }
                    }
                    if (scInfo.SourceControlType.Equals("team foundation server", StringComparison.InvariantCultureIgnoreCase))
                    {
                        scInfo.Server = cli.SCS2.StringValue;
                        if (cli.SCJ2.IsApplied)
                        {
                            scInfo.ProjectPath = cli.SCJ2.StringValue.Trim();
                        }
                        else
                        {
                            scInfo.ProjectPath = "$";
                        }
                    }
                    if (scInfo.SourceControlType.Equals("perforce", StringComparison.InvariantCultureIgnoreCase))
                    {
                        scInfo.Server = cli.SCS2.StringValue;
                        // For Perforce the project switch carries the workspace and the repository
                        // switch carries the depot.
                        scInfo.Workspace = cli.SCJ2.StringValue.Trim();
                        scInfo.Depot = cli.SCR2.StringValue.Trim();
                    }

                    SrcControl.Instance.SetConnectionString(scInfo);
                    SrcControl.Instance.SetWorkingFolder(scInfo.WorkingFolder);
                    // The exporter writes into the working folder derived from the session
                    // settings, using the target folder map.
                    var ex = new SourceControlExporter(CP, dbSource, DiffSession.GetWorkingFolder(scInfo), this.CP.MapDbTypeToFileName2, clip);
                    // The exporter connects with the session settings before Export runs.
                    ex.Connect(dbInfo);

                    ex.Export();
                    if (!string.IsNullOrEmpty(ex.Warnings))
                    {
                        Message(ex.Warnings);
                    }
                    Message(strings.DatabaseSuccessfullyExportedToSourceControl);

                    return 0;
                }
                finally
                {
                    // Disconnects even when the export throws. The outer catch turns every failure
                    // into code 1 instead of an exception.
                    SrcControl.Instance.Disconnect();
                }
            }
            catch (Exception exc)
            {
                Message(strings.ExportToSCFailed + Environment.NewLine + exc.Message);
                return 1;
            }
        }

        /// <summary>
        /// Writes one report output. Database export and the SQL comparison script are handled
        /// first and return; the other report formats write one file. Output types that are not
        /// reports, such as sql or csharp, return 0 without writing.
        /// </summary>
        private int GenerateReport(CliEnumSwitch outType, CliStringSwitch outFile, Encoding enc)
        {
            bool htmlType = outType.HasValueOf(DiffCliProcessor.Formats.html);
            bool simpleHtmlType = outType.HasValueOf(DiffCliProcessor.Formats.html_simple);
            bool sourceHtmlType = outType.HasValueOf(DiffCliProcessor.Formats.html_schema_source);
            bool destHtmlType = outType.HasValueOf(DiffCliProcessor.Formats.html_schema_destination);
            bool xmlType = outType.HasValueOf(DiffCliProcessor.Formats.xml);
            bool excelType = outType.HasValueOf(DiffCliProcessor.Formats.excel);
            bool databaseType = outType.HasValueOf(DiffCliProcessor.Formats.database);
            bool sqlType = outType.HasValueOf(DiffCliProcessor.Formats.sql_compare_results);

            if (databaseType)
            {
                try
                {
                    Message(" ");
                    Message("Exporting comparison results to database:");

                    // A trusted connection is used when both the user name and the password
                    // switches are empty.
                    var session = new CurrentSession(cli.ExportToDbServerName.StringValue
                        , cli.ExportToDbDatabaseName.StringValue
                        , string.IsNullOrEmpty(cli.ExportToDbUsername.StringValue) && (string.IsNullOrEmpty(cli.ExportToDbPassword.StringValue))
                        , cli.ExportToDbUsername.StringValue
                        , cli.ExportToDbPassword.StringValue);

                    var comparisonExporter = new SqlScriptExporter(Commons.RootDiffProject, CP, session);
                    comparisonExporter.ExportToDatabase();

                    Message($"\tExporting to database [{cli.ExportToDbServerName.StringValue}].[{cli.ExportToDbDatabaseName.StringValue}] was successfully finished");

                    return 0;
                }
                catch (Exception e)
                {
                    // Failures of the database export are printed and logged and return 1 instead
                    // of throwing.
                    Message(e.Message);
                    Logger.Exception(e);
                    return 1;
                }
            }
            else if (sqlType)
            {
                try
                {
                    Message(" ");
                    Message("Exporting comparison results to SQL script:");

                    // The path is computed again here, with tags expanded, instead of reusing the
                    // one prepared in BuildScript.
                    var filePath = OutFilePath(outType, outFile);
                    SqlScriptExporter.Export(filePath);
                    Message($"\tThe SQL script was successfully saved to '{filePath}' ");

                    return 0;
                }
                catch (Exception ex)
                {
                    Message(ex.Message);
                    Logger.Exception(ex);
                    return 1;
                }
            }
            else
            {
                if (simpleHtmlType || xmlType || htmlType || excelType || sourceHtmlType || destHtmlType)
                {
                    //if this is the 2nd report output then don't need to print "Generating report(s):"
                    if (outType.FullName == "output_type")
                    {
                        Message("Generating report(s):");
                    }

                    string fp = OutFilePath(outType, outFile);
                    // Checked again because the path is computed afresh here. An existing file
                    // without force exits with code 16.
                    PrepareToSaveFile(fp);
                    // Used only to print the full path once the report has been written.
                    FileInfo fi = new FileInfo(fp);
                    string rt = GetReportType(outType);
                    Message(string.Format(CultureInfo.CurrentCulture, "\t" + CliStrings.SavingTheContentTo, rt));

                    // Only one reporter runs. When a switch carries several formats, the order of
                    // these checks decides which one is written.
                    if (excelType)
                    {
                        // The Excel report takes the author and legal headers from the script
                        // header options.
                        ExportExcel rep = new ExportExcel(CP, Commons.RootDiffProject.ReportSettings.Excel, CP.Options.ScriptHeader.AuthorHeader, CP.Options.ScriptHeader.LegalHeader);
                        rep.Write(fp);
                    }
                    else if (xmlType)
                    {
                        XmlReporter rep = new XmlReporter(Commons.RootDiffProject.ReportSettings.Xml);
                        rep.Write(fp, enc);
                    }
                    else if (simpleHtmlType)
                    {
                        HtmlReporter rep = new HtmlReporter(Commons.RootDiffProject.ReportSettings.StructurePlainHtml, null);
                        rep.WriteToFile(fp, enc);
                    }
                    else if (htmlType)
                    {
                        HtmlReporterDetailed rep = new HtmlReporterDetailed(Commons.RootDiffProject.ReportSettings.StructureDetailedHtml, null);
                        rep.WriteToFile(fp, enc);
                    }
                    else if (destHtmlType)
                    {
                        // The destination schema report passes false and the source report below
                        // passes true; both use the same structure settings.
                        HtmlStructureReporter rep = new HtmlStructureReporter(Commons.RootDiffProject.ReportSettings.StructureHtml, null, false);
                        rep.WriteToFile(fp, enc);
                    }
                    else if (sourceHtmlType)
                    {
                        HtmlStructureReporter rep = new HtmlStructureReporter(Commons.RootDiffProject.ReportSettings.StructureHtml, null, true);
                        rep.WriteToFile(fp, enc);
                    }

                    Message(string.Format(CultureInfo.InvariantCulture, "\t" + CliStrings.ReportWasSuccessfullyGenerated, fi.FullName));
                    Message(" ");
                }
                return 0;
            }
        }

        /// <summary>
        /// Builds the synchronization script and, for package types, a C# solution or executable
        /// from it. It returns 0, the equal-objects code, or 17 when warnings abort; I/O and
        /// permission failures exit with code 16.
        /// </summary>
        private int GenerateScript(CliEnumSwitch outType, string ofp, Encoding enc, bool isScriptCreated)
        {
            var result = 0;
            // Only plain sql output writes the script straight to the target path. Package outputs
            // build from a temporary script file, or from the script of the previous call.
            var tmpFile = outType.HasValueOf(DiffCliProcessor.Formats.sql) ? ofp
                : (isScriptCreated ? m_outSyncScript : Path.GetTempFileName());

            // When isScriptCreated is true, the script from the previous call is reused
            // (m_outSyncScript and the check states stay as they are). Only the package step runs.
            if (!isScriptCreated)
            {
                // Same selection rule as the script-folder branch of BuildScript, then the same
                // switch and filter narrowing.
                if (cli.PF.IsApplied ? IsIgnoreProjectSelection : CP.Catalog.CountCheckedForSynchronize == 0)
                {
                    CP.Catalog.SetCheckForSynchronize(true);
                }

                cli.ApplyObjectsToSync();
                ApplyObjectsFilterSettings();

                if (CP.Catalog.CountCheckedForSynchronize == 0)
                {
                    // With a project file and objects that differ, the message says none were
                    // checked rather than that nothing differs.
                    if (cli.PF.IsApplied && CP.Catalog.CountDiffer > 0)
                    {
                        Message(CliStrings.NoCheckedObjectsForSync);
                    }
                    else
                    {
                        Message(CliStrings.NoObjectsToSynchronize);
                    }
                    Message(" ");
                    return GetObjectsAreEqualCode();
                }

                // A backup is taken only before a real synchronization. Generating a script alone
                // never makes one.
                if (!cli.Sync.IsApplied)
                {
                    CP.Options.Backup = false;
                }

                try
                {
                    // The snapshot and the rollback script are made before the script is generated
                    // whenever the project options ask for them, with or without the Sync switch.
                    if (Commons.CurrentProjectOptions.CreateSnapshotPriorSync)
                    {
                        Message($"Creating a snapshot of a target database '{CP.Database2.DatabaseInfo.DatabaseName}':");

                        PreSyncOptions.CreateSnapshot();

                        Message($"\tSnapshot was successfully saved to '{Path.Combine(Commons.CurrentProjectOptions.SnapshotFilePath, Commons.CurrentProjectOptions.SnapshotFileName)}'");
                    }

                    if (Commons.CurrentProjectOptions.CreateRollbackScriptPriorSync)
                    {
                        Message(" ");
                        Message($"Creating a rollback script:");

                        PreSyncOptions.CreateRollbackScript();

                        Message($"\tRollback script was successfully saved to '{Path.Combine(Commons.CurrentProjectOptions.RollbackScriptFilePath, Commons.CurrentProjectOptions.RollbackScriptFileName)}'");
                        Message(" ");
                    }

                    // Writes the synchronization script to tmpFile. A false result exits with code
                    // 1.
                    if (!CP.Catalog.Synchronize(tmpFile, enc, false))
                    {
                        Message(" ");
                        throw new CliException(1, "Error during sync script generation");
                    }

                    // The dependencies report and the actions summary are written after the script
                    // exists. A failed dependencies write only leaves out its success message.
                    if (cli.DependenciesOutputPath.IsApplied)
                    {
                        Message("\tGenerating dependencies output file");

                        if (CreateDependenciesReport(cli.DependenciesOutputPath.StringValue))
                        {
                            Message("\tDependencies output file was successfully saved to '" + cli.DependenciesOutputPath.StringValue + "'");
                        }
                    }

                    if (cli.ActionsOutputPath.IsApplied)
                    {
                        string fileFullName = cli.ActionsOutputPath.StringValue;
                        // The actions messages are printed only when SaveSummariesToFile returns
                        // true.
                        if (Commons.CurrentProject.Summaries.SaveSummariesToFile(fileFullName) == true)
                        {
                            Message("\tGenerating actions summary output file");
                            Message("\tActions during the synchronization were successfully saved to '" + fileFullName + "'");
                            Message(" ");
                        }
                    }

                    // Stored before the warning check, so the script path is known even when the
                    // run stops with code 17.
                    m_outSyncScript = tmpFile;
                    // Warnings abort only before synchronizing; code 17 stops the run before
                    // anything executes.
                    if (cli.Sync.IsApplied && AbortOnWarnings())
                    {
                        return 17;
                    }
                }
                catch (IOException ioe)
                {
                    throw new CliException(16, ioe.Message);
                }
                catch (UnauthorizedAccessException uae)
                {
                    string msg = uae.Message + ". Try to run command prompt as administrator";
                    throw new CliException(16, msg);
                }
                catch (EOpenFileStreamException ex)
                {
                    throw new CliException(16, ex.Message);
                }
            }
            // The "Generating package(s)" header is printed once per run, even when both outputs
            // are packages.
            if (!m_isPackageAlreadyGenerated)
            {
                if (outType.HasValueOf(DiffCliProcessor.Formats.csharp) || outType.HasValueOf(DiffCliProcessor.Formats.net_executable))
                {
                    Message("Generating package(s):");
                    this.m_isPackageAlreadyGenerated = true;
                }
            }
            // The solution is named after the output file without its extension and saved in the
            // output file's directory, with tmpFile as its script.
            if (outType.HasValueOf(DiffCliProcessor.Formats.csharp))
            {
                Message("\tGenerating C# solution");
                var solutionName = Path.GetFileNameWithoutExtension(ofp);
                var solution = new Solution(solutionName, tmpFile, true, this.CP, false);

                solution.Path = Path.GetDirectoryName(ofp);

                solution.Save();

                try
                {
                    var fi = new FileInfo(Path.Combine(solution.Path, solutionName + ".sln"));
                    Message(string.Format(CultureInfo.CurrentCulture, "\tThe C# solution was successfully generated and saved to '{0}'", fi.FullName));
                    Message(" ");
                    // Errors while printing the path or opening the solution are ignored; the
                    // solution has already been saved.
                    if (CP.Options.Package.OpenProjectInVs)
                    {
                        Process.Start(fi.FullName);
                    }
                }
                catch
                {
                }
                return result;
            }
            else if (outType.HasValueOf(DiffCliProcessor.Formats.net_executable))
            {
                // Same steps as the C# branch, with different solution flags, followed by a
                // compile to the output path.
                Message("\tGenerating executable installer");
                var solutionName = Path.GetFileNameWithoutExtension(ofp);
                var solution = new Solution(solutionName, tmpFile, false, this.CP, true);

                solution.Path = Path.GetDirectoryName(ofp);

                solution.Save();

                try
                {
                    // A compile error exits with code 1.
                    solution.Compile(true, ofp);
                }
                catch (CompileException ex)
                {
                    throw new CliException(1, ex.Message);
                }
                try
                {
                    var fi = new FileInfo(Path.Combine(solution.Path, solutionName + ".exe"));
                    Message(string.Format(CultureInfo.CurrentCulture, "\tExecutable installer was successfully generated and saved to '{0}'", fi.FullName));
                    Message(" ");
                    // Launching the installer is optional, and errors while printing or launching
                    // are ignored.
                    if (CP.Options.Package.RunInstaller)
                    {
                        Process.Start(fi.FullName);
                    }
                }
                catch
                {
                }

                return result;
            }
            return result;
        }

        int GenerateSyncReport(string path, string script)
        {
            // Writes the warnings as XML and the planned script as HTML into the folder given by
            // the switch; existing files need the force switch.
            var warnPath = Path.Combine(path, "SynchronizationWarnings.xml");
            PrepareToSaveFile(warnPath);
            CP.Warnings.ExportToXml(warnPath);
            var syncPath = Path.Combine(path, "SynchronizationPlan.html");
            PrepareToSaveFile(syncPath);
            var writer = new HtmlSynchronizeReporter(null, script);
            writer.WriteToFile(syncPath);
            Message(CliStrings.ReportWasSuccessfullyGenerated);
            // Returns 0; a failure shows up as an exception instead, for example code 16 from
            // PrepareToSaveFile when a file exists without the force switch.
            return 0;
        }

        /// <summary>
        /// 0 unless the caller asked for equal objects to be reported with the ObjectsAreEqual
        /// code.
        /// </summary>
        int GetObjectsAreEqualCode()
        {
            if (cli.ReturnErrorCodeOnEqual.BooleanValue)
            {
                return DiffErrorCodes.ObjectsAreEqual;
            }
            return 0;
        }

        /// <summary>
        /// Later checks overwrite earlier ones, so with several flags the last match wins (Excel
        /// over XML over the HTML types). The result is empty when nothing matches.
        /// </summary>
        string GetReportType(CliEnumSwitch outType)
        {
            string rt = string.Empty;
            if (outType.HasValueOf(DiffCliProcessor.Formats.html))
            {
                rt = "HTML";
            }
            if (outType.HasValueOf(DiffCliProcessor.Formats.html_simple))
            {
                rt = "simple HTML";
            }
            if (outType.HasValueOf(DiffCliProcessor.Formats.html_schema_source))
            {
                rt = "HTML schema source";
            }
            if (outType.HasValueOf(DiffCliProcessor.Formats.html_schema_destination))
            {
                rt = "HTML schema destination";
            }
            if (outType.HasValueOf(DiffCliProcessor.Formats.xml))
            {
                rt = "XML";
            }
            if (outType.HasValueOf(DiffCliProcessor.Formats.excel))
            {
                rt = "Excel";
            }
            return rt;
        }

        /// <summary>
        /// Picks the export target from the second side's switches in a fixed order: snapshot, then
        /// script folder, then source control. With none of them the run exits with code 7.
        /// </summary>
        int HandleDatasourceExport()
        {
            if (cli.DatasourceSwitches2.SnapshotFile.IsApplied)
            {
                // The snapshot is made from the source side, using the source folder map.
                return MakeSnapshot(ConnectionIndex.Master, cli.DatasourceSwitches2.SnapshotFile.StringValue);
            }
            if (cli.DatasourceSwitches2.ScriptFolder.IsApplied)
            {
                return ExportToScriptFolder(CP.Databases(ConnectionIndex.Master).DatabaseInfo);
            }

            if (cli.DatasourceSwitches2.ScType != null && cli.DatasourceSwitches2.ScType.IsApplied)
            {
                return ExportToSourceControl(CP.Databases(ConnectionIndex.Master).DatabaseInfo);
            }

            throw new CliException(7, CliStrings.DestinationDataSourceForExportNotSpecified);
        }

        /// <summary>
        /// Builds a package connection from one side's SSIS switches and assigns it as the master
        /// or the target connection.
        /// </summary>
        private void InitDatasource(PackageProject project, SSISDatasourceSwitchSet dss, bool destDataSource)
        {
            SSISConnection connect = null;
            if (dss.SwitchIncludeFilePackages.IsApplied)
            {
                connect = new FileSSISConnection();
                dss.InitPackageFiles(connect as FileSSISConnection);
            }
            if (dss.SwitchIncludeSqlServerPackages.IsApplied)
            {
                connect = new SQLServerSSISConnection();
                dss.InitSqlServerPackages(connect as SQLServerSSISConnection);
            }
            if (dss.SwitchIncludeSSISDBCatalogPackages.IsApplied)
            {
                connect = new SSISDBCatalogSSISConnection();
                dss.InitSSISDBCatalogPackages(connect as SSISDBCatalogSSISConnection);
            }
            if (dss.SwitchIncludeSsisPackages.IsApplied)
            {
                connect = new SSISServerSSISConnection();
                dss.InitSsisPackages(connect as SSISServerSSISConnection);
            }
            if (dss.SwitchIncludeSSISProjectPackages.IsApplied)
            {
                connect = new SSISProjectConnection();
                dss.InitSSISProjectPackages(connect as SSISProjectConnection);
            }

            // When several package switches are applied, the last one checked wins. When none is
            // applied, the project keeps its current connection.
            if (connect != null)
            {
                if (destDataSource)
                {
                    project.ConnectionTarget = connect;
                }
                else
                {
                    project.ConnectionMaster = connect;
                }
            }
        }

        /// <summary>
        /// Takes the source type from the switches, with Database as the fallback.
        /// </summary>
        private void InitDatasource(DatabaseMetadataCatalog cat, DatasourceSwitchSet dss, bool destDataSource)
        {
            InitDatasource(cat, dss, dss.GetSourceTypeFromSwitches(DiffDataSourceType.Database), destDataSource);
        }

        /// <summary>
        /// Configures one side by source type and then connects it. A combined Database|Snapshot
        /// type and unlisted types return without configuring or connecting.
        /// </summary>
        private void InitDatasource(DatabaseMetadataCatalog cat, DatasourceSwitchSet dss, DiffDataSourceType type, bool destDataSource)
        {
            switch (type)
            {
                default:
                    return;
                case DiffDataSourceType.Database:
                    InitDatabase(cat, dss);
                    break;
                case DiffDataSourceType.ScriptFolder:
                    InitScriptFolder(cat, dss, destDataSource);
                    break;
                case DiffDataSourceType.Snapshot:
                    InitSnapshot(cat, dss);
                    break;
                case DiffDataSourceType.SourceControl:
                    InitSourceControl(cat, dss, destDataSource);
                    break;
                case DiffDataSourceType.Backup:
                    InitBackup(cat, dss);
                    break;
                case DiffDataSourceType.Database | DiffDataSourceType.Snapshot:
                    return;
            }
            // When exporting from a loaded project, the destination is only configured and not
            // connected, because the export writes to it.
            if (cli.PF.IsApplied && cli.ExportDatasource.IsApplied && destDataSource)
            {
                return;
            }
            ConnectToDb(cat);
        }

        /// <summary>
        /// Sets the side up as a script folder. The project's collation and level are saved first,
        /// the folder's settings file is read, the saved values are put back for a loaded project,
        /// and switches override last.
        /// </summary>
        private void InitScriptFolder(DatabaseMetadataCatalog cat, DatasourceSwitchSet dss, bool destDataSource)
        {
            var info = cat.DatabaseInfo;
            info.DiffSourceType = DiffDataSourceType.ScriptFolder;

            string collation = info.DefaultCollation;
            ScriptCompatibilityLevel clevel = info.CompatibilityLevel;

            if (dss.ScriptFolder.IsApplied)
            {
                info.LocalScriptPath = dss.ScriptFolder.StringValue;
            }
            string scollation, server, db;
            ScriptCompatibilityLevel sclevel;
            DatabaseSettingsInfo.Load(info.LocalScriptPath, out scollation, out sclevel, out server, out db);

            info.DefaultCollation = scollation;
            info.CompatibilityLevel = sclevel;

            // A loaded project keeps its own collation and level over what the folder's settings
            // file says. Explicit switches below still override both.
            if (cli.PF.IsApplied)
            {
                // For example: project collation A, settings file B, collation switch C gives C.
                // Without the switch, a loaded project gives A and a switch-only run gives B.
                info.DefaultCollation = collation;
                info.CompatibilityLevel = clevel;
            }

            if (dss.Collation.IsApplied)
            {
                info.DefaultCollation = dss.Collation.StringValue;
            }
            if (dss.CompatibilityLevel.IsApplied)
            {
                info.CompatibilityLevel = GetCompatibilityLevel(dss.CompatibilityLevel);
            }
            // A destination folder needs Sync or an output type; VerifyScriptFolderOptions checks
            // that before the folder is initialized.
            if (destDataSource)
            {
                VerifyScriptFolderOptions();
            }
            // InitSF runs before the data source initialization; both run after the path and
            // settings are final.
            cat.InitSF();
            cat.InitializeScriptFolderDataSource();
        }

        /// <summary>
        /// Sets the side up as a source-control working folder. The driver and its unique name
        /// decide how the project, repository and server switches are read.
        /// </summary>
        private void InitSourceControl(DatabaseMetadataCatalog cat, DatasourceSwitchSet dss, bool destDataSource)
        {
            var info = cat.DatabaseInfo;
            info.DiffSourceType = DiffDataSourceType.SourceControl;
            // The side's info is used through its source-control interface for all the settings
            // below.
            var scInfo = (ISCConnectionInfo)info;

            // Only native source-control drivers are supported here.
            if (!scInfo.IsNative)
            {
                string msg = CliStrings.MSSCCICompliantNotSupported;
                throw new CliException(1, msg);
            }

            if (destDataSource) VerifyScriptFolderOptions();

            if (dss.ScFolder.IsApplied)
            {
                scInfo.WorkingFolder = dss.ScFolder.StringValue;
            }

            SourceControlDriver driver;

            // A type switch looks the driver up by short name; otherwise the type stored in the
            // info is looked up directly in the driver collection.
            if (dss.ScType != null && dss.ScType.IsApplied)
            {
                string shortName = dss.ScType.Value.ToString();
                driver = GetScDriver(shortName);
            }
            else
            {
                SourceControlDriverCollection.Instance.TryGetValue(info.SourceControlType, out driver);
            }

            if (driver == null)
            {
                var msg = string.Format(CultureInfo.CurrentCulture, CliStrings.SourceControlDriverNotFound,
                    info.SourceControlType);
                throw new CliException(1, msg);
            }

            // The stored type is replaced by the driver's unique name, and the type checks below
            // compare against that name.
            info.SourceControlType = driver.Descriptor.UniqueName;

            bool isSubversion = false, isTfs = false, isGit = false, isMercurial = false, isPerforce = false;
            if (scInfo.SourceControlType.Equals("subversion", StringComparison.InvariantCultureIgnoreCase))
            {
                isSubversion = true;
            }
            // Unique names are compared without spaces here ("teamfoundationserver"), while the
            // export path uses "team foundation server".
            if (scInfo.SourceControlType.Equals("teamfoundationserver", StringComparison.InvariantCultureIgnoreCase))
            {
                isTfs = true;
            }

            if (scInfo.SourceControlType.Equals("git", StringComparison.InvariantCultureIgnoreCase))
            {
                isGit = true;
            }
            if (scInfo.SourceControlType.Equals("mercurial", StringComparison.InvariantCultureIgnoreCase))
            {
                isMercurial = true;
            }

            if (scInfo.SourceControlType.Equals("perforce", StringComparison.InvariantCultureIgnoreCase))
            {
                isPerforce = true;
            }

            // An empty label switch keeps the existing label.
            if (dss.ScLabel.IsApplied)
            {
                if (!string.IsNullOrEmpty(dss.ScLabel.StringValue))
                {
                    scInfo.Label = dss.ScLabel.StringValue;
                }
            }

            if (dss.ScPassword.IsApplied)
            {
                scInfo.Password = dss.ScPassword.StringValue;
            }

            if (dss.ScProject.IsApplied)
            {
                if (isPerforce)
                {
                    // For Perforce the project switch fills the workspace, not a project path.
                    scInfo.Workspace = dss.ScProject.StringValue;
                }
                else if (!isSubversion)
                {
                    // For Subversion the project is added to the server URL below instead of being
                    // set as the project path.
                    scInfo.ProjectPath = dss.ScProject.StringValue;
                }
            }
            else if (!cli.PF.IsApplied && (isSubversion || isMercurial || isGit || isTfs))
            {
                scInfo.ProjectPath = "$";
            }

            // Where the repository switch goes depends on the type: Perforce depot, Subversion
            // server (with the project appended), Mercurial and Git server, anything else
            // Repository.
            if (dss.ScRepository.IsApplied)
            {
                if (isPerforce)
                {
                    scInfo.Depot = dss.ScRepository.StringValue;
                }
                else if (isSubversion)
                {
                    scInfo.Server = dss.ScRepository.StringValue;
                    if (dss.ScProject.IsApplied)
                    {
                        // For example, repository "R" with project "$/trunk" gives "/trunk" after
                        // trimming, so the server becomes "R/trunk" and the project path "$".
                        var projectString = dss.ScProject.StringValue.TrimStart('$');
                        if (!string.IsNullOrWhiteSpace(projectString))
                        {
                            scInfo.Server += projectString;
                            scInfo.ProjectPath = "$";
                        }
                    }
                }
                else if (isMercurial || isGit)
                {
                    scInfo.Server = dss.ScRepository.StringValue;
                }
                else
                {
                    scInfo.Repository = dss.ScRepository.StringValue;
                }
            }

            // Applied after the repository switch, so it replaces any server set from the
            // repository for Subversion, Git or Mercurial.
            if (dss.ScServer.IsApplied)
            {
                scInfo.Server = dss.ScServer.StringValue;
            }

            if (dss.ScUser.IsApplied)
            {
                scInfo.UserName = dss.ScUser.StringValue;
            }

            // A branch switch with any other type exits with code 4.
            if (!isGit && dss.ScBranch.IsApplied)
            {
                throw new CliException(4,
                    "/sourcecontrol_branch switch can be used only with Git source control type");
            }
            if (isGit && dss.ScBranch.IsApplied)
            {
                scInfo.Branch = dss.ScBranch.StringValue;
            }

            // Git defaults to the "master" branch when no branch comes from the switches or the
            // project.
            if (isGit && string.IsNullOrEmpty(scInfo.Branch))
            {
                scInfo.Branch = "master";
            }

            string collation, dbServer, dbName;
            ScriptCompatibilityLevel level;
            // The settings file in the working folder is applied before the switches, so the
            // switches take precedence.
            bool sqlLoadedSuccessfully = DatabaseSettingsInfo.Load(scInfo.WorkingFolder, out collation, out level, out dbServer, out dbName);
            // When the settings file loads, it also sets the server and database names, not only
            // the collation and level.
            if (sqlLoadedSuccessfully)
            {
                info.DefaultCollation = collation;
                info.CompatibilityLevel = level;
                info.ServerName = dbServer;
                info.DatabaseName = dbName;
            }

            if (dss.Collation.IsApplied)
            {
                info.DefaultCollation = dss.Collation.StringValue;
            }

            if (dss.CompatibilityLevel.IsApplied)
            {
                info.CompatibilityLevel = GetCompatibilityLevel(dss.CompatibilityLevel);
            }

            // The settings are validated before the folder is initialized.
            info.ValidateSettings();
            cat.InitSF();
            cat.InitializeScriptFolderDataSource();
        }

        /// <summary>
        /// Reads the include-list file into the project's profile and applies it. It returns true
        /// when a file was applied and false when no file was named.
        /// </summary>
        private bool LoadIncludes()
        {
            string fn = cli.IncList.StringValue;
            bool includesFound;
            if (File.Exists(fn))
            {
                try
                {
                    Commons.RootDiffProject.ProfileAsXml = File.ReadAllText(fn);
                    Commons.RootDiffProject.ApplyProfile(CP);
                    Message(string.Format(CultureInfo.CurrentCulture, CliStrings.AppliedIncludesFile, fn));
                    includesFound = true;
                }
                catch (Exception)
                {
                    // The private FileNotFoundException is caught in BuildScript and turned into
                    // exit code 16.
                    throw new FileNotFoundException(CliStrings.ProfileHasInvalidFormat);
                }
            }
            else
            {
                // An empty switch value means no include file; a path that does not exist is an
                // error.
                if (!string.IsNullOrEmpty(fn))
                {
                    throw new FileNotFoundException(string.Format(CultureInfo.CurrentCulture, CliStrings.ProfileNotFound, fn));
                }
                return false;
            }
            return includesFound;
        }

        /// <summary>
        /// Returns 0 or 1 depending on CreateSnapshot. Any exception, including code 16 from
        /// PrepareToSaveFile, becomes OutputFileCreatingFailed with the file name.
        /// </summary>
        private int MakeSnapshot(ConnectionIndex dbIndex, string filename)
        {
            try
            {
                PrepareToSaveFile(filename);
                // The master side uses the source folder map; the other side uses the target map.
                var map = dbIndex == ConnectionIndex.Master ? CP.MapDbTypeToFileName1 : CP.MapDbTypeToFileName2;
                if (Core.CreateSnapshot(CP.Databases(dbIndex).DatabaseInfo, filename, cli.WriteVerboseLine, map, false, null))
                {
                    Message(CliStrings.SnapshotCreated);
                    return 0;
                }

                string msg = string.Format(CultureInfo.CurrentCulture, CliStrings.ExportToSnapshotFailed, filename);
                Message(msg);
                return 1;
            }
            catch (Exception exc)
            {
                throw new CliException(DiffErrorCodes.OutputFileCreatingFailed,
                    string.Format(CultureInfo.CurrentCulture, CliStrings.CantCreateSnapshotFile, filename), exc);
            }
        }

        /// <summary>
        /// Every status message of this class goes through the processor's verbose writer.
        /// </summary>
        void Message(string msg)
        {
            cli.WriteVerboseLine(msg);
        }

        /// <summary>
        /// The system raises this event on its own thread, so it can set the flag while BuildScript
        /// is between two connection checks.
        /// </summary>
        private void NetworkChange_NetworkAvailabilityChanged(object sender, EventArgs e)
        {
            if (CP == null)
            {
                return;
            }

            // For Azure or Amazon RDS sources, any network interface that is down marks the
            // connection as lost, even if the database connection still works.
            if (CP.Database1.IsAzure || CP.Database2.IsAzure
                                     || CP.Database1.IsAmazonRds || CP.Database2.IsAmazonRds)
            {
                NetworkInterface[] interfaceArray = NetworkInterface.GetAllNetworkInterfaces();
                // The assignment also sets the flag back to false when no interface is down. This
                // is the only place it can be cleared, and the probes below can set it again.
                m_connectionLost = interfaceArray.Any(a => a.OperationalStatus == OperationalStatus.Down);
            }

            CheckDatabaseConnectionAvailable(CP.Database1);
            CheckDatabaseConnectionAvailable(CP.Database2);
        }

        /// <summary>
        /// Initializes tags for the current project, then expands tags in the given name
        /// case-insensitively. Without a name, each format gets a fixed default in the current
        /// directory.
        /// </summary>
        string OutFilePath(CliEnumSwitch outType, CliStringSwitch outFile)
        {
            TagsHelper.Instance.Init(Commons.CurrentProject);
            if (outFile.IsApplied)
            {
                if (outType.HasValueOf(DiffCliProcessor.Formats.csharp) || outType.HasValueOf(DiffCliProcessor.Formats.net_executable))
                {
                    // With a package name, the output goes to a tag-expanded ".exe" name in the
                    // directory of the given path. This happens for csharp output too.
                    if (cli.PackageName.IsApplied)
                    {
                        // For example, an output of out\pkg.exe with package name Deploy gives
                        // out\Deploy.exe after tag expansion.
                        return Path.Combine(Path.GetDirectoryName(outFile.StringValue),
                            string.Format("{0}{1}", TagsHelper.Instance.GetCustom(cli.PackageName.StringValue), ".exe"));
                    }
                }
                string fileName = TagsHelper.Instance.ReplaceTagsAsCaseInsensitive(outFile.StringValue);
                return fileName;
            }
            // When no output name is given, each format gets a fixed default file in the current
            // directory.
            if (Commons.RootDiffProject.IsSqlServerProject)
            {
                if (outType.HasValueOf(DiffCliProcessor.Formats.html))
                {
                    return "report.html";
                }
                else if (outType.HasValueOf(DiffCliProcessor.Formats.html_simple))
                {
                    return "report_simple.html";
                }
                else if (outType.HasValueOf(DiffCliProcessor.Formats.html_schema_destination))
                {
                    return "destination_report.html";
                }
                else if (outType.HasValueOf(DiffCliProcessor.Formats.html_schema_source))
                {
                    return "source_report.html";
                }
                else if (outType.HasValueOf(DiffCliProcessor.Formats.xml))
                {
                    return "XML_schema_difference_report.xml";
                }
                else if (outType.HasValueOf(DiffCliProcessor.Formats.sql))
                {
                    return "sync.sql";
                }
                else if (outType.HasValueOf(DiffCliProcessor.Formats.excel))
                {
                    return "excel_report.xml";
                }
                else if (outType.HasValueOf(DiffCliProcessor.Formats.sql_compare_results))
                {
                    return "ComparisonResults.sql";
                }
                else if (outType.HasValueOf(DiffCliProcessor.Formats.csharp))
                {
                    // The default package name is "server.database" encoded as a file name; the
                    // csharp form has no extension.
                    return FileHelper.EncodeFileName(string.Format("{0}.{1}",
                        CP.DestinationDatabase.DatabaseInfo.ServerName,
                        CP.DestinationDatabase.DatabaseInfo.DatabaseName));
                }
                else if (outType.HasValueOf(DiffCliProcessor.Formats.net_executable))
                {
                    return FileHelper.EncodeFileName(string.Format("{0}.{1}.exe",
                        CP.DestinationDatabase.DatabaseInfo.ServerName,
                        CP.DestinationDatabase.DatabaseInfo.DatabaseName));
                }

                // Any other output type falls back to sync.sql.
                return "sync.sql";
            }
            else
            {
                return "SSISreport.html";
            }
        }

        /// <summary>
        /// "f" is the current culture's long date with short time. Snapshot, backup and combined
        /// targets print only the blank line.
        /// </summary>
        private void PrintSuccessfulMessage(DateTime syncTime)
        {
            string dateTime = syncTime.ToString("f");

            switch (CP.DestinationDatabase.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                    Message(string.Format(CultureInfo.InvariantCulture, "\tDatabase [{0}] was successfully synchronized on {1}",
                                       CP.DestinationDatabase.DatabaseInfo.DatabaseName, dateTime));

                    break;
                case DiffDataSourceType.SourceControl:
                    Message(string.Format(CultureInfo.InvariantCulture, "\tSource control repository [{0}] was successfully synchronized on {1}",
                                        CP.DestinationDatabase.DatabaseInfo.DatasourceDisplayName, dateTime));
                    break;
                case DiffDataSourceType.ScriptFolder:
                    Message(string.Format(CultureInfo.InvariantCulture, "\tScript folder [{0}] was successfully synchronized on {1}",
                                        CP.DestinationDatabase.DatabaseInfo.DatasourceDisplayName, dateTime));
                    break;
                case DiffDataSourceType.Snapshot:
                    break;
                case DiffDataSourceType.Database | DiffDataSourceType.Snapshot:
                    break;
                case DiffDataSourceType.Backup:
                    break;
            }
            Message(" ");
        }

        private void se_OnCliOutput(string text)
        {
            Message(text);
        }

        /// <summary>
        /// Prints an object's DDL as prefixed lines: "== " same, "&gt;&gt; " source, "&lt;&lt; "
        /// target. Equal and one-sided objects take the first branch; only objects on both sides
        /// with differences run the diff engine.
        /// </summary>
        private void ShowDifferencesByObject(CatalogObject obj)
        {
            if (obj.Equal || obj.InTargetOnly ||
                obj.InSourceOnly)
            {
                string[] sources =
                {
                    obj.InSource ? obj.DDL1 : string.Empty,
                    obj.InTarget ? obj.DDL2 : string.Empty
                };

                string[][] words = new string[2][];

                for (int i = 0; i < 2; i++)
                {
                    // CRLF and lone LF both become CR before splitting, so every line-ending style
                    // splits the same way.
                    words[i] = sources[i].Length == 0
                        ? new string[0]
                        : sources[i].Replace(Environment.NewLine, '\r'.ToString()).Replace('\n', '\r').Split('\r');
                }

                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < words[i].Length; j++)
                    {
                        // The prefix depends on the object, not the side. An object only in the
                        // source gets ">> " on every line, and an equal one gets "== ".
                        words[i][j] = (obj.InSourceOnly ? ">> " : (obj.InTargetOnly ? "<< " : "== ")) + words[i][j];
                    }
                }

                // Only the source side is printed, so an object found only in the target prints
                // nothing.
                for (var i = 0; i < words[0].Length; i++)
                {
                    Message(Normalize(words[0][i]));
                }

                return;
            }

            // A side that lacks the object passes an empty string into the diff.
            var diffInOut = new DifferenceInputOutput(obj.InSource ? obj.DDL1 : string.Empty, obj.InTarget ? obj.DDL2 : string.Empty, false);
            using (var diffReader = new StringDifferenceReaderNew(diffInOut))
            {
                // The space handler decides how whitespace is trimmed and removed before lines are
                // matched.
                diffReader.SpaceHandler = new TrimAndRemoveSpacesHandler(diffInOut, out bool ieee);
                diffReader.Match(false);
                // Walks the longer of the two line lists. A missing index or a null line on one
                // side prints the other side alone.
                var maxLineCount = Math.Max(diffInOut.LeftLineList.Count, diffInOut.RightLineList.Count);

                for (int i = 0; i < maxLineCount; i++)
                {
                    var lineLeft = i < diffInOut.LeftLineList.Count ? diffInOut.LeftLineList[i] : null;
                    var lineRight = i < diffInOut.RightLineList.Count ? diffInOut.RightLineList[i] : null;

                    var leftNull = lineLeft == null || lineLeft.IsNullLine;
                    var rightNull = lineRight == null || lineRight.IsNullLine;

                    if (!leftNull && !rightNull)
                    {
                        if (lineLeft.Differences.Count == 0)
                        {
                            Message("== " + lineLeft.Text);
                        }
                        else
                        {
                            // A changed line prints the source text and the target text on two
                            // lines.
                            Message(">> " + lineLeft.Text + "\r\n<< " + lineRight.Text);
                        }
                    }
                    else
                    {
                        if (leftNull && !rightNull)
                        {
                            Message("<< " + lineRight.Text);
                        }
                        else if (!leftNull && rightNull)
                        {
                            Message(">> " + lineLeft.Text);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the script-folder actions into the source-control target.
        /// </summary>
        private void SynchronizeFilesWithSourceControl(System.Collections.Generic.List<ScriptFolderAction> actions)
        {
            ISourceControlFolder root = GetSourceControlRoot();
            if (root == null)
            {
                return;
            }

            // A root without a local path is bound to the working folder before syncing.
            if (string.IsNullOrEmpty(root.LocalPath))
            {
                root.SetLocalPath(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.WorkingFolder, true);
            }

            // In the finally below, the progress link is removed, outstanding check-outs are
            // undone and the connection is closed, even after a failure.
            SCSynchronizer sync = new SCSynchronizer(root, actions) { Progress = clip };

            if (cli.SCSL.IsApplied)
            {
                m_SCLabel = cli.SCSL.StringValue;
            }
            if (cli.SCSC.IsApplied)
            {
                m_SCComment = cli.SCSC.StringValue;
            }

            try
            {
                // For TFS the root is fetched first with Get before the changes are applied.
                if (SrcControl.Instance.IsTFS)
                {
                    root.Get(true, true);
                }

                // Commit comment and label: the switches override the values taken from the
                // project.
                sync.Synchronize(m_SCComment, m_SCLabel, SynchronizeFolder, actions);
            }
            finally
            {
                sync.Progress = null;
                sync.UndoCheckOut(true);
                SrcControl.Instance.Disconnect();
            }
        }

        /// <summary>
        /// Writes the actions into the target folder. It is called directly for a script-folder
        /// target and passed to the source-control synchronizer as its folder writer.
        /// </summary>
        private void SynchronizeFolder(System.Collections.Generic.List<ScriptFolderAction> actions, IProgressInfo pi)
        {
            // Mercurial source-control targets pass false for the second argument; every other
            // target passes true.
            var scc = new ScriptFolderHelper(actions, CP.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl || !string.Equals(CP.DestinationDatabase.DatabaseInfo.SourceControlType, "mercurial", StringComparison.InvariantCultureIgnoreCase), CP);
            scc.Progress = pi;

            if (!cli.csc.ForceOverwrite)
            {
                // Without the force switch, read-only files in the target folder exit with code
                // 16.
                if (scc.DetectReadOnlyFiles())
                {
                    string msg = string.Format(CultureInfo.CurrentCulture, CliStrings.SomeFilesInFolderAreReadOnly, CP.DestinationDatabase.DatabaseInfo.LocalScriptPath);
                    throw new CliException(16, msg);
                }
            }

            // Runs with or without force.
            scc.TestFilesWritable();

            // IncludeError is cleared here and put back by the finally in
            // SynchronizeToScriptFolder.
            Commons.CurrentProjectOptions.CommonGeneral.IncludeError = false;
            var dontScriptFTIndexesInsideTable = Commons.CurrentProjectOptions.DontScriptFulltextIndexesInsideTable;
            // Full-text index scripting inside tables is turned off only for the folder write and
            // restored afterwards. It is not restored if the write throws.
            Commons.CurrentProjectOptions.DontScriptFulltextIndexesInsideTable = false;
            Message(" ");
            scc.SynchronizeFolder(CP.SynchronizeCompatibilityLevel, pi);
            Commons.CurrentProjectOptions.DontScriptFulltextIndexesInsideTable = dontScriptFTIndexesInsideTable;
        }

        /// <summary>
        /// Builds the folder actions from the comparison and writes them to the script-folder or
        /// source-control target, then prints the summary. It returns 0 or 19, or throws code 19.
        /// </summary>
        private int SynchronizeToScriptFolder()
        {
            var ie = Commons.CurrentProjectOptions.CommonGeneral.IncludeError;

            try
            {
                // Order and dependencies are worked out before the actions are built from them.
                CP.Structure.InvestigateOrderAndDependencies();
                var actions = CP.BuildScriptFolderActions(Commons.CurrentProject.DestinationDatabase.DatabaseInfo, this.CP.MapDbTypeToFileName2);

                if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    SynchronizeFolder(actions, clip);
                }

                if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType ==
                    DiffDataSourceType.SourceControl)
                {
                    SynchronizeFilesWithSourceControl(actions);
                }

                Message(CliStrings.SynchronizationSucceeded);
                CreateSynchronizationSummary();
            }
            catch (SourceControlErrorException sceex)
            {
                Message(sceex.Message);
                if (sceex.SourceControlResponse != null)
                {
                    Message(sceex.SourceControlResponse.ErrorMessage);
                }

                Message(CliStrings.SynchronizationFailed);
                // Source-control errors return 19 with their response printed; any other failure
                // throws with the same code.
                return 19;
            }
            catch (Exception exc)
            {
                string msg = CliStrings.SynchronizationFailed;
                throw new CliException(19, msg, exc);
            }
            finally
            {
                // IncludeError is put back even on failure, because SynchronizeFolder clears it.
                Commons.CurrentProjectOptions.CommonGeneral.IncludeError = ie;
            }
            return 0;
        }

        /// <summary>
        /// Reconciles a loaded project's data source with the switches of one side, then configures
        /// and connects it.
        /// </summary>
        private void ValidateDatasourceSwitchesForProject(DatabaseMetadataCatalog cat, DatasourceSwitchSet dss, bool destDataSource)
        {
            var info = cat.DatabaseInfo;
            DiffDataSourceType dsType;
            if (dss.IsDatasourceSpecified())
            {
                // Switches given on the command line replace the project's data source type.
                // Otherwise the project's type is kept and only checked for conflicting switches.
                dsType = dss.GetSourceTypeFromSwitches(info.DiffSourceType);
                dss.CheckIncompatibleSwitches();
                // Throws when the switches do not fit the chosen source type.
                dss.ValidateSwitches(dsType, true);//can throw exception
            }
            else
            {
                dsType = info.DiffSourceType;
                // Switches that conflict with the project's type are rejected.
                dss.CheckIncompatibleSwitches(info.DiffSourceType);
            }
            InitDatasource(cat, dss, dsType, destDataSource);
        }

        private void VerifyScriptFolderOptions()
        {
            // A folder or source-control destination needs either /sync or an output type;
            // otherwise the run exits with code 6.
            if (!cli.Sync.IsApplied)
            {
                if (!cli.OutType.IsApplied)
                {
                    var msg = string.Format(CultureInfo.InvariantCulture, CliStrings.SwitchMustBeSpecifiedSFSC,
                        cli.OutType.DisplayName, cli.Sync.DisplayName, cli.ExportDatasource.DisplayName);

                    throw new CliException(6, msg);
                }
            }
        }

        /// <summary>
        /// Prints the comparison summary through Message. The summary is given whether the
        /// output-path switch is applied and the path it holds.
        /// </summary>
        private void WriteComparisonSummary()
        {
            CliComparisonSummary cliComparison = new CliComparisonSummary(
                cli.ComparisonSummaryOutputPath.IsApplied,
                cli.ComparisonSummaryOutputPath.StringValue);
            cliComparison.OnMessagePrint += msg => { Message(msg); };
            cliComparison.CreateComparisonSummary(true);
        }
    }
}
