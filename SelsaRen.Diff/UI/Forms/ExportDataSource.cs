/*
 * Shows a modal dialog where the user picks a SQL Server database and an export target (a snapshot
 * file, a script folder or source control), then runs the export behind a progress dialog. The
 * constructor restores the last connection and export type from GuiOptions into the static dbInfo.
 * Export validates the connection, copies the editor's settings into dbInfo, saves them, and
 * dispatches on the chosen type. Each path asks for a destination and then shows a
 * DiffProgressForm whose OnStartWork handler does the work. Worker methods record failures in
 * exportFailed and show them as warnings, so the caller reports success only if the dialog
 * returned OK and the flag is still clear.
 */
namespace SelsaRen.Diff.UI.Forms
{
    using SelsaRen.Common.UI.Forms;
    using Microsoft.Win32;
    using System;
    using System.Data.SqlClient;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using SelsaRen.Common.UI;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Common.UI.Extensions;
    using SelsaRen.Diff.Engine.Db;
    using SelsaRen.Diff.Engine.Helper;
    using SelsaRen.Diff.Engine.Options;
    using SelsaRen.Diff.UI.Forms.Controls;
    using SelsaRen.Common.SC;
    using SelsaRen.Diff.Engine.SourceControls;
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;
    using System.Collections.Generic;
    using SelsaRen.Common.UI.Controls;
    using System.Reflection;
    using SelsaRen.Common.SourceControl.UI;
    using SelsaRen.Common.SourceControl.UI.Forms;
    using SelsaRen.Common.SourceControl.UI.Helpers;
    using SelsaRen.Common.Utility;
    using SelsaRen.Common.Logging;

    internal class ExportDataSource : XtraForm
    {
        /// <summary>
        /// Static, so it is shared by every instance of this form and keeps its values from one
        /// opening to the next within the process. Each constructor parses the saved XML into it,
        /// and btnOK_Click overwrites it from the editor.
        /// </summary>
        private readonly static IDiffDatabaseInfo dbInfo = new DiffSession();

        /// <summary>
        /// Static map from object type to file name. Every constructor resets it from
        /// Options.MapDbTypeToFileName. The script folder and source control paths then replace it
        /// with the map the user confirmed in their dialog, and the exporters read it.
        /// </summary>
        private static readonly DbTypeToFileNameMap exportMapDbTypeToFileName = ScriptFolderInfo.CreateDbTypeToFileNameMap();

        /// <summary>
        /// Set by ExportToScriptFolder before the progress dialog opens; ExportToScriptFolderInner
        /// reads it as the export destination.
        /// </summary>
        private string RootScriptsFolder = "";

        private delegate void ExportToSCDelegate();
        private DiffProgressForm progressBarFormForExportToSnap;
        private DiffProgressForm progressBarFormForExportToScriptFolder;
        private DiffProgressForm progressBarFormForExportToSourceControl;

        const string snapExt = ".axsnp";
        /// <summary>
        /// Set by ExportToSnapshot (always ending in ".axsnp") before the progress dialog opens;
        /// CreateSnapshots reads it.
        /// </summary>
        string snapshotFilepath = null;
        /// <summary>
        /// Non-null only while the source control progress dialog is open; ExportToNativeSC reads
        /// it.
        /// </summary>
        ISCConnectionInfo scConnection = null;
        /// <summary>
        /// Cleared before each progress dialog and set by the worker catch blocks. It is volatile
        /// so that a write made by whichever thread runs the worker is seen by the caller after
        /// ShowDialog returns.
        /// </summary>
        volatile bool exportFailed = false;

        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private SqlServerDatasourceEditor axConnectToDB;
        private XtraFolderBrowserDialog folderBrowserDialog;
        private TableLayoutPanel tlpBottom;
        private SelsaRen.Diff.UI.Controls.AxExportTypes axExportTypes;
        private Label lblChooseExportType;
        private Label lblChooseSoucre;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The order matters. The controls must exist before ApplyUILanguage sets their text, and
        /// dbInfo must be loaded before axConnectToDB.Initialize so the editor shows the restored
        /// connection.
        /// </summary>
        public ExportDataSource()
        {            
            InitializeComponent();

            ApplyUILanguage();

            // When nothing was saved, dbInfo keeps whatever values the static instance already
            // holds.
            if (!string.IsNullOrEmpty(GuiOptions.Instance.LastUsedExportFormDbInfo))
            {
                try
                {
                    // The saved value is an XML fragment. Assigning it as the InnerXml of a
                    // wrapper element lets its first child be passed to the parser as an
                    // XmlElement. A parse error leaves dbInfo with its previous values.
                    XmlDocument xdoc = new XmlDocument();
                    XmlElement xmlRoot = xdoc.CreateElement("Root");
                    xmlRoot.InnerXml = GuiOptions.Instance.LastUsedExportFormDbInfo;
                    DiffSession.ParseDatabaseInfoXml(dbInfo, xmlRoot.ChildNodes[0] as XmlElement, true, true);
                }
                catch
                {
                }
            }
            axConnectToDB.Initialize(dbInfo); 

            axExportTypes.ExportType = GuiOptions.Instance.LastUsedExportType;

            // Discards any mapping chosen in an earlier instance, because the map is static.
            exportMapDbTypeToFileName.InitFrom(Options.MapDbTypeToFileName);

            CheckInterface();

            ResizeAuthenticationCombo();
        }

