using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// The dialog that edits a comment (such as a project's description).
    /// </summary>
    public class CommentsForm : Form
    {
        private readonly TextBox m_text;

        /// <summary>
        /// Creates the dialog showing the comment to edit.
        /// </summary>
        public CommentsForm(string comments)
        {
            // Null comments show as an empty box. With AcceptsReturn, Enter starts a new line, and
            // no AcceptButton is set to compete with it.
            Text = "Description";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 220);
            m_text = new TextBox { Dock = DockStyle.Fill, Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Text = comments ?? string.Empty };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // The Fill box is added before the bottom panel. Docking lays out the last-added
            // control first, so the panel takes its strip and the box fills the rest.
            Controls.Add(m_text);
            Controls.Add(buttons);
            CancelButton = cancel;
        }

        /// <summary>The edited comment.</summary>
        public string Comments
        {
            // This is the text as it stands, whichever button closed the dialog, so check
            // DialogResult before using it.
            get { return m_text.Text; }
        }
    }
}
