/*
 * Writes script text to files and hands the two scripts of a compared object to an external diff
 * viewer, and holds the dialog logic for saving and loading comparison profiles. ViewDifferences
 * writes each side's DDL to its own new temp .sql file, builds the viewer arguments through
 * CmdLines from the option template, and launches the configured executable. Launch failures
 * become a log entry and a message. WriteScript is also used by Startup for its CLI error log.
 * DataProfile derives a default profile path from both connections' server and database names and
 * passes the chosen file to DiffProject for export or import.
 */
#region Usings

using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Diff.Shared.Cli;
using SelsaRen.Common.Misc;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System;
using System.Text;

#endregion

namespace SelsaRen.Diff.Shared.UI
{
    /// <summary>
    /// Defines structure content
    /// </summary>
    static public class Structure
    {
        /// <summary>
        /// A null object does nothing. Each read of CmdLines.ScriptFileName1/2 creates a fresh temp
        /// file and appends ".sql", so the two sides never share a file.
        /// </summary>
        internal static void ViewDifferences(CatalogObject obj)
        {
            if (obj == null)
                return;
            string scriptFileName1 = CmdLines.ScriptFileName1;
            string scriptFileName2 = CmdLines.ScriptFileName2;
            // A side where the object does not exist gets an empty file, so the viewer always
            // receives two files.
            WriteScript(scriptFileName1, (obj.InMaster) ? obj.DDL1 : string.Empty);
            WriteScript(scriptFileName2, (obj.InTarget) ? obj.DDL2 : string.Empty);

            // The viewer check comes after the scripts are written, so the temp files exist even
            // when no viewer is configured or found.
            if (string.IsNullOrEmpty(GuiOptions.Instance.DiffViewerExecutable) ||
                !File.Exists(GuiOptions.Instance.DiffViewerExecutable))
            {
                MetroMessage.Info(null, GuiStrings.ExternalViewerCannotBeFound);
                return;
            }
            // Empty names are replaced by "Source" and "Destination" inside CmdLines, so a missing
            // side still gets a label.
            string s = CmdLines.GetDiffViewerArguments(scriptFileName1,
                scriptFileName2,
                (obj.InMaster) ? obj.QualifiedName1 : string.Empty,
                (obj.InTarget) ? obj.QualifiedName2 : string.Empty,
                SyntaxHighlightLanguage.SQL);
            // The project's IgnoreSpace option value is appended after the template-based
            // arguments, separated by a space.
            ViewDifferences(GuiOptions.Instance.DiffViewerExecutable,
                string.Format("{0} {1}", s, obj.CurrentProject.Options.IgnoreSpace));
        }

        /// <summary>
        /// Display differences in another diff viewer
        /// </summary>
        /// <param name="diffViewerExecutable">The program that will
        /// be used to compare the scripts
        /// </param>
        /// <param name="diffViewerArguments">Arguments to pass
        /// while calling the comparing program
        /// </param>
        public static void ViewDifferences(string diffViewerExecutable, string diffViewerArguments)
        {
            // Only Win32Exception, FileNotFoundException and InvalidOperationException from
            // Process.Start are caught. Each is logged and shown as the viewer-not-found message;
            // other exceptions propagate to the caller.
            try
            {
                Logger.Info($"Calling external viewer from location '{diffViewerExecutable}' with arguments '{diffViewerArguments}'");
                System.Diagnostics.Process.Start(diffViewerExecutable, diffViewerArguments);
            }
            catch (System.ComponentModel.Win32Exception cmpEx)
            {
                Logger.Error("Error while calling external difference viewer: " + cmpEx);
                MetroMessage.Info(null, GuiStrings.ExternalViewerCannotBeFound);
            }
            catch (FileNotFoundException ex)
            {
                Logger.Error("Error while calling external difference viewer: " + ex);
                MetroMessage.Info(null, GuiStrings.ExternalViewerCannotBeFound);
            }
            catch (System.InvalidOperationException invOpEx)
            {
                Logger.Error("Error while calling external difference viewer: " + invOpEx);
                MetroMessage.Info(null, GuiStrings.ExternalViewerCannotBeFound);
            }
        }

        /// <summary>
        /// Overwrites any existing file. Non-empty text is written as UTF-16 through
        /// Encoding.Unicode, while an empty string creates or truncates the file with no content.
        /// </summary>
        public static void WriteScript(string fileName, string s)
        {
            if (!string.IsNullOrEmpty(s))
            {
                using (var sw = new StreamWriter(fileName, false, Encoding.Unicode))
                {
                    sw.Write(s);
                }
            }
            else
            {
                File.WriteAllText(fileName, s);
            }
        }

        /// <summary>
        /// This method writes scripts content to the text file
        /// </summary>
        /// <param name="fileName">Specifies file name</param>
        /// <param name="ss">A string containing the content of the file</param>
        internal static void WriteScript(string fileName, string[] ss)
        {
            // A null or empty array still produces an empty file, so callers can rely on the file
            // existing.
            if (ss == null || ss.Length == 0)
            {
                File.WriteAllText(fileName, string.Empty);
                return;
            }

            // Pieces are joined with no separators, so ["CREATE ", "TABLE"] becomes "CREATE
            // TABLE".
            var builder = new System.Text.StringBuilder();
            foreach (string s in ss)
                builder.Append(s);

            WriteScript(fileName, builder.ToString());
        }
    }
}

namespace SelsaRen.Diff.Shared.UI.Options
{
    #region Structure Comparision Profile

