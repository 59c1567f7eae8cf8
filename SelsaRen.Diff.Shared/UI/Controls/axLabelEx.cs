using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls
{
    /// <summary>
    /// A section caption of an options page, with an optional information tip beside it.
    /// </summary>
    [ToolboxItem(true)]
    public class axLabelEx : UserControl
    {
        private readonly Label m_header = new Label();
        private readonly axInfoTip m_infoTip = new axInfoTip();

        public axLabelEx()
        {
            m_header.AutoSize = true;
            m_header.Font = new Font(Font, FontStyle.Bold);
            m_header.Dock = DockStyle.Left;
            m_infoTip.Dock = DockStyle.Left;
            m_infoTip.Visible = false;
            Controls.Add(m_infoTip);
            Controls.Add(m_header);
        }

        /// <summary>
        /// The caption text.
        /// </summary>
        public string Header
        {
            get { return m_header.Text; }
            set { m_header.Text = value; }
        }

        /// <summary>
        /// The title of the information tip.
        /// </summary>
        public string InfoText
        {
            get { return m_infoTip.TooltipTitle; }
            set { m_infoTip.TooltipTitle = value; }
        }

        /// <summary>
        /// The text of the information tip.
        /// </summary>
        public string InfoDescription
        {
            get { return m_infoTip.TooltipText; }
            set { m_infoTip.TooltipText = value; }
        }

        /// <summary>
        /// Whether the information tip is shown.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowInfoTip
        {
            get { return m_infoTip.Visible; }
            set { m_infoTip.Visible = value; }
        }
    }
}
