using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// Creates a new database on the server of the connection: its name and collation; the
    /// files are the server's defaults. The new database becomes the connection's database.
    /// </summary>
    internal class NewDatabaseForm : Form
    {
        #region Fields
        private readonly TextBox m_name = new TextBox();
        private readonly ComboBox m_collation = new ComboBox();
        #endregion

        #region Constructor
        public NewDatabaseForm()
        {
            Text = "New database";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(380, 130);

            // DropDown style also accepts a collation typed in that is not in the list.
            m_collation.DropDownStyle = ComboBoxStyle.DropDown;
            m_collation.Items.AddRange(Collations.Get());
            m_collation.Text = Collations.DefaultCollation;

            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            table.Controls.Add(new Label { Text = "Database name", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            table.Controls.Add(m_name, 1, 0);
            table.Controls.Add(new Label { Text = "Collation", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            table.Controls.Add(m_collation, 1, 1);
            m_name.Dock = m_collation.Dock = DockStyle.Fill;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button cancel = new Button { Text = GuiStrings.Cancel, DialogResult = DialogResult.Cancel };
            // No DialogResult here, so a failed creation leaves the dialog open; it closes with OK
            // only after success.
            Button create = new Button { Text = GuiStrings.Ok };
            create.Click += Create_Click;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(create);
            // The table goes in first so it fills what the bottom button row leaves.
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = create;
            CancelButton = cancel;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The connection the database is created on; it gets the new database's name.
        /// </summary>
        public MsSQLConnectionInfo DbInfo { get; set; }
        #endregion

        private void Create_Click(object sender, EventArgs e)
        {
            string name = m_name.Text.Trim();
            // A blank name or a missing connection does nothing and keeps the dialog open.
            if (name.Length == 0 || DbInfo == null)
            {
                return;
            }
            string message;
            bool created;
            try
            {
                SQLDatabase database = new SQLDatabase(DbInfo) { DatabaseName = name, Collation = m_collation.Text.Trim() };
                created = database.CreateDatabase(out message);
            }
            catch (Exception ex)
            {
                // A thrown error is shown the same way as a failure message from CreateDatabase.
                created = false;
                message = ex.Message;
            }
            if (!created)
            {
                MetroMessage.Warning(this, message, MessageBoxButtons.OK);
                return;
            }
            // The connection is pointed at the new database only once it exists.
            DbInfo.DatabaseName = name;
            DialogResult = DialogResult.OK;
        }
    }
}
