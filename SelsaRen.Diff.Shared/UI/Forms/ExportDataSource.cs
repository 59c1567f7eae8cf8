/*
 * Lets the user export a database to a snapshot file, a script folder or source control, picking
 * the export type and the connection on one form. The constructor restores the last used
 * connection and export type from GuiOptions. btnOK_Click validates the connection, copies it into
 * the static dbInfo, saves the settings and dispatches to one export method. Each export method
 * first asks for a destination, then shows a DiffProgressForm whose OnStartWork handler does the
 * work: CreateSnapshots, ExportToScriptFolderInner or ExportToNativeSC. Those handlers set
 * exportFailed on the errors they catch, and the caller checks it after the progress dialog
 * closes. dbInfo and the file-name map are static, so their contents carry over from one instance
 * of the form to the next.
 */
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Diff.Shared.UI.ProgressInfos;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.MsSQL.UI.Controls;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    internal partial class ExportDataSource : XtraForm
    {
        /// <summary>
        /// Holds the connection that every export reads. The constructor fills it from the saved
        /// XML, and btnOK_Click overwrites it from the connection control before exporting.
        /// </summary>
        private static readonly DiffDatabaseInfo dbInfo = new DiffSession();
        /// <summary>
        /// Maps object types to file names. It is reset from the configured options when a form is
        /// created, and replaced by the wizard's or the folder-mapping dialog's map before an
        /// export runs.
        /// </summary>
        private static readonly DbTypeToFileNameMap exportMapDbTypeToFileName = ScriptFolderInfo.CreateDbTypeToFileNameMap();
        /// <summary>
        /// Set by ExportToScriptFolder before the progress dialog starts, and read by
        /// ExportToScriptFolderInner, which takes no parameters.
        /// </summary>
        private string RootScriptsFolder = "";
        /// <summary>
        /// Reset to false before a progress dialog runs and set to true by a worker that catches an
        /// error. The caller treats the export as failed even when the dialog itself returned OK.
        /// </summary>
        private bool exportFailed;

        DiffProgressForm progressBarFormForExportToSnap;
        DiffProgressForm progressBarFormForExportToScriptFolder;
        DiffProgressForm progressBarFormForExportToSourceControl;

        private const string snapExt = ".axsnp";
        /// <summary>
        /// Chosen in ExportToSnapshot and read by CreateSnapshots, which as an OnStartWork handler
        /// gets no arguments.
        /// </summary>
        private string snapshotFilepath;
        private delegate void ExportToSCDelegate();
        /// <summary>
        /// Holds the selected connection only while the source control progress dialog runs, for
        /// ExportToNativeSC to read. The finally block in ExportToSourceControl clears it.
        /// </summary>
        private ISCConnectionInfo scConnection;

        public ExportDataSource()
        {
            InitializeComponent();

            ApplyUILanguage();

            if (!string.IsNullOrEmpty(GuiOptions.Instance.LastUsedExportFormDbInfo))
            {
                try
                {
                    // The saved value is an element's markup. Setting it as the InnerXml of a new
                    // Root element parses it as a fragment, and ChildNodes[0] is the saved
                    // element. Any parse error is ignored, and dbInfo keeps whatever it already
                    // held.
                    XmlDocument doc = new XmlDocument();
                    XmlElement root = doc.CreateElement("Root");
                    root.InnerXml = GuiOptions.Instance.LastUsedExportFormDbInfo;
                    DiffSession.ParseDatabaseInfoXml(dbInfo, root.ChildNodes[0] as XmlElement, true, true);
                }
                catch
                {

                }
            }

            // Runs after the restore so that the connection control starts with the restored
            // values.
            axConnectToDB.Initialize(dbInfo);

            axExportTypes.ExportType = GuiOptions.Instance.LastUsedExportType;
            // Reinitializes the shared static map from Options.MapDbTypeToFileName every time a
            // form is created.
            exportMapDbTypeToFileName.InitFrom(SelsaRen.Diff.Shared.Engine.Options.Options.MapDbTypeToFileName);

            CheckInterface();
            // Reaches into a private field of the connection control by reflection, so it has to
            // run after InitializeComponent and Initialize have built that control.
            ResizeAuthenticationCombo();
        }

        /// <summary>
        /// Translate all UI strings to the current project language.
        /// </summary>
        protected void ApplyUILanguage()
        {
            btnOK.Text = GuiStrings.Export;
            btnCancel.Text = GuiStrings.Cancel;
            Text = ControlStrings.ExportDataSource2;
            lblChooseExportType.Text = GuiStrings.ChooseAnExportType;
            lblChooseSoucre.Text = GuiStrings.SelectADatabase;
        }

        /// <summary>
        /// Returns types supported by target database server based on compatibility level
        /// </summary>
        /// <returns></returns>
        private IEnumerable<SqlObjClass> GetSupportedTypes()
        {
            // Object classes are cumulative: every compatibility level gets the base list, and
            // each threshold adds the next set. Level 100 gets the first three lists; level 130
            // gets all five.
            List<SqlObjClass> listClasses = new List<SqlObjClass>(DiffBaseClass.SQL2000Classes);

            // The enum is compared as its integer level. For example, level 120 passes the 90, 100
            // and 110 checks but not 130, so it gets the base, 2005, 2008 and 2012 lists and no
            // 2016 list.
            if ((int)dbInfo.CompatibilityLevel >= 90)
            {
                listClasses.AddRange(DiffBaseClass.SQL2005Classes);
            }
            if ((int)dbInfo.CompatibilityLevel >= 100)
            {
                listClasses.AddRange(DiffBaseClass.SQL2008Classes);
            }
            if ((int)dbInfo.CompatibilityLevel >= 110)
            {
                listClasses.AddRange(DiffBaseClass.SQL2012Classes);
            }
            if ((int)dbInfo.CompatibilityLevel >= 130)
            {
                listClasses.AddRange(DiffBaseClass.SQL2016Classes);
            }

            return listClasses;
        }

        /// <summary>
        /// Returns true only when a path was chosen, the progress dialog returned OK and no handled
        /// error occurred. Cancelling the save dialog returns false before any work starts.
        /// </summary>
        private bool ExportToSnapshot()
        {
            // save to .axsnp (snapshot) file

            // create snap
            string fileName = FileHelper.EncodeFileName(dbInfo.ServerName + "_" + dbInfo.DatabaseName);

            snapshotFilepath = DialogHelp.ShowSaveFileDialog(
                strings.SaveSnapshot,
                "Snapshot files (*axsnp)|*axsnp",
                fileName,
                GuiOptions.Instance.LastUsedExportSnapshotFolder);

            if (string.IsNullOrEmpty(snapshotFilepath))
            {
                // if not specified, cancel export
                return false;
            }

            // The comparison is ordinal and case-sensitive, so "db.AXSNP" becomes
            // "db.AXSNP.axsnp", while "db.axsnp" is left unchanged.
            if (!snapshotFilepath.EndsWith(snapExt, StringComparison.Ordinal))
            {
                snapshotFilepath += snapExt;
            }
            // save folder path for future usage
            GuiOptions.Instance.LastUsedExportSnapshotFolder = Path.GetDirectoryName(snapshotFilepath);

            ExportingToSnapshotProgressInfo info = new ExportingToSnapshotProgressInfo();
            progressBarFormForExportToSnap = new DiffProgressForm(info, true);
            info.ProgressForm = progressBarFormForExportToSnap;
            info.Project = Core.StructureProject;
            // CreateSnapshots runs when the progress form starts its work; it shows its own
            // warnings and swallows the listed exceptions, marking the export as failed.
            info.OnStartWork += CreateSnapshots;
            // Reset here so that a failure from an earlier export on this form cannot mark this
            // one as failed.
            exportFailed = false;
            DialogResult dlgResult = progressBarFormForExportToSnap.ShowDialog(this);
            Application.DoEvents();
            // Both checks are needed because CreateSnapshots catches its own errors, so the dialog
            // can close with OK after a failed export.
            if (DialogResult.OK != dlgResult || exportFailed)
            {
                return false;
            }

            MetroMessage.Info(this, strings.SnapshotWasSuccessfullyCreated);
            return true;
        }

        private void CreateSnapshots()
        {
            try
            {
                if (File.Exists(snapshotFilepath))
                {
                    // Clears the read-only attribute first, because File.Delete throws
                    // UnauthorizedAccessException on a read-only file.
                    File.SetAttributes(snapshotFilepath, File.GetAttributes(snapshotFilepath) & ~FileAttributes.ReadOnly);
                    File.Delete(snapshotFilepath);
                }
                // Only the five exception types caught below are turned into warnings; any other
                // exception propagates out of this handler.
                Core.CreateSnapshot(dbInfo, snapshotFilepath, null, null, false, null);
            }
            catch (SqlException ex)
            {
                exportFailed = true;
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
            }
            catch (UnauthorizedAccessException ex)
            {
                exportFailed = true;
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
            }
            catch (NotEnoughRightsException ex)
            {
                exportFailed = true;
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
            }
            catch (InvalidOperationException ex)
            {
                exportFailed = true;
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
            }
            catch (ReloadingErrorException ex)
            {
                exportFailed = true;
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
            }
        }

        private bool OnCancel()
        {
            return true;
        }
        /// <summary>
        /// The outer finally calls SrcControl.Instance.Disconnect on every path, including a
        /// cancelled wizard and the early returns.
        /// </summary>
        private bool ExportToSourceControl()
        {
            try
            {
                ScConnectionInfo scConnInfo;
                using (SourceControlWizard wiz = new SourceControlWizard(new WizardParameters(SelsaRen.Common.Misc.ProductInfo.Instance.ProductName, null, SelsaRen.Diff.Shared.Engine.Options.Options.MapDbTypeToFileName, null))) {
                    wiz.ShowIcon = false;
                    wiz.RecentConnections = GuiOptions.Instance.RecentSCConnections;

                    //Set temp folder for select SQL sourcecontrol
                    var tempPath = SrcControl.SourceControlTempFolderExport;
                    const string subStr = @"\SourceControl";
                    // Strips a trailing "\SourceControl" from the temp path, so
                    // "...\Export\SourceControl" gives "...\Export". Any other path is used
                    // unchanged.
                    wiz.DataDirectory = tempPath.EndsWith(subStr) ? tempPath.Substring(0, tempPath.Length - subStr.Length) : tempPath;

                    // Shrinks the wizard by 10 px in width and 50 px in height, and makes that
                    // size its minimum so the user cannot shrink it further.
                    var width = wiz.Size.Width - 10;
                    var height = wiz.Size.Height - 50;

                    wiz.Size = new Size(width, height);
                    wiz.MinimumSize = new Size(width, height);

                    try
                    {
                        // Empties the temp folder by deleting and recreating it before the wizard
                        // opens. Any failure is only logged, and the wizard still opens.
                        var folderExist = Directory.Exists(tempPath);
                        if (folderExist)
                        {
                            Commons.SafeDeleteDir(tempPath);
                        }

                        Directory.CreateDirectory(tempPath);
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                    }

                    var dlgResult = wiz.ShowDialog(this);
                    // Saved before the result is checked, so recent connections are kept even when
                    // the wizard is cancelled.
                    GuiOptions.Instance.RecentSCConnections = wiz.RecentConnections;
                    if (DialogResult.OK != dlgResult)
                    {
                        return false;
                    }

                    // The wizard's mapping replaces the shared map, which ExportToNativeSC then
                    // passes to the exporter.
                    exportMapDbTypeToFileName.InitFrom(wiz.Map);
                    GuiOptions.Instance.LastUsedSCConnection = wiz.SelectedConnection;
                    scConnInfo = wiz.SelectedConnection;
                }

                // Only native connections set up the SrcControl implementor, connection string and
                // working folder. If the implementor cannot be activated, its ErrorMessage is
                // shown and the export is abandoned. Other connections go straight to the export.
                if (scConnInfo.IsNative)
                {
                    if (!SrcControl.Instance.SetActiveSourceControlImplementor(scConnInfo.SourceControlType))
                    {
                        MetroMessage.Warning(this, SrcControl.Instance.ErrorMessage, MessageBoxButtons.OK);
                        return false;
                    }

                    //We need to set working folder as well
                    SrcControl.Instance.SetConnectionString(scConnInfo);
                    SrcControl.Instance.SetWorkingFolder(scConnInfo.WorkingFolder);
                }
                try
                {
                    // Kept in a field because ExportToNativeSC, as a parameterless OnStartWork
                    // handler, reads the connection from here.
                    scConnection = scConnInfo;

                    ExportingToSourceControlProgressInfo info = new ExportingToSourceControlProgressInfo();

                    progressBarFormForExportToSourceControl = new DiffProgressForm(info, true);
                    info.ProgressForm = progressBarFormForExportToSourceControl;
                    info.Project = Core.StructureProject;
                    info.OnStartWork += ExportToNativeSC;
                    exportFailed = false;
                    var dlgResult = progressBarFormForExportToSourceControl.ShowDialog(this);
                    Application.DoEvents();

                    if (DialogResult.OK == dlgResult && !exportFailed)
                    {
                        MetroMessage.Info(this, strings.DatabaseSuccessfullyExportedToSourceControl);
                        return true;
                    }

                    return false;
                }
                finally
                {
                    scConnection = null;
                }
            }
            finally
            {
                SrcControl.Instance.Disconnect();
            }
        }

        private void exporter_AskUser(object sender, AskUserEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler<AskUserEventArgs>(exporter_AskUser), new object[] { sender, e });
                return;
            }
        }
        /// <summary>
        /// Catches every exception type, so any error during connect or export marks the export as
        /// failed and shows its message.
        /// </summary>
        private void ExportToNativeSC()
        {
            try
            {
                var exporter = new SourceControlExporter(Commons.CurrentProject, dbInfo, DiffDatabaseInfo.GetWorkingFolder(scConnection), exportMapDbTypeToFileName, null);
                exporter.AskUser += exporter_AskUser;
                // Connect is called before Export on the same exporter. The exporter is disposed
                // when the block ends, even if either call throws.
                using (exporter)
                {
                    exporter.Connect(scConnection);
                    exporter.Export();
                }
            }
            catch (Exception ex)
            {
                exportFailed = true;
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
            }
        }

        private void ExportToScriptFolderInner()
        {
            // Resets the flag inside the worker itself; ExportToScriptFolder does not reset it
            // before showing the progress dialog.
            exportFailed = false;
            try
            {
                // The listed exceptions are shown as warnings and mark the export as failed, so
                // the success message is not shown afterwards.
                ScriptExporter exporter = new ScriptExporter(Commons.CurrentProject, dbInfo, RootScriptsFolder, exportMapDbTypeToFileName, null);
                exporter.Export();
            }
            catch (SqlException ex)
            {
                exportFailed = true;
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
            }
            catch (UnauthorizedAccessException ex)
            {
                exportFailed = true;
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
            }
            catch (InvalidOperationException ex)
            {
                exportFailed = true;
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
            }
            catch (ReloadingErrorException ex)
            {
                exportFailed = true;
                MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Asks for a folder, confirms when the folder is not empty, shows the folder-mapping
        /// dialog and then runs the export. Cancelling any of these steps returns false.
        /// </summary>
        private bool ExportToScriptFolder()
        {
            folderBrowserDialog.Description = ControlStrings.PleaseChooseDestinationScriptFolder;
            folderBrowserDialog.SelectedPath = GuiOptions.Instance.LastUsedExportSCFolder;

            if (folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
            {
                return false;
            }

            // save last used folder path
            GuiOptions.Instance.LastUsedExportSCFolder = RootScriptsFolder = folderBrowserDialog.SelectedPath;

            // check whether folder has any children (files or directories)
            if (Directory.Exists(RootScriptsFolder))
            {
                DirectoryInfo di = new DirectoryInfo(RootScriptsFolder);
                FileSystemInfo[] fsInfos = di.GetFileSystemInfos();

                // A non-empty folder needs an explicit Yes; both No and Cancel abandon the export.
                // An empty folder proceeds without asking.
                if (fsInfos.Length > 0 &&
                    MetroMessage.Question(this, String.Format(GuiStrings.SelectedFolderIsNotEmpty, di.FullName), MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                {
                    return false;
                }
            }
            else
            {
                // A missing folder is created here, before the mapping dialog, so it stays on disk
                // even if that dialog is then cancelled.
                Directory.CreateDirectory(RootScriptsFolder);
            }

            using (FolderMappings exportFolderMappings = new FolderMappings(exportMapDbTypeToFileName, GuiOptions.Instance.MapDbTypeToFileName, RootScriptsFolder))
            {
                if (exportFolderMappings.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                // The mapping edited in the dialog replaces the shared map that ScriptExporter
                // receives.
                exportMapDbTypeToFileName.InitFrom(exportFolderMappings.Map);
            }

            ExportingToScriptFolderProgressInfo info = new ExportingToScriptFolderProgressInfo();
            progressBarFormForExportToScriptFolder = new DiffProgressForm(info, true);
            info.ProgressForm = progressBarFormForExportToScriptFolder;
            info.Project = Core.StructureProject;
            info.OnStartWork += ExportToScriptFolderInner;
            if (DialogResult.OK != progressBarFormForExportToScriptFolder.ShowDialog(this) || exportFailed)
            {
                return false;
            }
            Application.DoEvents();

            MetroMessage.Info(this, strings.DatabaseSuccessfullyExportedToScriptFolder);
            return true;
        }

        /// <summary>
        /// User clicked the OK button. Validates the connection and runs the export of the selected type.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // check database server interface, but not for snap
            if (!axConnectToDB.ValidateUserInput(true) || !axConnectToDB.CheckConnection())
            {
                // A failed validation or connection check leaves the form open and the settings
                // unchanged.
                return;
            }

            // Export type, connection and its XML are saved before the export runs, so they
            // persist even if the export is cancelled. The XML is what the constructor restores
            // next time.
            GuiOptions.Instance.LastUsedExportType = axExportTypes.ExportType;
            dbInfo.CopyFrom(axConnectToDB.Session);
            GuiOptions.Instance.LastUsedExportFormDbInfo = DiffSession.GetXmlString(dbInfo, -1, true, false);
            bool isDone = false;

            Telemetry.Instance.Config("Data_source_export", axExportTypes.ExportType.ToString());
            // An export type that matches none of the three cases leaves isDone false, so the form
            // stays open.
            switch (axExportTypes.ExportType)
            {
                case DiffDataSourceType.Snapshot:
                    isDone = ExportToSnapshot();
                    break;

                case DiffDataSourceType.ScriptFolder:
                    isDone = ExportToScriptFolder();
                    break;

                case DiffDataSourceType.SourceControl:
                    isDone = ExportToSourceControl();
                    break;
            }

            // The form closes with OK only after a successful export. Otherwise it stays open so
            // the user can change the input and try again.
            if (isDone)
            {
                DialogResult = DialogResult.OK;
            } 
        }

        private void CheckInterface()
        {
        }

        private void axConnectToDB_OptionsChanged()
        {
            CheckInterface();
        }

        /// <summary>
        /// Searches only the fields of parent's runtime type that are non-public instance or static
        /// fields; private fields declared on base classes are not included. Returns the value of
        /// the first field whose name matches exactly, cast to Control. Returns null if no field
        /// matches or its value is not a Control.
        /// </summary>
        private Control GetControlByName(Control parent, string name)
        {
            Type t = parent.GetType();
            FieldInfo[] fi = t.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
            foreach (FieldInfo inf in fi)
            {
                if (inf.Name == name)
                {
                    return inf.GetValue(parent) as Control;
                }
            }

            return null;
        }

        /// <summary>
        /// Follows a fixed path of positions: the "tlpMain" field, then its second child, then the
        /// sixth child of that child's first child. That control's right margin is set to 35. If
        /// the type or count checks along the path fail, nothing is changed.
        /// </summary>
        private void ResizeAuthenticationCombo()
        {
            Control ctrl1 = GetControlByName(axConnectToDB, "tlpMain");
            if (ctrl1 != null && ctrl1 is TableLayoutPanel && (ctrl1 as TableLayoutPanel).Controls.Count >= 2)
            {
                Control ctrl2 = (ctrl1 as TableLayoutPanel).Controls[1];
                if (ctrl2 != null && ctrl2.Controls[0].Controls.Count >= 6)
                {
                    Control ctrl3 = ctrl2.Controls[0].Controls[5];
                    if (ctrl3 != null)
                    {
                        ctrl3.Margin = new Padding(3, 3, 35, 3);
                    }
                }
            }
        }

        private void ExportDataSource_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            Commons.GoToHelpPage();
        }
    }
}
