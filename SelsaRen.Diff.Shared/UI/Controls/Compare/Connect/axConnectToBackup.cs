using System;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Options;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare.Connect
{
    /// <summary>
    /// The page of a backup data source: the backup files of the session, each with its backup
    /// sets, of which one valid set must be selected.
    /// </summary>
    public class axConnectToBackup : axConnectControl
    {
        #region Fields
        private readonly ListBox m_files = new ListBox();
        private readonly Button m_add = new Button();
        private readonly Button m_remove = new Button();
        #endregion

        #region Events
        /// <summary>
        /// Shows an information message for the page.
        /// </summary>
        public event AxConnectToDBDiff.OnMetroMessageInfo ShowMetroMessageInfo;

        /// <summary>
        /// Asks the user a question for the page.
        /// </summary>
        public event AxConnectToDBDiff.OnMetroMessageQuestion ShowMetroMessageQuestion;
        #endregion

        #region Constructor
        public axConnectToBackup()
        {
            m_add.Text = "Add...";
            m_remove.Text = "Remove";
            m_add.Click += Add_Click;
            m_remove.Click += Remove_Click;
            // The list is added before the buttons so the buttons dock to the bottom first and the
            // list fills the rest.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = m_add.Height + 6 };
            buttons.Controls.Add(m_add);
            buttons.Controls.Add(m_remove);
            m_files.Dock = DockStyle.Fill;
            Controls.Add(m_files);
            Controls.Add(buttons);
        }
        #endregion

        #region IConnectControl
        public override void LoadSession()
        {
            // The list is cleared first, so a session without backups shows an empty list.
            m_files.Items.Clear();
            if (DiffSession?.BackupInfo == null)
            {
                return;
            }
            foreach (DiffBackupFile file in DiffSession.BackupInfo)
            {
                m_files.Items.Add(file.FilePath);
            }
        }

        public override void SaveSession()
        {
            if (DiffSession == null)
            {
                return;
            }
            // Only the collection is made sure to exist. Add and Remove already change it
            // directly, so the list items are not written back.
            if (DiffSession.BackupInfo == null)
            {
                DiffSession.BackupInfo = new DiffBackupFileCollection();
            }
            if (m_files.Items.Count > 0)
            {
                // The folder of the last listed file becomes the start folder of the next Add.
                GuiOptions.Instance.BackupSelectionPath = Path.GetDirectoryName((string)m_files.Items[m_files.Items.Count - 1]);
            }
        }

        public override bool ValidateSession()
        {
            string errorMessage;
            // This reports through the message event and requires a selected valid backup set.
            return ValidateBackup(false, out errorMessage, true, IsSource);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Checks that backups are a supported source and that a valid backup set is selected.
        /// </summary>
        /// <param name="silent">True to report the problem only through errorMessage.</param>
        /// <param name="errorMessage">The problem found; empty when the backup can be used.</param>
        /// <param name="checkSelection">True to require a selected valid backup set.</param>
        /// <param name="isSource">The side the message names.</param>
        public bool ValidateBackup(bool silent, out string errorMessage, bool checkSelection, bool isSource)
        {
            errorMessage = string.Empty;
            // An unsupported source returns false with errorMessage left empty and nothing shown.
            if (!Engine.Core.IsSupportedDatasourceType(DiffDataSourceType.Backup))
            {
                return false;
            }

            bool selected = false;
            // With no session or no backups, no file error can arise. Without checkSelection the
            // result is then true.
            if (DiffSession?.BackupInfo != null)
            {
                foreach (DiffBackupFile file in DiffSession.BackupInfo)
                {
                    // The first file with an error status stops the scan. Its status fails the
                    // check even if a valid set was already found in an earlier file.
                    if (!string.IsNullOrEmpty(file.ErrorStatus))
                    {
                        errorMessage = file.ErrorStatus;
                        break;
                    }
                    foreach (IBackupsetInfo backupset in file.BackupsetInfoList)
                    {
                        // One selected valid set in any file is enough.
                        selected |= backupset.Selected && backupset.Status == BackupsetStatus.Valid;
                    }
                }
            }
            // The selection message is used only when no file reported an error.
            if (errorMessage.Length == 0 && checkSelection && !selected)
            {
                errorMessage = GuiStrings.BackupsetIsNotSelected;
            }
            if (errorMessage.Length == 0)
            {
                return true;
            }
            if (!silent)
            {
                string side = isSource ? GuiStrings.SourceInformationMissing : GuiStrings.DestinationInformationMissing;
                // The message is shown only if a handler is subscribed.
                ShowMetroMessageInfo?.Invoke(this, side + Environment.NewLine + Environment.NewLine + errorMessage);
            }
            return false;
        }

        private void Add_Click(object sender, EventArgs e)
        {
            string fileName = FileFactory.GetFileName(FileType.Backup, GuiOptions.Instance.BackupSelectionPath ?? string.Empty);
            // Without a session, the chosen file is dropped.
            if (string.IsNullOrEmpty(fileName) || DiffSession == null)
            {
                return;
            }
            if (DiffSession.BackupInfo == null)
            {
                DiffSession.BackupInfo = new DiffBackupFileCollection();
            }
            DiffSession.BackupInfo.Add(fileName);
            m_files.Items.Add(fileName);
            RaiseOptionsChanged();
        }

        private void Remove_Click(object sender, EventArgs e)
        {
            int index = m_files.SelectedIndex;
            if (index < 0 || DiffSession?.BackupInfo == null)
            {
                return;
            }
            string path = (string)m_files.Items[index];
            foreach (DiffBackupFile file in DiffSession.BackupInfo)
            {
                // Paths are matched ignoring case, and only the first match is removed. The loop
                // stops right after the removal so it does not continue over the changed
                // collection.
                if (string.Equals(file.FilePath, path, StringComparison.OrdinalIgnoreCase))
                {
                    DiffSession.BackupInfo.Remove(file);
                    break;
                }
            }
            // The list item is removed even when no file in the collection matched.
            m_files.Items.RemoveAt(index);
            RaiseOptionsChanged();
        }
        #endregion
    }
}
