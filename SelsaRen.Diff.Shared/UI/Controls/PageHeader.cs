using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls
{
    /// <summary>
    /// The title bar of an options page: its description in a larger font over a separator line.
    /// </summary>
    [ToolboxItem(true)]
    public class PageHeader : UserControl
    {
        private readonly Label m_description = new Label();

        public PageHeader()
        {
            m_description.Dock = DockStyle.Fill;
            m_description.TextAlign = ContentAlignment.MiddleLeft;
            m_description.Font = new Font(Font.FontFamily, Font.Size + 3, FontStyle.Regular);
            Controls.Add(m_description);
        }

        /// <summary>
        /// The text of the header.
        /// </summary>
        public string Description
        {
            get { return m_description.Text; }
            set { m_description.Text = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
        }
    }
}
