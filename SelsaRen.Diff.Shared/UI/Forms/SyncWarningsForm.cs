using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Engine.Comments;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls.Synchronize;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// Shown before a synchronization that has high priority warnings: the warnings of the current
    /// project, with OK to go on and Cancel to stop.
    /// </summary>
    internal class SyncWarningsForm : Form
    {
        private readonly axWarningGrid m_warnings = new axWarningGrid();

        public SyncWarningsForm()
        {
            Text = "Synchronization warnings";
            StartPosition = FormStartPosition.CenterParent;
            // The dialog has no minimize button and no taskbar entry.
            MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(640, 420);

            Label question = new Label
            {
                Dock = DockStyle.Top,
                Height = 36,
                Text = "The synchronization has high priority warnings. Do you want to synchronize anyway?",
                TextAlign = ContentAlignment.MiddleLeft,
                Padding = new Padding(8, 0, 0, 0)
            };
            m_warnings.Dock = DockStyle.Fill;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            // Each button's DialogResult closes the modal form with that result, so no click
            // handlers are needed.
            Button cancel = new Button { Text = GuiStrings.Cancel, DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = GuiStrings.Ok, DialogResult = DialogResult.OK };
            // With RightToLeft flow the first button added is the rightmost, so Cancel sits to the
            // right of OK.
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // The Fill grid is added first so it is docked last and gets only the space the label
            // and button row leave.
            Controls.Add(m_warnings);
            Controls.Add(question);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Only high priority warnings are listed, which matches the question shown above the
            // grid.
            m_warnings.LoadWarnings(WarningPriority.High);
            m_warnings.ExpandGroups();
        }
    }
}
