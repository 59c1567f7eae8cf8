using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using SelsaRen.Activation;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.MsSQL.UI.Classes;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls.Batch;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.UI.Options;

namespace SelsaRen.Diff.Shared.UI
{
    /// <summary>
    /// The application hub: the root, current and temporary projects, the kind of application,
    /// the theme, connection checks, help and the file names and helpers the screens and the
    /// command line share.
    /// </summary>
    public static class Commons
    {
        #region Constants
        /// <summary>
        /// The help page opened by the Help buttons.
        /// </summary>
        public const string HELP_URL = "http://www.vendor-help.example/Diff.aspx";

        /// <summary>
        /// The product page shown on the resources tab.
        /// </summary>
        public const string PRODUCT_PAGE = "http://www.vendor-downloads.example/Diff.aspx";
        #endregion

        #region Fields
        private static string s_localAppWarningsLogFileName;
        private static string s_localAppChangesLogFileName;
        #endregion

        #region Projects
        /// <summary>
        /// The kind of application running. Standalone until the start-up finds CLI switches or an
        /// add-in sets its own kind.
        /// </summary>
        public static ApplicationKind ApplicationKind { get; set; } = ApplicationKind.Standalone;

        /// <summary>
        /// The project document (file, profiles, wizard options) of the running session.
        /// </summary>
        public static DiffProject RootDiffProject { get; set; }

        /// <summary>
        /// The core project that holds the compared data sources and the results.
        /// </summary>
        public static CoreProject CurrentProject
        {
            get { return Core.StructureProject; }
            set { Core.StructureProject = value; }
        }

        /// <summary>
        /// The core project the wizards fill before it becomes the current one.
        /// </summary>
        public static CoreProject TemporaryProject
        {
            get { return Core.TempProject; }
        }

        /// <summary>
        /// The options of the current project. A core project is created first when there is none,
        /// as the options are read at start before the first project is made.
        /// </summary>
        public static Engine.Options.Options CurrentProjectOptions
        {
            get
            {
                EnsureCoreProject();
                return CurrentProject.Options;
            }
        }

        /// <summary>
        /// The options of the temporary project; null without a temporary project.
        /// </summary>
        public static Engine.Options.Options TemporaryProjectOptions
        {
            get { return TemporaryProject?.Options; }
        }

        /// <summary>
        /// Set while the comparison wizard is open.
        /// </summary>
        public static bool InCw { get; set; }

        /// <summary>
        /// Creates a new project document, which goes onto the recent projects when it is opened or
        /// saved. A core project is created first when there is none, so the current and temporary
        /// projects are always there to be filled.
        /// </summary>
        public static DiffProject CreateProject()
        {
            EnsureCoreProject();
            DiffProject project = new DiffProject();
            project.FileOpen += AddRecentProject;
            project.FileSave += AddRecentProject;
            return project;
        }

        /// <summary>
        /// Puts an opened or saved project at the top of the recent projects.
        /// </summary>
        private static void AddRecentProject(string fileName)
        {
            GuiOptions.Instance.RecentProjects.AddFirst(Path.GetFullPath(fileName));
        }

        /// <summary>
        /// Prepares a run of the command line: a core project is made when there is none, and the
        /// name of the last synchronization script is forgotten.
        /// </summary>
        public static void Init()
        {
            EnsureCoreProject();
            SyncScriptFullFileName = null;
        }

        private static void EnsureCoreProject()
        {
            if (Core.StructureProject == null)
            {
                Core.NewProject();
            }
            if (Core.TempProject == null)
            {
                Core.TempProject = Core.StructureProject;
            }
        }
        #endregion

        #region Files and folders
        /// <summary>
        /// The folder of the user's local application data for this product.
        /// </summary>
        public static string LocalAppDirectory
        {
            get { return Core.TemporaryPath; }
        }

        /// <summary>
        /// The folder for temporary files of this product.
        /// </summary>
        public static string TemporaryPath
        {
            get { return Core.TemporaryPath; }
        }

