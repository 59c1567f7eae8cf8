/*
 * A connection page that lets the user pick a scripts folder and, when that folder holds database
 * settings, fills the collation control and the session's server and database names from them.
 * Typing a folder or choosing one in the browse dialog writes the session's LocalScriptPath and
 * then calls LoadDatabaseSettingsInfo, which sets m_hasDBSettings. ValidateSession reads that
 * flag, so its answer reflects the most recent load. Collation and compatibility changes in the
 * child control are copied into the session as they happen, and SaveSession keeps the typed folder
 * as the last used path.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.SourceControls;
using SelsaRen.Diff.Shared.UI.Options;
using DevExpress.Utils.Localization;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using DevExpress.Dialogs.Core.Localization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Icons = SelsaRen.Common.UI.Icons;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare.Connect
{
	/// <summary>
	/// Connect to script folder page
	/// </summary>
	public partial class AxConnectToScriptFolder : axConnectControl
    {
        #region Private fields

        private readonly XtraFolderBrowserDialog m_folderBrowserDialog = new XtraFolderBrowserDialog();
		/// <summary>
		/// True only after LoadDatabaseSettingsInfo found settings at the current session path;
		/// ValidateSession rejects a folder while this is false.
		/// </summary>
		private bool m_hasDBSettings;
		#endregion

        /// <summary>
        /// Replaces the captions for two dialog string ids and passes every other id to the base
        /// localizer.
        /// </summary>
        public class CustomDialogLocalizer : DialogsLocalizer
        {
            public override string GetLocalizedString(DialogsStringId id)
            {
                if (id == DialogsStringId.CreateNewFolder)
                    return "Make new folder";
                else if (id == DialogsStringId.FolderBrowseDescription)
                    return "Browse for folder";

                return base.GetLocalizedString(id);
            }
        }

		#region Constructor, destructor
		public AxConnectToScriptFolder()
        {
            InitializeComponent();

            // DialogsLocalizer.Active is static, so this localizer applies to all DevExpress
            // dialogs in the process, not only this page's browser.
            DialogsLocalizer.Active = new CustomDialogLocalizer();

            axCollationControl1.OptionsChanged += RaiseOptionsChanged;
            axCollationControl1.CompatibilityChanged += AxCollationControl1_CompatibilityChanged;
            axCollationControl1.CollationChanged += AxCollationControl1_CollationChanged;
            edtFolder.EditValueChanged += edtFolder_EditValueChanged;
            edtFolder.ButtonClick += edtFolder_ButtonClick;
            edtFolder.Properties.Buttons[0].ImageOptions.Image = IconsExtensions.Small(Icons.Folder);
            layoutControl1.AllowCustomization = false;
        }

        public override void LoadSession()
        {
            LoadDatabaseSettingsInfo();
        }

		public override void SaveSession()
		{
			axCollationControl1.SaveSettings();
            // Stores the edit box text as typed; the browse dialog starts from this path when the
            // box holds no existing folder.
            GuiOptions.Instance.LastUsedScriptPath = edtFolder.Text;
		}

		public void SetIsSourceForCollation(bool isSource)
		{
			axCollationControl1.IsSource = isSource;
		}
		#endregion

		/// <summary>
		/// Passes only when the text is non-empty, names an existing directory and settings were
		/// loaded; the path is then copied into the session and the collation control. An
		/// unsupported data source type fails without a message.
		/// </summary>
		public override bool ValidateSession()
		{
			if (!SelsaRen.Diff.Shared.Engine.Core.IsSupportedDatasourceType(DiffDataSourceType.ScriptFolder))
				return false;

		    bool hasPath = edtFolder.Text.Length > 0;
		    bool pathExists = System.IO.Directory.Exists(edtFolder.Text);

		    string errText;

			if (hasPath && pathExists && m_hasDBSettings)
			{
				DiffSession.LocalScriptPath = axCollationControl1.SelectedPath = edtFolder.Text;
			    
				return true;
			}

		    string part1 = IsSource ? GuiStrings.SourceInformationMissing : GuiStrings.DestinationInformationMissing;
			if (!hasPath)
			{
				errText = GuiStrings.ChooseScriptFolder;
			}
			else
			{
				errText = GuiStrings.ScriptsFolderDoesntExist;
			}

		    // An existing folder without settings gets the bad-structure message; otherwise the
		    // source or destination heading is joined with the reason, for example an empty box
		    // gives ChooseScriptFolder.
		    if (hasPath && pathExists && !m_hasDBSettings)
		        MetroMessage.Info(this, GuiStrings.ScriptFolderBadStructure);
		    else
		        MetroMessage.Info(this, part1 + Environment.NewLine + Environment.NewLine + errText);

            return false;
		}

		private void AxCollationControl1_CollationChanged()
		{
		    DiffSession.DefaultCollation = axCollationControl1.Collation;
		}

		private void AxCollationControl1_CompatibilityChanged()
		{
		    DiffSession.CompatibilityLevel = axCollationControl1.CompatibilityLevel;
		}

		/// <summary>
		/// Button click event
		/// </summary>
		private void edtFolder_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			// The dialog opens at the typed folder if it exists, otherwise at the last used script
			// path.
			if (edtFolder.Text.Length > 0 && System.IO.Directory.Exists(edtFolder.Text))
			{
				m_folderBrowserDialog.SelectedPath = edtFolder.Text;
			}
			else
			{
				m_folderBrowserDialog.SelectedPath = GuiOptions.Instance.LastUsedScriptPath;
			}

            // The parent form's icon is used only in the standalone application kind.
            m_folderBrowserDialog.UseParentFormIcon = Commons.ApplicationKind == ApplicationKind.Standalone;

            if (m_folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                DiffSession.LocalScriptPath = 
                    axCollationControl1.SelectedPath = edtFolder.Text = m_folderBrowserDialog.SelectedPath;
                
					LoadDatabaseSettingsInfo();
					RaiseOptionsChanged();
            }
		}

		/// <summary>
		/// Loads Database Settings Info
		/// </summary>
		private void LoadDatabaseSettingsInfo()
		{
			// When Load finds settings at the session path, they drive the collation control and
			// supply the session's server and database names.
			DatabaseSettingsInfo dbSettings = new DatabaseSettingsInfo();

			if (dbSettings.Load(DiffSession.LocalScriptPath))
			{
				m_hasDBSettings = true;
				edtFolder.Text = DiffSession.LocalScriptPath;
				axCollationControl1.LoadDatabaseSettings(dbSettings);
				DiffSession.ServerName = dbSettings.ServerName;
                DiffSession.DatabaseName = dbSettings.DatabaseName;
                
				return;
			}

		    // Without settings, a non-empty path keeps the session's own compatibility level and
		    // collation shown in the control.
		    if (!string.IsNullOrEmpty(DiffSession.LocalScriptPath))
		    {
                edtFolder.Text = DiffSession.LocalScriptPath;
		        axCollationControl1.CompatibilityLevel = DiffSession.CompatibilityLevel;
		        axCollationControl1.Collation = DiffSession.DefaultCollation;
            }

		    m_hasDBSettings = false;
		}

		private void edtFolder_EditValueChanged(object sender, EventArgs e)
		{
			// An empty or missing folder does not clear the session path; it falls back to the
			// last used folder, and settings are reloaded only for an existing folder so the
			// typed text is kept.
			if (edtFolder.Text.Length > 0 && System.IO.Directory.Exists(edtFolder.Text))
			{
                DiffSession.LocalScriptPath = edtFolder.Text;
				LoadDatabaseSettingsInfo();
			}
			else
			{
                DiffSession.LocalScriptPath = GuiOptions.Instance.LastUsedScriptPath;
				m_hasDBSettings = false;
			}
			// Raised on both branches, so listeners are told even when the folder was rejected and
			// the session path fell back.
			RaiseOptionsChanged();
		}
	}
}