        /// <summary>
        /// Replaces the fixed English texts set in InitializeComponent with localized strings, so
        /// it must run after that method.
        /// </summary>
        protected void ApplyUILanguage()
        {
            btnOK.Text = SelsaRen.Diff.Properties.GuiStrings.Export;
            btnCancel.Text = SelsaRen.Diff.Properties.GuiStrings.Cancel;
            Text = SelsaRen.Diff.Properties.ControlStrings.ExportDataSource2;
            lblChooseExportType.Text = SelsaRen.Diff.Properties.GuiStrings.ChooseAnExportType;
            lblChooseSoucre.Text = SelsaRen.Diff.Properties.GuiStrings.SelectADatabase;
        }

        /// <summary>
        /// Builds the object classes cumulatively by compatibility level. For example, level 110
        /// gives the 2000, 2005, 2008 and 2012 classes; 120 gives the same set; 130 adds the 2016
        /// classes; anything below 90 gives only the 2000 classes.
        /// </summary>
        private IEnumerable<SqlObjClass> GetSupportedTypes()
        {
            List<SqlObjClass> listSQLObjClass =
                new List<SqlObjClass>(DiffBaseClass.SQL2000Classes);

            if ((int)dbInfo.CompatibilityLevel >= 90)
            {
                listSQLObjClass.AddRange(DiffBaseClass.SQL2005Classes);
            }

            if ((int)dbInfo.CompatibilityLevel >= 100)
            {
                listSQLObjClass.AddRange(DiffBaseClass.SQL2008Classes);
            }

            if ((int)dbInfo.CompatibilityLevel >= 110)
            {
                listSQLObjClass.AddRange(DiffBaseClass.SQL2012Classes);
            }

            if ((int)dbInfo.CompatibilityLevel >= 130)
            {
                listSQLObjClass.AddRange(DiffBaseClass.SQL2016Classes);
            }                      
            return listSQLObjClass;
        }

