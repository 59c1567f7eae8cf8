/*
 * Lets the user choose whether the database is backed up before synchronization and whether the
 * backup goes to the default directory or to a chosen folder. LoadBackupOptions copies CO.Backup
 * and CO.BackupPath into the check box, the radio pair and the folder editor, and
 * SaveBackupOptions writes them back. An empty BackupPath stands for the default directory.
 * Changes to the check box, either radio or the folder text raise RaiseOptionsChanged.
 */
using System;
using System.IO;
using System.Windows.Forms;

using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Properties;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;

namespace SelsaRen.Diff.Shared
{
	namespace UI.Controls
	{
	namespace Synchronize
	{
        internal partial class AxTransactionAndBackup : AxDiffUserControl
        {
            /// <summary>
            /// Start folder for the directory picker; after each pick it moves to the picked
            /// directory's parent.
            /// </summary>
            string m_folder = Engine.Options.Options.GetDefaultWorkingDirectory();

			public AxTransactionAndBackup()
			{
                //This call is required by the Windows.Forms Designer.
                InitializeComponent();

                InitUI();

                CheckInterface();

                chkBackupDatabaseBeforeSynchronization.CheckedChanged += ChkBackupDatabaseBeforeSynchronization_CheckedChanged;
            }
			
            void InitUI()
            {
                rbtUseDefaultFolder.Text = ControlStrings.UseDefaultBackupDirectory;
                rbtUseSpecifiedFolder.Text = ControlStrings.UseThisDirectory;
                chkBackupDatabaseBeforeSynchronization.Text = GuiStrings.BackupDatabaseBeforeSynchronization;
                edtFolder.Properties.Buttons[0].ImageOptions.Image = ImageHelper.Instance[ImageHelper.Png16.FOLDER_OPEN];
            }

            public void LoadOptions()
            {
                // Skipped in the designer, so neither LoadOptions nor SaveOptions touches CO
                // there.
                if (this.DesignMode)
                {
                    return;
                }

                this.LoadBackupOptions();
            }

            public void LoadDefaultOptions()
            {
                // Same values SaveBackupOptions maps to Backup false and an empty path.
                chkBackupDatabaseBeforeSynchronization.Checked = false;
                rbtUseDefaultFolder.Checked = true;
                rbtUseSpecifiedFolder.Checked = false;
                edtFolder.Text = string.Empty;
                CheckInterface();
            }

			internal void LoadBackupOptions()
			{
				edtFolder.Text = CO.BackupPath;
				
				if (!CO.Backup)
                {
                    chkBackupDatabaseBeforeSynchronization.Checked = false;
				}
                else
                {
                    // With backup on, an empty stored path checks the default-folder radio and any
                    // other path checks the specified-folder radio; with backup off, the radios
                    // keep their current state.
                    chkBackupDatabaseBeforeSynchronization.Checked = true;

                    (string.IsNullOrEmpty(CO.BackupPath) ? rbtUseDefaultFolder : rbtUseSpecifiedFolder).Checked = true;
                }

				CheckInterface();
			}

			internal void SaveBackupOptions()
			{
				CO.Backup = chkBackupDatabaseBeforeSynchronization.Checked;

				if (CO.Backup)
				{
					// If the default radio is checked while edtFolder holds "D:\Bak", this saves
					// an empty path.
					CO.BackupPath = rbtUseDefaultFolder.Checked ? string.Empty : edtFolder.Text;
				}
                
				else
                {
                    CO.BackupPath = string.Empty;
                }
			}

            internal void SaveOptions()
            {
                if (this.DesignMode)
                {
                    return;
                }

                this.SaveBackupOptions();
            }

			private void rbt_CheckedChanged(object sender, System.EventArgs e)
			{
				CheckInterface();
				RaiseOptionsChanged();
			}

			private void CheckInterface()
			{
			}

			private void edtFolder_TextChanged(object sender, System.EventArgs e)
			{
				RaiseOptionsChanged();
			}

			private void edtFolder_ButtonClick(object sender, ButtonPressedEventArgs e)
			{
                AxSyncProcessing processing = new AxSyncProcessing();

                string sDir = processing.SelectDirectory(m_folder);

                if (!string.IsNullOrEmpty(sDir))
                {
                    edtFolder.Text = sDir;
                    // Picking C:\Backups\Nightly fills the editor with that path and makes the
                    // next browse start at C:\Backups.
                    m_folder = Path.GetDirectoryName(sDir);
                }
			}

            private void ChkBackupDatabaseBeforeSynchronization_CheckedChanged(object sender, System.EventArgs e)
            {
                RaiseOptionsChanged();
            }
        }
	}
	} 
}
