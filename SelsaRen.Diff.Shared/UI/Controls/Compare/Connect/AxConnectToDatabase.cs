/*
 * A WinForms user control that lets the user enter a SQL Server connection for one side of a
 * comparison by wrapping an MsSQLConnectionControl inside a layout. LoadSession copies DiffSession
 * into the inner control's own session. From then on, every OptionsChanged or DatabaseChanged
 * event from the inner control copies that session back into DiffSession and raises
 * RaiseOptionsChanged. SaveSession and ValidateSession complete the exchange, and ValidateSession
 * runs its checks on the UI thread. The control also opens the new-database dialog, checks
 * snapshot and backup selections, and shares a static initial-directory event across all
 * instances.
 */
using System.Linq;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare.Connect
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using SelsaRen.Diff.Shared.DiffCommon;
    using SelsaRen.Diff.Shared.Engine;
    using SelsaRen.Diff.Shared.Engine.Db;
    using SelsaRen.Diff.Shared.Engine.Datasources;
    using SelsaRen.Diff.Shared.UI.Options;
    using SelsaRen.Diff.Shared.UI.Forms;
    using SelsaRen.Common.UI;
    using SelsaRen.Common.MsSQL.UI.Controls;
    using SelsaRen.Common.UI.Forms;
    using SelsaRen.Diff.Shared.Properties;
    using DevExpress.XtraEditors;
    using SelsaRen.Common.MsSQL.Db;
    using Microsoft.Data.SqlClient;
    using SelsaRen.Common.ReactiveTelemetry;
    using DevExpress.XtraLayout;
    using SelsaRen.Common.Db;
    using DevExpress.Utils;

    /// <summary>
    /// Control for connecting database in manual connection mode
    /// </summary>
    public class AxConnectToDatabase : axConnectControl
    {
        #region delegates

        /// <summary>
        /// Update import and export directory
        /// </summary>
        public delegate void InitialDirectoryUpdated();

        #endregion

        #region events

        /// <summary>
        /// Notify UI about initial directory change
        /// </summary>
        public static event InitialDirectoryUpdated OnInitialDirectoryUpdated;

        #endregion

        #region fields

        /// <summary>
        /// Data source opened from a snapshot file and owned by this control. The OfflineDatasource
        /// setter frees it when another value is assigned.
        /// </summary>
        private IDatasource m_offlineDatasource;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public AxConnectToDatabase()
        {
            InitializeComponent();
            // The event is static, so every live instance receives it. The subscription keeps this
            // instance referenced until Dispose removes it.
            OnInitialDirectoryUpdated += UpdateInitialDirectory;
            InitTooltips();
            btnNewDatabase.ImageOptions.Image = Icons.AddIcon.Button();
            // Pins the inner control's minimum size to its designer size, 302x152, so the layout
            // cannot shrink it further.
            axConnectToDBCommon.MinimumSize = axConnectToDBCommon.Size;
            AxUserControllayout.AllowCustomization = false;
        }

        #region properties

        /// <summary>
        /// Indicates if Azure AD auth is enabled.
        /// </summary>
        public bool AzureAuthEnabled
        {
            get { return axConnectToDBCommon.AzureAuthenticationEnabled; }
            set { axConnectToDBCommon.AzureAuthenticationEnabled = value; }
        }
        /// <summary>
        /// Offline data source
        /// </summary>
        private IDatasource OfflineDatasource
        {
            get { return m_offlineDatasource; }
            set
            {
                // Frees the old instance only when a different value arrives. Assigning the same
                // instance again does nothing, and assigning null frees the current one.
                if (m_offlineDatasource != value)
                {
                    if (m_offlineDatasource != null)
                        m_offlineDatasource.Free();
                    m_offlineDatasource = value;
                }
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Load current session settings into control
        /// </summary>
        public override void LoadSession()
        {
            // The handler is detached while Initialize runs, so an OptionsChanged raised during
            // initialization does not copy a half-loaded inner session over DiffSession.
            axConnectToDBCommon.OptionsChanged -= axConnectToDBCommon_OptionsChanged;
            axConnectToDBCommon.Initialize(DiffSession);
            axConnectToDBCommon.OptionsChanged += axConnectToDBCommon_OptionsChanged;
            axConnectToDBCommon.Session.CopyFrom(DiffSession);

            // For interactive Azure AD, an AzureInteractive object lacking ClientId or RedirectUrl
            // is replaced. The replacement is the stored options for the server name, or a new
            // empty client if none match. A null AzureInteractive is left as it is.
            if (axConnectToDBCommon.Session.AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive)
            {
                if (axConnectToDBCommon.Session.AzureInteractive != null)
                {
                    if (string.IsNullOrWhiteSpace(axConnectToDBCommon.Session.AzureInteractive.ClientId)
                        || string.IsNullOrWhiteSpace(axConnectToDBCommon.Session.AzureInteractive.RedirectUrl))
                    {
                        axConnectToDBCommon.Session.AzureInteractive =
                            AzureInteractiveOptions.Instance.FindAzureOptionsByServerName(axConnectToDBCommon.Session.ServerName) ??
                            new AzureInteractiveClient();
                    }
                }
            }
        }

        /// <summary>
        /// Save control settings into current session
        /// </summary>
        /// 
        public override void SaveSession()
        {
            // SaveOptions runs before the copy, so DiffSession receives the inner session as it
            // stands after saving.
            axConnectToDBCommon.SaveOptions();
            DiffSession.CopyFrom(axConnectToDBCommon.Session);
        }

        /// <summary>
        /// Test connection based on user input
        /// </summary>
        /// <returns></returns>
        public override bool ValidateSession()
        {
            bool valid = false;

            // Invoke is synchronous, so valid is set before the method returns even when it is
            // called from a worker thread. The && skips CheckConnection when the input is invalid.
            if (axConnectToDBCommon.InvokeRequired)
            {
                axConnectToDBCommon.Invoke(new Action(() =>
                {
                    valid = axConnectToDBCommon.ValidateUserInput(false) && axConnectToDBCommon.CheckConnection();
                }));
            }
            else
            {
                valid = axConnectToDBCommon.ValidateUserInput(false) && axConnectToDBCommon.CheckConnection();
            }

            return valid;
        }

        /// <summary>
        /// Due to BO settings, using Azure AD MFA will not be supported for Diff/Merge compares
        /// </summary>
        internal void RemoveMFAzureAuth()
        {
            // Uses reflection over the inner control's non-public fields to find a control named
            // "cmbAuthentification". If that control is a ComboBoxEdit with exactly five items,
            // the fifth (index 4) is removed and the loop stops.
            Type thisType = this.axConnectToDBCommon.GetType();
            System.Reflection.FieldInfo[] fields = thisType.GetFields(System.Reflection.BindingFlags.NonPublic |
                                                                       System.Reflection.BindingFlags.Instance |
                                                                       System.Reflection.BindingFlags.Static);

            foreach (System.Reflection.FieldInfo field in fields)
            {
                var control = field.GetValue(this.axConnectToDBCommon) as Control;
                if (control != null)
                {
                    if (string.Compare(control.Name, "cmbAuthentification", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        var combo = control as ComboBoxEdit;
                        if (combo != null)
                        {
                            // With five items the fifth is dropped, leaving four. A second call
                            // then finds four and removes nothing, so repeated calls change the
                            // list only once.
                            if (combo.Properties.Items.Count == 5)
                            {
                                combo.Properties.Items.RemoveAt(4);
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Open AzureInteractive settings
        /// </summary>
        /// 
        public void ShowAzureInteractiveForm()
        {
            axConnectToDBCommon.ShowAzureSqlConnectionOptionsForm();
            // The dialog edits the inner session, so its Azure settings are copied into
            // DiffSession as well.
            DiffSession.AzureInteractive = axConnectToDBCommon.Session.AzureInteractive;
        }
        public void CloneAzureInteractiveSettings(AzureInteractiveClient client)
        {
            // Both sessions receive the same client instance rather than separate copies.
            axConnectToDBCommon.Session.AzureInteractive = client;
            DiffSession.AzureInteractive = client;
        }

        #endregion

        #region event handlers

        private void axConnectToDBCommon_OptionsChanged()
        {
            // The designer sets AzureAuthEnabled, which refills the control, before any session.
            if (DiffSession == null) return;
            // Runs on each option or database change and keeps DiffSession in step with the inner
            // control.
            DiffSession.CopyFrom(axConnectToDBCommon.Session);
            RaiseOptionsChanged();
        }

        /// <summary>
        /// Inviking NewDatabase Dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnNewDatabase_Click(object sender, EventArgs e)
        {
            Telemetry.Instance.FeatureClick("Comparison_wizard", "New_database");
            // A server name is required before the connection check. Without one, the user is told
            // to choose a server and nothing else happens.
            if (string.IsNullOrWhiteSpace(axConnectToDBCommon.Session.ServerName))
            {
                MetroMessage.Info(this, GuiStrings.ChooseServer);
                return;
            }

            if (axConnectToDBCommon.CheckConnection())
            {
                DatabaseMetadataCatalog currentCatalog = IsSource ? AxDiffUserControl.TempProject.Database1 : AxDiffUserControl.TempProject.Database2;
                using (NewDatabaseForm form = new NewDatabaseForm())
                {
                    // The dialog receives the inner control's live session as its connection
                    // details.
                    form.DbInfo = axConnectToDBCommon.Session;
                    form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Leaves info null unless the source type is Snapshot, the path is non-blank, opening
        /// succeeds and the snapshot info reports valid. Only a blank path or a failure shows a
        /// message.
        /// </summary>
        private void CheckSnapshot(string filePath, out ISnapshotInfo info)
        {
            info = null;

            if (DiffSession.DiffSourceType != DiffDataSourceType.Snapshot)
                return;

            if (string.IsNullOrWhiteSpace(filePath))
            {
                string meta = IsSource ? GuiStrings.SourceInformationMissing : GuiStrings.DestinationInformationMissing;
                MetroMessage.Info(this, $"{meta}{Environment.NewLine}{Environment.NewLine}{GuiStrings.SelectSnapshotPath}");
                return;
            }

            Snapshot snapshot = new Snapshot(filePath);

            // Assigning null frees any data source from an earlier snapshot before the new file is
            // opened.
            OfflineDatasource = null;

            try
            {
                // Opening the stream first means an unreadable file fails here and goes to the
                // damaged-snapshot warning.
                var m = snapshot.GetStream();

                if (OfflineDatasource != null)
                {
                    OfflineDatasource.Free();
                }
                OfflineDatasource = new SnapshotDataSource(snapshot);

                var snapshotInfo = new SnapshotInfo(snapshot);

                // The path is stored as last used even when the snapshot info is invalid and info
                // ends up null.
                info = snapshotInfo.IsValid ? snapshotInfo : null;
                GuiOptions.Instance.LastUsedSnapshotPath = filePath;
            }
            catch (Exception)
            {
                // info stays null on any exception, so ValidateSnapshot returns false.
                MetroMessage.Warning(this, $"{strings.SnapshotIsDamaged}{Environment.NewLine}{strings.SnapshotEmptyFile}", MessageBoxButtons.OK);
                return;
            }
        }

        private void InitTooltips()
        {
            this.btnNewDatabase.SuperTip = Utils.CreateSuperTooltip(GuiStrings.CreateNewDbTooltip);
        }

        /// <summary>
        /// Stores the folder of the chosen backup file, for example C:\b for C:\b\x.bak. It then
        /// raises the static event so every instance is notified.
        /// </summary>
        private void OnAddItemBackupItem(string path)
        {
            GuiOptions.Instance.BackupSelectionPath = Path.GetDirectoryName(path);
            OnInitialDirectoryUpdated?.Invoke();
        }

        /// <summary>
        /// Update initial browsing directory.
        /// Method callde from event
        /// </summary>
        private void UpdateInitialDirectory()
        {
        }

        private bool ValidateBackup()
        {
            // An unsupported backup data source type returns false without showing any message.
            if (!Engine.Core.IsSupportedDatasourceType(DiffDataSourceType.Backup))
                return false;

            string errorMsg = null;
            bool wereSelected = false;
            // Passes when at least one backupset in any backup file is both selected and Valid.
            // Selected but invalid backupsets do not count.
            foreach (DiffBackupFile diffBUF in DiffSession.BackupInfo)
            {
                foreach (IBackupsetInfo backupsetInfo in diffBUF.BackupsetInfoList)
                {
                    if (backupsetInfo.Selected && backupsetInfo.Status == Engine.Db.BackupsetStatus.Valid)
                    {
                        wereSelected = true;
                    }
                }
            }
            if (!wereSelected)
            {
                errorMsg = GuiStrings.BackupsetIsNotSelected;
            }

            bool isOk = string.IsNullOrEmpty(errorMsg);
            if (!isOk)
            {
                string meta = IsSource ? GuiStrings.SourceInformationMissing : GuiStrings.DestinationInformationMissing;
                // Appends a period so the two parts read as sentences. For example, "Source
                // information is missing" becomes "Source information is missing." before the
                // blank line.
                if (!meta.EndsWith("."))
                {
                    meta += ".";
                }
                MetroMessage.Info(this,
                    $"{meta}{Environment.NewLine}{Environment.NewLine}{GuiStrings.BackupsetIsNotSelected}");
            }

            return isOk;
        }

        /// <summary>
        /// With the default null file name, CheckSnapshot shows the missing-path message when the
        /// source type is Snapshot and returns no info.
        /// </summary>
        private bool ValidateSnapshot(string fileName = null)
        {
            ISnapshotInfo info = null;
            CheckSnapshot(fileName, out info);

            return info != null;
        }

        #endregion

        #region dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Removing the static subscription lets a disposed control be collected. Removing a
            // handler that is not attached is harmless if Dispose runs twice.
            OnInitialDirectoryUpdated -= UpdateInitialDirectory;
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.axConnectToDBCommon = new MsSQLConnectionControl();
            this.AxUserControllayout = new DevExpress.XtraLayout.LayoutControl();
            this.btnNewDatabase = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.SqlServerDatasourceEditoritem = new LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.AxUserControllayout)).BeginInit();
            this.AxUserControllayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SqlServerDatasourceEditoritem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            //
            // axConnectToDBCommon
            //
            this.axConnectToDBCommon.AuthenticationFieldEnabled = true;
            this.axConnectToDBCommon.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axConnectToDBCommon.AzureAuthenticationEnabled = true;
            this.axConnectToDBCommon.DatabaseFieldEnabled = true;
            this.axConnectToDBCommon.IsServerOnly = false;
            this.axConnectToDBCommon.Location = new System.Drawing.Point(12, 2);
            this.axConnectToDBCommon.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.axConnectToDBCommon.MinimumSize = new System.Drawing.Size(200, 100);
            this.axConnectToDBCommon.MvoCheck = true;
            this.axConnectToDBCommon.Name = "axConnectToDBCommon";
            this.axConnectToDBCommon.RememberPasswordVisible = true;
            this.axConnectToDBCommon.ServerFieldEnabled = true;
            this.axConnectToDBCommon.ShowBrowseLink = true;
            this.axConnectToDBCommon.ShowOptionsLink = true;
            this.axConnectToDBCommon.ShowSystemDatabases = true;
            this.axConnectToDBCommon.Size = new System.Drawing.Size(302, 152);
            this.axConnectToDBCommon.TabIndex = 8;
            this.axConnectToDBCommon.OptionsChanged += new System.Action(this.axConnectToDBCommon_OptionsChanged);
            this.axConnectToDBCommon.DatabaseChanged += axConnectToDBCommon_OptionsChanged;
            //
            // AxUserControllayout
            //
            this.AxUserControllayout.Controls.Add(this.btnNewDatabase);
            this.AxUserControllayout.Controls.Add(this.axConnectToDBCommon);
            this.AxUserControllayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AxUserControllayout.Location = new System.Drawing.Point(0, 0);
            this.AxUserControllayout.Name = "AxUserControllayout";
            this.AxUserControllayout.Root = this.layoutControlGroup1;
            this.AxUserControllayout.Size = new System.Drawing.Size(320, 278);
            this.AxUserControllayout.TabIndex = 9;
            //
            // btnNewDatabase
            //
            this.btnNewDatabase.Location = new System.Drawing.Point(92, 157);
            this.btnNewDatabase.Margin = new System.Windows.Forms.Padding(1);
            this.btnNewDatabase.MaximumSize = new System.Drawing.Size(95, 22);
            this.btnNewDatabase.Name = "btnNewDatabase";
            this.btnNewDatabase.Size = new System.Drawing.Size(95, 22);
            this.btnNewDatabase.StyleController = this.AxUserControllayout;
            this.btnNewDatabase.TabIndex = 9;
            this.btnNewDatabase.Text = "New database";
            this.btnNewDatabase.Click += new System.EventHandler(this.BtnNewDatabase_Click);
            //
            // layoutControlGroup1
            //
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.SqlServerDatasourceEditoritem,
            this.layoutControlItem1,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(320, 278);
            this.layoutControlGroup1.TextVisible = false;
            //
            // SqlServerDatasourceEditoritem
            //
            this.SqlServerDatasourceEditoritem.Control = this.axConnectToDBCommon;
            this.SqlServerDatasourceEditoritem.Location = new System.Drawing.Point(0, 0);
            this.SqlServerDatasourceEditoritem.Name = "SqlServerDatasourceEditoritem";
            this.SqlServerDatasourceEditoritem.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 6, 2, 2);
            this.SqlServerDatasourceEditoritem.Size = new System.Drawing.Size(320, 156);
            this.SqlServerDatasourceEditoritem.TextSize = new System.Drawing.Size(0, 0);
            this.SqlServerDatasourceEditoritem.TextVisible = false;
            //
            // layoutControlItem1
            //
            this.layoutControlItem1.Control = this.btnNewDatabase;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 156);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(92, 1, 1, 1);
            this.layoutControlItem1.Size = new System.Drawing.Size(320, 24);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            //
            // emptySpaceItem1
            //
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 180);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(320, 98);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            //
            // AxConnectToDatabase
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.AxUserControllayout);
            this.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.Name = "AxConnectToDatabase";
            this.Size = new System.Drawing.Size(320, 278);
            ((System.ComponentModel.ISupportInitialize)(this.AxUserControllayout)).EndInit();
            this.AxUserControllayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SqlServerDatasourceEditoritem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Inner connection editor whose Session is the working copy that LoadSession fills and
        /// SaveSession reads back.
        /// </summary>
        private MsSQLConnectionControl axConnectToDBCommon;
        private DevExpress.XtraLayout.LayoutControl AxUserControllayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem SqlServerDatasourceEditoritem;
        private DevExpress.XtraEditors.SimpleButton btnNewDatabase;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
