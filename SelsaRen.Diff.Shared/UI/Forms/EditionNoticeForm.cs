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
            // Laid out by hand: auto-sized forms with docked children collapse under mono.
            Label label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(420, 0), Location = new Point(12, 12) };
            Size textSize = label.GetPreferredSize(new Size(420, 0));
            int width = System.Math.Max(textSize.Width, 240);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(75, 23) };
            ok.Location = new Point(12 + width - ok.Width, 12 + textSize.Height + 12);
            ClientSize = new Size(width + 24, ok.Bottom + 12);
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
