using System;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.UI.Options;

namespace SelsaRen.Diff.Shared.UI.Controls
{
    /// <summary>
    /// The difference viewer page of the options: the external viewer started by "view
    /// differences" with its arguments, and the font of the built-in viewer.
    /// </summary>
    public class AxDifferencesViewer : AxDiffUserControl
    {
        #region Fields
        /// <summary>
        /// Stored when the argument line is left blank or holds only white space.
        /// </summary>
        private const string DefaultArguments = "{filepath1} {filepath2} {objectname1} {objectname2}";

        private readonly TextBox m_executable = new TextBox();
        private readonly Button m_browse = new Button();
        private readonly TextBox m_arguments = new TextBox();
        private readonly CheckBox m_showInContextMenu = new CheckBox();
        private readonly TextBox m_fontName = new TextBox();
        private readonly NumericUpDown m_fontSize = new NumericUpDown();
        #endregion

        #region Constructor
        public AxDifferencesViewer()
        {
            // Three columns: an auto-sized caption, an editor that takes all remaining width, and
            // an auto-sized slot for an extra control such as the browse button.
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, AutoSize = true };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            m_browse.Text = "...";
            m_browse.Width = 30;
            m_browse.Click += Browse_Click;
            m_showInContextMenu.Text = "Show the external viewer in the context menu";
            m_showInContextMenu.AutoSize = true;
            // NumericUpDown throws when Value is set outside Minimum..Maximum, which is why
            // LoadOptions clamps the stored size into this range.
            m_fontSize.Minimum = 6;
            m_fontSize.Maximum = 72;

            AddRow(table, "Viewer", m_executable, m_browse);
            AddRow(table, "Arguments", m_arguments, null);
            AddRow(table, "Font", m_fontName, null);
            AddRow(table, "Font size", m_fontSize, null);
            // The check box goes on its own row after the four editor rows and spans all three
            // columns. RowCount is raised only after it has been placed.
            table.Controls.Add(m_showInContextMenu, 0, table.RowCount);
            table.SetColumnSpan(m_showInContextMenu, 3);
            table.RowCount++;
            Controls.Add(table);
        }
        #endregion

        #region Methods
        private static void AddRow(TableLayoutPanel table, string caption, Control editor, Control extra)
        {
            // The postfix increment returns the old count, so row is the index of the new row and
            // RowCount grows by one.
            int row = table.RowCount++;
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            editor.Dock = DockStyle.Fill;
            table.Controls.Add(editor, 1, row);
            if (extra != null)
            {
                table.Controls.Add(extra, 2, row);
            }
        }

        /// <summary>
        /// Shows the current viewer options.
        /// </summary>
        public void LoadOptions()
        {
            GuiOptions options = GuiOptions.Instance;
            m_executable.Text = options.DiffViewerExecutable;
            m_arguments.Text = options.DiffViewerArguments;
            m_showInContextMenu.Checked = options.ShowExternalViewerInContextMenu;
            m_fontName.Text = options.DiffViewerFontName;
            // A stored size outside 6–72 is clamped before display, e.g. 100 shows as 72 and 0 as
            // 6. Saving then writes back the clamped value.
            m_fontSize.Value = Math.Max(m_fontSize.Minimum, Math.Min(m_fontSize.Maximum, options.DiffViewerFontSize));
        }

        /// <summary>
        /// Writes the shown values into the options; an empty argument line takes the default one.
        /// </summary>
        public void SaveOptions()
        {
            GuiOptions options = GuiOptions.Instance;
            // The path is saved as typed, without checking that the file exists.
            options.DiffViewerExecutable = m_executable.Text;
            // A blank or white-space-only line is saved as the default arguments, never as an
            // empty string.
            options.DiffViewerArguments = string.IsNullOrWhiteSpace(m_arguments.Text) ? DefaultArguments : m_arguments.Text;
            options.ShowExternalViewerInContextMenu = m_showInContextMenu.Checked;
            options.DiffViewerFontName = m_fontName.Text;
            options.DiffViewerFontSize = (int)m_fontSize.Value;
        }

        private void Browse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Programs (*.exe)|*.exe|All files (*.*)|*.*";
                // The dialog starts in the current viewer's folder only when the text names an
                // existing file; otherwise it uses its own default folder.
                if (File.Exists(m_executable.Text))
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(m_executable.Text);
                }
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_executable.Text = dialog.FileName;
                }
            }
        }
        #endregion
    }
}