        /// <summary>
        /// Date and time as used in generated file names (snapshots, rollback scripts, backups).
        /// </summary>
        public static string FormattedDate
        {
            get { return DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The file the command line writes its warnings to (switch /warnings_output).
        /// </summary>
        public static string LocalAppWarningsLogFileName
        {
            get { return s_localAppWarningsLogFileName ?? Path.Combine(LocalAppDirectory, "Warnings.log"); }
            set { s_localAppWarningsLogFileName = value; }
        }

        /// <summary>
        /// The file the command line writes its synchronization summary to (switch /summary_output).
        /// </summary>
        public static string LocalAppChangesLogFileName
        {
            get { return s_localAppChangesLogFileName ?? Path.Combine(LocalAppDirectory, "Changes.log"); }
            set { s_localAppChangesLogFileName = value; }
        }

        /// <summary>
        /// The file a saved batch writes the console output to.
        /// </summary>
        public static string DefaultConsoleLoggingOutputFile
        {
            get { return Path.Combine(LocalAppDirectory, "ConsoleOutput.txt"); }
        }

        /// <summary>
        /// The full name of the last synchronization script written.
        /// </summary>
        public static string SyncScriptFullFileName { get; set; }

        /// <summary>
        /// Appends the text as one line to the file, creating the file and its folder if needed.
        /// </summary>
        public static void WriteToFile(string text, string fileName)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.AppendAllText(fileName, text + Environment.NewLine);
        }

        /// <summary>
        /// Deletes the folder with everything in it; read-only files (checked out from source
        /// control) are deleted too. Failures are logged and not raised.
        /// </summary>
        public static void SafeDeleteDir(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
                {
                    return;
                }
                foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                }
                Directory.Delete(path, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// True when the name is a plain file name: not empty and without characters that file
        /// names cannot hold.
        /// </summary>
        public static bool IsCorrectFileName(string fileName)
        {
            return !string.IsNullOrWhiteSpace(fileName) && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// True when the text is a well-formed rooted path (the file system is not touched).
        /// </summary>
        public static bool IsPathValid(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }
            try
            {
                return Path.IsPathRooted(path) && !string.IsNullOrEmpty(Path.GetFullPath(path));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The encoding chosen in the options for written scripts (Unicode when none is chosen).
        /// </summary>
        public static Encoding GetEncoding()
        {
            switch (GuiOptions.Instance.Encoding)
            {
                case "Ansi":
                    return Encoding.Default;
                case "UTF7":
                    return Encoding.UTF7;
                case "UTF8":
                    return Encoding.UTF8;
                default:
                    return Encoding.Unicode;
            }
        }

        /// <summary>
        /// The install folder of the companion data comparison tool, ending with a separator; null
        /// when it is not installed.
        /// </summary>
        public static string GetDataDiffInstallPath()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SelsaRen\SelsaRen Data Diff"))
                {
                    string path = key?.GetValue("InstallPath") as string;
                    if (string.IsNullOrEmpty(path) || !File.Exists(Path.Combine(path, "SelsaRenDataDiff.exe")))
                    {
                        return null;
                    }
                    return path.EndsWith(@"\", StringComparison.Ordinal) || path.EndsWith("/", StringComparison.Ordinal)
                        ? path : path + Path.DirectorySeparatorChar;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }
        #endregion

        #region Batch
        /// <summary>
        /// The suffix of the output switches for an output level: none for the primary output,
        /// "2" for the secondary one (/output_type2, /output_name2).
        /// </summary>
        public static string GetOutputLevel(OutputTypeLevel level)
        {
            return level == OutputTypeLevel.Secondary ? "2" : string.Empty;
        }

        /// <summary>
        /// The backup switch a saved batch adds after /synchronize, from the current project's
        /// backup options: empty without a backup, the default folder, or the chosen folder.
        /// </summary>
        public static string Backup
        {
            get
            {
                Engine.Options.Options options = CurrentProjectOptions;
                if (options == null || !options.Backup)
                {
                    return string.Empty;
                }
                return string.IsNullOrEmpty(options.BackupPath)
                    ? " /backup:Default"
                    : string.Format(CultureInfo.InvariantCulture, " /backup:\"{0}\"", options.BackupPath);
            }
        }

        /// <summary>
        /// The text with its first letter in upper case.
        /// </summary>
        public static string UpperCaseFirstLetter(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return char.ToUpper(text[0], CultureInfo.CurrentCulture) + text.Substring(1);
        }
        #endregion

        #region Connections
        /// <summary>
        /// Checks that the edition may connect to the server of the connection data: the community
        /// edition connects to local servers only. Shows the notice and returns false otherwise.
        /// </summary>
        public static bool CheckConnection(DiffDatabaseInfo info)
        {
            if (info == null || Core.DiffActivationManager == null ||
                Core.DiffActivationManager.State != ActivationState.UnlicensedCommunity ||
                IsLocalServer(info.ServerName))
            {
                return true;
            }
            if (CoreProject.IsGuiMode)
            {
                MetroMessage.Warning(MainForm.Instance, strings.CommunityEditionCanConnectOnly, MessageBoxButtons.OK);
            }
            else
            {
                Logger.Warning(strings.CommunityEditionCanConnectOnly);
            }
            return false;
        }

        private static bool IsLocalServer(string serverName)
        {
            if (string.IsNullOrEmpty(serverName))
            {
                return true;
            }
            string host = serverName.Split('\\', ',')[0].Trim();
            if (host.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase))
            {
                host = host.Substring(4);
            }
            return host.Length == 0 || host == "." ||
                   string.Equals(host, "(local)", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(host, "(localdb)", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(host, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Hands the connection data to the data source and, for a live database, connects it.
        /// A failure is shown (GUI) or logged (CLI) and returns false.
        /// </summary>
        public static bool TryConnectToDatabase(DatabaseMetadataCatalog database, DiffDatabaseInfo info)
        {
            try
            {
                if (info != null && !ReferenceEquals(database.DatabaseInfo, info))
                {
                    database.DatabaseInfo = info;
                }
                if (database.DatabaseInfo.DiffSourceType != DiffDataSourceType.Database)
                {
                    return true;
                }
                return database.Connect();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                if (CoreProject.IsGuiMode)
                {
                    MetroMessage.Warning(MainForm.Instance,
                        string.Format(CultureInfo.CurrentCulture, CliStrings.ConnectionFailed, ex.Message), MessageBoxButtons.OK);
                }
                return false;
            }
        }

        /// <summary>
        /// The notice that the connected user is not db_owner of a live database of the project;
        /// empty when the user is (or no side is a live database).
        /// </summary>
        public static string CheckDboRights(CoreProject project)
        {
            if (project == null)
            {
                return string.Empty;
            }
            foreach (DatabaseMetadataCatalog database in new[] { project.Database1, project.Database2 })
            {
                if (database != null && database.DatabaseInfo.DiffSourceType == DiffDataSourceType.Database &&
                    database.Connected && !database.IsDbo)
                {
                    return CoreProject.IsGuiMode ? strings.NoDboRightsGui : strings.NoDboRightsCli;
                }
            }
            return string.Empty;
        }
        #endregion

        #region Look, help and editor
        /// <summary>
        /// Applies the theme chosen in the options (the default theme when none is chosen).
        /// </summary>
        public static void SetTheme()
        {
            if (string.IsNullOrEmpty(GuiOptions.Instance.Theme))
            {
                GuiOptions.Instance.Theme = Theming.GetDefaultTheme();
            }
            Theming.ApplyThemes(GuiOptions.Instance);
        }

        /// <summary>
        /// Saves the program options.
        /// </summary>
        public static void SaveOptions()
        {
            GuiOptions.Instance.Save();
        }

        /// <summary>
        /// Opens the help page in the browser; a failure is logged.
        /// </summary>
        public static void GoToHelpPage()
        {
            try
            {
                Process.Start(HELP_URL);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Opens the file in the integrated SQL editor, connected to the given data source.
        /// </summary>
        public static void ShowFileInSelsaRenEditor(DiffDatabaseInfo info, string filePath, string caption)
        {
            MsSQLEditor.ShowEditor(MainForm.Instance, GuiOptions.Instance, filePath, new MsSQLEditorConnection(info), caption);
        }
        #endregion
    }
}
