using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// The notice that a feature belongs to another edition than the one that runs.
    /// </summary>
    public class EditionNoticeForm : Form
    {
        /// <summary>
        /// Creates the notice with its text.
        /// </summary>
        public EditionNoticeForm(string title, string text)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);
            Label label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(420, 0), Dock = DockStyle.Top, Padding = new Padding(0, 0, 0, 12) };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(label);
            Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = ok;
        }

        /// <summary>
        /// Shows the notice that a feature is in the Professional edition.
        /// </summary>
        public static void Show(IWin32Window owner, string text)
        {
            ShowNotice(owner, strings.ProEdition, text);
        }

        /// <summary>
        /// Shows a notice and waits until the user closes it.
        /// </summary>
        internal static void ShowNotice(IWin32Window owner, string title, string text)
        {
            using (EditionNoticeForm form = new EditionNoticeForm(title, text))
            {
                form.ShowDialog(owner);
            }
        }
    }
}
