using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    /// <summary>
    /// The dialog that sets up a source-control connection: the system (one of the installed
    /// drivers), where the scripts are, the login, the label to get and the layout of the script
    /// folder; a recent connection can be picked to start from.
    /// </summary>
    public class SourceControlWizard : Form
    {
        #region constants

        /// <summary>How many recent connections are kept.</summary>
        private const int MaxRecentConnections = 10;

        /// <summary>The folder under the data directory that the scripts are got into.</summary>
        private const string WorkingFolderName = "SourceControl";

        #endregion

        #region fields

        /// <summary>
        /// The map edited here is a separate instance set from the caller's map. The caller's map
        /// is kept as given and passed to the mappings dialog as the default.
        /// </summary>
        private readonly DbTypeToFileNameMap m_map = new DbTypeToFileNameMap();
        private readonly DbTypeToFileNameMap m_defaultMap;
        private readonly ComboBox m_recent;
        private readonly ComboBox m_type;
        private readonly TextBox m_server;
        private readonly TextBox m_repository;
        private readonly TextBox m_branch;
        private readonly TextBox m_projectPath;
        private readonly TextBox m_depot;
        private readonly TextBox m_workspace;
        private readonly TextBox m_userName;
        private readonly TextBox m_password;
        private readonly TextBox m_label;
        private readonly Label m_labelCaption;
        /// <summary>
        /// Never null: starts empty, and the setter always puts a new instance here.
        /// </summary>
        private ScConnectionInfo m_selected = new ScConnectionInfo();
        /// <summary>
        /// Never null: the setter turns null into an empty array.
        /// </summary>
        private ScConnectionInfo[] m_recentConnections = new ScConnectionInfo[0];

        #endregion

        #region constructors

        /// <summary>
        /// Creates the wizard from its parameters.
        /// </summary>
        public SourceControlWizard(WizardParameters parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            m_defaultMap = parameters.Map;
            m_map.InitFrom(parameters.Map);
            if (parameters.Connection != null)
            {
                // Copied into the wizard's own instance, so the edits made on OK go to that
                // instance and not to the object passed in.
                m_selected.Init(parameters.Connection, parameters.Connection.IsAzure, parameters.Connection.IsAmazon);
            }

            Text = string.IsNullOrEmpty(parameters.ProductName) ? "Source control" : parameters.ProductName + " - Source control";
            if (parameters.Icon != null)
            {
                Icon = parameters.Icon;
            }
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(520, 420);

            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), AutoScroll = true };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            m_recent = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            m_recent.SelectedIndexChanged += Recent_SelectedIndexChanged;
            AddRow(table, "Recent connections:", m_recent);
            // DropDown rather than DropDownList, so a system that is not among the installed
            // drivers can still be shown from a saved connection or typed in.
            m_type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, Dock = DockStyle.Fill };
            foreach (SourceControlDriver driver in SourceControlDriverCollection.Instance)
            {
                m_type.Items.Add(driver.Descriptor.UniqueName);
            }
            AddRow(table, "Source control system:", m_type);
            m_server = AddTextRow(table, "Server:");
            m_repository = AddTextRow(table, "Repository:");
            m_branch = AddTextRow(table, "Branch:");
            m_projectPath = AddTextRow(table, "Project:");
            m_depot = AddTextRow(table, "Depot:");
            m_workspace = AddTextRow(table, "Workspace:");
            m_userName = AddTextRow(table, "User name:");
            m_password = AddTextRow(table, "Password:");
            m_password.UseSystemPasswordChar = true;
            m_label = AddTextRow(table, "Label:");
            // The label row was just added as the last row, so its caption sits at column 0 of
            // that row. This line must stay directly after the label's AddTextRow.
            m_labelCaption = (Label)table.GetControlFromPosition(0, table.RowCount - 1);
            // The label row is hidden until a caller sets IsLabel.
            IsLabel = false;

            // RightToLeft: the first button added (Cancel) ends up rightmost.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // OK has no DialogResult, so Ok_Click can keep the dialog open when the check fails.
            // Ok_Click sets DialogResult itself.
            Button ok = new Button { Text = "OK" };
            Button mappings = new Button { Text = "Folder mappings...", AutoSize = true };
            ok.Click += Ok_Click;
            mappings.Click += Mappings_Click;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            buttons.Controls.Add(mappings);
            // The filled table is added before the bottom bar, so it is docked last and takes only
            // the space the button bar leaves.
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ShowConnection(m_selected);
        }

        #endregion

        #region properties

        /// <summary>Whether the label to get the scripts at can be given.</summary>
        public bool IsLabel
        {
            // Read back from the control, so this is false while the form itself is not shown,
            // whatever was set.
            get { return m_label.Visible; }
            set
            {
                m_label.Visible = value;
                m_labelCaption.Visible = value;
            }
        }

        /// <summary>The connection shown, and after OK the one set up.</summary>
        public ScConnectionInfo SelectedConnection
        {
            get { return m_selected; }
            set
            {
                // A new instance each time, so OK never edits the object passed in, including an
                // entry picked from the recent list.
                m_selected = new ScConnectionInfo();
                if (value != null)
                {
                    m_selected.Init(value, value.IsAzure, value.IsAmazon);
                }
                ShowConnection(m_selected);
            }
        }

        /// <summary>The recent connections, the one set up first after OK.</summary>
        public ScConnectionInfo[] RecentConnections
        {
            get { return m_recentConnections; }
            set
            {
                // Null entries stay in the array but are left out of the drop-down.
                m_recentConnections = value ?? new ScConnectionInfo[0];
                m_recent.Items.Clear();
                foreach (ScConnectionInfo info in m_recentConnections)
                {
                    if (info != null)
                    {
                        m_recent.Items.Add(info);
                    }
                }
            }
        }

        /// <summary>The folder under which the scripts are got (into its "SourceControl" subfolder).</summary>
        public string DataDirectory { get; set; }

        /// <summary>The layout of the scripts in the repository.</summary>
        public DbTypeToFileNameMap Map
        {
            get { return m_map; }
        }

        #endregion

        #region methods

        private static void AddRow(TableLayoutPanel table, string caption, Control control)
        {
            table.RowCount++;
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, table.RowCount - 1);
            table.Controls.Add(control, 1, table.RowCount - 1);
        }

        private static TextBox AddTextRow(TableLayoutPanel table, string caption)
        {
            TextBox box = new TextBox { Dock = DockStyle.Fill };
            AddRow(table, caption, box);
            return box;
        }

        private void ShowConnection(ScConnectionInfo info)
        {
            m_type.Text = info.SourceControlType;
            m_server.Text = info.Server;
            m_repository.Text = info.Repository;
            m_branch.Text = info.Branch;
            m_projectPath.Text = info.ProjectPath;
            m_depot.Text = info.Depot;
            m_workspace.Text = info.Workspace;
            m_userName.Text = info.UserName;
            m_password.Text = info.Password;
            m_label.Text = info.Label;
        }

        private void Recent_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected; the fields are then left as they are.
            ScConnectionInfo info = m_recent.SelectedItem as ScConnectionInfo;
            if (info != null)
            {
                SelectedConnection = info;
            }
        }

        private void Mappings_Click(object sender, EventArgs e)
        {
            using (FolderMappings form = new FolderMappings(m_map, m_defaultMap, WorkingFolder))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // The dialog works on its own map; only on OK is its result copied into m_map.
                    m_map.InitFrom(form.Map);
                }
            }
        }

        private string WorkingFolder
        {
            // With no data directory, the connection's own working folder is kept. Otherwise the
            // scripts go to DataDirectory\SourceControl; for example, "C:\Data" gives
            // "C:\Data\SourceControl".
            get { return string.IsNullOrEmpty(DataDirectory) ? m_selected.WorkingFolder : Path.Combine(DataDirectory, WorkingFolderName); }
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // Only the system is required; every other field may be empty.
            if (string.IsNullOrEmpty(m_type.Text.Trim()))
            {
                MessageBox.Show(this, "Choose the source control system.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_selected.SourceControlType = m_type.Text.Trim();
            m_selected.IsNative = true;
            m_selected.Server = m_server.Text;
            m_selected.Repository = m_repository.Text;
            m_selected.Branch = m_branch.Text;
            m_selected.ProjectPath = m_projectPath.Text;
            m_selected.Depot = m_depot.Text;
            m_selected.Workspace = m_workspace.Text;
            m_selected.UserName = m_userName.Text;
            m_selected.Password = m_password.Text;
            // A hidden label is stored as empty, so a label carried over from a recent connection
            // is not kept.
            m_selected.Label = IsLabel ? m_label.Text : string.Empty;
            m_selected.WorkingFolder = WorkingFolder;

            // The new connection goes first. Older ones follow in their order, leaving out nulls
            // and any at the same location, up to 10 in all. For example, 12 older entries, one of
            // them at the same location, give the new one plus the first 9 others.
            List<ScConnectionInfo> recent = new List<ScConnectionInfo> { m_selected };
            foreach (ScConnectionInfo info in m_recentConnections)
            {
                if (info != null && recent.Count < MaxRecentConnections && !IsSameLocation(info, m_selected))
                {
                    recent.Add(info);
                }
            }
            m_recentConnections = recent.ToArray();
            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }

        private static bool IsSameLocation(ISCConnectionInfo a, ISCConnectionInfo b)
        {
            // Type, server, repository and project compare ignoring case; the branch is
            // case-sensitive. Login, depot, workspace and label are not compared, so a changed
            // login replaces the older entry.
            return string.Equals(a.SourceControlType, b.SourceControlType, StringComparison.OrdinalIgnoreCase)
                && string.Equals(a.Server, b.Server, StringComparison.OrdinalIgnoreCase)
                && string.Equals(a.Repository, b.Repository, StringComparison.OrdinalIgnoreCase)
                && string.Equals(a.Branch, b.Branch, StringComparison.Ordinal)
                && string.Equals(a.ProjectPath, b.ProjectPath, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
