using System;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Options;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare.Connect
{
    /// <summary>
    /// The page of a snapshot data source: the snapshot file, checked to be a readable snapshot.
    /// </summary>
    public class AxConnectToSnapshot : axConnectControl
    {
        #region Fields
        /// <summary>
        /// The row is docked before the label because controls added later are docked first, so the
        /// label sits above the row.
        /// </summary>
        private readonly Label m_label = new Label();
        private readonly TextBox m_file = new TextBox();
        private readonly Button m_browse = new Button();
        #endregion

        #region Constructor
        public AxConnectToSnapshot()
        {
            m_label.Text = GuiStrings.SelectSnapshotPath;
            m_label.AutoSize = true;
            m_label.Dock = DockStyle.Top;
            m_browse.Text = "...";
            m_browse.Width = 30;
            m_browse.Dock = DockStyle.Right;
            m_browse.Click += Browse_Click;
            m_file.Dock = DockStyle.Fill;
            m_file.TextChanged += (sender, e) => RaiseOptionsChanged();

            // One pixel of padding above and below the text box's preferred height.
            Panel row = new Panel { Dock = DockStyle.Top, Height = m_file.PreferredHeight + 2 };
            row.Controls.Add(m_file);
            row.Controls.Add(m_browse);
            Controls.Add(row);
            // Added last, the label docks to the top first and the row goes below it.
            Controls.Add(m_label);
        }
        #endregion

        #region IConnectControl
        public override void LoadSession()
        {
            // Setting the text raises TextChanged, which calls RaiseOptionsChanged. The flag is
            // lowered around it so that loading is not reported as a change.
            m_allowRaiseOptionsChanged = false;
            // The session's file comes first, then the last used path, otherwise the box is empty.
            m_file.Text = DiffSession?.SnapshotFilename ?? GuiOptions.Instance.LastUsedSnapshotPath ?? string.Empty;
            m_allowRaiseOptionsChanged = true;
        }

        public override void SaveSession()
        {
            if (DiffSession != null)
            {
                DiffSession.SnapshotFilename = m_file.Text;
            }
            GuiOptions.Instance.LastUsedSnapshotPath = m_file.Text;
        }

        /// <summary>
        /// True when the file is a readable snapshot; it is then the session's snapshot.
        /// </summary>
        public override bool ValidateSession()
        {
            // When snapshots are not supported, this fails without a message.
            if (!Engine.Core.IsSupportedDatasourceType(DiffDataSourceType.Snapshot))
            {
                return false;
            }
            string side = IsSource ? GuiStrings.SourceInformationMissing : GuiStrings.DestinationInformationMissing;
            string path = m_file.Text.Trim();
            if (path.Length == 0 || !File.Exists(path))
            {
                MetroMessage.Info(this, side + Environment.NewLine + Environment.NewLine + GuiStrings.SelectSnapshotPath);
                return false;
            }
            bool valid;
            // Any exception while opening the file counts as a broken snapshot and gets the same
            // message as an invalid one.
            try
            {
                valid = new SnapshotInfo(new Snapshot(path)).IsValid;
            }
            catch (Exception)
            {
                valid = false;
            }
            if (!valid)
            {
                MetroMessage.Info(this, GuiStrings.SelectedSnapshotFileIsBrokenSelectAnotherOne);
                return false;
            }
            if (DiffSession != null)
            {
                // The trimmed path is stored here, while SaveSession stores the text as typed.
                DiffSession.SnapshotFilename = path;
            }
            return true;
        }
        #endregion

        private void Browse_Click(object sender, EventArgs e)
        {
            string folder = string.IsNullOrEmpty(m_file.Text) ? string.Empty : Path.GetDirectoryName(m_file.Text);
            string fileName = FileFactory.GetFileName(FileType.Snapshot, folder);
            // An empty name (the dialog was cancelled) keeps the current path.
            if (!string.IsNullOrEmpty(fileName))
            {
                m_file.Text = fileName;
            }
        }
    }
}
