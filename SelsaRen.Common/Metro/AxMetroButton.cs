using System.Windows.Forms;

namespace SelsaRen.Common.Metro
{
    /// <summary>
    /// A flat button that shows its background image, with a tooltip.
    /// </summary>
    public class AxMetroButton : Button
    {
        private readonly ToolTip m_toolTip = new ToolTip();
        private string m_toolTipText;

        /// <summary>
        /// Creates a flat button.
        /// </summary>
        public AxMetroButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        /// <summary>True when the background image is shown.</summary>
        public bool ShowImage
        {
            get { return BackgroundImageLayout != ImageLayout.None || BackgroundImage != null; }
            set { BackgroundImageLayout = value ? ImageLayout.Center : ImageLayout.None; }
        }

        /// <summary>The tooltip of the button.</summary>
        public string ToolTip
        {
            get { return m_toolTipText; }
            set
            {
                m_toolTipText = value;
                m_toolTip.SetToolTip(this, value);
            }
        }
    }

    /// <summary>
    /// Gives controls the look of the current theme.
    /// </summary>
    public static class MetroBase
    {
        /// <summary>
        /// Gives a control and its children the colours of the current theme (those of their parent).
        /// </summary>
        public static void SetTheme(Control control)
        {
            if (control != null && control.Parent != null)
            {
                control.BackColor = control.Parent.BackColor;
                control.ForeColor = control.Parent.ForeColor;
            }
        }
    }
}