        /// <summary>
        /// Returns false when the user cancels the save dialog or the export fails, which keeps
        /// this form open. Returns true only after the success message has been shown.
        /// </summary>
        private bool ExportToSnapshot()
        {
            // The suggested name joins server and database with an underscore (server "srv",
            // database "Sales" gives "srv_Sales") before FileHelper encodes it.
            string fileName = FileHelper.EncodeFileName(dbInfo.ServerName + "_" + dbInfo.DatabaseName);
            snapshotFilepath = DialogHelp.ShowSaveFileDialog(SelsaRen.Diff.Properties.strings.SaveSnapshot, "Snapshot files (*axsnp)|*axsnp" , fileName, GuiOptions.Instance.LastUsedExportSnapshotFolder);
            if (string.IsNullOrEmpty(snapshotFilepath))
                return false;

            // The check is ordinal and case-sensitive, so "a.AXSNP" becomes "a.AXSNP.axsnp".
            if (!snapshotFilepath.EndsWith(snapExt, StringComparison.Ordinal))
                snapshotFilepath += snapExt;

            GuiOptions.Instance.LastUsedExportSnapshotFolder = Path.GetDirectoryName(snapshotFilepath);
            ExportingToSnapshotProgressInfo info = new ExportingToSnapshotProgressInfo();
            progressBarFormForExportToSnap = new DiffProgressForm(info, true);
            info.ProgressForm = progressBarFormForExportToSnap;
            info.Project = SelsaRen.Diff.Engine.Core.StructureProject;
            // CreateSnapshots reports its own errors as warnings and does not rethrow them. The
            // result of the progress dialog and the recorded failure decide whether success is reported.
            info.OnStartWork += CreateSnapshots;
            // Must be reset before ShowDialog, because a failure from an earlier export would
            // otherwise still count.
            exportFailed = false;
            DialogResult result = progressBarFormForExportToSnap.ShowDialog(this);
            // Processes pending window messages left by the closed progress dialog before any
            // message box appears.
            Application.DoEvents();

            if (DialogResult.OK != result || exportFailed)
            {
                return false;
            }

            MetroMessage.Info(this, SelsaRen.Diff.Properties.strings.SnapshotWasSuccessfullyCreated);
            return true;
        }

        /// <summary>
        /// Runs as the progress dialog's start-work handler. The listed exception types become a
        /// warning and set exportFailed; any other exception is not caught here.
        /// </summary>
        private void CreateSnapshots()
        {
            try
            {
                if (File.Exists(snapshotFilepath))
                {
                    // remove the read-only flag if set and delete it so it can be overridden
                    File.SetAttributes(snapshotFilepath, (File.GetAttributes(snapshotFilepath) & ~FileAttributes.ReadOnly));
                    File.Delete(snapshotFilepath);
                }

                // The existing file has already been removed, so a failed snapshot does not leave
                // the old file in place.
                SelsaRen.Diff.Engine.Core.CreateSnapshot(dbInfo, snapshotFilepath);
            }
            catch (SqlException e)
            {
                exportFailed = true;
                MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
            }
            catch (UnauthorizedAccessException e)
            {
                exportFailed = true;
                MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
            }
            catch (NotEnoughRightsException e)
            {
                exportFailed = true;
                MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
            }
            catch (InvalidOperationException e)
            {
                exportFailed = true;
                MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
            }
            catch (ReloadingErrorException e)
            {
                exportFailed = true;
                MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
            }
        }

        private bool OnCancel()
        {
            return true;
        }

