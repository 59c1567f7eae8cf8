/*
 * Shows the diff session's source-control connection as a read-only four-row grid, with a
 * collation panel below it and a Setup button that opens a source-control wizard. LoadSession
 * fills the grid and reads database settings from the working folder. A Setup click moves the
 * side's temp folder aside and runs the wizard. On OK it copies the chosen connection into
 * DiffSession, redraws the grid and, if the repository changed, fetches and loads the settings
 * file; on cancel it restores the moved folder. ValidateSession checks the connection fields, and
 * m_isLoaded, set after an accepted wizard run, chooses which message it shows.
 */
namespace SelsaRen.Diff.UI.Controls.Compare.Connect
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using SelsaRen.Common.Db;
    using SelsaRen.Common.SC;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Common.SourceControl.UI.Classes;
    using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;
    using SelsaRen.Common.SourceControl.UI.Forms;
    using SelsaRen.Common.UI;
    using SelsaRen.Common.UI.Classes;
    using SelsaRen.Common.UI.Forms;
    using SelsaRen.Diff.Engine.Db;
    using SelsaRen.Diff.Engine.Options;
    using SelsaRen.Diff.Engine.SourceControls;
    using SelsaRen.Diff.Properties;
    using DevExpress.XtraGrid.Views.Grid;

    public class AxConnectToSourceControl : axConnectControl
    {
        /// <summary>
        /// Set true only after the wizard returns OK; until then ValidateSession reports a generic
        /// repository-not-selected message instead of naming the empty field.
        /// </summary>
        private bool m_isLoaded = false;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private axCollationControl axCollationControl1;
        private DevExpress.XtraGrid.GridControl gexSCInfo;
        private GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.SimpleButton btnSetup;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        public AxConnectToSourceControl()
        {
            InitializeComponent();

            btnSetup.ImageOptions.Image = Icons.Settings.Small();

            // Option changes are relayed to the base event, while compatibility and collation
            // changes are written straight into DiffSession.
            axCollationControl1.OptionsChanged += RaiseOptionsChanged;
            axCollationControl1.CompatibilityChanged += AxCollationControl1_CompatibilityChanged;
            axCollationControl1.CollationChanged += AxCollationControl1_CollationChanged;

            layoutControl1.AllowCustomization = false;
        }
        public override void LoadSession()
        {    
            LoadSourceControlGridInfo();
            // When DiffSession is null the path passed here is null as well.
            LoadDatabaseSettingsInfo(DiffSession?.ScConnectionInfo.WorkingFolder);
        }

        public override void SaveSession()
        {
            // Only the collation panel's settings are persisted here; connection details are
            // already written into DiffSession by the Setup handler.
            axCollationControl1.SaveSettings();
        }

        public void SetIsSourceForCollation(bool isSource)
        {
            axCollationControl1.IsSource = isSource;
        }

        public override bool ValidateSession()
        {
            // Returns false without a message when the source-control data source type is
            // unsupported.
            if (!SelsaRen.Diff.Engine.Core.IsSupportedDatasourceType(DiffDataSourceType.SourceControl))
            {
                return false;
            }

            var connectionInfo = DiffSession.ScConnectionInfo;

            // Non-native connections skip the field checks below.
            if (!connectionInfo.IsNative)
            {
                return true;
            }

            // Each key is the message shown when its value is empty, and the keys must be
            // distinct, since a duplicate key makes the initializer throw.
            var scValues = new Dictionary<string, string>
            {
                {GuiStrings.SelectSourceControlType, connectionInfo.SourceControlType},
                {GuiStrings.EnterSourceControlProject, connectionInfo.ProjectPath},
                {GuiStrings.EnterSourceControlHost, connectionInfo.Server},
                {GuiStrings.ChooseWorkingFolder, connectionInfo.WorkingFolder}
            };

            // FirstOrDefault yields a default pair with null key and value when every field has
            // text, and the comparison below detects exactly that case; for example, a
            // whitespace-only Server fails IsNullOrWhiteSpace and is reported.
            var emptySCValue = scValues.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.Value));

            if (emptySCValue.Equals(default(KeyValuePair<string, string>)))
            {
                return true;
            }

            var missingField = m_isLoaded ? emptySCValue.Key : GuiStrings.SCRepoNotSelected;

            // The heading names the side being validated, followed by a blank line and the missing
            // field.
            var typeOfComparison = IsSource ? GuiStrings.SourceInformationMissing :
                GuiStrings.DestinationInformationMissing;

            var message = typeOfComparison + Environment.NewLine + Environment.NewLine +
                missingField;

            MetroMessage.Info(this, message);

            return false;
        }

        private void AxCollationControl1_CompatibilityChanged()
        {
            DiffSession.CompatibilityLevel = axCollationControl1.CompatibilityLevel;
        }

        private void AxCollationControl1_CollationChanged()
        {
            DiffSession.DefaultCollation = axCollationControl1.Collation;
        }

        private void AxConnectToSourceControl_Load(object sender, EventArgs e)
        {
            // The designer size is rescaled at load so the button keeps its proportions at
            // non-96-DPI settings.
            btnSetup.Width = btnSetup.Width.GetSizeDpiScaled();
            btnSetup.Height = btnSetup.Height.GetSizeDpiScaled();
        }

        private void btnSetup_Click(object sender, EventArgs e)
        {
            var parameters = new WizardParameters("SelsaRen Diff", DiffSession, Options.MapDbTypeToFileName);

            using (var wizard = new SourceControlWizard(parameters))
            {
                wizard.ShowIcon = false;
                wizard.IsLabel = true;

                wizard.SelectedConnection = DiffSession.ScConnectionInfo;
                wizard.RecentConnections = GuiOptions.Instance.RecentSCConnections;
                // Each comparison side has its own temp folder; a trailing "\SourceControl" is
                // stripped for the wizard, so "C:\Temp\SourceControl" (21 chars) minus 14 gives
                // "C:\Temp".
                var tempFolder = IsSource ? SrcControl.SourceControlTempFolder1 : SrcControl.SourceControlTempFolder2;
                var lastPart = @"\SourceControl";
                var dataDirectoryForWizard = tempFolder.EndsWith(@"\SourceControl")
                    ? tempFolder.Substring(0, tempFolder.Length - lastPart.Length)
                    : tempFolder;
                wizard.DataDirectory = dataDirectoryForWizard;

                // The wizard is shrunk by 10 by 50 pixels and that size becomes its minimum.
                var width = wizard.Size.Width - 10;
                var height = wizard.Size.Height - 50;
                wizard.Size = new Size(width, height);
                wizard.MinimumSize = new Size(width, height);

                // "Backup" is appended to the folder name itself, giving a sibling folder such as
                // "...\SourceControlBackup".
                var backupTempFolder = tempFolder + "Backup";

                // Any stale backup is removed, then the current folder is moved aside and
                // recreated empty; failures are ignored, and if the move fails no backup exists
                // for the cancel branch to restore.
                try
                {
                    if (Directory.Exists(backupTempFolder))
                    {
                        Commons.SafeDeleteDir(backupTempFolder);
                    }

                    Directory.Move(tempFolder, backupTempFolder);
                    Directory.CreateDirectory(tempFolder);
                }
                catch (Exception)
                {
                    
                }
                

                var result = wizard.ShowDialog(this);

                // Recent connections are stored whatever the dialog result.
                GuiOptions.Instance.RecentSCConnections = wizard.RecentConnections;
                
                if (result == DialogResult.OK)
                {
                    // Compared before Init, because Init overwrites ScConnectionInfo with the
                    // selection.
                    var selectedRepositoryChanged = !DiffSession.ScConnectionInfo.IsConnectionEqual(wizard.SelectedConnection);

                    DiffSession.ScConnectionInfo.Init(wizard.SelectedConnection,
                        DiffSession.IsAzure, DiffSession.IsAmazon);
                    DiffSession.RepositoryType = wizard.SelectedConnection.RepositoryType;
                    DiffSession.KeyPairPath = wizard.SelectedConnection.KeyPairPath;
                    DiffSession.Passphrase = wizard.SelectedConnection.Passphrase;
                    LoadSourceControlGridInfo();

                    if (selectedRepositoryChanged)
                    {
                        // The settings file must be fetched into the working folder before it is
                        // loaded from there.
                        GetDatabaseSettingsInfoFromSC();
                        LoadDatabaseSettingsInfo(DiffSession.ScConnectionInfo.WorkingFolder);
                    }

                    RaiseOptionsChanged();

                    m_isLoaded = true;
                }
                else
                {
                    // On cancel the wizard's folder is discarded and the backup moved back, only
                    // if the backup exists.
                    try
                    {
                        if (Directory.Exists(backupTempFolder))
                        {
                            Commons.SafeDeleteDir(tempFolder);
                            Directory.Move(backupTempFolder, tempFolder);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // After an accepted run the backup is no longer needed; after a restore it is
                // already gone, so this does nothing.
                try
                {
                    if (Directory.Exists(backupTempFolder))
                    {
                        Commons.SafeDeleteDir(backupTempFolder);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void GetDatabaseSettingsInfoFromSC()
        {
            // Uses the catalog of this side's database from the temporary project.
            var projectInfoBase = new SCFolderInfo
            {
                Catalog = IsSource ? AxDiffUserControl.TempProject.Database1.Catalog : AxDiffUserControl.TempProject.Database2.Catalog
            };

            projectInfoBase.Init(DiffSession);

            var localFileName = DiffSession.ScConnectionInfo.WorkingFolder + @"\" + DatabaseSettingsInfo.DatabaseSettingsFileName;

            // Clears the read-only attribute first because File.Delete throws on read-only files;
            // removing the old copy means a failed reload cannot leave stale settings behind.
            if (File.Exists(localFileName))
            {
                File.SetAttributes(localFileName, File.GetAttributes(localFileName) & ~FileAttributes.ReadOnly);
                File.Delete(localFileName);
            }

            try
            {
                // A SourceControlErrorException is swallowed, leaving the working folder with no
                // settings file.
                projectInfoBase.ReloadFile(DatabaseSettingsInfo.DatabaseSettingsFileName);
            }
            catch (SourceControlErrorException)
            {

            }
        }

        private string GetTextValue(string value)
        {
            // Null or empty becomes "N/A"; whitespace-only text is shown as is.
            return string.IsNullOrEmpty(value) ? "N/A" : value;
        }

        private void LoadDatabaseSettingsInfo(string localPath)
        {
            var databaseSettings = new DatabaseSettingsInfo();
            // Settings are applied only when Load returns true, so a missing or unreadable file
            // leaves the collation panel and the session's server and database names unchanged.
            if (databaseSettings.Load(localPath))
            {
                axCollationControl1.LoadDatabaseSettings(databaseSettings);
                DiffSession.ServerName = databaseSettings.ServerName;
                DiffSession.DatabaseName = databaseSettings.DatabaseName;
            }
        }

        private void LoadSourceControlGridInfo()
        {
            if (DiffSession == null)
            {
                return;
            }

            var project = string.Empty;

            // The project row shows Repository for Subversion, Depot for Perforce and ProjectPath
            // for every other type.
            switch (DiffSession.ScConnectionInfo.SourceControlType)
            {
                case "Subversion":
                    project = DiffSession.ScConnectionInfo.Repository;
                    break;
                case "Perforce":
                    project = DiffSession.ScConnectionInfo.Depot;
                    break;
                default:
                    project = DiffSession.ScConnectionInfo.ProjectPath;
                    break;
            }

            string txtSCProject = GetTextValue(project);
            string txtSCType = GetTextValue(DiffSession.ScConnectionInfo.SourceControlType);
            string txtSCHost = GetTextValue(DiffSession.ScConnectionInfo.Server);
            string txtSCVersion = string.IsNullOrEmpty(DiffSession.ScConnectionInfo.Label) ? "Latest" :
                "Labeled as " + DiffSession.ScConnectionInfo.Label;

            // With project path, type and server all empty there is no connection, so the version
            // row shows "N/A" rather than "Latest".
            if (string.IsNullOrEmpty(DiffSession.ScConnectionInfo.ProjectPath)
                && string.IsNullOrEmpty(DiffSession.ScConnectionInfo.SourceControlType)
                && string.IsNullOrEmpty(DiffSession.ScConnectionInfo.Server))
            {
                txtSCVersion = "N/A";
            }

            // Labels are padded with spaces so the values line up in the headerless grid.
            var projectLabel = DiffSession.ScConnectionInfo.SourceControlType == "Perforce" ? "Depot:       " : "Project:       ";

            SCInfo<string, string>[] dataSource =
            {
                new SCInfo<string, string>("Type:          ", txtSCType),
                new SCInfo<string, string>("Repository:    ", txtSCHost),
                new SCInfo<string, string>(projectLabel, txtSCProject),
                new SCInfo<string, string>("Version:       ", txtSCVersion)
            };

            // A fresh BindingContext per rebind keeps the grid from sharing position state with
            // its parent's context.
            gexSCInfo.BindingContext = new BindingContext();
            gexSCInfo.DataSource = dataSource;
            gexSCInfo.RefreshDataSource();

            // Column auto width is off, so columns are sized to their content after each rebind.
            gridView1.BestFitColumns(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the info grid on top capped at 90 pixels, the collation control below
        /// with the Setup button in its panel's first cell, and empty space on the right; it also
        /// hooks Load and Click and gives the collation control its own default DiffSession.
        /// </summary>
        private void InitializeComponent()
        {
            var diffSession1 = new SelsaRen.Diff.Engine.Db.DiffSession();
            var diffBackupFileCollection1 = new DiffBackupFileCollection();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            axCollationControl1 = new axCollationControl();
            btnSetup = new DevExpress.XtraEditors.SimpleButton();
            gexSCInfo = new DevExpress.XtraGrid.GridControl();
            gridView1 = new GridView();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            axCollationControl1.DesigneablePanel.SuspendLayout();
            ((ISupportInitialize)gexSCInfo).BeginInit();
            ((ISupportInitialize)gridView1).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            SuspendLayout();
            //
            // layoutControl1
            //
            layoutControl1.AutoScroll = false;
            layoutControl1.Controls.Add(axCollationControl1);
            layoutControl1.Controls.Add(gexSCInfo);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(906, 92, 450, 400);
            layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(310, 195);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            //
            // axCollationControl1
            //
            axCollationControl1.CompatibilityLevel = ScriptCompatibilityLevel.SqlServer2019;
            axCollationControl1.DesigneablePanel.ColumnCount = 3;
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.Controls.Add(btnSetup, 0, 0);
            axCollationControl1.DesigneablePanel.Location = new Point(0, 0);
            axCollationControl1.DesigneablePanel.Margin = new Padding(0);
            axCollationControl1.DesigneablePanel.Name = "DesigneablePanel";
            axCollationControl1.DesigneablePanel.RowCount = 1;
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.Size = new Size(274, 26);
            axCollationControl1.DesigneablePanel.TabIndex = 26;
            axCollationControl1.IsSource = false;
            axCollationControl1.Location = new Point(2, 100);
            axCollationControl1.Margin = new Padding(6);
            axCollationControl1.MinimumSize = new Size(0, 90);
            axCollationControl1.Name = "axCollationControl1";
            axCollationControl1.SelectedPath = null;
            diffSession1.ApplicationName = "";
            diffSession1.AsXml = "<Database Type=\"Database\" ServerName=\"(local)\" Login=\"\" DatabaseName=\"\" SnapshotName=\"\" TrustedConnection=\"1\" StoreEncryptedPassword=\"0\" AuthenticationMethod=\"NotSpecified\" />";
            diffSession1.AuthenticationMethod = SqlAuthenticationMethod.NotSpecified;
            diffSession1.BackupFiles = new string[0];
            diffSession1.BackupInfo = diffBackupFileCollection1;
            diffSession1.CompatibilityLevel = ScriptCompatibilityLevel.SqlServer2017;
            diffSession1.DatabaseModel = DatabaseModel.Full;
            diffSession1.DatabaseName = "";
            diffSession1.DefaultCollation = "SQL_Latin1_General_CP1_CI_AS";
            diffSession1.DiffSourceType = DiffDataSourceType.Database;
            diffSession1.Encrypt = false;
            diffSession1.ExecutionTimeout = 7200;
            diffSession1.IsAmazon = false;
            diffSession1.IsAzure = false;
            diffSession1.IsNative = true;
            diffSession1.KeyPairPath = "";
            diffSession1.LastChangesFolder = null;
            diffSession1.LocalScriptPath = "";
            diffSession1.Login = "";
            diffSession1.MachineName = "devhost.example";
            diffSession1.Passphrase = "";
            diffSession1.Password = "";
            diffSession1.Pooling = true;
            diffSession1.RepositoryType = RepositoryType.None;
            diffSession1.ServerName = "(local)";
            diffSession1.SnapshotFilename = null;
            diffSession1.SourceControlStoreEncryptedPassword = false;
            diffSession1.SourceType = DataSourceType.Database;
            diffSession1.StoreEncryptedPassword = false;
            diffSession1.TfsPolicyChecked = false;
            diffSession1.Timeout = 15;
            diffSession1.TrustedConnection = true;
            axCollationControl1.Session = diffSession1;
            axCollationControl1.Size = new Size(274, 90);
            axCollationControl1.TabIndex = 5;
            //
            // btnSetup
            //
            btnSetup.Dock = DockStyle.Fill;
            btnSetup.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            btnSetup.Location = new Point(0, 0);
            btnSetup.Margin = new Padding(0, 0, 6, 0);
            btnSetup.MinimumSize = new Size(75, 25);
            btnSetup.Name = "btnSetup";
            btnSetup.Size = new Size(75, 26);
            btnSetup.TabIndex = 0;
            btnSetup.Text = "Setup";
            btnSetup.Click += btnSetup_Click;
            //
            // gexSCInfo
            //
            gexSCInfo.Location = new Point(2, 3);
            gexSCInfo.MainView = gridView1;
            gexSCInfo.Name = "gexSCInfo";
            gexSCInfo.Size = new Size(274, 89);
            gexSCInfo.TabIndex = 4;
            gexSCInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            //
            // gridView1
            //
            gridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gridView1.FocusRectStyle = DrawFocusRectStyle.None;
            gridView1.GridControl = gexSCInfo;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsMenu.EnableColumnMenu = false;
            gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            gridView1.OptionsView.ColumnAutoWidth = false;
            gridView1.OptionsView.ShowColumnHeaders = false;
            gridView1.OptionsView.ShowGroupPanel = false;
            gridView1.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            gridView1.OptionsView.ShowIndicator = false;
            gridView1.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            gridView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            //
            // layoutControlGroup1
            //
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, emptySpaceItem1 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 2, 0);
            layoutControlGroup1.Size = new Size(310, 195);
            layoutControlGroup1.TextVisible = false;
            //
            // layoutControlItem1
            //
            layoutControlItem1.Control = gexSCInfo;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.MaxSize = new Size(0, 90);
            layoutControlItem1.MinSize = new Size(50, 25);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 1, 0);
            layoutControlItem1.Size = new Size(278, 90);
            layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            //
            // layoutControlItem2
            //
            layoutControlItem2.Control = axCollationControl1;
            layoutControlItem2.Location = new Point(0, 90);
            layoutControlItem2.MaxSize = new Size(0, 94);
            layoutControlItem2.MinSize = new Size(50, 25);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 8, 0);
            layoutControlItem2.Size = new Size(278, 103);
            layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            //
            // emptySpaceItem1
            //
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(278, 0);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(30, 193);
            emptySpaceItem1.TextSize = new Size(0, 0);
            //
            // AxConnectToSourceControl
            //
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(layoutControl1);
            Margin = new Padding(0, 4, 4, 4);
            Name = "AxConnectToSourceControl";
            Size = new Size(310, 195);
            Load += AxConnectToSourceControl_Load;
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            axCollationControl1.DesigneablePanel.ResumeLayout(false);
            ((ISupportInitialize)gexSCInfo).EndInit();
            ((ISupportInitialize)gridView1).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ResumeLayout(false);
        }
    }
}
