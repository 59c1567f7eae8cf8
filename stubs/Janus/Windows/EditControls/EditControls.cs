// Stand-in for the Janus WinForms controls (Janus.Windows.EditControls): a group box and a check box,
// built on the WinForms GroupBox and CheckBox, written from the callers.
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.EditControls
{
    /// <summary>The frame of a group box.</summary>
    public enum FrameStyle { Default, None, Etched, Flat, Top }

    /// <summary>A group box whose frame can be etched, flat or hidden.</summary>
    public class UIGroupBox : GroupBox
    {
        private FrameStyle m_frameStyle = FrameStyle.Default;

        /// <summary>Creates the group box.</summary>
        public UIGroupBox()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>The frame.</summary>
        public FrameStyle FrameStyle
        {
            get { return m_frameStyle; }
            set { m_frameStyle = value; Invalidate(); }
        }

        /// <summary>Draws the frame and caption.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_frameStyle == FrameStyle.Default)
            {
                base.OnPaint(e);
                return;
            }
            e.Graphics.Clear(BackColor);
            Size caption = TextRenderer.MeasureText(Text ?? string.Empty, Font);
            int top = string.IsNullOrEmpty(Text) ? 0 : caption.Height / 2;
            Rectangle frame = new Rectangle(0, top, Width - 1, Height - top - 1);
            switch (m_frameStyle)
            {
                case FrameStyle.Etched:
                    ControlPaint.DrawBorder3D(e.Graphics, frame, Border3DStyle.Etched);
                    break;
                case FrameStyle.Flat:
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, frame);
                    break;
                case FrameStyle.Top:
                    e.Graphics.DrawLine(SystemPens.ControlDark, 0, top, Width, top);
                    break;
            }
            if (!string.IsNullOrEmpty(Text))
            {
                Rectangle textBounds = new Rectangle(8, 0, caption.Width, caption.Height);
                using (Brush back = new SolidBrush(BackColor))
                {
                    e.Graphics.FillRectangle(back, textBounds);
                }
                TextRenderer.DrawText(e.Graphics, Text, Font, textBounds, ForeColor);
            }
        }
    }

    /// <summary>A check box.</summary>
    public class UICheckBox : CheckBox
    {
    }
}