    /// <summary>
    /// This class is responsible for importing/exporting structure profile
    /// </summary>
    internal class DataProfile : IDisposable
    {
        /// <summary>
        /// Set to null by Dispose; ExportProfile and ImportProfile use it, so they must be called
        /// before Dispose.
        /// </summary>
        private DiffProject diffProject;
        private readonly CoreProject coreProject;
        private const string StructProfileExt = "axsp";
        /// <summary>
        /// Dialog filter text built from the localized template and the axsp extension.
        /// </summary>
        private readonly string StructProfileFilter = string.Format(CultureInfo.InvariantCulture, strings.SelectionFilterStructure, StructProfileExt);
        /// <summary>
        /// Default path offered by both file dialogs, set once in the constructor.
        /// </summary>
        private readonly string profileFileName = string.Empty;
        /// <summary>
        /// Class constructor initializes requied properties.
        /// </summary>
        /// <param name="coreProject"></param>
        /// <param name="diffProject"></param>
        public DataProfile(CoreProject coreProject, DiffProject diffProject)
        {
            this.diffProject = diffProject;
            this.coreProject = coreProject;
            BaseConnectionInfo info1 = coreProject.Database1.DatabaseInfo;
            BaseConnectionInfo info2 = coreProject.Database2.DatabaseInfo;
            // The default name joins server and database of both connections and strips the
            // characters listed in NormalizeFileName. For example,
            // "srv\inst"+"Sales"+"srv2"+"Sales.v2" gives "srvinstSalessrv2Salesv2" in the working
            // directory, with ".axsp" appended.
            StringBuilder sb = new StringBuilder(NormalizeFileName(info1.ServerName + info1.DatabaseName +
                info2.ServerName + info2.DatabaseName));
            string folder = Engine.Options.Options.GetDefaultWorkingDirectory();
            if (!folder.EndsWith(@"\", StringComparison.OrdinalIgnoreCase))
            {
                folder += @"\";
            }
            // The folder is prefixed only after normalization, so its own backslashes and dots are
            // kept.
            sb.Insert(0, folder);
            sb.Append('.');
            sb.Append(StructProfileExt);
            profileFileName = sb.ToString();
        }

        /// <summary>
        /// Removes each listed character wherever it occurs; spaces, underscores and letters are
        /// kept.
        /// </summary>
        public static string NormalizeFileName(string fileName)
        {
            StringBuilder sb = new StringBuilder(fileName);
            sb.Replace("/", string.Empty);
            sb.Replace(@"\", string.Empty);
            sb.Replace(@".", string.Empty);
            sb.Replace(@"<", string.Empty);
            sb.Replace(@">", string.Empty);
            sb.Replace(@"&", string.Empty);
            sb.Replace(@"#", string.Empty);
            sb.Replace(@"@", string.Empty);
            sb.Replace(@"!", string.Empty);
            sb.Replace(@",", string.Empty);
            sb.Replace(@"$", string.Empty);
            sb.Replace(@"%", string.Empty);
            sb.Replace(@"^", string.Empty);
            sb.Replace(@"*", string.Empty);
            sb.Replace(@"+", string.Empty);
            sb.Replace(@"?", string.Empty);
            sb.Replace(@"|", string.Empty);
            sb.Replace(@":", string.Empty);
            sb.Replace(@";", string.Empty);
            sb.Replace(@"'", string.Empty);
            sb.Replace(@"~", string.Empty);
            sb.Replace(@");", string.Empty);
            sb.Replace(@"(", string.Empty);
            sb.Replace(@")", string.Empty);
            sb.Replace("-", string.Empty);
            return sb.ToString();
        }

        /// <summary>
        /// Get structure profile file extenstion
        /// </summary>
        private string ProfileFilter
        {
            get
            {
                return StructProfileFilter;
            }
        }

        /// <summary>
        /// Dispose Structure Data Profile class
        /// </summary>
        public void Dispose()
        {
            diffProject = null;
        }

        /// <summary>
        /// Export structure compare profile.
        /// </summary>
        internal void ExportProfile()
        {
            // A cancelled dialog returns without saving anything.
            string newProfile = DialogHelp.ShowSaveFileDialog(strings.ExportProfile, ProfileFilter,
                profileFileName);
            // An empty result means the dialog was cancelled, so nothing is saved.
            if (string.IsNullOrEmpty(newProfile))
            {
                return;
            }
            // Only access-denied errors are shown to the user; other exceptions from SaveProfile
            // propagate.
            try
            {
                // Save profile to the selected file
                diffProject.SaveProfile(newProfile, coreProject);
            }
            catch (UnauthorizedAccessException uae)
            {
                MetroMessage.Exception(null, uae);
            }
        }

        /// <summary>
        /// Import structure comapre profile.
        /// </summary>
        internal bool ImportProfile()
        {
            // Returns true only after LoadProfile succeeds; a cancelled dialog, denied access or
            // an I/O error returns false.
            string openProfile = DialogHelp.ShowOpenFileDialog(strings.ImportProfile, ProfileFilter, profileFileName);
            if (string.IsNullOrEmpty(openProfile))
            {
                return false;
            }

            try
            {
                // Load profile from the selected file
                diffProject.LoadProfile(openProfile, coreProject);
                return true;
            }
            catch (UnauthorizedAccessException uae)
            {
                MetroMessage.Exception(null, uae);
                return false;
            }
            catch (IOException ie)
            {
                MetroMessage.Exception(null, ie);
                return false;

            }
        }
    }

    #endregion
}
