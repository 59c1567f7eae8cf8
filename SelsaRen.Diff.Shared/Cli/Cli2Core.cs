/*
 * Runs one command-line comparison from start to finish. It either loads a saved project or builds
 * the two datasources from switches, then connects them and compares their objects. From there it
 * writes reports or a synchronization script, and can apply the changes to a database, a script
 * folder or source control. It can instead export a single datasource to a snapshot, a script
 * folder or source control. EntryPoint sets up the shared Commons.CurrentProject and then hands
 * off to BuildScript. GenerateScript stores the script path in m_outSyncScript, which
 * ExecuteSyncScript and GenerateSyncReport later read. Connection probes and a network event
 * handler set m_connectionLost, and CheckForInternetConnection turns that flag into an error
 * between the long-running steps.
 */
using SelsaRen.Common.Cli;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.Options;
using PreSyncOptions = SelsaRen.Diff.Shared.Engine.PreSyncOptions;
using SelsaRen.Diff.Shared.Engine.Package;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.Engine.SSIS;
using SelsaRen.Diff.Shared.Exports;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Controls.Synchronize;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MergeDiff.Configuration;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.Cli
{
    /// <summary>
    /// Holds the state of a single run. Dispose releases only the object filter, so one instance
    /// should serve one EntryPoint call.
    /// </summary>
    internal class Cli2Core : IDisposable
    {
        internal const int SCRIPT_EXECUTION_ERROR = 50;
        /// <summary>
        /// Source of every switch value and the sink for all console output.
        /// </summary>
        private readonly DiffCliProcessor cli;
        /// <summary>
        /// Progress adapter built on the processor. It is handed to the project, the exporters and
        /// the source control synchronizer so they all report progress the same way.
        /// </summary>
        private readonly CliProgress clip;

        /// <summary>
        /// Static because se_CheckError is a static handler and cannot reach instance fields.
        /// ExecuteSyncScript clears it before each run, se_CheckError appends the first server
        /// error of each check to it, and the failure message prints it.
        /// </summary>
        private static string syncExecutionErrors = string.Empty;

        /// <summary>
        /// Set to true when a database probe fails. The network-change handler overwrites it with
        /// the result of its interface scan. CheckForInternetConnection reads it and aborts the run
        /// once it is true.
        /// </summary>
        private bool m_connectionLost = false;
        /// <summary>
        /// Makes sure the "Generating package(s):" heading is printed only once, even when both
        /// output switches ask for a package format.
        /// </summary>
        private bool m_isPackageAlreadyGenerated;

        /// <summary>
        /// Filled from the objects-filter file in ApplyObjectsFilterSettings. It is the only
        /// resource that Dispose frees.
        /// </summary>
        private SelsaRen.Diff.Shared.Engine.ObjectFilterItemCollection objectFilter = new SelsaRen.Diff.Shared.Engine.ObjectFilterItemCollection();
        private CliOutputHelper m_outputHelper;
        /// <summary>
        /// Path of the script most recently written by GenerateScript. It stays empty until
        /// generation succeeds. A later package output reuses it as input, it is the script that
        /// ExecuteSyncScript runs, and GenerateSyncReport renders it.
        /// </summary>
        private string m_outSyncScript = string.Empty;
        /// <summary>
        /// Seeded from the loaded project's synchronization wizard options.
        /// SynchronizeFilesWithSourceControl replaces it when the matching switch is given.
        /// </summary>
        private string m_SCComment = string.Empty ;
        /// <summary>
        /// Filled the same way as the comment field: the project value first, then the switch value
        /// if the switch is applied.
        /// </summary>
        private string m_SCLabel = string.Empty;

        /// <summary>
        /// Subscribes to console output from the project that is current at construction time, and
        /// to the process-wide network availability event, so a lost network can mark the run as
        /// disconnected.
        /// </summary>
        public Cli2Core(DiffCliProcessor cliProcessor)
        {
            cli = cliProcessor;
            clip = new CliProgress(cli);
            m_outputHelper = new CliOutputHelper(cli);
            CP.OnConsoleWriteLine += CP_OnConsoleWriteLine;
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
        }

        /// <summary>
        /// Reads Commons.CurrentProject on every access. Once EntryPoint switches the current
        /// project to Core.TempProject, every later use of CP works against the new project.
        /// </summary>
        private static CoreProject CP
        {
            get { return Commons.CurrentProject; }
        }

        /// <summary>
        /// True when the switch asks to ignore the object selection stored in the project, so every
        /// object class is loaded and selected instead.
        /// </summary>
        private bool IsIgnoreProjectSelection
        {
            get { return cli.IgnoreProjectObjectSelectionSettings.BooleanValue; }
        }

        public void Dispose()
        {
            if (objectFilter != null)
            {
                objectFilter.Dispose();
            }
        }

        /// <summary>
        /// Sets up the project and its datasources in one of three ways: from a project file, from
        /// a project file or switches for a datasource export, or from switches alone. It then
        /// applies header, folder-mapping and processing-script switches and runs BuildScript. I/O,
        /// SQL and invalid-operation failures are rethrown as CliException with an exit code.
        /// Running out of memory prints a message and returns 1 instead of throwing.
        /// </summary>
        public int EntryPoint()
        {
            try
            {
                // Project-file path for a normal comparison. A project file used together with a
                // datasource export goes through the export branch below instead.
                if (cli.PF.IsApplied && !cli.ExportDatasource.IsApplied)
                {
                    Message(" ");
                    Message("Loading project:");

                    Core.TempProject = Core.NewProject();
                    CoreProject.IsConsoleMode = true;

                    CP.OnConsoleWriteLine += CP_OnConsoleWriteLine;

                    try
                    {
                        var projectFileName = cli.PF.StringValue;

                        // Set before loading so that LoadFromFile can honour the ignore-selection
                        // switch. The finally block sets it back to true whether the load succeeds
                        // or throws.
                        Commons.RootDiffProject.IgnoreObjectSelection = IsIgnoreProjectSelection;

                        if (!Commons.RootDiffProject.LoadFromFile(projectFileName))
                        {
                            throw new CliException(CliCodes.GENERAL_ERROR, string.Format(CultureInfo.CurrentCulture,
                                strings.CantLoadProject, projectFileName));
                        }
                    }
                    catch (CliException)
                    {
                        // Rethrown unchanged so that the general catch below does not wrap it a
                        // second time with a different code.
                        throw;
                    }
                    catch (Exception e)
                    {
                        // Any other load failure becomes a CliException that keeps the original
                        // exception as its cause.
                        throw new CliException(10, e.Message, e);
                    }
                    finally
                    {
                        Commons.RootDiffProject.IgnoreObjectSelection = true;
                    }

                    // The current project is switched to the temporary project only after
                    // Commons.Init has run. Progress reporting is then attached to that new
                    // project through CP.
                    Commons.Init();
                    Commons.CurrentProject = Core.TempProject;
                    CoreProject.IsConsoleMode = true;
                    CP.SetProgressInfo(clip);

                    // For SQL Server projects, the datasources stored in the project are checked
                    // against the command-line switches and may be overridden by them. SSIS
                    // projects only take their package sources from the SSIS switches.
                    if (Commons.RootDiffProject.IsSqlServerProject)
                    {
                        ValidateDatasourceSwitchesForProject(CP.Database1, cli.DatasourceSwitches1, false);
                        ValidateDatasourceSwitchesForProject(CP.Database2, cli.DatasourceSwitches2, true);

                        // The label and comment saved with the project become the defaults for
                        // check-ins to source control.
                        m_SCLabel = SelsaRen.Diff.Shared.UI.Commons.RootDiffProject.SynchronizationWizardOptions
                            .SourceControlLabelName;
                        m_SCComment = SelsaRen.Diff.Shared.UI.Commons.RootDiffProject.SynchronizationWizardOptions
                            .SourceControlComments;

                        if (IsIgnoreProjectSelection)
                        {
                            // When the project's selection is ignored, every object class present
                            // in the structure is turned on for loading. Without this, classes
                            // left unchecked in the project would never be read.
                            SelsaRen.Common.Scripting.LoadOption load = CP.Options.Load;

                            var s = (CP.Structure.CollectionsByObjectClass.Keys);
                            foreach (SqlObjClass item in s)
                            {
                                load[item] = true;
                            }
                        }
                    }
                    else
                    {
                        InitDatasource(CP.PackageProject, cli.SSISDatasourceSwitches1, false);
                        InitDatasource(CP.PackageProject, cli.SSISDatasourceSwitches2, true);
                    }
                }
                else
                {
                    // Without a project file, everything comes from switches. Commons.Init
                    // prepares a fresh project first.
                    Commons.Init();
                    CoreProject.IsConsoleMode = true;

                    //export datasource
                    if (cli.ExportDatasource.IsApplied)
                    {
                        // A datasource export may still take its source settings from a project.
                        // This repeats the project-loading steps of the branch above.
                        if (cli.PF.IsApplied)
                        {
                            Message(" ");
                            Message("Loading project:");

                            Core.TempProject = Core.NewProject();
                            CoreProject.IsConsoleMode = true;

                            CP.OnConsoleWriteLine += CP_OnConsoleWriteLine;

                            try
                            {
                                var projectFileName = cli.PF.StringValue;

                                Commons.RootDiffProject.IgnoreObjectSelection = IsIgnoreProjectSelection;

                                if (!Commons.RootDiffProject.LoadFromFile(projectFileName))
                                {
                                    throw new CliException(CliCodes.GENERAL_ERROR, string.Format(CultureInfo.CurrentCulture,
                                        strings.CantLoadProject, projectFileName));
                                }
                            }
                            catch (CliException)
                            {
                                throw;
                            }
                            catch (Exception e)
                            {
                                throw new CliException(10, e.Message, e);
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

                        // Folder mappings must be in place before the datasource is initialized
                        // and exported, because the exporters read the mapping from the project.
                        ApplyFolderMapping(cli.FolderMapping1);
                        ApplyFolderMapping(cli.FolderMapping2);

                        // Only the first datasource is set up. It is the one being exported, and
                        // destDataSource is false, so it is connected.
                        InitDatasource(CP.Database1
                            , cli.DatasourceSwitches1
                            , false);

                        // The export returns its own exit code straight away. No comparison,
                        // report or synchronization runs in this mode.
                        return HandleDatasourceExport();
                    }


                    if (Commons.RootDiffProject.IsSqlServerProject)
                    {
                        Message(" ");
                        Message(CliStrings.Connecting);

                        // Both sides are built from their own switch sets. The second call marks
                        // the destination, which triggers extra script-folder checks in
                        // InitScriptFolder and InitSourceControl.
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
                    // Reports a possible permission problem as a warning only. The run continues
                    // either way.
                    cli.WriteWarningLine(Commons.CheckDboRights(CP));
                }
                cli.ApplyOverrideSwitches();

                // Stores the legal text on the project and also in both the SSIS and the script
                // header options. It forces UseHeader on, so the text appears even if the project
                // had headers turned off.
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

                // Same pattern as the legal text: the author goes into both header option sets and
                // turns headers on.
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

                if (Commons.RootDiffProject.IsSqlServerProject)
                {
                    // Export runs have already returned above, so this covers only comparison runs
                    // of SQL Server projects.
                    ApplyFolderMapping(cli.FolderMapping1);
                    ApplyFolderMapping(cli.FolderMapping2);
                }

                // Three outcomes: a non-empty switch value sets an external pre-processing file,
                // an empty value turns pre-processing off, and an absent switch keeps the
                // project's setting.
                if (cli.PreScriptFile.IsApplied)
                {
                    if (!string.IsNullOrEmpty(cli.PreScriptFile.StringValue))
                    {
                        Commons.CurrentProject.Options.PreProcessingScript.ProcessingScriptType = ProcessingType.External;
                        Commons.CurrentProject.Options.PreProcessingScript.ProcessingFile = cli.PreScriptFile.StringValue;
                    }
                    else
                    {
                        Commons.CurrentProject.Options.PreProcessingScript.ProcessingScriptType = ProcessingType.None;
                    }
                }

                if (cli.PostScriptFile.IsApplied)
                {
                    // Same three-way handling as the pre-processing script, applied to the
                    // post-processing step.
                    if (!string.IsNullOrEmpty(cli.PostScriptFile.StringValue))
                    {
                        Commons.CurrentProject.Options.PostProcessingScript.ProcessingScriptType = ProcessingType.External;
                        Commons.CurrentProject.Options.PostProcessingScript.ProcessingFile = cli.PostScriptFile.StringValue;
                    }
                    else
                    {
                        Commons.CurrentProject.Options.PostProcessingScript.ProcessingScriptType = ProcessingType.None;
                    }
                }

                try
                {
                    // Access-denied failures while building outputs are mapped to the same exit
                    // code that the outer handler uses for I/O errors.
                    return BuildScript();
                }
                catch (UnauthorizedAccessException e)
                {
                    throw new CliException(16, e.Message, e);
                }
            }
            catch (IOException e)
            {
                throw new CliException(16, e.Message, e);
            }
            catch (Microsoft.Data.SqlClient.SqlException e)
            {
                throw new CliException(CliCodes.GENERAL_ERROR, e.Message, e);
            }
            catch (InvalidOperationException e)
            {
                // Only the message is kept here. Unlike the other mappings, the original exception
                // is not attached.
                throw new CliException(CliCodes.GENERAL_ERROR, e.Message);
            }
            catch (OutOfMemoryException)
            {
                cli.WriteLine(strings.OutOfMemory);
                return 1;
            }
        }

        /// <summary>
        /// Checks an output path before anything is written to it. An empty name is ignored. An
        /// existing file or directory stops the run unless the force-overwrite switch is set. With
        /// force, an existing file is deleted, while an existing directory of that name is left as
        /// it is.
        /// </summary>
        public void PrepareToSaveFile(string fileName)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                return;
            }

            bool fileExists = File.Exists(fileName);
            bool dirExists = Directory.Exists(fileName);
            if (!cli.csc.ForceOverwrite && (fileExists || dirExists))
            {
                throw new CliException(16, string.Format(CultureInfo.CurrentCulture,
                                                         CliStrings.UseFKey, fileName));
            }

            if (fileExists)
            {
                File.Delete(fileName);
                return;
            }
        }

        /// <summary>
        /// Shortens text around its middle. Example: maxlen 20 and a 30-character value give the
        /// first 8 characters, then "...", then the last 12 characters, 23 characters in all. A
        /// maxlen below 4 makes the first length negative, and Substring then throws.
        /// </summary>
        private static string BuildShortString(string value, int maxlen)
        {
            if (string.IsNullOrEmpty(value) || value.Length <= maxlen)
            {
                return value;
            }

            return value.Substring(0, maxlen / 2 - 2) + "..." + value.Substring(value.Length - (maxlen / 2 + 2));
        }

        /// <summary>
        /// Uses the process-wide source control singleton. If the connection fails, the singleton's
        /// last error text becomes the exception message.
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
        /// Maps the command-line server version to a script compatibility level. A version not
        /// listed falls through and returns the enum value 0.
        /// </summary>
        private static ScriptCompatibilityLevel GetCompatibilityLevel(CliEnumSwitch sw)
        {
            switch ((CliServerVersion) sw.Value)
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
            }

            return 0;
        }

        /// <summary>
        /// Looks up a driver by its unique name with spaces removed, ignoring case. For example, a
        /// name "Team Foundation Server" matches the short name "teamfoundationserver". The first
        /// match wins, and no match throws.
        /// </summary>
        private static SourceControlDriver GetScDriver(string shortName)
        {
            SourceControlDriver scd = null;
            foreach (SourceControlDriver scDriver in SourceControlDriverCollection.Instance)
            {
                if (String.Equals(scDriver.Descriptor.UniqueName.Replace(" ", string.Empty), shortName, StringComparison.InvariantCultureIgnoreCase))
                {
                    scd = scDriver;
                    break;
                }
            }

            if (scd == null)
            {
                string msg = String.Format(CultureInfo.CurrentCulture,
                                               CliStrings.SourceControlDriverNotFound,
                                               shortName);
                throw new CliException(ErrorLevel.GeneralError, msg);
            }

            return scd;
        }

        /// <summary>
        /// Prepares the source control singleton in a fixed order: implementor, connection string,
        /// working folder, connect. Only after that does it read the root folder. A project path in
        /// the connection info narrows the result to that node, and it is an error if the node
        /// cannot be found.
        /// </summary>
        private static ISourceControlFolder GetSourceControlRoot()
        {
            ISCConnectionInfo dbi = Commons.CurrentProject.DestinationDatabase.DatabaseInfo;

            if (!SrcControl.Instance.SetActiveSourceControlImplementor(dbi.SourceControlType))
            {
                throw new CliException(ErrorLevel.GeneralError, SrcControl.Instance.ErrorMessage);

            }
            SrcControl.Instance.SetConnectionString(dbi);
            SrcControl.Instance.SetWorkingFolder(dbi.WorkingFolder);
            ConnectToSC();

            var scf = SrcControl.Instance.RootFolder;

            if (scf == null)
            {
                throw new CliException(ErrorLevel.GeneralError, SrcControl.Instance.ErrorMessage);
            }

            if (!String.IsNullOrEmpty(dbi.ProjectPath))
            {
                scf = SrcControl.Instance.FindRepositoryNodeWhenTreeDoesntExpanded(dbi.ProjectPath);
                if (scf == null)
                {
                    throw new CliException(ErrorLevel.GeneralError,
                        string.Format(CultureInfo.CurrentCulture,
                            CliStrings.SourceControlProjectNotFound, dbi.ProjectPath));
                }
            }

            return scf;
        }

        /// <summary>
        /// Marks the catalog as a backup source. Backup files from the switch replace any files
        /// from the project. The backup set is taken only when the files switch is also given.
        /// Without the files switch, the project's backup settings stay in place.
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
        /// Applies only the switches that are present, so unspecified values keep what the project
        /// loaded. Trusted connection is recomputed after any connection switch, using the
        /// resulting login. For example, giving only the server switch for a project that has a
        /// login keeps SQL authentication. With the Active Directory switch, supplying both user
        /// and password selects password mode; otherwise integrated mode is used.
        /// </summary>
        private static void InitDatabase(DatabaseMetadataCatalog cat, DatasourceSwitchSet dss)
        {
            var info = cat.DatabaseInfo;
            var credentialSet = false;

            info.DiffSourceType = DiffDataSourceType.Database;

            if (dss.ServerName.IsApplied)
            {
                info.ServerName = dss.ServerName.StringValue;
                credentialSet = true;
            }

            if (dss.DatabaseName.IsApplied)
            {
                info.DatabaseName = dss.DatabaseName.StringValue;
                credentialSet = true;
            }

            if (dss.User.IsApplied)
            {
                info.Login = dss.User.StringValue;
                credentialSet = true;
            }

            if (dss.Password.IsApplied)
            {
                info.Password = dss.Password.StringValue;
                credentialSet = true;
            }

            if (credentialSet)
            {
                info.TrustedConnection = string.IsNullOrEmpty(info.Login);
            }

            if (dss.ActiveDirectory.IsApplied)
            {
                if (dss.User.IsApplied && dss.Password.IsApplied)
                {
                    info.AuthenticationMethod = Microsoft.Data.SqlClient.SqlAuthenticationMethod.ActiveDirectoryPassword;
                }
                else
                {
                    info.AuthenticationMethod = Microsoft.Data.SqlClient.SqlAuthenticationMethod.ActiveDirectoryIntegrated;
                }
            }
        }

        /// <summary>
        /// Marks the catalog as a snapshot source. The file name from the project stays unless the
        /// switch overrides it.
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
        /// Escapes backslashes and then double quotes. Doing it in this order keeps the backslashes
        /// added for quotes from being doubled again. Example: a\b"c becomes a\\b\"c. Null becomes
        /// an empty string.
        /// </summary>
        private static string Normalize(string s)
        {
            return s == null ? string.Empty : s.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        /// <summary>
        /// Handles a failed batch by scanning the server messages. It stops at the first error,
        /// adds it to the shared error text with continuation lines indented by a tab, and sets
        /// Cancel.
        /// </summary>
        private static void se_CheckError(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScriptExecutor se = (ScriptExecutor)sender;
            var dbConnection = se.DB;

            foreach (SelsaRen.Common.Db.BaseServerMessage msg in dbConnection.SQLServerMessages)
            {
                if (msg.IsError)
                {
                    syncExecutionErrors += "\t" + msg.Message.Replace("\r\n", "\r\n\t") + Environment.NewLine;
                    e.Cancel = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Prints the collected warnings, in verbose or short form, and then applies the warning
        /// policy switch. The policies are checked in a fixed order and at most one applies.
        /// Abort-on-high stops for high-priority warnings only, abort-on-medium-or-high stops for
        /// either, and ignore only prints a notice. No warnings, or no matching policy, means the
        /// run continues.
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
                    if (CP.Warnings.GetWarningsByPriority(WarningPriority.High).Length > 0
                        || CP.Warnings.GetWarningsByPriority(WarningPriority.Medium).Length > 0)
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

        private bool ApplyBitwiseObjectTypes()
        {
            // Changes to this load option object are meant to decide which object classes the
            // catalog reload reads.
            SelsaRen.Common.Scripting.LoadOption loadOption = CP.Options.Load;

            if (cli.ObjType.IsApplied)
            {
                // The switch holds a bit mask. Each object class is on when its enum value shares
                // a bit with the mask. Example: a mask of 6 turns on a class whose value is 2 (6 &
                // 2 = 2) and turns off one whose value is 8. A non-numeric value makes long.Parse
                // throw.
                long objTypeBit = long.Parse(cli.ObjType.StringValue, CultureInfo.InvariantCulture);
                foreach (SelsaRen.Common.Scripting.SqlObjClass type in CP.Catalog.CollectionsByObjectClass.Keys)
                {
                    loadOption[type] = ((objTypeBit & (long)type) > 0);
                }
                return true;
            }

            // With no saved project and no type mask, every class in the structure is loaded.
            if (!Commons.RootDiffProject.IsExists)
            {
                foreach (SelsaRen.Common.Scripting.SqlObjClass type in CP.Structure.CollectionsByObjectClass.Keys)
                {
                    loadOption[type] = true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Always starts from a freshly created default map, so calling this without the switch
        /// resets the mapping. The switch is matched by reference: the first mapping switch sets
        /// the source map, and any other switch sets the destination map. A file that cannot be
        /// imported stops the run.
        /// </summary>
        private void ApplyFolderMapping(CliStringSwitch sw)
        {
            var dbTypeToFileNameMap = ScriptFolderInfo.CreateDbTypeToFileNameMap();
            if (sw.IsApplied)
            {
                try
                {
                    dbTypeToFileNameMap.ImportFromFile(sw.StringValue);
                    Message(string.Format(CultureInfo.CurrentCulture, CliStrings.AppliedFolderMappingFile,
                                          sw.AppliedName));
                }
                catch (Exception e)
                {
                    throw new CliException(CliCodes.GENERAL_ERROR, CliStrings.FailedToLoadFolderMapping, e);
                }
            }

            if (sw == cli.FolderMapping1)
            {
                CP.MapDbTypeToFileName1 = dbTypeToFileNameMap;
            }
            else
            {
                CP.MapDbTypeToFileName2 = dbTypeToFileNameMap;
            }
        }

        /// <summary>
        /// Reapplies the project's object profile to the reloaded catalog. If that fails, the run
        /// continues with a warning, and every object is checked and compared instead.
        /// </summary>
        private void ApplyIncludes()
        {
            try
            {
                Commons.RootDiffProject.ApplyProfile(CP);
            }
            catch (Exception e)
            {
                cli.WriteWarningLine(e.Message);
                Message(CliStrings.AllObjectsWillBeIncluded);

                CP.Catalog.SetCheck(true);
                CP.Catalog.CompareAll = true;
            }
        }

        /// <summary>
        /// Apply objects filter settings
        /// </summary>
        private void ApplyObjectsFilterSettings()
        {
            // The filter can only clear selections. Objects already unchecked stay unchecked, and
            // checked objects keep their check only if the filter accepts them. Any failure to
            // read or apply the filter file stops the run.
            if (cli.OFS.IsApplied)
            {
                try
                {
                    objectFilter.Import(cli.OFS.StringValue);
                    objectFilter.BuildFilterConditions();

                    foreach (CatalogObject item in Commons.CurrentProject.Catalog.Objects)
                    {
                        if (item.CheckedForSynchronize)
                        {
                            item.CheckedForSynchronize = objectFilter.CheckCatalogObject(item);
                        }
                    }

                    Message(string.Format(CultureInfo.CurrentCulture, CliStrings.AppliedObjectsFilterSettings,
                        cli.OFS.StringValue));
                }
                catch (Exception ex)
                {
                    throw new CliException(ErrorLevel.GeneralError, CliStrings.FailedToLoadObjectsFilterSettings,
                        ex);
                }
            }
        }

        /// <summary>
        /// Reads the owner mapping as XML into a data table. A missing file and unreadable content
        /// are reported with different errors, and any parse failure counts as an invalid format.
        /// </summary>
        private void ApplyOwnersMapping()
        {
            if (!cli.OM.IsApplied)
            {
                return;
            }
            
            string filePath = cli.OM.StringValue;
            if (!File.Exists(filePath))
            {
                // The two resource strings are joined into one format string before the applied
                // switch name is inserted.
                throw new CliException(CliCodes.NO_FILE, string.Format(CliStrings.SwitchHasIncorrectValue + " - " + CliStrings.OwnerMappingFileNotFound,
                        cli.OM.AppliedName));
            }

            try
            {
                CP.Structure.OwnersMap.OwnersMap = DataXml.DataTableFromXml(File.ReadAllText(filePath));
            }
            catch
            {
                throw new CliException(ErrorLevel.GeneralError, CliStrings.OwnersMappingHasInvalidFormat);
            }
        }

        /// <summary>
        /// Runs the main pipeline. For SQL Server projects the steps are: prepare outputs, select
        /// object types and the profile, reload the structure and catalog, compare, optionally
        /// update a script-folder or source-control destination, generate scripts and packages,
        /// write reports, and finally execute the script against a live destination. SSIS projects
        /// compare packages and write one HTML report. A differential snapshot can follow either
        /// branch.
        /// </summary>
        private int BuildScript()
        {
            string outputFileName = OutFilePath(cli.OutType, cli.OutName);
            // The second output path is empty when the second output type is not given, and
            // PrepareToSaveFile ignores an empty path.
            string outputFileName2 = cli.OutType2.IsApplied ? OutFilePath(cli.OutType2, cli.OutName2) : "";
            int exitCode = 0;
            var exportExitCode = 0;

            // Output paths are checked before any slow work, so a refused overwrite stops the run
            // before anything is loaded.
            PrepareToSaveFile(outputFileName);
            PrepareToSaveFile(outputFileName2);

            if (Commons.RootDiffProject.IsSqlServerProject)
            {
                ApplyBitwiseObjectTypes();

                bool loadedIncludes;
                try
                {
                    // The profile file is read before the reload. The FileNotFoundException caught
                    // here is the nested class declared at the end of this class, not the
                    // System.IO type.
                    loadedIncludes = LoadIncludes();
                }
                catch (FileNotFoundException e)
                {
                    throw new CliException(16, e.Message);
                }

                try
                {
                    string errors;

                    // Parsing problems in a script-folder source either stop the run or, with the
                    // ignore-parsing-errors switch, are printed and skipped.
                    CP.Structure.ReloadAndParseScriptFolder(true, true, out errors);
                    if (!string.IsNullOrEmpty(errors))
                    {
                        if (DiffCliProcessor.IgnoreParsingErrors.IsApplied)
                        {
                            Message(errors);
                        }
                        else
                        {
                            throw new CliException(CliCodes.GENERAL_ERROR, errors);
                        }
                    }
                }
                catch (SourceControlErrorException sce)
                {
                    throw new CliException(15, sce.Message);
                }

                // The owner filter is saved because the user reload runs in between. For project
                // runs, the saved value is written back so the project's filter still applies.
                var strOwnerFilter = CP.Structure.OwnersFilter.AsXml;
                if (!CP.Structure.ReloadUsers())
                {
                    return 1;
                }

                if (cli.PF.IsApplied)
                {
                    CP.Structure.OwnersFilter.AsXml = strOwnerFilter;
                }

                if (!cli.PF.IsApplied)
                {
                    // The treat-as-exclude setting comes from the switch only when there is no
                    // project. Otherwise the project's value is kept.
                    CP.Options.CommonGeneral.TreatListAsExclude = cli.TE.IsApplied;
                }

                ApplyOwnersMapping();

                try
                {
                    CP.SetProgressInfo(clip);

                    // The connection check runs before and after the catalog reload, so a
                    // connection lost during the long reload is reported as its own error.
                    CheckForInternetConnection();

                    if (!CP.Catalog.Reload())
                    {
                        return 1;
                    }

                    CheckForInternetConnection();
                }
                catch (Microsoft.Data.SqlClient.SqlException ex)
                {
                    throw new CliException(CliCodes.GENERAL_ERROR, ex.Message);
                }
                catch (NotEnoughRightsException ex)
                {
                    throw new CliException(21, ex.Message);
                }
                catch (InvalidOperationException ex)
                {
                    throw new CliException(CliCodes.GENERAL_ERROR, ex.Message);
                }
                catch (ReloadingErrorException ex)
                {
                    throw new CliException(CliCodes.GENERAL_ERROR, ex.Message);
                }


                // && binds before ||. The profile is applied after the reload when an includes
                // file was loaded, or when a saved project exists and its selection is not
                // ignored.
                bool applyProfileToResolverDifferObject = loadedIncludes
                                                          || Commons.RootDiffProject.IsExists && !IsIgnoreProjectSelection;

                if (applyProfileToResolverDifferObject)
                {
                    ApplyIncludes();
                }
                
                // Include and exclude switches are applied after the profile, so the switches
                // refine the profile's selection.
                cli.ApplyIncludeExclude();

                CheckForInternetConnection();
                
                var wordWrap = Configuration.INSTANCE.WordWrap;
                // The comparison fills the catalog's difference state that every later output
                // reads. If it fails, the run stops.
                if (!CP.Catalog.Compare())
                {
                    throw new CliException(19, CliStrings.ErrorDuringCompare);
                }

                // Equal objects are unchecked here, so counts of checked objects later reflect
                // only real differences.
                Commons.RootDiffProject.ResetCheckStateForEqualObjects(CP);
                // Unicode is the default. Ansi maps to the system's ANSI code page.
                Encoding enc = Encoding.Unicode;
                // Only the first encoding option that matches is used. Any other value, or no
                // switch, keeps Unicode.
                if (cli.Encoding.HasValueOf(DiffCliProcessor.Encodings.Ansi))
                {
                    enc = Encoding.Default;
                }
                else if (cli.Encoding.HasValueOf(DiffCliProcessor.Encodings.UTF7))
                {
                    enc = Encoding.UTF7;
                }
                else if (cli.Encoding.HasValueOf(DiffCliProcessor.Encodings.UTF8))
                {
                    enc = Encoding.UTF8;
                }

                // Cleared only when a script-folder or source-control sync runs without an output
                // name. That suppresses the script outputs in the generateScript condition below.
                bool printSuccessMessage = true;

                CheckForInternetConnection();

                WriteComparisonSummary();


                // Script-folder and source-control destinations are updated here by rewriting
                // files, rather than by running a SQL script.
                if (CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
                    CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    // The condition depends on whether a project is used. With a project,
                    // everything is selected only when its selection is ignored. Without a
                    // project, everything is selected only when nothing is checked yet. So a
                    // project's own selection is kept unless the ignore switch is given.
                    if ((cli.PF.IsApplied ? IsIgnoreProjectSelection : CP.Catalog.CountCheckedForSynchronize == 0))
                    {
                        CP.Catalog.SetCheckForSynchronize(true);
                    }

                    cli.ApplyObjectsToSync();
                    ApplyObjectsFilterSettings();

                    if (cli.Sync.IsApplied)
                    {
                        // A sync with nothing left to change ends here, with the equal-objects
                        // code or success.
                        if (CP.Catalog.CountCheckedForSynchronize == 0)
                        {
                            Message(CliStrings.NoObjectsToSynchronize);
                            Message(" ");
                            return GetObjectsAreEqualCode();
                        }

                        if (CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder ||
                            CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                        {
                            // Each pre-sync safety step needs both its option enabled in the
                            // project and a non-empty target path.
                            bool backup = Commons.RootDiffProject.SynchronizationWizardOptions
                                              .BackupScriptsBeforeSynchronization &&
                                          !String.IsNullOrEmpty(Commons.RootDiffProject.SynchronizationWizardOptions
                                              .BackupScriptsSnapshotFilePath);

                            bool copy = Commons.RootDiffProject.SynchronizationWizardOptions.CopyScriptFolder &&
                                        !String.IsNullOrEmpty(Commons.RootDiffProject.SynchronizationWizardOptions
                                            .CopyScriptFolderDirectory);

                            if (backup || copy)
                            {
                                Message(" ");
                                Message(
                                    "-------------------------------------------------------------------------------");
                                Message(" ");
                            }

                            if (backup)
                            {
                                // The folder shown in the message is the script folder path, or
                                // the working folder for source control.
                                string scriptFolderPath =
                                    CP.DestinationDatabase.DatabaseInfo.DiffSourceType ==
                                    DiffDataSourceType.ScriptFolder
                                        ? CP.DestinationDatabase.ScriptFolderInfo.FolderPath
                                        : CP.DestinationDatabase.DatabaseInfo.WorkingFolder;

                                Message(String.Format("Creating a snapshot of a script folder '{0}':",
                                    scriptFolderPath));

                                // The snapshot captures the destination before it is modified,
                                // using the destination's folder mapping.
                                Core.CreateSnapshot(
                                    CP.DestinationDatabase.DatabaseInfo,
                                    Commons.RootDiffProject.SynchronizationWizardOptions.BackupScriptsSnapshotFilePath,
                                    cli.WriteVerboseLine, CP.MapDbTypeToFileName2);

                                Message(String.Format("\tSnapshot was successfully saved to '{0}'",
                                    Commons.RootDiffProject.SynchronizationWizardOptions
                                        .BackupScriptsSnapshotFilePath));
                                Message(" ");
                            }

                            if (copy)
                            {
                                string scriptFolderPath =
                                    CP.DestinationDatabase.DatabaseInfo.DiffSourceType ==
                                    DiffDataSourceType.ScriptFolder
                                        ? CP.DestinationDatabase.ScriptFolderInfo.FolderPath
                                        : CP.DestinationDatabase.DatabaseInfo.WorkingFolder;

                                Message(String.Format("Creating a backup of a script folder '{0}':",
                                    scriptFolderPath));

                                string sourceFolder = Commons.CurrentProject.DestinationDatabase.ScriptFolderInfo.FolderPath;
                                string destinationFolder = Commons.RootDiffProject.SynchronizationWizardOptions.CopyScriptFolderDirectory;

                                PreSyncOptions.CopyScriptsFolder(sourceFolder, destinationFolder);

                                Message(String.Format("\tFolder was successfully copied to '{0}'",
                                    destinationFolder));
                                Message(" ");
                            }
                        }

                        // Without an explicit output name, a folder sync produces no separate
                        // script or package file.
                        if(!cli.OutName.IsApplied)
                        {
                            printSuccessMessage = false;
                        }

                        CheckForInternetConnection();
                        // The folder or source-control sync result is kept as the export code,
                        // which later overrides the report's exit code when it is non-zero.
                        exportExitCode = SynchronizeToScriptFolder();
                    }
                }

                // A script is needed when syncing to a live database, or when a script or package
                // output is requested and printSuccessMessage is still true. Example: a sync to a
                // script folder without an output name sets printSuccessMessage to false, so a sql
                // output type alone does not generate a script.
                bool generateScript =
                    (cli.Sync.IsApplied && CP.Database2.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database) ||
                    (printSuccessMessage && (
                         cli.OutType.HasValueOf(DiffCliProcessor.Formats.sql) ||
                         cli.OutType2.HasValueOf(DiffCliProcessor.Formats.sql) ||
                         cli.OutType.HasValueOf(DiffCliProcessor.Formats.csharp) ||
                         cli.OutType2.HasValueOf(DiffCliProcessor.Formats.csharp) ||
                         cli.OutType.HasValueOf(DiffCliProcessor.Formats.net_executable) ||
                         cli.OutType2.HasValueOf(DiffCliProcessor.Formats.net_executable)));

                if (generateScript)
                {
                    // Passed to GenerateScript so that the second output reuses the script built
                    // by the first, instead of rebuilding it from the catalog.
                    bool scriptCreated = false;

                    if (cli.OutType.HasValueOf(DiffCliProcessor.Formats.sql) ||
                        cli.OutType.HasValueOf(DiffCliProcessor.Formats.net_executable) ||
                        cli.OutType.HasValueOf(DiffCliProcessor.Formats.csharp))
                    {
                        CheckForInternetConnection();
                        exportExitCode = GenerateScript(cli.OutType, outputFileName, enc, scriptCreated);
                        // Set even when the first generation returned a non-zero code. In that
                        // case the second output is skipped by the check below.
                        scriptCreated = true;
                    }

                    if (exportExitCode == 0)
                    {
                        if (cli.OutType2.HasValueOf(DiffCliProcessor.Formats.sql) ||
                            cli.OutType2.HasValueOf(DiffCliProcessor.Formats.net_executable) ||
                            cli.OutType2.HasValueOf(DiffCliProcessor.Formats.csharp))
                        {
                            exportExitCode = GenerateScript(cli.OutType2, outputFileName2, enc, scriptCreated);
                        }
                    }

                    //create temp script for C# package code
                    if (cli.Sync.IsApplied && scriptCreated == false)
                    {
                        exportExitCode = GenerateScript(
                            new CliEnumSwitch("", "", "", typeof(DiffCliProcessor.Formats), DiffCliProcessor.Formats.sql),
                                Path.GetTempFileName(), enc, scriptCreated);
                    }
                }
                
                if (cli.SyncReport.IsApplied)
                {
                    // The sync report is written before the export code is checked, so a failed
                    // generation still leaves the plan and the warnings behind.
                    exitCode = GenerateSyncReport(cli.SyncReport.StringValue, m_outSyncScript);

                    if (exportExitCode != 0)
                    {
                        return exportExitCode;
                    }
                }

                // With the equal-code switch and nothing checked, the run ends before any report
                // is written.
                if (cli.ReturnErrorCodeOnEqual.BooleanValue && CP.Catalog.CountCheckedForSynchronize == 0)
                {
                    return DiffErrorCodes.ObjectsAreEqual;
                }

                exitCode = GenerateReport(cli.OutType, cli.OutName, enc);
                if (exitCode == 0 && cli.OutType2.IsApplied)
                {
                    // The second report is produced only if the first one succeeded, and only
                    // after the processor switches the report options to their secondary values.
                    cli.ApplySecondaryReportOptions();
                    exitCode = GenerateReport(cli.OutType2, cli.OutName2, enc);
                }

                // A failure from script generation or folder sync takes precedence over the
                // report's exit code.
                if (exportExitCode != 0)
                {
                    return exportExitCode;
                }

                if ((cli.Sync.IsApplied && CP.Catalog.CountCheckedForSynchronize > 0)
                    && generateScript)
                {
                    CheckForInternetConnection();

                    // Execution happens only after all reports are written. A failed execution
                    // becomes an exception with an empty message, and the details have already
                    // been printed by ExecuteSyncScript.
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
                try
                {
                    // SSIS package comparison runs in one step, and its engine errors are turned
                    // into a general CLI error.
                    CP.PackageProject.ReloadAndCompare(CP.Options.SSISOptions);
                }
                catch (SelsaRen.Common.SsisLoader.SsisPackageComparisonEngineException ex)
                {
                    throw new CliException(CliCodes.GENERAL_ERROR, ex.Message);
                }

                Message("Generating report:");

                var report = new HtmlSSISReport(Commons.RootDiffProject.ReportSettings.SSIS);
                // SSIS runs always produce this one HTML report, at the first output path, which
                // defaults to SSISreport.html.
                report.WriteToFile(outputFileName);

                Message(string.Format(CultureInfo.InvariantCulture, "\t" +
                    CliStrings.ReportWasSuccessfullyGenerated, outputFileName));
                Message(" ");
            }

            //diff snap
            if (cli.DifferentialSnapshotFileName.IsApplied)
            {
                Message("Generating the differential snapshot:");

                // Built from the source datasource and passing the destination's info, using the
                // source folder mapping. It runs for both project types after the main work.
                Core.CreateSnapshot(CP.SourceDatabase.DatabaseInfo, cli.DifferentialSnapshotFileName.StringValue,
                                    cli.WriteVerboseLine, CP.MapDbTypeToFileName1, true,
                                    CP.DestinationDatabase.DatabaseInfo);

                Message("\tThe differential snapshot was successfully generated and saved to '" +
                    cli.DifferentialSnapshotFileName.StringValue + "'");
                Message(" ");
            }

            // Carries the report or sync-report result. In the SSIS branch it stays 0.
            return exitCode;
        }

        /// <summary>
        /// Only live database sources are probed, and already-open connections are trusted. A
        /// failed probe or any exception sets m_connectionLost. Nothing here clears it.
        /// </summary>
        private void CheckDatabaseConnectionAvailable(DatabaseMetadataCatalog db)
        {
            try
            {
                if (db.Connected || db.DatabaseInfo.DiffSourceType != DiffDataSourceType.Database)
                {
                    return;
                }

                if (db.TryConnect())
                {
                    db.CloseConnection();
                    return;
                }

                m_connectionLost = true;
            }
            catch
            {
                m_connectionLost = true;
            }
        }

        /// <summary>
        /// Probes both sides and then throws if either this probe or an earlier network event
        /// marked the connection as lost.
        /// </summary>
        private void CheckForInternetConnection()
        {
            CheckDatabaseConnectionAvailable(CP.Database1);
            CheckDatabaseConnectionAvailable(CP.Database2);

            if (m_connectionLost)
            {
                throw new CliException(DiffErrorCodes.InternetConnectionIsLost, "Internet connection is lost");
            }
        }

        /// <summary>
        /// Opens or loads datasources that need it. Snapshots and backups are reloaded, and live
        /// databases are connected. Script-folder and source-control sources do nothing here,
        /// because InitScriptFolder and InitSourceControl already set them up. An unsupported
        /// server version and any other failure are mapped to different exit codes.
        /// </summary>
        private void ConnectToDb(DatabaseMetadataCatalog db)
        {
            var info = db.DatabaseInfo;

            switch (info.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                case DiffDataSourceType.Snapshot:
                case DiffDataSourceType.Backup:
                    if (info.DiffSourceType == DiffDataSourceType.Database)
                    {
                        Message("\t" + String.Format(CultureInfo.CurrentCulture,
                            CliStrings.ConnectingTo, info.ServerName, info.DatabaseName));
                    }

                    try
                    {
                        if (info.DiffSourceType == DiffDataSourceType.Snapshot ||
                            info.DiffSourceType == DiffDataSourceType.Backup)
                        {
                            db.ReloadDatasource(true);
                        }
                        else
                        {
                            db.Connect();
                        }

                        switch (info.DiffSourceType)
                        {
                            case DiffDataSourceType.Database:
                            case DiffDataSourceType.SourceControl:
                                Message("\tConnected successfully");
                                break;
                            case DiffDataSourceType.Snapshot:
                            case DiffDataSourceType.ScriptFolder:
                            case DiffDataSourceType.Backup:
                                Message("\tLoaded successfully");
                                break;
                            // The combined flag value prints nothing.
                            case DiffDataSourceType.Database | DiffDataSourceType.Snapshot:
                                break;
                        }
                    }
                    catch (SelsaRen.Common.Db.UnsupportedSqlServerException ex)
                    {
                        throw new CliException(11, ex.ConstructProductMessage());
                    }
                    catch (Exception e)
                    {
                        throw new CliException(15, string.Format(CultureInfo.CurrentCulture,
                            CliStrings.ConnectionFailed, e.Message));
                    }

                    break;
            }
        }

        private void CP_OnConsoleWriteLine(string msg)
        {
            cli.WriteVerboseLine(msg);
        }

        /// <summary>
        /// Counts changes per object class, but only for classes that have objects and were
        /// compared. It prints a summary block and then a per-class table, and the same table is
        /// written to the changes log. Example: two classes with updated 2 and 1, added 0 and 3,
        /// and deleted 1 and 0 print Updated 3, Additional 3, Deleted 1 and Synchronized 7.
        /// </summary>
        private void CreateSynchronizationSummary()
        {
            DateTime syncTime = DateTime.Now;
            List<CliSyncSummary> statistic = new List<CliSyncSummary>();
            
            foreach (MatchedObjectsCollection collection in CP.Catalog.CollectionsByObjectClass.Values)
            {
                if (collection.Count > 0)
                {
                    if (collection.CompareAll || collection.CountCheckedForComparison > 0)
                    {
                        CliSyncSummary info = new CliSyncSummary();
                        info.CollectInfo(collection);
                        statistic.Add(info);
                    }
                }
            }

            Message(" ");
            Message("-------------------------------------------------------------------------------");
            Message("Synchronization summary:");
            Message("-------------------------------------------------------------------------------");
            Message(" ");

            PrintSuccessfulMessage(syncTime);

            // The backup line is printed only when the backup switch was given, using the path the
            // project recorded for the backup.
            if (cli.BU.IsApplied)
            {
                Message(string.Format(CultureInfo.InvariantCulture, 
                    "\tBackup: Before the synchronization a backup was created: '{0}'", CP.Backup.BackupFilepath));
                Message(" ");
            }

            if (CP.Warnings != null && CP.Warnings.Count > 0)
            {
                Message(string.Format(CultureInfo.InvariantCulture, "\t{0, -15} {1, 10}\t\tSee '{2}'", "Warnings:",
                    CP.Warnings.Count.ToString("n0"), Commons.LocalAppWarningsLogFileName));
                Message(" ");
            }

            Message(string.Format(CultureInfo.InvariantCulture, "\t{0, -15} {1, 10}", "Updated:",
                statistic.Sum(o => o.Updated).ToString("n0")));
            Message(string.Format(CultureInfo.InvariantCulture, "\t{0, -15} {1, 10}", "Additional:",
                statistic.Sum(o => o.Added).ToString("n0")));
            Message(string.Format(CultureInfo.InvariantCulture, "\t{0, -15} {1, 10}", "Deleted:",
                statistic.Sum(o => o.Deleted).ToString("n0")));
            Message(string.Format(CultureInfo.InvariantCulture, "\t{0, -15} {1, 10}\t\tSee '{2}'", "Synchronized:",
                statistic.Sum(o => o.Updated + o.Added + o.Deleted).ToString("n0"), Commons.LocalAppChangesLogFileName));

            // The script path line has empty label and count columns, and is printed only when the
            // script file actually exists.
            if (!String.IsNullOrEmpty(Commons.SyncScriptFullFileName) && File.Exists(Commons.SyncScriptFullFileName))
            {
                Message(string.Format(CultureInfo.InvariantCulture, "\t{0, -15} {1, 10}\t\tSee '{2}'", "", "", Commons.SyncScriptFullFileName));
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(" ");
            sb.AppendLine("-------------------------------------------------------------------------------");
            sb.AppendLine("Changes:");
            sb.AppendLine(" ");
            sb.AppendLine(string.Format("{0, -28} {1, 16} {2, 16} {3, 16}", "Object", "Updated", "Additional", "Deleted"));
            sb.AppendLine("-------------------------------------------------------------------------------");
            foreach (CliSyncSummary summary in statistic)
            {
                sb.AppendLine(string.Format("{0, -28} {1, 16} {2, 16} {3, 16}", summary.SqlObjectCaption,
                    summary.Updated.ToString("n0"), summary.Added.ToString("n0"), summary.Deleted.ToString("n0")));
            }
            sb.AppendLine(" ");
            // The total row sums the three columns without the thousands formatting used for the
            // per-class rows.
            sb.AppendLine(string.Format("{0, -28} {1, 16} {2, 16} {3, 16}", "Total:",
                statistic.Sum(s => s.Updated), statistic.Sum(s => s.Added), statistic.Sum(s => s.Deleted)));
            sb.AppendLine("-------------------------------------------------------------------------------");

            Message(sb.ToString());

            // The exact text printed above is written to the changes log that the summary line
            // refers to.
            Commons.WriteToFile( sb.ToString(), Commons.LocalAppChangesLogFileName);
        }

        /// <summary>
        /// Executes the generated script against a live destination database. A missing script
        /// returns an I/O error code. Script-folder and source-control destinations skip execution
        /// and return success. A snapshot file name or a backup source is rejected before anything
        /// runs. On failure it prints which phase failed, along with the collected server errors.
        /// </summary>
        private int ExecuteSyncScript(string ofp)
        {
            if (String.IsNullOrEmpty(ofp) || !File.Exists(ofp))
            {
                return (int)ErrorLevel.IoError;
            }

            FileInfo fi = new FileInfo(ofp);
            if (cli.Sync.IsApplied
                && CP.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.SourceControl
                && CP.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.ScriptFolder)
            {
                if (!String.IsNullOrEmpty(CP.DestinationDatabase.DatabaseInfo.SnapshotFilename))
                {
                    throw new CliException(ErrorLevel.GeneralError, strings.CantSyncSnapshot);
                }
                if (CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl
                    || CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    throw new CliException(ErrorLevel.GeneralError,
                        CliStrings.SynchronizationNotSupportedIfSourceControl);
                }
                if (CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Backup)
                {
                    throw new CliException(ErrorLevel.GeneralError,
                        CliStrings.SynchronizationNotSupportedIfBackup);
                }

                if (CP.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database)
                {
                    // The catalog's own connection to the destination is closed first, and the
                    // executor then works with its own.
                    CP.DestinationDatabase.CloseConnectionForce();
                }

                // Cleared before each execution so that errors from an earlier run are not
                // reported again.
                syncExecutionErrors = string.Empty;
                ScriptExecutor se = new ScriptExecutor(Commons.RootDiffProject, CP , ofp);

                try
                {
                    se.CheckError += se_CheckError;
                    se.OnCliOutput += se_OnCliOutput;

                    CheckForInternetConnection();

                    bool result = se.ExecuteFullScriptFromFile(CP.DestinationDatabase.DatabaseInfo);

                    // The results file is written whether or not the script succeeded, so it also
                    // records the messages of a failed run.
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

                    if (!result)
                    {
                        Message(" ");

                        // A CurrentStep of 0 is reported as pre-processing, the Script step as
                        // synchronization, and any other step as post-processing.
                        string step = (int)se.CurrentStep == 0
                                          ? "pre-processing"
                                          : se.CurrentStep == ScriptExecutor.ScriptOrder.Script
                                                ? "synchronization"
                                                : "post-processing";

                        Message(String.Format(CultureInfo.InvariantCulture, "\t{0}{1}{2}",
                            String.Format(strings.ExecutionFinished, step, "with errors"), Environment.NewLine, syncExecutionErrors));
                        return (int)ErrorLevel.GeneralError;
                    }
                }
                finally
                {
                    se.CheckError -= se_CheckError;
                }
            }

            return (int)ErrorLevel.Success;
        }

        
        /// <summary>
        /// Writes each dependent object's name, followed by one tab-indented line per resolved
        /// dependency and a blank line. A write failure is logged and returns false, and the caller
        /// then prints no success line.
        /// </summary>
        private bool CreateDependenciesReport( string filePath)
        {
            List<CatalogObjectWithDependencies> lst = new List<CatalogObjectWithDependencies>();
            StringBuilder sb = new StringBuilder();

            foreach (CatalogObject obj in Commons.CurrentProject.Structure.DependentObjects)
            {
                lst.Add(new CatalogObjectWithDependencies(obj));
            }


            foreach (var item in lst)
            {
                sb.AppendLine(item.Name);
                
                foreach (var dep in item.Dependencies)
                {
                    if (dep.Object != null)
                    {
                        sb.AppendLine("\t" + FormatString(dep));
                    }
                }

                sb.AppendLine("");
            }
            
            try
            {
                System.IO.File.WriteAllText(filePath, sb.ToString());
                return true;
            }
            catch ( Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Pads the dependency type to 14 characters before the name. For example, "Table" gains 9
        /// spaces and then one more before the name. Longer types are not cut.
        /// </summary>
        private string FormatString(DependentObject dep)
        {
            const int width = 14;
            return dep.DependencyType.PadRight(width, ' ') + " " + dep.Name;
        }

        /// <summary>
        /// Exports the given datasource as scripts into the folder named by the second datasource
        /// switches. A non-empty existing folder without force prints the reason and returns an
        /// error code without throwing. A missing folder is created. Any exception during the
        /// export becomes a script-folder export error.
        /// </summary>
        private int ExportToScriptFolder(MsSQLConnectionInfo dbi)
        {
            string path = cli.DatasourceSwitches2.ScriptFolder.StringValue;
            Message(" ");
            Message("Exporting to a script folder:");
            try
            {
                if (Directory.Exists(path))
                {
                    DirectoryInfo dir = new DirectoryInfo(path);
                    if ((dir.GetFileSystemInfos().Length > 0) && !cli.csc.ForceOverwrite)
                    {
                        string msg = string.Format(CultureInfo.CurrentCulture,
                                                                  CliStrings.ExportToScriptFolderFailed, path);
                        Message(msg);
                        Message(string.Format(CultureInfo.CurrentCulture, strings.SelectedFolderIsNotEmpty,
                            dir.FullName));
                        return (int)ErrorLevel.GeneralError;
                    }
                }
                else
                {
                    Directory.CreateDirectory(path);
                    Message("\tThe directory '" + path + "' has been created");
                }

                ScriptExporter sfe = new ScriptExporter(CP, dbi, path, CP.MapDbTypeToFileName2, clip);
                sfe.Export();

                if (!string.IsNullOrEmpty(sfe.Warnings))
                {
                    Message(sfe.Warnings);
                }

                Message("\t" + SelsaRen.Diff.Shared.Properties.strings.DatabaseSuccessfullyExportedToScriptFolder +
                    " '" + path + "'");
            }
            catch (Exception e)
            {
                string msg = string.Format(CultureInfo.CurrentCulture,
                                           CliStrings.ExportToScriptFolderFailed, path);
                throw new CliException(ErrorLevel.ScriptFolderExportError, msg, e);
            }
            return 0;
        }

        /// <summary>
        /// Exports the given datasource into source control through a local working folder, which
        /// defaults to a temporary export folder. The connection info is built from the second set
        /// of source control switches, with fields that depend on the driver type. The singleton is
        /// disconnected afterward whatever happens. Every exception, including a driver that cannot
        /// be found, is printed and returned as an error code rather than thrown.
        /// </summary>
        private int ExportToSourceControl(DiffDatabaseInfo dbSource)
        {
            string path = cli.DatasourceSwitches2.ScFolder.StringValue;
            if (string.IsNullOrEmpty(path))
            {
                path = SrcControl.SourceControlTempFolderExport;
            }

            try
            {
                if (Directory.Exists(path))
                {
                    DirectoryInfo dir = new DirectoryInfo(path);
                    if ((dir.GetFileSystemInfos().Length > 0) && !cli.csc.ForceOverwrite)
                    {
                        Message(SelsaRen.Diff.Shared.Properties.strings.ExportToSCFailed);
                        Message(string.Format(CultureInfo.CurrentCulture, strings.SelectedFolderIsNotEmpty,
                            dir.FullName));
                        return (int)ErrorLevel.GeneralError;
                    }
                }
                else
                {
                    Directory.CreateDirectory(path);
                }

                // The driver is looked up by the short name of the type switch, and the singleton
                // then switches to it by its full unique name.
                SourceControlDriver scDriver = GetScDriver(cli.SCT2.Value.ToString());

                if (!SrcControl.Instance.SetActiveSourceControlImplementor(scDriver.Descriptor.UniqueName))
                {
                    Message(SelsaRen.Diff.Shared.Properties.strings.ExportToSCFailed + Environment.NewLine +
                            SrcControl.Instance.ErrorMessage);
                    return (int)ErrorLevel.GeneralError;
                }

                try
                {
                    // The session object serves as the connection info. The same object is passed
                    // to Connect below, so the values set through dbi are the ones used.
                    DiffSession session = new DiffSession();
                    ISCConnectionInfo dbi = session;

                    dbi.WorkingFolder = path;
                    dbi.SourceControlType = scDriver.Descriptor.UniqueName;
                    dbi.UserName = cli.SCU2.StringValue;

                    if (cli.SCP2.IsApplied)
                    {
                        dbi.Password = cli.SCP2.StringValue;
                    }

                    // These types take their server from the repository switch. The project path
                    // comes from the project switch, or "$" when that switch is absent.
                    if (string.Equals(dbi.SourceControlType, "subversion", StringComparison.InvariantCultureIgnoreCase)
                        || string.Equals(dbi.SourceControlType, "git", StringComparison.InvariantCultureIgnoreCase)
                        || string.Equals(dbi.SourceControlType, "mercurial", StringComparison.InvariantCultureIgnoreCase)
                        )
                    {
                        dbi.Server = cli.SCR2.StringValue;

                        if (cli.SCJ2.IsApplied)
                        {
                            dbi.ProjectPath = cli.SCJ2.StringValue.Trim();
                        }
                        else
                        {
                            dbi.ProjectPath = "$";
                        }
                    }

                    if (string.Equals(dbi.SourceControlType, "team foundation server",
                        StringComparison.InvariantCultureIgnoreCase))
                    {
                        dbi.Server = cli.SCS2.StringValue;

                        if (cli.SCJ2.IsApplied)
                        {
                            dbi.ProjectPath = cli.SCJ2.StringValue.Trim();
                        }
                        else
                        {
                            dbi.ProjectPath = "$";
                        }
                    }

                    // For this type, the project switch is the workspace and the repository switch
                    // is the depot.
                    if (string.Equals(dbi.SourceControlType, "perforce", StringComparison.InvariantCultureIgnoreCase))
                    {
                        dbi.Server = cli.SCS2.StringValue;
                        dbi.Workspace = cli.SCJ2.StringValue.Trim();
                        dbi.Depot = cli.SCR2.StringValue.Trim();
                    }

                    SrcControl.Instance.SetConnectionString(dbi);
                    SrcControl.Instance.SetWorkingFolder(dbi.WorkingFolder);

                    SourceControlExporter scFolder = new SourceControlExporter(CP, dbSource, DiffDatabaseInfo.GetWorkingFolder(dbi),
                        CP.MapDbTypeToFileName2, clip);
                    scFolder.Connect(session);
                    scFolder.Export();

                    if (!string.IsNullOrEmpty(scFolder.Warnings))
                    {
                        Message(scFolder.Warnings);
                    }

                    Message(
                        SelsaRen.Diff.Shared.Properties.strings.DatabaseSuccessfullyExportedToSourceControl);
                    return (int)ErrorLevel.Success;
                }
                finally
                {
                    SrcControl.Instance.Disconnect();
                }
            }
            catch (Exception ex)
            {
                Message(SelsaRen.Diff.Shared.Properties.strings.ExportToSCFailed + Environment.NewLine + ex.Message);

                return (int)ErrorLevel.GeneralError;
            }
        }

        /// <summary>
        /// Writes the report named by one output switch. Exporting to a database or to a
        /// comparison-results script returns at once, and failures there are logged and return 1
        /// instead of throwing. For file reports, one format is chosen in a fixed order: Excel,
        /// XML, simple HTML, detailed HTML, destination schema, source schema. Formats that are not
        /// reports, such as sql, return 0 without writing anything.
        /// </summary>
        private int GenerateReport(CliEnumSwitch outType, CliStringSwitch outFile, Encoding enc)
        {
            bool htmlDetailed = outType.HasValueOf(DiffCliProcessor.Formats.html);
            bool htmlPlain = outType.HasValueOf(DiffCliProcessor.Formats.html_simple);
            bool htmlDbSource = outType.HasValueOf(DiffCliProcessor.Formats.html_schema_source);
            bool htmlDbDestination = outType.HasValueOf(DiffCliProcessor.Formats.html_schema_destination);
            bool xml = outType.HasValueOf(DiffCliProcessor.Formats.xml);
            bool excel = outType.HasValueOf(DiffCliProcessor.Formats.excel);
            bool saveToDatabase = outType.HasValueOf(DiffCliProcessor.Formats.database);
            bool sqlComparisonResults = outType.HasValueOf(DiffCliProcessor.Formats.sql_compare_results);

            if (saveToDatabase)
            {
                try
                {
                    Message(" ");
                    Message("Exporting comparison results to database:");

                    // Trusted authentication is chosen only when both the user name and the
                    // password switches are empty.
                    var destinationDbConfiguration = new MsSQLConnectionInfo(
                        cli.ExportToDbServerName.StringValue,
                        cli.ExportToDbDatabaseName.StringValue,
                        string.IsNullOrEmpty(cli.ExportToDbUsername.StringValue) && string.IsNullOrEmpty(cli.ExportToDbPassword.StringValue),
                        cli.ExportToDbUsername.StringValue,
                        cli.ExportToDbPassword.StringValue,
                        Microsoft.Data.SqlClient.SqlAuthenticationMethod.NotSpecified,
                        false,
                        true);

                    var exporter = new SqlScriptExporter(Commons.RootDiffProject, CP, destinationDbConfiguration);
                    exporter.ExportToDatabase();

                    Message(string.Format("\tExporting to database [{0}].[{1}] was successfully finished", 
                        cli.ExportToDbServerName.StringValue,
                        cli.ExportToDbDatabaseName.StringValue));

                    return 0;
                }
                catch (Exception ex)
                {
                    Message(ex.Message);
                    Logger.Exception(ex);
                    return 1;
                }
            }

            if (sqlComparisonResults)
            {
                try
                {
                    Message(" ");
                    Message("Exporting comparison results to SQL script:");

                    string generatedFile = OutFilePath(outType, outFile);
                    
                    SqlScriptExporter.Export(generatedFile);
                    
                    Message(string.Format("\tThe SQL script was successfully saved to '{0}' ", generatedFile));

                    return 0;
                }
                catch (Exception ex)
                {
                    Message(ex.Message);
                    Logger.Exception(ex);
                    return 1;
                }
            }

            if (htmlPlain || xml || htmlDetailed || excel || htmlDbSource || htmlDbDestination)
            {
                // Only the primary output switch prints the heading, so a second report does not
                // repeat it.
                if (outType.FullName == "output_type")
                {
                    Message("Generating report(s):");
                }

                string ofp = OutFilePath(outType, outFile);
                // The path is checked again here because PrepareToSaveFile deletes an existing
                // file only when force is set and refuses otherwise.
                PrepareToSaveFile(ofp);
                FileInfo fi = new FileInfo(ofp);
                string rt = GetReportType(outType);
                Message("\t" + String.Format(CultureInfo.CurrentCulture, CliStrings.SavingTheContentTo, rt));

                if (excel)
                {
                    Telemetry.Instance.Config("CLI.Exporting", "Excel report");
                    new ExportExcel(CP, Commons.RootDiffProject.ReportSettings.Excel, CP.Options.ScriptHeader.AuthorHeader, 
                                    CP.Options.ScriptHeader.LegalHeader).Write(ofp);
                }
                else if (xml)
                {
                    Telemetry.Instance.Config("CLI.Exporting", "XML report");
                    XmlReporter rep = new XmlReporter(Commons.RootDiffProject.ReportSettings.Xml);
                    rep.Write(ofp, enc);
                }
                else if (htmlPlain)
                {
                    Telemetry.Instance.Config("CLI.Exporting", "HTML simple report");
                    HtmlReporter rep = new HtmlReporter(Commons.RootDiffProject.ReportSettings.StructurePlainHtml);
                    rep.WriteToFile(ofp, enc);
                }
                else if (htmlDetailed)
                {
                    Telemetry.Instance.Config("CLI.Exporting", "HTML detailed report");
                    HtmlReporterDetailed rep = new HtmlReporterDetailed(Commons.RootDiffProject.ReportSettings.StructureDetailedHtml);
                    rep.WriteToFile(ofp, enc);
                }
                else if (htmlDbDestination)
                {
                    Telemetry.Instance.Config("CLI.Exporting", "HTML schema report from destination");
                    HtmlStructureReporter rep = new HtmlStructureReporter(Commons.RootDiffProject.ReportSettings.StructureHtml);
                    rep.WriteToFile(ofp, enc);
                }
                else if (htmlDbSource)
                {
                    Telemetry.Instance.Config("CLI.Exporting", "HTML schema report from source");
                    // The source variant uses the same structure report class, with an extra flag
                    // that the destination variant leaves at its default.
                    HtmlStructureReporter rep = new HtmlStructureReporter(Commons.RootDiffProject.ReportSettings.StructureHtml, null, true);
                    rep.WriteToFile(ofp, enc);
                }

                Message(string.Format(CultureInfo.InvariantCulture, "\t" +
                    CliStrings.ReportWasSuccessfullyGenerated, fi.FullName));
                Message(" ");
            }

            return 0;
        }

        /// <summary>
        /// Builds the sync script from the catalog and then, for package formats, wraps it in a C#
        /// solution or a compiled installer. With isScriptCreated true, the catalog work is skipped
        /// and the existing script is reused. The return value is success, the equal-objects code
        /// when nothing is selected, or 17 when warnings abort a sync. I/O and access errors become
        /// I/O-level CLI errors.
        /// </summary>
        private int GenerateScript(CliEnumSwitch outType, string ofp, Encoding enc, bool isScriptCreated)
        {
            int errorLevel = (int)ErrorLevel.Success;
            // Only the sql format writes to the requested path. The package formats first build
            // the script into a temporary file that the solution embeds, or reuse the script
            // already built for an earlier output.
            string outputFileName = outType.HasValueOf(DiffCliProcessor.Formats.sql) ? ofp
                : (isScriptCreated ? m_outSyncScript : Path.GetTempFileName());

            if (!isScriptCreated)
            {
                // Uses the same selection rule as the folder-sync path in BuildScript: with a
                // project, select all only when its selection is ignored; without one, select all
                // only when nothing is checked.
                if ((cli.PF.IsApplied ? IsIgnoreProjectSelection : CP.Catalog.CountCheckedForSynchronize == 0))
                {
                    CP.Catalog.SetCheckForSynchronize(true);
                }

                cli.ApplyObjectsToSync();
                ApplyObjectsFilterSettings();

                if (CP.Catalog.CountCheckedForSynchronize == 0)
                {
                    // Different message when a project has differences but none of them are
                    // checked, compared with when there is nothing to synchronize at all.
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

                if (!cli.Sync.IsApplied)
                {
                    // Backup before sync is turned off when the script is only being produced, not
                    // executed.
                    CP.Options.Backup = false;
                }

                try
                {
                    if (Commons.CurrentProjectOptions.CreateSnapshotPriorSync)
                    {
                        Message(string.Format("Creating a snapshot of a target database '{0}':",
                                              CP.Database2.DatabaseInfo.DatabaseName));

                        // Runs before the script is generated, so the snapshot reflects the target
                        // as it was before any changes.
                        PreSyncOptions.CreateSnapshot();

                        Message(string.Format("\tSnapshot was successfully saved to '{0}'",
                            System.IO.Path.Combine(Commons.CurrentProjectOptions.SnapshotFilePath,
                                Commons.CurrentProjectOptions.SnapshotFileName)));
                    }

                    if (Commons.CurrentProjectOptions.CreateRollbackScriptPriorSync)
                    {
                        Message(" ");
                        Message(string.Format("Creating a rollback script:"));

                        PreSyncOptions.CreateRollbackScript();

                        Message(string.Format("\tRollback script was successfully saved to '{0}'",
                            System.IO.Path.Combine(Commons.CurrentProjectOptions.RollbackScriptFilePath,
                                Commons.CurrentProjectOptions.RollbackScriptFileName)));
                        Message(" ");
                    }

                    // Writes the script to outputFileName. A failure aborts the run.
                    if (!CP.Catalog.Synchronize(outputFileName, enc, false))
                    {
                        Message(" ");
                        throw new CliException(ErrorLevel.GeneralError, "Error during sync script generation");
                    }
                    if (cli.DependenciesOutputPath.IsApplied)
                    {
                        Message("\tGenerating dependencies output file");
                        if (CreateDependenciesReport(cli.DependenciesOutputPath.StringValue))
                        {
                            Message("\tDependencies output file was successfully saved to '" +
                                cli.DependenciesOutputPath.StringValue + "'");
                        }
                    }

                    if (cli.ActionsOutputPath.IsApplied)
                    {
                        string ofp2 = cli.ActionsOutputPath.StringValue;
                        if (CP.Summaries.SaveSummariesToFile(ofp2))
                        {
                            Message("\tGenerating actions summary output file");
                            Message("\tActions during the synchronization were successfully saved to '" + ofp2 + "'");
                            Message(" ");
                        }
                    }

                    // Recorded only after a successful generation, so later outputs and execution
                    // use this file.
                    m_outSyncScript = outputFileName;

                    // Warnings are checked only for real syncs. A report-only run never aborts
                    // because of warnings.
                    if (cli.Sync.IsApplied && AbortOnWarnings())
                    {
                        return 17;
                    }
                }
                catch (IOException e)
                {
                    throw new CliException(ErrorLevel.IoError, e.Message);
                }
                catch (UnauthorizedAccessException e)
                {
                    var message = e.Message + ". Try to run command prompt as administrator";
                    throw new CliException(ErrorLevel.IoError, message);
                }
                catch (EOpenFileStreamException e)
                {
                    throw new CliException(ErrorLevel.IoError, e.Message);
                }
            }

            if (!m_isPackageAlreadyGenerated)
            {
                if (outType.HasValueOf(DiffCliProcessor.Formats.csharp) ||
                    outType.HasValueOf(DiffCliProcessor.Formats.net_executable))
                {
                    Message("Generating package(s):");
                    m_isPackageAlreadyGenerated = true;
                }
            }

            // The solution name is the output file name without its extension, saved in the
            // output's directory. For example, C:\out\pkg.exe gives the name pkg and
            // C:\out\pkg.sln. Exceptions while printing the result or opening the solution are
            // swallowed, so they do not change the return value.
            if (outType.HasValueOf(DiffCliProcessor.Formats.csharp))
            {
                Message("\tGenerating C# solution");

                string name = Path.GetFileNameWithoutExtension(ofp);

                Solution solution = new Solution(name, outputFileName, true, CP, false);
                solution.Path = Path.GetDirectoryName(ofp);
                solution.Save();

                try
                {
                    FileInfo fi = new FileInfo(Path.Combine(solution.Path, name + ".sln"));
                    Message(string.Format(CultureInfo.CurrentCulture,
                                          "\tThe C# solution was successfully generated and saved to '{0}'",
                                          fi.FullName));
                    Message(" ");

                    if (CP.Options.Package.OpenProjectInVs)
                    {
                        Process.Start(fi.FullName);
                    }
                }
                catch { }

                return errorLevel;
            }

            // Builds a solution from the script and compiles it into the output path. Only a
            // compile error is turned into a CLI error. As above, exceptions while reporting or
            // launching the installer are swallowed.
            if (outType.HasValueOf(DiffCliProcessor.Formats.net_executable))
            {
                Message("\tGenerating executable installer");

                string name = Path.GetFileNameWithoutExtension(ofp);

                Solution solution = new Solution(name, outputFileName, false, CP, true);
                solution.Path = Path.GetDirectoryName(ofp);
                solution.Save();

                try
                {
                    solution.Compile(true, ofp);
                }
                catch (CompileException e)
                {
                    throw new CliException(ErrorLevel.GeneralError, e.Message);
                }

                try
                {
                    FileInfo fi = new FileInfo(Path.Combine(solution.Path, name + ".exe"));
                    Message(
                        string.Format(CultureInfo.CurrentCulture,
                                      "\tExecutable installer was successfully generated and saved to '{0}'",
                                      fi.FullName));
                    Message(" ");

                    if (CP.Options.Package.RunInstaller)
                    {
                        Process.Start(fi.FullName);
                    }
                }
                catch { }

                return errorLevel;
            }

            return errorLevel;
        }

        /// <summary>
        /// Treats the path as a directory and writes two fixed-name files into it: the warnings as
        /// XML and the synchronization plan as HTML built from the given script. Each file goes
        /// through the overwrite check, so an existing file without force stops the run.
        /// </summary>
        private int GenerateSyncReport(string path, string script)
        {
            string fileWarnings = Path.Combine(path, "SynchronizationWarnings.xml");
            PrepareToSaveFile(fileWarnings);
            CP.Warnings.ExportToXml(fileWarnings);

            string file = Path.Combine(path, "SynchronizationPlan.html");
            PrepareToSaveFile(file);

            new HtmlSynchronizeReporter(null, script).WriteToFile(file);
            Message(CliStrings.ReportWasSuccessfullyGenerated);

            return (int)ErrorLevel.Success;
        }

        /// <summary>
        /// Returns the equal-objects exit code only when the matching switch is set. Otherwise an
        /// empty comparison counts as success.
        /// </summary>
        private int GetObjectsAreEqualCode()
        {
            if (cli.ReturnErrorCodeOnEqual.BooleanValue)
            {
                return DiffErrorCodes.ObjectsAreEqual;
            }

            return (int)ErrorLevel.Success;
        }

        /// <summary>
        /// Each check overwrites the result, so if more than one format matched, the last one in
        /// this list wins. For example, HTML together with XML gives "XML".
        /// </summary>
        private string GetReportType(CliEnumSwitch outType)
        {
            string result = string.Empty;

            if (outType.HasValueOf(DiffCliProcessor.Formats.html))
            {
                result = "HTML";
            }
            if (outType.HasValueOf(DiffCliProcessor.Formats.html_simple))
            {
                result = "simple HTML";
            }
            if (outType.HasValueOf(DiffCliProcessor.Formats.html_schema_source))
            {
                result = "HTML schema source";
            }
            if (outType.HasValueOf(DiffCliProcessor.Formats.html_schema_destination))
            {
                result = "HTML schema destination";
            }
            if (outType.HasValueOf(DiffCliProcessor.Formats.xml))
            {
                result = "XML";
            }
            if (outType.HasValueOf(DiffCliProcessor.Formats.excel))
            {
                result = "Excel";
            }

            return result;
        }

        /// <summary>
        /// Chooses one export target from the second datasource switches, in priority order:
        /// snapshot file, then script folder, then source control. The first datasource is always
        /// the one exported. With no target, the run stops with a missing-destination error.
        /// </summary>
        private int HandleDatasourceExport()
        {
            if (cli.DatasourceSwitches2.SnapshotFile.IsApplied)
            {
                return MakeSnapshot(ConnectionIndex.Master,
                                    cli.DatasourceSwitches2.SnapshotFile.StringValue);
            }

            if (cli.DatasourceSwitches2.ScriptFolder.IsApplied)
            {
                return ExportToScriptFolder(CP.Databases(ConnectionIndex.Master).DatabaseInfo);
            }

            if (cli.DatasourceSwitches2.ScType != null && cli.DatasourceSwitches2.ScType.IsApplied)
            {
                return ExportToSourceControl(CP.Databases(ConnectionIndex.Master).DatabaseInfo);
            }

            throw new CliException(7,
                CliStrings.DestinationDataSourceForExportNotSpecified);
        }

        /// <summary>
        /// Each applied package-source switch creates a new connection and replaces the one before
        /// it, so the last applied switch in this order wins. With none applied, the project's
        /// connection is left unchanged.
        /// </summary>
        private void InitDatasource(PackageProject project, SSISDatasourceSwitchSet dss, bool destDataSource)
        {
            SSISConnection connection = null;

            if (dss.SwitchIncludeFilePackages.IsApplied)
            {
                connection = new FileSSISConnection();
                dss.InitPackageFiles(connection as FileSSISConnection);
            }

            if (dss.SwitchIncludeSqlServerPackages.IsApplied)
            {
                connection = new SQLServerSSISConnection();
                dss.InitSqlServerPackages(connection as SQLServerSSISConnection);
            }

            if (dss.SwitchIncludeSSISDBCatalogPackages.IsApplied)
            {
                connection = new SSISDBCatalogSSISConnection();
                dss.InitSSISDBCatalogPackages(connection as SSISDBCatalogSSISConnection);
            }

            if (dss.SwitchIncludeSsisPackages.IsApplied)
            {
                connection = new SSISServerSSISConnection();
                dss.InitSsisPackages(connection as SSISServerSSISConnection);
            }

            if (dss.SwitchIncludeSSISProjectPackages.IsApplied)
            {
                connection = new SSISProjectConnection();
                dss.InitSSISProjectPackages(connection as SSISProjectConnection);
            }

            if (connection != null)
            {
                if (destDataSource)
                {
                    project.ConnectionTarget = connection;
                }
                else
                {
                    project.ConnectionMaster = connection;
                }
            }
        }

        private void InitDatasource(DatabaseMetadataCatalog cat, DatasourceSwitchSet dss, bool destDataSource)
        {
            // Without a project, the source type comes only from the switches, defaulting to a
            // live database.
            InitDatasource(cat, dss, dss.GetSourceTypeFromSwitches(DiffDataSourceType.Database), destDataSource);
        }

        /// <summary>
        /// Applies the switches for the given source type and then opens or loads the source. The
        /// combined flag value and any unknown type return without doing either.
        /// </summary>
        private void InitDatasource(DatabaseMetadataCatalog cat, DatasourceSwitchSet dss, DiffDataSourceType type, bool destDataSource)
        {
            switch (type)
            {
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
                default:
                    return;
            }

            //if project is destination in export datasource only
            if ((cli.PF.IsApplied && cli.ExportDatasource.IsApplied)
                && destDataSource)
            {
                return;
            }

            ConnectToDb(cat);
        }

        /// <summary>
        /// Points the catalog at a local script folder. It first reads the collation and
        /// compatibility level saved in the folder. In project runs, the project's values are
        /// restored over them, so the folder's values apply only without a project. Switches
        /// override either. The destination side also checks the required output switches before
        /// the folder is loaded.
        /// </summary>
        private void InitScriptFolder(DatabaseMetadataCatalog cat, DatasourceSwitchSet dss, bool destDataSource)
        {
            var info = cat.DatabaseInfo;

            info.DiffSourceType = DiffDataSourceType.ScriptFolder;

            string defaultCollation = info.DefaultCollation;

            ScriptCompatibilityLevel scriptCompatibilityLevel = info.CompatibilityLevel;

            if (dss.ScriptFolder.IsApplied)
            {
                info.LocalScriptPath = dss.ScriptFolder.StringValue;
            }

            string newDefaultCollation;
            string serverName;
            string databaseName;
            ScriptCompatibilityLevel newScriptCompatibilityLevel;

            // The boolean result is not checked, so the out values are always copied below.
            DatabaseSettingsInfo.Load(info.LocalScriptPath, out newDefaultCollation, out newScriptCompatibilityLevel, out serverName, out databaseName);

            info.DefaultCollation = newDefaultCollation;
            info.CompatibilityLevel = newScriptCompatibilityLevel;

            if (cli.PF.IsApplied)
            {
                info.DefaultCollation = defaultCollation;
                info.CompatibilityLevel = scriptCompatibilityLevel;
            }

            if (dss.Collation.IsApplied)
            {
                info.DefaultCollation = dss.Collation.StringValue;
            }

            if (dss.CompatibilityLevel.IsApplied)
            {
                info.CompatibilityLevel = GetCompatibilityLevel(dss.CompatibilityLevel);
            }

            if (destDataSource)
            {
                VerifyScriptFolderOptions();
            }

            // The catalog is set up for script folders only after the path, collation and level
            // are final, because loading the folder depends on them.
            cat.InitSF();
            cat.InitializeScriptFolderDataSource();
        }

        /// <summary>
        /// Points the catalog at a source control working folder. The driver comes from the type
        /// switch or from the project's stored type, and a missing driver stops the run. The stored
        /// type is then normalized to the driver's unique name, which the five type flags below
        /// compare against. Switch values override project values, and settings saved in the
        /// working folder are applied only when they can be loaded.
        /// </summary>
        private void InitSourceControl(DatabaseMetadataCatalog cat, DatasourceSwitchSet dss, bool destDataSource)
        {
            var info = cat.DatabaseInfo;
            info.DiffSourceType = DiffDataSourceType.SourceControl;

            var dbi = (ISCConnectionInfo)info;
            // Only native drivers can be used from the command line; other kinds stop the run
            // here.
            if (!dbi.IsNative)
            {
                string msg = CliStrings.MSSCCICompliantNotSupported;
                throw new CliException((int)ErrorLevel.GeneralError, msg);
            }

            if (destDataSource)
            {
                VerifyScriptFolderOptions();
            }

            if (dss.ScFolder.IsApplied)
            {
                dbi.WorkingFolder = dss.ScFolder.StringValue;
            }

            SourceControlDriver scDriver;
            if ((dss.ScType != null && dss.ScType.IsApplied))
            {
                string sctStr = dss.ScType.Value.ToString();
                scDriver = GetScDriver(sctStr);
            }
            else
            {
                SourceControlDriverCollection.Instance.TryGetValue(info.SourceControlType, out scDriver);
            }

            if (scDriver == null)
            {
                string msg = string.Format(CultureInfo.CurrentCulture, CliStrings.SourceControlDriverNotFound, info.SourceControlType);
                throw new CliException((int)ErrorLevel.GeneralError, msg);
            }

            info.SourceControlType = scDriver.Descriptor.UniqueName;

            bool isSVN = false;
            bool isTFS = false;
            bool isMercurial = false;
            bool isGit = false;
            bool isPerforce = false;
            if (string.Equals(info.SourceControlType, "subversion", StringComparison.InvariantCultureIgnoreCase))
            {
                isSVN = true;
            }
            if (string.Equals(info.SourceControlType, "teamfoundationserver", StringComparison.InvariantCultureIgnoreCase))
            {
                isTFS = true;
            }
            if (string.Equals(info.SourceControlType, "git", StringComparison.InvariantCultureIgnoreCase))
            {
                isGit = true;
            }
            if (string.Equals(info.SourceControlType, "mercurial", StringComparison.InvariantCultureIgnoreCase))
            {
                isMercurial = true;
            }
            if (string.Equals(info.SourceControlType, "perforce", StringComparison.InvariantCultureIgnoreCase))
            {
                isPerforce = true;
            }

            if (dss.ScLabel.IsApplied && !string.IsNullOrEmpty(dss.ScLabel.StringValue))
            {
                dbi.Label = dss.ScLabel.StringValue;
            }
            if (dss.ScPassword.IsApplied)
            {
                dbi.Password = dss.ScPassword.StringValue;
            }
            // The project switch means the workspace for the perforce type and the project path
            // for the others. For subversion it is handled together with the repository below.
            if (dss.ScProject.IsApplied)
            {
                if (isPerforce)
                {
                    dbi.Workspace = dss.ScProject.StringValue;
                }
                else if (!isSVN)
                {
                    dbi.ProjectPath = dss.ScProject.StringValue;
                }
            }
            else if (!cli.PF.IsApplied && (isSVN | isMercurial | isGit | isTFS))
            {
                dbi.ProjectPath = "$";
            }

            if (dss.ScRepository.IsApplied)
            {
                if (isPerforce)
                {
                    dbi.Depot = dss.ScRepository.StringValue;
                }
                else if (isSVN)
                {
                    dbi.Server = dss.ScRepository.StringValue;

                    // For subversion, the project is appended to the repository URL and the path
                    // is reset to the root. For example, repository R and project "$/trunk" give
                    // the server R/trunk and the path "$". A project that is only "$" leaves both
                    // unchanged.
                    if (dss.ScProject.IsApplied)
                    {
                        string project = dss.ScProject.StringValue.TrimStart(new[] { '$' });
                        if (!string.IsNullOrWhiteSpace(project))
                        {
                            dbi.Server += project;
                            dbi.ProjectPath = "$";
                        }
                    }
                }
                else if (isMercurial || isGit)
                {
                    dbi.Server = dss.ScRepository.StringValue;
                }
                else
                {
                    dbi.Repository = dss.ScRepository.StringValue;
                }
            }
            // Applied after the repository switch, so an explicit server replaces any server value
            // set above, including the combined subversion value.
            if (dss.ScServer.IsApplied)
            {
                dbi.Server = dss.ScServer.StringValue;
            }
            if (dss.ScUser.IsApplied)
            {
                dbi.UserName = dss.ScUser.StringValue;
            }
            // The branch switch is accepted only for git. Git falls back to the branch "master"
            // when neither the switch nor the project supplies one.
            if (!isGit && dss.ScBranch.IsApplied)
            {
                throw new CliException(4, "/sourcecontrol_branch switch can be used only with Git source control type");
            }
            if (isGit && dss.ScBranch.IsApplied)
            {
                dbi.Branch = dss.ScBranch.StringValue;
            }
            if (isGit && string.IsNullOrEmpty(dbi.Branch))
            {
                dbi.Branch = "master";
            }

            string defaultCollation;
            string serverName;
            string databaseName;
            ScriptCompatibilityLevel compatibilityLevel;
            var dbsIsLoaded = DatabaseSettingsInfo.Load(dbi.WorkingFolder, out defaultCollation, out compatibilityLevel,
                out serverName, out databaseName);

            // Unlike InitScriptFolder, the saved settings are applied only when they load, and
            // they also set the server and database names shown for this source.
            if (dbsIsLoaded)
            {
                info.DefaultCollation = defaultCollation;
                info.CompatibilityLevel = compatibilityLevel;
                info.ServerName = serverName;
                info.DatabaseName = databaseName;
            }

            if (dss.Collation.IsApplied)
            {
                info.DefaultCollation = dss.Collation.StringValue;
            }
            if (dss.CompatibilityLevel.IsApplied)
            {
                info.CompatibilityLevel = GetCompatibilityLevel(dss.CompatibilityLevel);
            }

            cat.InitSF();
            cat.InitializeScriptFolderDataSource();
        }

        /// <summary>
        /// Returns true when an includes file was read and applied to the project, and false when
        /// no path was given. A path to a missing file and a file that cannot be applied both throw
        /// the nested FileNotFoundException, which BuildScript turns into a CLI error.
        /// </summary>
        private bool LoadIncludes()
        {
            string filePath = cli.IncList.StringValue;
            bool result;
            if (File.Exists(filePath))
            {
                try
                {
                    Commons.RootDiffProject.ProfileAsXml = File.ReadAllText(filePath);
                    Commons.RootDiffProject.ApplyProfile(CP);
                    Message(string.Format(CultureInfo.CurrentCulture, CliStrings.AppliedIncludesFile, filePath));
                    result = true;
                }
                catch (Exception)
                {
                    throw new FileNotFoundException(CliStrings.ProfileHasInvalidFormat);
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(filePath))
                {
                    throw new FileNotFoundException(string.Format(CultureInfo.CurrentCulture, CliStrings.ProfileNotFound, filePath));
                }

                return false;
            }

            return result;
        }

        /// <summary>
        /// Writes a snapshot of the chosen datasource using that side's folder mapping. A snapshot
        /// that reports failure prints a message and returns a general error. Any exception,
        /// including a refused overwrite from PrepareToSaveFile, is rethrown as a snapshot-creation
        /// error.
        /// </summary>
        private int MakeSnapshot(ConnectionIndex dbIndex, string filename)
        {
            int ret;

            try
            {
                PrepareToSaveFile(filename);

                DbTypeToFileNameMap map = dbIndex == ConnectionIndex.Master
                                              ? CP.MapDbTypeToFileName1
                                              : CP.MapDbTypeToFileName2;

                if (Core.CreateSnapshot(CP.Databases(dbIndex).DatabaseInfo, filename, cli.WriteVerboseLine, map))
                {
                    Message(CliStrings.SnapshotCreated);
                    ret = (int)ErrorLevel.Success;
                }
                else
                {
                    string msg = string.Format(CultureInfo.CurrentCulture,
                                               CliStrings.ExportToSnapshotFailed, filename);

                    Message(msg);
                    ret = (int)ErrorLevel.GeneralError;
                }
            }
            catch (Exception e)
            {
                throw new CliException(ErrorLevel.ScriptFolderExportError, string.Format(CultureInfo.CurrentCulture,
                        CliStrings.CantCreateSnapshotFile, filename), e);
            }

            return ret;
        }

        /// <summary>
        /// All progress text goes through the verbose writer, so whether it appears depends on the
        /// processor's verbosity handling.
        /// </summary>
        private void Message(string msg)
        {
            cli.WriteVerboseLine(msg);
        }

        /// <summary>
        /// Runs on network availability changes. For cloud-flagged databases, the lost flag is set
        /// if any network interface is down, even one that is not in use, and cleared otherwise.
        /// The database probes that follow can only set the flag.
        /// </summary>
        private void NetworkChange_NetworkAvailabilityChanged(object sender, EventArgs e)
        {
            if (CP == null)
            {
                return;
            }

            if (CP.Database1.IsAzure || CP.Database2.IsAzure || CP.Database1.IsAmazonRds ||
                CP.Database2.IsAmazonRds)
            {
                NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();

                m_connectionLost = interfaces.Any(a => a.OperationalStatus == OperationalStatus.Down); 
            }
            CheckDatabaseConnectionAvailable(CP.Database1);
            CheckDatabaseConnectionAvailable(CP.Database2);
        }

        /// <summary>
        /// Works out an output path. Tags are initialized from the current project on every call.
        /// An explicit output name is used with its tags replaced, ignoring case. For package
        /// formats with a package name, the file becomes that name plus ".exe" in the output's
        /// directory. Without an output name, each format has a fixed default. Package formats are
        /// named after the destination server and database, and any format that is not listed, or
        /// an SSIS project, gets a generic default.
        /// </summary>
        private string OutFilePath(CliEnumSwitch outType, CliStringSwitch outFile)
        {
            TagsHelper.Instance.Init(Commons.CurrentProject);

            if (outFile.IsApplied)
            {
                if (outType.HasValueOf(DiffCliProcessor.Formats.csharp) || outType.HasValueOf(DiffCliProcessor.Formats.net_executable))
                {
                    if (cli.PackageName.IsApplied)
                    {
                        return Path.Combine(Path.GetDirectoryName(outFile.StringValue), string.Format("{0}{1}", TagsHelper.Instance.GetCustom(cli.PackageName.StringValue), ".exe"));
                    }
                }

                string v2 = TagsHelper.Instance.ReplaceTagsAsCaseInsensitive(outFile.StringValue);

                return v2;
            }

            if (Commons.RootDiffProject.IsSqlServerProject)
            {
                if (outType.HasValueOf(DiffCliProcessor.Formats.html))
                {
                    return "report.html";
                }
                if (outType.HasValueOf(DiffCliProcessor.Formats.html_simple))
                {
                    return "report_simple.html";
                }
                if (outType.HasValueOf(DiffCliProcessor.Formats.html_schema_destination))
                {
                    return "destination_report.html";
                }
                if (outType.HasValueOf(DiffCliProcessor.Formats.html_schema_source))
                {
                    return "source_report.html";
                }
                if (outType.HasValueOf(DiffCliProcessor.Formats.xml))
                {
                    return "XML_schema_difference_report.xml";
                }
                if (outType.HasValueOf(DiffCliProcessor.Formats.sql))
                {
                    return "sync.sql";
                }
                if (outType.HasValueOf(DiffCliProcessor.Formats.excel))
                {
                    return "excel_report.xml";
                }
                if (outType.HasValueOf(DiffCliProcessor.Formats.sql_compare_results))
                {
                    return "ComparisonResults.sql";
                }
                if (outType.HasValueOf(DiffCliProcessor.Formats.csharp))
                {
                    return FileHelper.EncodeFileName(string.Format("{0}.{1}",
                        CP.DestinationDatabase.DatabaseInfo.ServerName, CP.DestinationDatabase.DatabaseInfo.DatabaseName));
                }
                if (outType.HasValueOf(DiffCliProcessor.Formats.net_executable))
                {
                    return FileHelper.EncodeFileName(string.Format("{0}.{1}.exe", CP.DestinationDatabase.DatabaseInfo.ServerName,
                        CP.DestinationDatabase.DatabaseInfo.DatabaseName));
                }
                return "sync.sql";
            }

            return "SSISreport.html";
        }

        /// <summary>
        /// Prints one success line for a database, source control or script folder destination. The
        /// time uses the "f" format, a long date with a short time in the current culture. Snapshot
        /// and backup destinations print only the blank line.
        /// </summary>
        private void PrintSuccessfulMessage(DateTime syncTime)
        {
            string syncDateTimeStr = syncTime.ToString("f");
            switch (CP.DestinationDatabase.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.Database:
                    Message(string.Format(CultureInfo.InvariantCulture,
                                          "\tDatabase [{0}] was successfully synchronized on {1}",
                                          CP.DestinationDatabase.DatabaseInfo.DatabaseName, syncDateTimeStr));
                    break;
                case DiffDataSourceType.SourceControl:
                    Message(string.Format(CultureInfo.InvariantCulture,
                                          "\tSource control repository [{0}] was successfully synchronized on {1}",
                                          CP.DestinationDatabase.DatabaseInfo.DatasourceDisplayName, syncDateTimeStr));
                    break;
                case DiffDataSourceType.ScriptFolder:
                    Message(string.Format(CultureInfo.InvariantCulture,
                                          "\tScript folder [{0}] was successfully synchronized on {1}",
                                          CP.DestinationDatabase.DatabaseInfo.DatasourceDisplayName, syncDateTimeStr));
                    break;
                case DiffDataSourceType.Snapshot:
                case DiffDataSourceType.Database | DiffDataSourceType.Snapshot:
                    break;
            }

            Message(" ");
        }

        private void se_OnCliOutput(string text)
        {
            Message(text);
        }

        /// <summary>
        /// Prints one object's DDL to the console with markers: "&gt;&gt;" for source lines,
        /// "&lt;&lt;" for target lines and "==" for matching lines. For equal or one-sided objects,
        /// line endings are first reduced to single CR characters and the text is split. Only the
        /// source side is printed, so a target-only object prints nothing. Otherwise a line-level
        /// diff pairs the lines, and each differing pair is printed as its source line followed by
        /// its target line.
        /// </summary>
        private void ShowDifferencesByObject(CatalogObject obj)
        {
            if (obj.Equal || obj.InTargetOnly || obj.InSourceOnly)
            {
                string[] items = new string[]
                                           {
                                               obj.InSource ? obj.DDL1 : string.Empty,
                                               obj.InTarget ? obj.DDL2 : string.Empty
                                           };

                string[][] resultItems = new string[2][];

                for (int i = 0; i < 2; i++)
                {
                    // CRLF is replaced before lone LF, so a Windows line ending yields one break,
                    // not two.
                    resultItems[i] = items[i].Length == 0
                                         ? new string[0]
                                         : items[i].Replace(Environment.NewLine, '\r'.ToString()).Replace('\n', '\r').Split(
                                             '\r');
                }

                for (int j = 0; j < 2; j++)
                {
                    for (int i = 0; i < resultItems[j].Length; i++)
                    {
                        resultItems[j][i] = (obj.InSourceOnly
                                                 ? ">> "
                                                 : obj.InTargetOnly
                                                       ? "<< "
                                                       : "== ") + resultItems[j][i];
                    }
                }

                for (int i = 0; i < resultItems[0].Length; i++)
                {
                    Message(Normalize(resultItems[0][i]));
                }
            }
            else
            {
                IDifferenceInputOutput io = new DifferenceInputOutput(obj.InSource ? obj.DDL1 : string.Empty,
                                                                      obj.InTarget ? obj.DDL2 : string.Empty, false);
                using (IDifferenceReader dr = new StringDifferenceReaderNew(io))
                {
                    bool hasTextTags;
                    dr.SpaceHandler = new TrimAndRemoveSpacesHandler(io, out hasTextTags);
                    dr.Match(false);

                    // The longer side sets the number of rows. A missing or null line on one side
                    // makes that row one-sided, and rows where both sides are null are skipped.
                    int max = Math.Max(io.LeftLineList.Count, io.RightLineList.Count);

                    for (int i = 0; i < max; i++)
                    {
                        ILineWrapper lw1 = i >= io.LeftLineList.Count ? null : io.LeftLineList[i];
                        ILineWrapper lw2 = i >= io.RightLineList.Count ? null : io.RightLineList[i];

                        bool l1 = lw1 == null || lw1.IsNullLine;
                        bool l2 = lw2 == null || lw2.IsNullLine;

                        if (!l1 && !l2)
                        {
                            if (lw1.Differences.Count == 0)
                            {
                                Message("== " + lw1.Text);
                            }
                            else
                            {
                                Message(">> " + lw1.Text + "\r\n<< " + lw2.Text);
                            }
                        }
                        else if (l1 && !l2)
                        {
                            Message("<< " + lw2.Text);
                        }
                        else if (!l1 & l2)
                        {
                            Message(">> " + lw1.Text);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the planned file actions to source control. It connects, points the root folder
        /// at the working folder if it has no local path, and for TFS first gets the latest files.
        /// It then lets the synchronizer rewrite the files through SynchronizeFolder and check them
        /// in with the label and comment. Pending checkouts are undone and the connection closed
        /// whether or not this succeeds.
        /// </summary>
        private void SynchronizeFilesWithSourceControl(List<ScriptFolderAction> actions)
        {
            ISourceControlFolder rootSCFolder = GetSourceControlRoot();

            if (rootSCFolder == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(rootSCFolder.LocalPath))
            {
                rootSCFolder.SetLocalPath(Commons.CurrentProject.DestinationDatabase.DatabaseInfo.WorkingFolder, true);
            }

            SCSynchronizer sync = new SCSynchronizer(rootSCFolder, actions);
            sync.Progress = clip;

            // Switch values replace the label and comment taken from the project, and they stay in
            // the fields for the rest of the run.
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
                if (SrcControl.Instance.IsTFS)
                {
                    rootSCFolder.Get(true, true);
                }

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
        /// Rewrites the script files for the given actions. The helper's flag is true except for a
        /// mercurial source control destination. Read-only files stop the run unless force is set,
        /// and the files are then checked for write access before anything is written.
        /// </summary>
        private void SynchronizeFolder(List<ScriptFolderAction> actions, IProgressInfo pi)
        {
            ScriptFolderHelper fh = new ScriptFolderHelper(actions,
                                                           CP.DestinationDatabase.DatabaseInfo.DiffSourceType !=
                                                           DiffDataSourceType.SourceControl ||
                                                           !String.Equals(
                                                               CP.DestinationDatabase.DatabaseInfo.SourceControlType,
                                                               "mercurial",
                                                               StringComparison.InvariantCultureIgnoreCase),
                                                           CP);
            fh.Progress = pi;
            if (!cli.csc.ForceOverwrite && fh.DetectReadOnlyFiles())
            {
                string msg = string.Format(CultureInfo.CurrentCulture,
                                           CliStrings.SomeFilesInFolderAreReadOnly,
                                           CP.DestinationDatabase.DatabaseInfo.LocalScriptPath);
                throw new CliException(ErrorLevel.IoError, msg);
            }

            fh.TestFilesWritable();

            // Turned off during the rewrite. SynchronizeToScriptFolder restores the original value
            // in its finally block.
            Commons.CurrentProjectOptions.CommonGeneral.IncludeError = false;

            bool flagDatabaseType = Commons.CurrentProjectOptions.DontScriptFulltextIndexesInsideTable;
            // The full-text index option is cleared only while the files are written, then
            // restored to the saved value.
            Commons.CurrentProjectOptions.DontScriptFulltextIndexesInsideTable = false;

            Message(" ");

            fh.SynchronizeFolder(CP.SynchronizeCompatibilityLevel, pi);

            Commons.CurrentProjectOptions.DontScriptFulltextIndexesInsideTable = flagDatabaseType;
        }

        /// <summary>
        /// Synchronizes the destination datasource to script folder.
        /// </summary>
        private int SynchronizeToScriptFolder()
        {
            bool includeErrorFlag = Commons.CurrentProjectOptions.CommonGeneral.IncludeError;
            try
            {
                CP.Structure.InvestigateOrderAndDependencies();

                List<ScriptFolderAction> actions = CP.BuildScriptFolderActions(Commons.CurrentProject.DestinationDatabase.DatabaseInfo, CP.MapDbTypeToFileName2);

                if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.ScriptFolder)
                {
                    SynchronizeFolder(actions, clip);
                }

                if (Commons.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType == DiffDataSourceType.SourceControl)
                {
                    SynchronizeFilesWithSourceControl(actions);
                }

                Message(CliStrings.SynchronizationSucceeded);

                CreateSynchronizationSummary();
            }
            catch (SourceControlErrorException e)
            {
                Message(e.Message);
                if (e.SourceControlResponse != null)
                {
                    Message(e.SourceControlResponse.ErrorMessage);
                }

                Message(CliStrings.SynchronizationFailed);
                return 19;
            }
            catch (Exception e)
            {
                string msg = CliStrings.SynchronizationFailed;
                throw new CliException(19, msg, e);
            }
            finally
            {
                Commons.CurrentProjectOptions.CommonGeneral.IncludeError = includeErrorFlag;
            }
            return 0;
        }

        /// <summary>
        /// For a destination stored in a project, switches override the project only when some
        /// datasource switch is present. In that case the type comes from the switches, defaulting
        /// to the project's type, and the switches are fully validated. Otherwise the project's
        /// type is kept and only conflicting switches are checked.
        /// </summary>
        private void ValidateDatasourceSwitchesForProject(DatabaseMetadataCatalog cat, DatasourceSwitchSet dss, bool destDataSource)
        {
            var info = cat.DatabaseInfo;

            DiffDataSourceType type;
            if (dss.IsDatasourceSpecified())
            {
                type = dss.GetSourceTypeFromSwitches(info.DiffSourceType);
                dss.CheckIncompatibleSwitches();
                dss.ValidateSwitches(type, true);
            }
            else
            {
                type = info.DiffSourceType;
                dss.CheckIncompatibleSwitches(info.DiffSourceType);
            }

            InitDatasource(cat, dss, type, destDataSource);
        }

        /// <summary>
        /// A script-folder or source-control destination must be used for a sync or with an output
        /// type. Without either, the run stops and names the switches that are missing.
        /// </summary>
        private void VerifyScriptFolderOptions()
        {
            if (!cli.Sync.IsApplied)
            {
                if (!cli.OutType.IsApplied)
                {
                    string msg = string.Format(CultureInfo.InvariantCulture,
                                               CliStrings.SwitchMustBeSpecifiedSFSC,
                                               cli.OutType.DisplayName, cli.Sync.DisplayName,
                                               cli.ExportDatasource.DisplayName);
                    throw new CliException(CliCodes.MISSING_SWITCH, msg);
                }
            }
        }

        /// <summary>
        /// Write comparison summary
        /// </summary>
        private void WriteComparisonSummary()
        {
            // The summary is printed through Message, and is also written to a file when the
            // output path switch is applied.
            var comparisonSummary = new CliComparisonSummary(cli.ComparisonSummaryOutputPath.IsApplied, cli.ComparisonSummaryOutputPath.StringValue);

            comparisonSummary.OnMessagePrint += msg =>
                                                    {
                                                        Message(msg);
                                                    };

            comparisonSummary.CreateComparisonSummary(true);
        }

        /// <summary>
        /// Declared inside this class, so within it the name FileNotFoundException refers to this
        /// type, not the System.IO exception. It is what LoadIncludes throws and BuildScript
        /// catches.
        /// </summary>
        [Serializable]
        private class FileNotFoundException : Exception
        {
            public FileNotFoundException(string message)
                : base(message)
            { }
        }
    }
}
