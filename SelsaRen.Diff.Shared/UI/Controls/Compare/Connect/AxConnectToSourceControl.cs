/*
 * A user control that shows the source control connection for one side of a comparison and lets
 * the user set it up. The Setup button opens a wizard. On OK the session is updated from the
 * chosen connection and the summary grid is rebuilt. If the connection changed, a database
 * settings file is fetched again from the repository and loaded into the collation control and the
 * session. This side's temp folder is moved aside before the wizard runs and is put back on
 * cancel. LoadSession, SaveSession and ValidateSession connect the shared DiffSession with the
 * grid and the collation control, and m_isLoaded carries the wizard's outcome into validation.
 */
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Common.Db;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare.Connect
{
	public class AxConnectToSourceControl : axConnectControl
	{
		#region Fields

		/// <summary>
		/// Set only when the setup wizard closes with OK, and never cleared in this class.
		/// ValidateSession reads it to choose between the specific missing-field message and the
		/// generic one.
		/// </summary>
		private bool m_isLoaded;

		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private axCollationControl axCollationControl1;
		private DevExpress.XtraGrid.GridControl gexSCInfo;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraEditors.SimpleButton btnSetup;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

		#endregion //Fields

		#region Constructor and destructor

		/// <summary>
		/// The collation handlers write into DiffSession without a null check, so a session must be
		/// assigned before the collation control raises those events.
		/// </summary>
		public AxConnectToSourceControl()
		{
			InitializeComponent();

			btnSetup.ImageOptions.Image = SelsaRen.Common.UI.Icons.DB_SM.Small();

			// Option changes in the collation control are passed on as this control's own
			// OptionsChanged notification.
			axCollationControl1.OptionsChanged += RaiseOptionsChanged;
			axCollationControl1.CompatibilityChanged += AxCollationControl1_CompatibilityChanged;
			axCollationControl1.CollationChanged += AxCollationControl1_CollationChanged;

			layoutControl1.AllowCustomization = false;
		}

		#endregion // Constructor and destructor

		#region Overridden members

		/// <summary>
		/// The grid is filled first, then the settings file in the session's working folder is
		/// applied. A null session leaves the grid unchanged, because LoadSourceControlGridInfo
		/// returns early.
		/// </summary>
		public override void LoadSession()
		{
			LoadSourceControlGridInfo();
			// The null-conditional lets a missing session reach LoadDatabaseSettingsInfo with a
			// null path.
			LoadDatabaseSettingsInfo(DiffSession?.WorkingFolder);
		}

		/// <summary>
		/// Only collation settings are saved here. Source control fields already reach the session
		/// through the wizard path in btnSetup_Click.
		/// </summary>
		public override void SaveSession()
		{
			axCollationControl1.SaveSettings();
		}

		#endregion //Overridden members

		#region Methods

        /// <summary>
        /// Sets only the collation control's flag. It does not change this control's own IsSource,
        /// which picks the temp folder, catalog and message side.
        /// </summary>
        public void SetIsSourceForCollation(bool isSource)
		{
			axCollationControl1.IsSource = isSource;
		}

		/// <summary>
		/// Returns false without a message when source control is unsupported. Returns true with no
		/// checks for non-native types. Otherwise checks four fields in a fixed order. For example,
		/// with type and project filled but a blank host, after one OK the message names the host
		/// prompt.
		/// </summary>
		public override bool ValidateSession()
		{
			//if SC is not supported return
			if (!Engine.Core.IsSupportedDatasourceType(DiffDataSourceType.SourceControl))
			{
				return false;
			}
			ISCConnectionInfo sessionInfo = DiffSession;

			//validate only in case of native source controls
			if (!sessionInfo.IsNative)
			{
				return true;
			}

			Dictionary<string, string> validationStrings = new Dictionary<string, string>()
			{
				{ GuiStrings.SelectSourceControlType, sessionInfo.SourceControlType },
				{ GuiStrings.EnterSourceControlProject, sessionInfo.ProjectPath },
				{ GuiStrings.EnterSourceControlHost, sessionInfo.Server },
				{ GuiStrings.ChooseWorkingFolder, sessionInfo.WorkingFolder },
			};
			// No empty value leaves FirstOrDefault returning the default pair, so equality with
			// default means valid. Otherwise the first blank entry in the listed order is the one
			// reported. The message keys must be distinct, or building the dictionary throws.
			KeyValuePair<string, string> emptyData = validationStrings.FirstOrDefault(c => string.IsNullOrWhiteSpace(c.Value));
			//valid state
			if (emptyData.Equals(default(KeyValuePair<string, string>)))
				return true;



			// Until the wizard has completed with OK at least once, a generic "not selected"
			// message replaces the specific missing field.
			string repository = m_isLoaded ? emptyData.Key : GuiStrings.SCRepoNotSelected;
			string leftOrRight = IsSource ? GuiStrings.SourceInformationMissing : GuiStrings.DestinationInformationMissing;
			string msg = leftOrRight + (Environment.NewLine + Environment.NewLine) + repository;
			// The message is shown here, so callers only need the false result.
			MetroMessage.Info(this, msg);
			return false;
		}

		#endregion //Methods

		#region Events

		private void AxCollationControl1_CompatibilityChanged()
		{
			DiffSession.CompatibilityLevel = axCollationControl1.CompatibilityLevel;
		}

		private void AxCollationControl1_CollationChanged()
		{
			DiffSession.DefaultCollation = axCollationControl1.Collation;
		}

		/// <summary>
		/// Scales the Setup button's width and height by the DPI factor when the control loads.
		/// </summary>
		private void AxConnectToSourceControl_Load(object sender, EventArgs e)
		{
			//fix for HDPI - because of autoscale. 
			btnSetup.Width = HighDpi.GetSizeDpiScaled(btnSetup.Width);
			btnSetup.Height = HighDpi.GetSizeDpiScaled(btnSetup.Height);
		}

		/// <summary>
		/// Prepares the wizard from the current session and backs up the temp folder. After the
		/// dialog it keeps the recent connections whatever the result. On OK it commits the new
		/// connection; on cancel it rolls back. In both cases it then removes any leftover backup.
		/// </summary>
		private void btnSetup_Click(object sender, EventArgs e)
		{
			WizardParameters p = new WizardParameters("SelsaRen Diff", DiffSession, Engine.Options.Options.MapDbTypeToFileName, null);
			using (SourceControlWizard controlWizard = new SourceControlWizard(p))
			{
				controlWizard.ShowIcon = false;
				controlWizard.IsLabel = true;
				ScConnectionInfo connectionInfo = new ScConnectionInfo();
				// The wizard opens on the current session's connection, including its Azure and
				// Amazon flags.
				connectionInfo.Init(DiffSession, DiffSession.IsAzure, DiffSession.IsAmazon);
				controlWizard.SelectedConnection = connectionInfo;
				controlWizard.RecentConnections = GuiOptions.Instance.RecentSCConnections;

				const string scFolder = "\\SourceControl";
				string path = IsSource ? SrcControl.SourceControlTempFolder1 : SrcControl.SourceControlTempFolder2;
				// The wizard's data directory is the parent of the temp folder. For example,
				// "C:\Tmp\D1\SourceControl" becomes "C:\Tmp\D1". A path without that suffix is
				// used as is.
				var buffer = path.EndsWith(scFolder) ? path.Substring(0, path.Length - scFolder.Length) : path;

				controlWizard.DataDirectory = buffer;
				// Shrink the wizard by 10 x 50 px and lock that as the minimum. For example,
				// 800x600 becomes 790x550.
				int w = controlWizard.Size.Width - 10;
				int h = controlWizard.Size.Height - 50;
				controlWizard.Size = new System.Drawing.Size(w, h);
				controlWizard.MinimumSize = new System.Drawing.Size(w, h);

				// The backup is a sibling of the temp folder. For example,
				// "C:\Tmp\D1\SourceControl" gives "C:\Tmp\D1\SourceControlBackup".
				string scBackupDirName = path + "Backup";
				try
				{
					// A backup left from an earlier run is removed first, because Directory.Move
					// fails when the target already exists.
					if (Directory.Exists(scBackupDirName))
					{
						Commons.SafeDeleteDir(scBackupDirName);
					}
					// Move the current temp folder aside before the wizard runs, so a cancelled
					// wizard can put it back. Any failure here is swallowed, and the wizard then
					// runs without a backup to restore.
					Directory.Move(path, scBackupDirName);
					// An empty folder is recreated so the wizard has a working location.
					Directory.CreateDirectory(path);
				}
				catch (Exception) { }

				DialogResult res = controlWizard.ShowDialog(this);
				GuiOptions.Instance.RecentSCConnections = controlWizard.RecentConnections;

				if (DialogResult.OK == res)
				{
					// Compare the old and new connection before InitSC overwrites the session.
					// Swapping these two lines would always report the connection as equal and
					// skip refetching the settings.
					bool createNew = !SelsaRen.Diff.Shared.Engine.Db.DiffSession.AreScInfoEqual(DiffSession, controlWizard.SelectedConnection);
					DiffSession.InitSC(controlWizard.SelectedConnection);

					// The grid is refreshed after every OK, even when the connection is unchanged.
					LoadSourceControlGridInfo();
					if (createNew)
					{
						// The fetch places the settings file in the working folder, and the next
						// call reads it from there. Exceptions other than
						// SourceControlErrorException are not caught on this path.
						GetDatabaseSettingsInfoFromSC();
						LoadDatabaseSettingsInfo(DiffSession.WorkingFolder);
					}

					// Raised after the session holds the new connection, so listeners see the
					// updated values.
					RaiseOptionsChanged();

					m_isLoaded = true;
				}
				//delete new installed SC and restore old backup files if there are new
				else
				{
					try
					{
						if (Directory.Exists(scBackupDirName))
						{
							Commons.SafeDeleteDir(path);
							// The cancel path restores only when a backup exists. The folder the
							// wizard may have filled is deleted first, because Directory.Move
							// fails if the target already exists.
							Directory.Move(scBackupDirName, path);
						}
					}
					catch (Exception)
					{
					}
				}
				//delete new installed SC backup files
				try
				{
					// After OK the backup is no longer needed. After a successful restore it has
					// already been moved away, so this check finds nothing.
					if (Directory.Exists(scBackupDirName))
					{
						Commons.SafeDeleteDir(scBackupDirName);
					}
				}
				catch (Exception) { }
			}
		}

		/// <summary>
		/// Fetches the database settings file for this side from the repository into the session's
		/// working folder. The folder object is built from the current session, so it must run
		/// after InitSC.
		/// </summary>
		private void GetDatabaseSettingsInfoFromSC()
		{
			ScFolderInfoBase scFolder = new SCFolderInfo();
			// IsSource picks the catalog of the temp project's first or second database.
			scFolder.Catalog = IsSource ? AxDiffUserControl.TempProject.Database1.Catalog : AxDiffUserControl.TempProject.Database2.Catalog;
			scFolder.Init(DiffSession);

			//delete database settings ini if exists allready in SC folder
			string localPath = DiffSession.WorkingFolder + @"\" + DatabaseSettingsInfo.DatabaseSettingsFileName;
			// File.Delete throws on a read-only file, so the attribute is cleared first. Removing
			// the local copy makes ReloadFile fetch it again from the repository.
			if (File.Exists(localPath))
			{
				File.SetAttributes(localPath, File.GetAttributes(localPath) & ~FileAttributes.ReadOnly);
				File.Delete(localPath);
			}

			// A repository without a settings file is tolerated. LoadDatabaseSettingsInfo then
			// finds no file and leaves the session untouched.
			try
			{
				scFolder.ReloadFile(DatabaseSettingsInfo.DatabaseSettingsFileName);
			}
			catch (SourceControlErrorException)
			{
			}
		}

		/// <summary>
		/// Null and empty both show as "N/A". Whitespace is shown as is.
		/// </summary>
		private string GetTextValue(string value)
		{
			return string.IsNullOrEmpty(value) ? "N/A" : value;
		}

		/// <summary>
		/// localPath may be null when LoadSession runs without a session. The result then depends
		/// on DatabaseSettingsInfo.Load.
		/// </summary>
		private void LoadDatabaseSettingsInfo(string localPath)
		{
			DatabaseSettingsInfo dbSettings = new DatabaseSettingsInfo();
			// On a failed load the collation control and the server and database names keep their
			// previous values.
			if (dbSettings.Load(localPath))
			{
				axCollationControl1.LoadDatabaseSettings(dbSettings);
				DiffSession.ServerName = dbSettings.ServerName;
				DiffSession.DatabaseName = dbSettings.DatabaseName;
			}
		}

		private void LoadSourceControlGridInfo()
		{
			if(DiffSession == null)
			{
				return;
			}
			string projectPath = string.Empty;
			// Subversion and Perforce keep their project location in different session fields from
			// the other types.
			switch (DiffSession.SourceControlType)
			{
				case "Subversion":
					projectPath = DiffSession.Repository;
					break;
				case "Perforce":
					projectPath = DiffSession.Depot;
					break;
				default:
					projectPath = DiffSession.ProjectPath;
					break;
			}
			string projectPathStr = GetTextValue(projectPath);
			string typeStr = GetTextValue(DiffSession.SourceControlType);
			string serverStr = GetTextValue(DiffSession.Server);
			// A blank label means the latest version.
			string versionStr = string.IsNullOrEmpty(DiffSession.Label) ? "Latest" : "Labeled as " + DiffSession.Label;

			// in case of new session, show 'N/A' instead of 'Latest'
			if (
				string.IsNullOrEmpty(DiffSession.ProjectPath) &&
				string.IsNullOrEmpty(DiffSession.SourceControlType) &&
				string.IsNullOrEmpty(DiffSession.Server)
			)
			{
				// The check uses ProjectPath even for Subversion and Perforce, whose grid value
				// comes from other fields.
				versionStr = "N/A";
			}

			// Labels are padded with spaces to align the values, because the grid hides its column
			// headers.
			string projectName = DiffSession.SourceControlType == "Perforce" ? "Depot:       " : "Project:       ";

			// The anonymous type's Column and Value properties become the grid's two columns.
			var res = new[]
			{
				new { Column = "Type:          ", Value = typeStr },
				new { Column = "Repository:    ", Value = serverStr },
				new { Column = projectName, Value = projectPathStr },
				new { Column = "Version:       ", Value = versionStr },
			};

			// A fresh BindingContext on every reload makes the grid bind to the new array rather
			// than to any currency state for the previous one.
			gexSCInfo.BindingContext = new BindingContext();
			gexSCInfo.DataSource = res;
			gexSCInfo.RefreshDataSource();
			// The designer turns off ColumnAutoWidth, so the columns are sized to their content
			// here after each rebind.
			gridView1.BestFitColumns(true);
		}

		#endregion//Events

		#region Component Designer generated code

		#region IDisposable Members

		/// <summary>
		/// Disposes the designer component container only when disposing is true. The base call
		/// handles the child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion // IDisposable Members

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			SelsaRen.Diff.Shared.Engine.Db.DiffSession diffSession1 = new SelsaRen.Diff.Shared.Engine.Db.DiffSession();
			SelsaRen.Diff.Shared.Engine.Db.DiffBackupFileCollection diffBackupFileCollection1 = new SelsaRen.Diff.Shared.Engine.Db.DiffBackupFileCollection();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.axCollationControl1 = new SelsaRen.Diff.Shared.UI.Controls.Compare.Connect.axCollationControl();
			this.btnSetup = new DevExpress.XtraEditors.SimpleButton();
			this.gexSCInfo = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			this.axCollationControl1.DesigneablePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gexSCInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.AutoScroll = false;
			this.layoutControl1.Controls.Add(this.axCollationControl1);
			this.layoutControl1.Controls.Add(this.gexSCInfo);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(906, 92, 450, 400);
			this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(310, 195);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// axCollationControl1
			// 
			this.axCollationControl1.DesigneablePanel.ColumnCount = 3;
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.Controls.Add(this.btnSetup, 0, 0);
			this.axCollationControl1.DesigneablePanel.Location = new System.Drawing.Point(0, 0);
			this.axCollationControl1.DesigneablePanel.Margin = new System.Windows.Forms.Padding(0);
			this.axCollationControl1.DesigneablePanel.Name = "DesigneablePanel";
			this.axCollationControl1.DesigneablePanel.RowCount = 1;
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.axCollationControl1.DesigneablePanel.Size = new System.Drawing.Size(274, 26);
			this.axCollationControl1.DesigneablePanel.TabIndex = 26;
			this.axCollationControl1.IsSource = false;
			this.axCollationControl1.Location = new System.Drawing.Point(2, 100);
			this.axCollationControl1.Margin = new System.Windows.Forms.Padding(6);
			this.axCollationControl1.MinimumSize = new System.Drawing.Size(0, 90);
			this.axCollationControl1.Name = "axCollationControl1";
			this.axCollationControl1.SelectedPath = null;
			diffSession1.AuthenticationMethod = Microsoft.Data.SqlClient.SqlAuthenticationMethod.NotSpecified;
			diffSession1.BackupFiles = new string[0];
			diffSession1.BackupInfo = diffBackupFileCollection1;
			diffSession1.CompatibilityLevel = SelsaRen.Common.Scripting.ScriptCompatibilityLevel.Version140;
			diffSession1.DatabaseModel = SelsaRen.Common.SC.DatabaseModel.Shared;
			diffSession1.DatabaseName = "";
			diffSession1.DefaultCollation = "SQL_Latin1_General_CP1_CI_AS";
			diffSession1.DiffSourceType = SelsaRen.Diff.Shared.Engine.Db.DiffDataSourceType.Database;
			diffSession1.Encrypt = false;
			diffSession1.ExecutionTimeout = ((uint)(7200u));
			diffSession1.IsAmazon = false;
			diffSession1.IsAzure = false;
			diffSession1.IsNative = true;
			diffSession1.KeyPairPath = "";
			diffSession1.LastChangesFolder = null;
			diffSession1.LocalScriptPath = "";
			diffSession1.Login = "";
			diffSession1.Passphrase = "";
			diffSession1.Password = "";
			diffSession1.Pooling = true;
			diffSession1.RepositoryType = SelsaRen.Common.SC.RepositoryType.None;
			diffSession1.ServerName = "(local)";
			diffSession1.SnapshotFilename = null;
			diffSession1.DiffSourceType = SelsaRen.Diff.Shared.Engine.Db.DiffDataSourceType.Database;
			diffSession1.StoreEncryptedPassword = false;
			diffSession1.TfsPolicyChecked = false;
			diffSession1.Timeout = ((uint)(15u));
			diffSession1.TrustedConnection = true;
			this.axCollationControl1.Session = diffSession1;
			this.axCollationControl1.Size = new System.Drawing.Size(274, 90);
			this.axCollationControl1.TabIndex = 5;
			// 
			// btnSetup
			// 
			this.btnSetup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnSetup.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this.btnSetup.Location = new System.Drawing.Point(0, 0);
			this.btnSetup.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
			this.btnSetup.MinimumSize = new System.Drawing.Size(75, 25);
			this.btnSetup.Name = "btnSetup";
			this.btnSetup.Size = new System.Drawing.Size(75, 26);
			this.btnSetup.TabIndex = 0;
			this.btnSetup.Text = "Setup";
			this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
			// 
			// gexSCInfo
			// 
			this.gexSCInfo.Location = new System.Drawing.Point(2, 3);
			this.gexSCInfo.MainView = this.gridView1;
			this.gexSCInfo.Name = "gexSCInfo";
			this.gexSCInfo.Size = new System.Drawing.Size(274, 89);
			this.gexSCInfo.TabIndex = 4;
			this.gexSCInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.gridView1.GridControl = this.gexSCInfo;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.Editable = false;
			this.gridView1.OptionsMenu.EnableColumnMenu = false;
			this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.gridView1.OptionsView.ColumnAutoWidth = false;
			this.gridView1.OptionsView.ShowColumnHeaders = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsView.ShowIndicator = false;
			this.gridView1.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.emptySpaceItem1});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 2, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(310, 195);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.gexSCInfo;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 90);
			this.layoutControlItem1.MinSize = new System.Drawing.Size(50, 25);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 1, 0);
			this.layoutControlItem1.Size = new System.Drawing.Size(278, 90);
			this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.axCollationControl1;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 90);
			this.layoutControlItem2.MaxSize = new System.Drawing.Size(0, 94);
			this.layoutControlItem2.MinSize = new System.Drawing.Size(50, 25);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 8, 0);
			this.layoutControlItem2.Size = new System.Drawing.Size(278, 103);
			this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(278, 0);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(30, 193);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// AxConnectToSourceControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.layoutControl1);
			this.Margin = new System.Windows.Forms.Padding(0, 4, 4, 4);
			this.Name = "AxConnectToSourceControl";
			this.Size = new System.Drawing.Size(310, 195);
			this.Load += new System.EventHandler(this.AxConnectToSourceControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			this.axCollationControl1.DesigneablePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gexSCInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);

		}


		#endregion // Component Designer generated code
	}
}
