using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls.Synchronize;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// The dialog of the pre-synchronization options: OK saves them into the options it was
    /// opened with.
    /// </summary>
    internal class PreSyncOptionsForm : Form
    {
        private readonly axPreSyncOptionsDetailed m_options = new axPreSyncOptionsDetailed();

        /// <summary>
        /// Edits the options of a database destination.
        /// </summary>
        public PreSyncOptionsForm(Engine.Options.Options options)
            : this()
        {
            m_options.LoadOptions(options);
        }

        /// <summary>
        /// Edits the options of a script folder or source control destination.
        /// </summary>
        public PreSyncOptionsForm(SynchronizationWizardOptions options)
            : this()
        {
            m_options.LoadOptions(options);
        }

        private PreSyncOptionsForm()
        {
            Text = "Pre-synchronization options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(520, 120);
            m_options.Dock = DockStyle.Fill;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button cancel = new Button { Text = GuiStrings.Cancel, DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = GuiStrings.Ok, DialogResult = DialogResult.OK };
            ok.Click += (sender, e) => m_options.SaveOptions();
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(m_options);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