        /// <summary>
        /// The outer finally disconnects SrcControl on every exit, including a cancelled wizard and
        /// an early return.
        /// </summary>
        private bool ExportToSourceControl()
        {
            try
            {
                ScConnectionInfo selectedConnection;
                using (SourceControlWizard form = new SourceControlWizard(
                    new WizardParameters(SelsaRen.Common.Misc.ProductInfo.Instance.ProductName,
                        null,
                        Options.MapDbTypeToFileName)))
                {
                    form.ShowIcon = false;
                    form.RecentConnections = GuiOptions.Instance.RecentSCConnections;

                    // Removes a trailing "\SourceControl" so the wizard's data directory is the
                    // parent folder: "X\SourceControl" becomes "X", while any other path is passed
                    // unchanged.
                    string tempPath = SrcControl.SourceControlTempFolderExport;
                    string toCombine = @"\SourceControl";
                    form.DataDirectory = tempPath.EndsWith(toCombine) ? tempPath.Substring(0, tempPath.Length - toCombine.Length) : tempPath;

                    // This hides the Export button
                    int formWidth = form.Size.Width - 10;
                    int formHeight = form.Size.Height - 50;
                    form.Size = new System.Drawing.Size(formWidth, formHeight);
                    form.MinimumSize = new System.Drawing.Size(formWidth, formHeight);

                    // enable ability for required folder creation
                    try
                    {
                        // Empties the temporary export folder by deleting and recreating it. A
                        // failure is only logged, and the wizard still opens.
                        if (Directory.Exists(tempPath))
                        {
                            Commons.SafeDeleteDir(tempPath);
                        }
                        Directory.CreateDirectory(tempPath);
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                    }

                    DialogResult wizardResult = form.ShowDialog(this);
                    // Recent connections are saved even when the wizard is cancelled. The map and
                    // the selected connection below are stored only on OK.
                    GuiOptions.Instance.RecentSCConnections = form.RecentConnections;
                    if (DialogResult.OK != wizardResult)
                    {
                        return false;
                    }
                    exportMapDbTypeToFileName.InitFrom(form.Map);
                    GuiOptions.Instance.LastUsedSCConnection = form.SelectedConnection;
                    // Captured here because the wizard is disposed when the using block ends.
                    selectedConnection = form.SelectedConnection;
                }

                string scPath = DiffSession.GetWorkingFolder(selectedConnection);

                if (Directory.Exists(scPath))
                {
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(scPath);

                    foreach(System.IO.FileSystemInfo file in di.GetFileSystemInfos())
                    {
                        if (file.Name.Equals(".")) { continue; }
                    }
                }

                // For native connections, the implementor must be selected and given the
                // connection string and working folder before the export starts. If selection
                // fails, a warning is shown and false is returned.
                if (selectedConnection.IsNative)
                {
                    if (!SrcControl.Instance.SetActiveSourceControlImplementor(selectedConnection.SourceControlType))
                    {
                        MetroMessage.Warning(this, SrcControl.Instance.ErrorMessage, MessageBoxButtons.OK);
                        return false;
                    }

                    SrcControl.Instance.SetConnectionString(selectedConnection);
                    SrcControl.Instance.SetWorkingFolder(selectedConnection.WorkingFolder);
                }

                DialogResult result;
                try
                {
                    // Exposes the connection to ExportToNativeSC only while the dialog is open;
                    // the finally clears it even if ShowDialog throws.
                    scConnection = selectedConnection;
                    exportFailed = false;
                    ExportingToSourceControlProgressInfo info = new ExportingToSourceControlProgressInfo();
                    progressBarFormForExportToSourceControl = new DiffProgressForm(info, true);
                    info.ProgressForm = progressBarFormForExportToSourceControl;
                    info.Project = SelsaRen.Diff.Engine.Core.StructureProject;
                    info.OnStartWork += new ExportingToSourceControlProgressInfo.DelegateOnStartWork(ExportToNativeSC);
                    result = progressBarFormForExportToSourceControl.ShowDialog(this);
                    Application.DoEvents();
                }
                finally
                {
                    scConnection = null;
                }

                if (DialogResult.OK == result && !exportFailed)
                {
                    MetroMessage.Info(this, SelsaRen.Diff.Properties.strings.DatabaseSuccessfullyExportedToSourceControl);
                    return true;
                }

                return false;
            }
            finally
            {
                SrcControl.Instance.Disconnect();
            }
        }

