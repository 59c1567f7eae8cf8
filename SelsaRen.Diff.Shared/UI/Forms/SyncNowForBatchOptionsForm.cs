using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls.Synchronize;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// The backup settings of a batch that synchronizes at once: OK stores them in the current
    /// project's options and gives the backup switch of the batch.
    /// </summary>
    internal class SyncNowForBatchOptionsForm : Form
    {
        private readonly AxTransactionAndBackup m_backup = new AxTransactionAndBackup();

        public SyncNowForBatchOptionsForm()
        {
            Text = "Synchronization options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(480, 200);
            m_backup.Dock = DockStyle.Fill;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button cancel = new Button { Text = GuiStrings.Cancel, DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = GuiStrings.Ok, DialogResult = DialogResult.OK };
            ok.Click += (sender, e) =>
            {
                m_backup.SaveOptions();
                Backup = Commons.Backup;
            };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(m_backup);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The backup switch chosen (empty for no backup); set when the dialog is closed with OK.
        /// </summary>
        public string Backup { get; private set; }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            m_backup.LoadOptions();
        }
    }
}
