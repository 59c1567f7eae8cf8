/*
 * A WinForms user control that picks the SQL Server connection for one side of a comparison,
 * wrapping a shared datasource editor and a "New database" button. LoadSession fills the editor
 * from DiffSession and SaveSession copies it back, while every OptionsChanged from the editor
 * replaces DiffSession with one built from the editor's fields. ValidateSession checks the input
 * and the connection on the UI thread. Snapshot and backup checks report missing input through
 * message boxes, and a static event links all live instances when the backup folder changes.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using SelsaRen.Common.BackupMetadata;
using SelsaRen.Common.Config;
using SelsaRen.Common.Data;
using SelsaRen.Common.Db;
using SelsaRen.Common.Engine;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Datasources;
using SelsaRen.Diff.Engine.Datasources.Table;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Projects;
using SelsaRen.Diff.UI.Forms;
using SelsaRen.Diff.UI.Forms.Project;
using SelsaRen.Diff.Properties;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using Database = SelsaRen.Diff.Engine.Db.Database;
using WindowsFormUserControl = System.Windows.Forms.UserControl;
using SelsaRen.Common.Db.SqlServerProvider;
namespace SelsaRen.Diff.UI.Controls.Compare.Connect
{

	public class AxConnectToDatabase : axConnectControl
	{
		#region Variables
		/// <summary>
		/// Datasource opened from a snapshot file; it is owned here and freed through the
		/// OfflineDatasource setter.
		/// </summary>
		private IDatasource m_offlineDatasource;

		private SelsaRen.Common.UI.Controls.SqlServerDatasourceEditor axConnectToDBCommon;
		private LayoutControl AxUserControllayout;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem SqlServerDatasourceEditoritem;
		private SimpleButton btnNewDatabase;
		private LayoutControlItem layoutControlItem1;
		private EmptySpaceItem emptySpaceItem1;
		#endregion Variables
		#region Events

		#region Delegates

		/// <summary>
		/// Signature of the static event below; it takes no arguments because handlers read the new
		/// folder from GuiOptions.
		/// </summary>
		public delegate void InitialDirectoryUpdated();

		#endregion Delegates

		/// <summary>
		/// Static, so one invocation list serves every instance; each constructor adds a handler
		/// and Dispose must remove it, or the event keeps disposed controls reachable.
		/// </summary>
		public static event InitialDirectoryUpdated OnInitialDirectoryUpdated;
		#endregion Events

		public AxConnectToDatabase()
		{
			InitializeComponent();

			OnInitialDirectoryUpdated += UpdateInitialDirectory;
			InitTooltips();

			// Runs after InitializeComponent, so the editor's designed size of 302x152 becomes its
			// floor and the layout cannot shrink it further.
			btnNewDatabase.ImageOptions.Image = (Image)Icons.Db_otkljucano.Button();
			(axConnectToDBCommon as WindowsFormUserControl).MinimumSize = (axConnectToDBCommon as WindowsFormUserControl).Size;
			AxUserControllayout.AllowCustomization = false;
		}

		/// <summary>
		/// Gets or sets whether Azure authentication is enabled.
		/// </summary>
		public bool AzureAuthEnabled
		{
			// Passes straight through to the editor; no state is kept here.
			get
			{
				return axConnectToDBCommon.AzureAuthenticationEnabled;
			}
			set
			{
				axConnectToDBCommon.AzureAuthenticationEnabled = value;
			}
		}

		private IDatasource OfflineDatasource
		{
			get { return m_offlineDatasource; }
			// Replacing the value frees the previous datasource first. Assigning the same instance
			// does nothing, and assigning null frees and clears it.
			set
			{
				if (m_offlineDatasource != value)
				{
					if (m_offlineDatasource != null)
						m_offlineDatasource.Free();
					m_offlineDatasource = value;
				}
			}
		}

		public override void LoadSession()
		{
			// Detaching before Initialize keeps an OptionsChanged raised while defaults are
			// applied from replacing DiffSession before Clone reads it. Removing and then
			// re-adding also keeps exactly one subscription alongside the one made in
			// InitializeComponent.
			axConnectToDBCommon.OptionsChanged -= axConnectToDBCommon_OptionsChanged;
			//defaults
			axConnectToDBCommon.Initialize(DiffSession);
			axConnectToDBCommon.OptionsChanged += axConnectToDBCommon_OptionsChanged;

			axConnectToDBCommon.Clone(DiffSession);

			// check if everything is OK when load session occurs
			if (axConnectToDBCommon.AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive
				&& axConnectToDBCommon.AzureInteractive != null)
			{
				// Interactive Azure sign-in with a blank client id or redirect URL falls back to
				// stored options for the same server name, or else to an empty client.
				if (string.IsNullOrWhiteSpace(axConnectToDBCommon.AzureInteractive.ClientId)
					|| string.IsNullOrWhiteSpace(axConnectToDBCommon.AzureInteractive.RedirectUrl))
				{
					// if there is DiffSession configuration, but there is not an existing client configuration just clone session configuration information
					axConnectToDBCommon.AzureInteractive = (AzureInteractiveOptions.Instance.FindAzureOptionsByServerName(axConnectToDBCommon.ServerName)
						?? new AzureInteractiveClient());
				}
			}
		}

		public override void SaveSession()
		{
			// Options are saved before DiffSession copies the editor, so the copy sees the
			// persisted values.
			axConnectToDBCommon.SaveOptions();
			DiffSession.Clone(axConnectToDBCommon);
		}

		public override bool ValidateSession()
		{
			bool result = false;
			// When called off the UI thread, Invoke runs the check synchronously on the editor's
			// thread and the closure writes result before it is returned. The && means the
			// connection is only tried once the input passes.
			if (axConnectToDBCommon.InvokeRequired)
				axConnectToDBCommon.Invoke(new Action(() =>
				{
					result = axConnectToDBCommon.ValidateUserInput(false) && axConnectToDBCommon.CheckConnection();
				}));
			else
				result = axConnectToDBCommon.ValidateUserInput(false) && axConnectToDBCommon.CheckConnection();
			return result;
		}

		/// <summary>
		/// Remove MFA from SQL auth combo box
		/// </summary>
		internal void RemoveMFAzureAuth()
		{
			var type = axConnectToDBCommon.GetType();
			// The combo box is not exposed, so the editor's non-public fields are scanned for a
			// control named cmbAuthentification.
			var fields = type.GetFields(System.Reflection.BindingFlags.NonPublic
										| System.Reflection.BindingFlags.Instance
										| System.Reflection.BindingFlags.Static);
			foreach (var field in fields)
			{
				var ctrl = field.GetValue(axConnectToDBCommon) as System.Windows.Forms.Control;
				if (ctrl != null && string.Compare(ctrl.Name, "cmbAuthentification", StringComparison.OrdinalIgnoreCase) == 0)
				{
					if (ctrl is DevExpress.XtraEditors.ComboBoxEdit combobox)
					{
						// Only a list of exactly five entries loses index 4, so a second call
						// finds four and changes nothing.
						if (combobox.Properties.Items.Count == 5)
						{
							combobox.Properties.Items.RemoveAt(4);
							break;
						}

					}
				}
			}
		}
		internal void SetProductInfoForAddin(IProductInfo productInfo)
		{
			axConnectToDBCommon.SetProductInfo(productInfo);
		}

		/// <summary>
		/// Shows azure interactive options form.
		/// </summary>
		public void ShowAzureInteractiveForm()
		{
			axConnectToDBCommon.ShowAzureSqlConnectionOptionsForm();
			// The form edits the editor's client, which is then shared with DiffSession so both
			// refer to the same settings.
			DiffSession.AzureInteractive = axConnectToDBCommon.AzureInteractive;
		}

		/// <summary>
		/// Reloads and initializes azure configuration in order to be available in diff session.
		/// </summary>
		/// <param name="client">The client.</param>
		public void CloneAzureInteractiveSettings(AzureInteractiveClient client)
		{
			axConnectToDBCommon.AzureInteractive = client;
			DiffSession.AzureInteractive = client;
		}

		#region Virtual methods

		#region Event handlers

		private void axConnectToDBCommon_OptionsChanged()
		{
			// A new DiffSession is built on every change rather than mutated. AzureInteractive is
			// copied separately because the constructor does not take it.
			DiffSession = new DiffSession(axConnectToDBCommon.ServerName,
				axConnectToDBCommon.DatabaseName,
				axConnectToDBCommon.TrustedConnection,
				axConnectToDBCommon.Login,
				axConnectToDBCommon.Password,
				axConnectToDBCommon.StoreEncryptedPassword,
				axConnectToDBCommon.AuthenticationMethod);
			DiffSession.AzureInteractive = axConnectToDBCommon.AzureInteractive;
			RaiseOptionsChanged();
		}

		private void BtnNewDatabase_Click(object sender, EventArgs e)
		{
			// Without a server name the user is told to pick one and no connection is attempted.
			if (string.IsNullOrWhiteSpace(axConnectToDBCommon.ServerName))
			{
				MetroMessage.Info(this, GuiStrings.ChooseServer);
				return;
			}

			if (axConnectToDBCommon.CheckConnection())
			{
				DatabaseMetadataCatalog databaseMetadataCatalog = IsSource
					? AxDiffUserControl.TempProject.Database1
					: AxDiffUserControl.TempProject.Database2;

				// The editor itself is the dialog's connection info, and using disposes the form
				// once the modal dialog closes.
				using (NewDatabaseForm newDatabase = new NewDatabaseForm())
				{
					newDatabase.DbInfo = axConnectToDBCommon;
					newDatabase.ShowDialog();
				}
			}
		}
		#endregion Event handlers

		#region Internal datasources

		private void CheckSnapshot(string filePath, out ISnapshotInfo info)
		{
			// info stays null when the session is not a snapshot, the path is blank, the snapshot
			// is not valid or reading it throws.
			info = null;
			if (DiffSession.DiffSourceType != DiffDataSourceType.Snapshot)
				return;

			if (string.IsNullOrWhiteSpace(filePath))
			{
				string message = IsSource ? GuiStrings.SourceInformationMissing : GuiStrings.DestinationInformationMissing;
				MetroMessage.Info(this, message + Environment.NewLine + Environment.NewLine + GuiStrings.SelectSnapshotPath);

				return;
			}

			Diff.Engine.Db.Snapshot snapshot = new Diff.Engine.Db.Snapshot(filePath);

			// Frees any datasource opened by an earlier call before a new one is created.
			OfflineDatasource = null;

			try
			{
				var stream = snapshot.GetStream();

				if (OfflineDatasource != null)
					OfflineDatasource.Free();

				OfflineDatasource = new SnapshotDataSource(snapshot);

				SnapshotInfo snapshotInformation = new SnapshotInfo(snapshot);
				// The path is recorded as last used even when the snapshot info is not valid; it
				// is skipped only when an exception is thrown.
				info = snapshotInformation.IsValid ? snapshotInformation : null;
				// register snapshot as last used
				GuiOptions.Instance.LastUsedSnapshotPath = filePath;

			}
			catch (Exception)
			{
				MetroMessage.Warning(this, strings.SnapshotIsDamaged
					+ Environment.NewLine
					+ strings.SnapshotEmptyFile, System.Windows.Forms.MessageBoxButtons.OK);
			}
		}

		#endregion Internal datasources

		#endregion Virtual methods

		#region Non-virtual methods
		#region Tooltips
		private void InitTooltips()
		{
			btnNewDatabase.SuperTip = Utils.CreateSuperTooltip(GuiStrings.CreateNewDbTooltip);
		}
		#endregion Tooltips

		#region Backup

		private void OnAddItemBackupItem(string path)
		{
			// For example, "C:\b\x.bak" stores "C:\b", and the event then reaches every live
			// instance.
			GuiOptions.Instance.BackupSelectionPath = Path.GetDirectoryName(path);
			OnInitialDirectoryUpdated?.Invoke();
		}
		#endregion

		#region Update


		private void UpdateInitialDirectory()
		{
		}
		#endregion Update

		#region Validation

		private bool ValidateBackup()
		{
			// An unsupported backup type fails without a message.
			if (!Engine.Core.IsSupportedDatasourceType(DiffDataSourceType.Backup))
				return false;

			string errorMessage = null;
			bool atLeastOneBackupsetSelected = false;

			// Across all backup files, one set that is both selected and BackupValid is enough to
			// pass.
			foreach (DiffBackupFile backupFile in DiffSession.BackupInfo)
			{
				//For validation, it is not important if the selected backupset point to Snapshot or to database
				foreach (IBackupsetInfo backupSet
					in backupFile.BackupsetInfoList.Where(backupSet => backupSet.Selected
					&& backupSet.Status == BackupSetStatus.BackupValid))
				{
					atLeastOneBackupsetSelected = true;
				}
			}

			if (!atLeastOneBackupsetSelected)
				errorMessage = GuiStrings.BackupsetIsNotSelected;

			bool addonMessageVisible = !string.IsNullOrEmpty(errorMessage);

			if (addonMessageVisible)
			{
				string message = IsSource ? GuiStrings.SourceInformationMissing : GuiStrings.DestinationInformationMissing;
				// Ensures a period before the blank line and the second sentence of the message.
				if (!message.EndsWith("."))
					message += ".";
				MetroMessage.Info(this, message
					+ Environment.NewLine + Environment.NewLine + GuiStrings.BackupsetIsNotSelected);
			}

			return !addonMessageVisible;
		}

		private bool ValidateSnapshot(string fileName = null)
		{
			// A null or blank argument falls back to the editor's snapshot file name. The result
			// is true only when CheckSnapshot produced valid info.
			if (string.IsNullOrWhiteSpace(fileName))
				fileName = axConnectToDBCommon.SnapshotFilename;

			ISnapshotInfo snapshotInfo = null;
			CheckSnapshot(fileName, out snapshotInfo);
			bool addonMessageVisible = snapshotInfo != null;

			return addonMessageVisible;
		}

		#endregion Validation
		#endregion Non-virtual methods
		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				OnInitialDirectoryUpdated -= UpdateInitialDirectory;
			if (disposing && (fu != null))
			{
				fu.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion Dispose
		#region Component Designer generated code
		/// <summary>
		/// The items stack vertically: editor at 0 with height 156, button row at 156 with height
		/// 24, and empty space at 180 with height 98, so 156 + 24 + 98 fills the 278-pixel control.
		/// </summary>
		private void InitializeComponent()
		{
			this.axConnectToDBCommon = new SelsaRen.Common.UI.Controls.SqlServerDatasourceEditor();
			this.AxUserControllayout = new DevExpress.XtraLayout.LayoutControl();
			this.btnNewDatabase = new DevExpress.XtraEditors.SimpleButton();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.SqlServerDatasourceEditoritem = new DevExpress.XtraLayout.LayoutControlItem();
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
			this.axConnectToDBCommon.BackupFiles = new string[0];
			this.axConnectToDBCommon.DatabaseFieldEnabled = true;
			this.axConnectToDBCommon.ExecutionTimeout = 7200;
			this.axConnectToDBCommon.IsServerOnly = false;
			this.axConnectToDBCommon.Location = new System.Drawing.Point(12, 2);
			this.axConnectToDBCommon.Margin = new System.Windows.Forms.Padding(0);
			this.axConnectToDBCommon.MinimumSize = new System.Drawing.Size(200, 100);
			this.axConnectToDBCommon.MvoCheck = true;
			this.axConnectToDBCommon.Name = "axConnectToDBCommon";
			this.axConnectToDBCommon.RememberPasswordVisible = true;
			this.axConnectToDBCommon.ServerFieldEnabled = true;
			this.axConnectToDBCommon.ShowBrowseLink = true;
			this.axConnectToDBCommon.ShowOptionsLink = true;
			this.axConnectToDBCommon.ShowSystemDatabases = true;
			this.axConnectToDBCommon.Size = new System.Drawing.Size(302, 152);
			this.axConnectToDBCommon.SnapshotFilename = "";
			this.axConnectToDBCommon.TabIndex = 8;
			this.axConnectToDBCommon.Timeout = ((uint)(15u));
			this.axConnectToDBCommon.OptionsChanged += new System.Action(this.axConnectToDBCommon_OptionsChanged);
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
			this.btnNewDatabase.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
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
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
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
	}
}
