/*
 * Connects one side of a comparison to a scripts folder. A folder chosen in the browse dialog or
 * typed into the box becomes DiffSession.LocalScriptPath, and LoadDatabaseSettingsInfo then tries
 * to read database settings from that path. On success it fills the collation control, copies the
 * server and database names into the session and sets m_hasDBSettings. ValidateSession accepts
 * only an existing folder whose settings loaded. Collation and compatibility edits in the child
 * control are written back into the session by event handlers.
 */
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Controls.Compare.Connect;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.SourceControls;
using SelsaRen.Diff.UI.Forms;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Diff.UI.Controls.Compare
{
    public partial class AxConnectToScriptFolder : axConnectControl
    {
        public AxConnectToScriptFolder()
        {
            InitializeComponent();
            axCollationControl1.OptionsChanged += RaiseOptionsChanged;
            // These two handlers copy each change in the child control straight into DiffSession.
            axCollationControl1.CompatibilityChanged += AxCollationControl1_CompatibilityChanged;
            axCollationControl1.CollationChanged += AxCollationControl1_CollationChanged;
            edtFolder.Properties.Buttons[0].ImageOptions.Image = Icons.FolderBrowse.Small();
            layoutControl1.AllowCustomization = false;
        }

        public override void LoadSession()
        {
            LoadDatabaseSettingsInfo();
        }

        public override void SaveSession()
        {
            axCollationControl1.SaveSettings();

            // The box text is stored even when it is not valid. edtFolder_ButtonClick opens the
            // dialog at this path whenever the box is empty or names a missing folder.
            GuiOptions.Instance.LastUsedScriptPath = edtFolder.Text;
        }

        public void SetIsSourceForCollation(bool isSource)
        {
            axCollationControl1.IsSource = isSource;
        }

        public override bool ValidateSession()
        {
            if (!Core.IsSupportedDatasourceType(DiffDataSourceType.ScriptFolder))
                return false;

            bool isFolderFilled = edtFolder.Text.Length > 0;
            bool doesFolderExist = Directory.Exists(edtFolder.Text);

            // Only a path that differs from the session path is read again. Typing an existing
            // folder with no settings clears m_hasDBSettings, so the check below fails. An
            // unchanged path keeps the flag from the last load.
            if (isFolderFilled && doesFolderExist && edtFolder.Text != DiffSession.LocalScriptPath)
            {
                // This instance only tests the folder. On success, LoadDatabaseSettingsInfo reads
                // the settings again from the newly stored session path.
                if (new DatabaseSettingsInfo().Load(edtFolder.Text))
                {
                    DiffSession.LocalScriptPath = edtFolder.Text;
                    LoadDatabaseSettingsInfo();
                }
                else
                {
                    m_hasDBSettings = false;
                }
            }

            if (isFolderFilled && doesFolderExist && m_hasDBSettings)
            {
                DiffSession.LocalScriptPath = axCollationControl1.SelectedPath = edtFolder.Text;
                return true;
            }

            string type = IsSource ? GuiStrings.SourceInformationMissing : GuiStrings.DestinationInformationMissing;
            // The hint to choose a folder is picked only when the box is empty. A filled box
            // reaching this line either names a missing folder or is handled by the branch below.
            string additionalInfo = !isFolderFilled ? GuiStrings.ChooseScriptFolder : GuiStrings.ScriptsFolderDoesntExist;

            // An existing folder without settings gets its own message, without the source or
            // destination heading.
            if (isFolderFilled && doesFolderExist && m_hasDBSettings == false)
            {
                MetroMessage.Info(this, GuiStrings.ScriptFolderBadStructure);
            }
            else
            {
                MetroMessage.Info(this, type + Environment.NewLine + Environment.NewLine + additionalInfo);
            }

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

        private void edtFolder_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (edtFolder.Text.Length > 0 && Directory.Exists(edtFolder.Text))
                m_folderBrowserDialog.SelectedPath = edtFolder.Text;
            else
                m_folderBrowserDialog.SelectedPath = GuiOptions.Instance.LastUsedScriptPath;

            m_folderBrowserDialog.UseParentFormIcon = Commons.ApplicationKind == ApplicationKind.Standalone;

            if (m_folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The chained assignment gives the box, the collation control and the session the
                // same chosen path before settings are loaded from it and listeners are notified.
                DiffSession.LocalScriptPath = axCollationControl1.SelectedPath = edtFolder.Text = m_folderBrowserDialog.SelectedPath;
                LoadDatabaseSettingsInfo();
                RaiseOptionsChanged();
            }
        }


        private void LoadDatabaseSettingsInfo()
        {
            DatabaseSettingsInfo dbInfo = new DatabaseSettingsInfo();
            if (dbInfo.Load(DiffSession.LocalScriptPath))
            {
                m_hasDBSettings = true;
                this.edtFolder.Text = DiffSession.LocalScriptPath;
                axCollationControl1.LoadDatabaseSettings(dbInfo);
                DiffSession.ServerName = dbInfo.ServerName;
                DiffSession.DatabaseName = dbInfo.DatabaseName;
            }
            else
            {
                // With no settings but a non-empty path, the box still shows the path and the
                // collation control falls back to the session's own compatibility level and
                // collation.
                if (!string.IsNullOrEmpty(DiffSession.LocalScriptPath))
                {
                    this.edtFolder.Text = DiffSession.LocalScriptPath;
                    axCollationControl1.CompatibilityLevel = DiffSession.CompatibilityLevel;
                    axCollationControl1.Collation = DiffSession.DefaultCollation;
                }

                // The flag is cleared in both failure cases, including an empty path.
                m_hasDBSettings = false;
            }
        }
    }
}