        /// <summary>
        /// When raised on a thread other than the UI thread, it calls itself again on the UI thread
        /// through a synchronous Invoke.
        /// </summary>
        private void exporter_AskUser(object sender, AskUserEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler<AskUserEventArgs>(exporter_AskUser), new object[] { sender, e });
                return;
            }
        }

        /// <summary>
        /// Runs as the progress dialog's start-work handler. It needs scConnection to be set, and
        /// Connect must come before Export. Any exception sets exportFailed and becomes a warning,
        /// and the using block disposes the exporter either way.
        /// </summary>
        private void ExportToNativeSC()
        {
            try
            {
                SourceControlExporterBase exporter 
                    = new SourceControlExporter(Commons.CurrentProject, dbInfo, DiffSession.GetWorkingFolder(scConnection), exportMapDbTypeToFileName);
                exporter.AskUser += exporter_AskUser;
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
        
        /// <summary>
        /// Exports to RootScriptsFolder using the current map. It catches four exception types;
        /// unlike CreateSnapshots, it does not catch NotEnoughRightsException.
        /// </summary>
        private void ExportToScriptFolderInner()
        {
            try
            {
                ScriptExporter exp = new ScriptExporter(Commons.CurrentProject, dbInfo, RootScriptsFolder, exportMapDbTypeToFileName);
                exp.Export();
            }
            catch (SqlException e)
            {
                exportFailed = true;
                MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
            }            
            catch (UnauthorizedAccessException e)
            {
                exportFailed = true;
                MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
            }
            catch (InvalidOperationException e)
            {
                exportFailed = true;
                MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
            }
            catch (ReloadingErrorException e)
            {
                exportFailed = true;
                MetroMessage.Warning(this, e.Message, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Each dialog the user cancels returns false and leaves this form open.
        /// </summary>
        private bool ExportToScriptFolder()
        {
            folderBrowserDialog.Description = SelsaRen.Diff.Properties.ControlStrings.PleaseChooseDestinationScriptFolder;
            folderBrowserDialog.SelectedPath = GuiOptions.Instance.LastUsedExportSCFolder;

            if (folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
            {
                return false;
            }

            // Stores the chosen path both as the remembered folder and as the export root.
            GuiOptions.Instance.LastUsedExportSCFolder = RootScriptsFolder = folderBrowserDialog.SelectedPath;
            if (Directory.Exists(RootScriptsFolder))
            {
                DirectoryInfo di = new DirectoryInfo(RootScriptsFolder);
                FileSystemInfo[] files = di.GetFileSystemInfos();
                // A non-empty folder needs an explicit Yes; both No and Cancel abort.
                if (files.Length > 0 && MetroMessage.Question(this, string.Format(SelsaRen.Diff.Properties.GuiStrings.SelectedFolderIsNotEmpty, di.FullName), MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                {
                    return false;
                }
            }
            else
            {
                Directory.CreateDirectory(RootScriptsFolder);
            }                  

            // The mapping dialog receives the current export map, the global default map and the
            // target folder. Only on OK is its result copied into the export map.
            using (FolderMappings form = new FolderMappings(exportMapDbTypeToFileName, GuiOptions.Instance.MapDbTypeToFileName, RootScriptsFolder))
            {
                if (DialogResult.OK != form.ShowDialog())
                {
                    return false;
                }
                exportMapDbTypeToFileName.InitFrom(form.Map);
            }

            ExportingToScriptFolderProgressInfo info = new ExportingToScriptFolderProgressInfo();
            progressBarFormForExportToScriptFolder = new DiffProgressForm(info, true);
            info.ProgressForm = progressBarFormForExportToScriptFolder;
            info.Project = SelsaRen.Diff.Engine.Core.StructureProject;
            info.OnStartWork += new ExportingToScriptFolderProgressInfo.DelegateOnStartWork(ExportToScriptFolderInner);
            // Unlike the snapshot path, DoEvents here runs only after a successful export.
            exportFailed = false;
            if (DialogResult.OK != progressBarFormForExportToScriptFolder.ShowDialog(this) || exportFailed)
            {
                return false;
            }
            Application.DoEvents();            
            
            MetroMessage.Info(this, SelsaRen.Diff.Properties.strings.DatabaseSuccessfullyExportedToScriptFolder);
            return true;
        }

        /// <summary>
        /// Failed input validation or a failed connection test leaves the form open without
        /// changing any saved settings.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if(!axConnectToDB.ValidateUserInput(true) || 
                !axConnectToDB.CheckConnection())
                return;

            // save the dbinfo so it could be used with other forms
            GuiOptions.Instance.LastUsedExportType = axExportTypes.ExportType;

            // Copies the editor's settings into the shared dbInfo that every export path and the
            // workers read.
            dbInfo.Clone(axConnectToDB);
            GuiOptions.Instance.LastUsedExportFormDbInfo = DiffSession.GetXmlString(dbInfo, -1, true, false);

            bool toClose = false;

            // check export type
            switch (axExportTypes.ExportType)
            {
                case DiffDataSourceType.Snapshot:
                    toClose = ExportToSnapshot();
                    break;

                case DiffDataSourceType.ScriptFolder:
                    toClose = ExportToScriptFolder();
                    break;

                case DiffDataSourceType.SourceControl:
                    toClose = ExportToSourceControl();
                    break;
            }

            if (toClose)
            {
                // Assigning DialogResult closes this modal form. btnOK has no DialogResult of its
                // own, so this is the only way Export closes it.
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
        /// Searches only the fields of the parent's runtime type that reflection returns for
        /// non-public, static and instance flags. Returns null when no field has that name or the
        /// field's value is not a Control.
        /// </summary>
        private Control GetControlByName(Control parent, string name)
        {
            Type ctlType = parent.GetType();

            FieldInfo[] fields = ctlType.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
            foreach (FieldInfo fieldInfo in fields)
            {
                if (fieldInfo.Name == name)
                    return fieldInfo.GetValue(parent) as Control;
            }

            return null;
        }

        /// <summary>
        /// Walks a fixed path inside the editor: the field "tlpMain", its second control, that
        /// control's first child, and that child's sixth child. It then sets the right margin of
        /// that last control to 35. Each checked step returns early when the expected shape is
        /// missing.
        /// </summary>
        private void ResizeAuthenticationCombo()
        {
            //This function will resize autentification combo in control and remove gap between labels and texbox / combobox.

            object m = GetControlByName(axConnectToDB, "tlpMain");
            if (m == null)
                return;

            if (!(m is TableLayoutPanel))
                return;

            if ((m as TableLayoutPanel).Controls.Count < 2)
                return;

            object p = (m as TableLayoutPanel).Controls[1];
            if (p == null)
                return;

            object box = (p as Control).Controls[0];

            if ((box as Control).Controls.Count < 6)
                return;

            object comb = (box as Control).Controls[5];
            if (comb == null)
                return;

            (comb as Control).Margin = new Padding(3, 3, 35, 3);
        }

        private void ExportDataSource_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Commons.GoToHelpPage();
        }

        /// <summary>
        /// components owns folderBrowserDialog, so disposing it also releases the dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls. Cancel is both the form's CancelButton and has
        /// DialogResult.Cancel, so Esc or a click closes the form. Export is the AcceptButton, so
        /// Enter runs btnOK_Click. The bottom button panel is docked first in layout order, and the
        /// layout control fills the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            axConnectToDB = new SqlServerDatasourceEditor();
            btnCancel = new SimpleButton();
            btnOK = new SimpleButton();
            folderBrowserDialog = new XtraFolderBrowserDialog(components);
            lblChooseExportType = new Label();
            lblChooseSoucre = new Label();
            tlpBottom = new TableLayoutPanel();
            layoutControl1 = new LayoutControl();
            axExportTypes = new SelsaRen.Diff.UI.Controls.AxExportTypes();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            tlpBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            SuspendLayout();
            // 
            // axConnectToDB
            // 
            axConnectToDB.Appearance.BackColor = System.Drawing.Color.Transparent;
            axConnectToDB.Appearance.Options.UseBackColor = true;
            axConnectToDB.AuthenticationFieldEnabled = true;
            axConnectToDB.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            axConnectToDB.AzureAuthenticationEnabled = true;
            axConnectToDB.BackupFiles = new string[0];
            axConnectToDB.DatabaseFieldEnabled = true;
            axConnectToDB.ExecutionTimeout = 7200;
            axConnectToDB.IsServerOnly = false;
            axConnectToDB.Location = new System.Drawing.Point(46, 186);
            axConnectToDB.Margin = new Padding(9, 9, 9, 9);
            axConnectToDB.MvoCheck = true;
            axConnectToDB.Name = "axConnectToDB";
            axConnectToDB.RememberPasswordVisible = true;
            axConnectToDB.ServerFieldEnabled = true;
            axConnectToDB.ShowBrowseLink = true;
            axConnectToDB.ShowOptionsLink = true;
            axConnectToDB.ShowSystemDatabases = true;
            axConnectToDB.Size = new System.Drawing.Size(316, 217);
            axConnectToDB.SnapshotFilename = "";
            axConnectToDB.TabIndex = 0;
            axConnectToDB.Timeout = 15u;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Dock = DockStyle.Fill;
            btnCancel.Location = new System.Drawing.Point(288, 14);
            btnCancel.Margin = new Padding(12, 5, 5, 5);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 25);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            btnOK.Dock = DockStyle.Fill;
            btnOK.Location = new System.Drawing.Point(201, 14);
            btnOK.Margin = new Padding(5, 5, 0, 5);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 25);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // lblChooseExportType
            // 
            lblChooseExportType.BackColor = System.Drawing.Color.Transparent;
            lblChooseExportType.Font = new System.Drawing.Font("Tahoma", 11.25f);
            lblChooseExportType.Location = new System.Drawing.Point(14, 11);
            lblChooseExportType.Margin = new Padding(14, 12, 5, 0);
            lblChooseExportType.Name = "lblChooseExportType";
            lblChooseExportType.Size = new System.Drawing.Size(348, 22);
            lblChooseExportType.TabIndex = 0;
            lblChooseExportType.Text = "Choose export type";
            // 
            // lblChooseSoucre
            // 
            lblChooseSoucre.BackColor = System.Drawing.Color.Transparent;
            lblChooseSoucre.Font = new System.Drawing.Font("Tahoma", 11.25f);
            lblChooseSoucre.Location = new System.Drawing.Point(14, 156);
            lblChooseSoucre.Margin = new Padding(5, 0, 5, 0);
            lblChooseSoucre.Name = "lblChooseSoucre";
            lblChooseSoucre.Padding = new Padding(0, 4, 0, 0);
            lblChooseSoucre.Size = new System.Drawing.Size(348, 22);
            lblChooseSoucre.TabIndex = 0;
            lblChooseSoucre.Text = "Select database";
            // 
            // tlpBottom
            // 
            tlpBottom.ColumnCount = 3;
            tlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tlpBottom.ColumnStyles.Add(new ColumnStyle());
            tlpBottom.ColumnStyles.Add(new ColumnStyle());
            tlpBottom.Controls.Add(btnOK, 1, 0);
            tlpBottom.Controls.Add(btnCancel, 2, 0);
            tlpBottom.Dock = DockStyle.Bottom;
            tlpBottom.Location = new System.Drawing.Point(0, 407);
            tlpBottom.Margin = new Padding(0);
            tlpBottom.Name = "tlpBottom";
            tlpBottom.Padding = new Padding(2, 9, 8, 8);
            tlpBottom.RowCount = 1;
            tlpBottom.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tlpBottom.Size = new System.Drawing.Size(376, 52);
            tlpBottom.TabIndex = 0;
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(axConnectToDB);
            layoutControl1.Controls.Add(axExportTypes);
            layoutControl1.Controls.Add(lblChooseSoucre);
            layoutControl1.Controls.Add(lblChooseExportType);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Margin = new Padding(5, 5, 5, 5);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(376, 407);
            layoutControl1.TabIndex = 26;
            layoutControl1.Text = "layoutControl1";
            // 
            // axExportTypes
            // 
            axExportTypes.ExportType = DiffDataSourceType.Snapshot;
            axExportTypes.Location = new System.Drawing.Point(27, 41);
            axExportTypes.Margin = new Padding(5, 0, 5, 0);
            axExportTypes.Name = "axExportTypes";
            axExportTypes.Size = new System.Drawing.Size(335, 107);
            axExportTypes.TabIndex = 1;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, layoutControlItem3, layoutControlItem4 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(9, 10, 7, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(376, 407);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = lblChooseExportType;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 4, 4, 4);
            layoutControlItem1.Size = new System.Drawing.Size(357, 30);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = axExportTypes;
            layoutControlItem2.Location = new System.Drawing.Point(0, 30);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(18, 4, 4, 4);
            layoutControlItem2.Size = new System.Drawing.Size(357, 115);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = lblChooseSoucre;
            layoutControlItem3.Location = new System.Drawing.Point(0, 145);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 4, 4, 4);
            layoutControlItem3.Size = new System.Drawing.Size(357, 30);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = axConnectToDB;
            layoutControlItem4.Location = new System.Drawing.Point(0, 175);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(37, 4, 4, 4);
            layoutControlItem4.Size = new System.Drawing.Size(357, 225);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // ExportDataSource
            // 
            AcceptButton = btnOK;
            Appearance.Options.UseFont = true;
            AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(376, 459);
            Controls.Add(layoutControl1);
            Controls.Add(tlpBottom);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            HelpButton = true;
            KeyPreview = true;
            Margin = new Padding(5, 5, 5, 5);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExportDataSource";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Export data source";
            HelpButtonClicked += new System.ComponentModel.CancelEventHandler(ExportDataSource_HelpButtonClicked);
            tlpBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ResumeLayout(false);
        }
    }
}
