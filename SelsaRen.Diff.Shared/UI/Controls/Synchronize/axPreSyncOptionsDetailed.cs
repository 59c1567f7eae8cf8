using System;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine.Options;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    /// <summary>
    /// What is saved before a synchronization: for a database destination a snapshot and a
    /// rollback script (project options), for a script folder or source control destination a
    /// snapshot of the scripts (wizard options).
    /// </summary>
    internal class axPreSyncOptionsDetailed : AxDiffUserControl
    {
        #region Fields
        private readonly CheckBox m_first = new CheckBox();
        private readonly TextBox m_firstPath = new TextBox();
        private readonly CheckBox m_second = new CheckBox();
        private readonly TextBox m_secondPath = new TextBox();
        private Engine.Options.Options m_options;
        private SynchronizationWizardOptions m_wizardOptions;
        #endregion

        #region Constructor
        public axPreSyncOptionsDetailed()
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            foreach (CheckBox box in new[] { m_first, m_second })
            {
                box.AutoSize = true;
                box.CheckedChanged += (sender, e) => { CheckInterface(); RaiseOptionsChanged(); };
            }
            m_firstPath.Dock = m_secondPath.Dock = DockStyle.Fill;
            table.Controls.Add(m_first, 0, 0);
            table.Controls.Add(m_firstPath, 1, 0);
            table.Controls.Add(m_second, 0, 1);
            table.Controls.Add(m_secondPath, 1, 1);
            Controls.Add(table);
            CheckInterface();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Whether the scripts of a script folder destination are saved (as a snapshot) first.
        /// </summary>
        public bool BackupScriptsBeforeSync
        {
            get { return m_first.Checked; }
            set { m_first.Checked = value; }
        }

        /// <summary>
        /// The snapshot file the scripts are saved to.
        /// </summary>
        public string BackupScriptsBeforeSyncFilePath
        {
            get { return m_firstPath.Text; }
            set { m_firstPath.Text = value ?? string.Empty; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows the pre-synchronization options of a database destination.
        /// </summary>
        public void LoadOptions(Engine.Options.Options options)
        {
            m_options = options;
            m_wizardOptions = null;
            PreSyncOptions pre = options.PreSynchronizationOptions;
            m_first.Text = "Create a snapshot of the destination";
            m_second.Text = "Create a rollback script";
            m_second.Visible = m_secondPath.Visible = true;
            m_first.Checked = pre.CreateSnapshot;
            m_firstPath.Text = pre.SnapshotFilePath;
            m_second.Checked = pre.CreateRollback;
            m_secondPath.Text = pre.RollbackFilePath;
            CheckInterface();
        }

        /// <summary>
        /// Shows the pre-synchronization options of a script folder or source control destination.
        /// </summary>
        public void LoadOptions(SynchronizationWizardOptions options)
        {
            m_wizardOptions = options;
            m_options = null;
            m_first.Text = "Back up the scripts to a snapshot";
            m_second.Visible = m_secondPath.Visible = false;
            m_first.Checked = options.BackupScriptsBeforeSynchronization;
            m_firstPath.Text = options.BackupScriptsSnapshotFilePath ?? string.Empty;
            CheckInterface();
        }

        /// <summary>
        /// Writes the shown values into the options last loaded.
        /// </summary>
        public void SaveOptions()
        {
            if (m_options != null)
            {
                PreSyncOptions pre = m_options.PreSynchronizationOptions;
                pre.CreateSnapshot = m_first.Checked;
                pre.SnapshotFilePath = m_firstPath.Text;
                pre.CreateRollback = m_second.Checked;
                pre.RollbackFilePath = m_secondPath.Text;
            }
            else if (m_wizardOptions != null)
            {
                m_wizardOptions.BackupScriptsBeforeSynchronization = m_first.Checked;
                m_wizardOptions.BackupScriptsSnapshotFilePath = m_firstPath.Text;
            }
        }

        private void CheckInterface()
        {
            m_firstPath.Enabled = m_first.Checked;
            m_secondPath.Enabled = m_second.Checked;
        }
        #endregion
    }
}
