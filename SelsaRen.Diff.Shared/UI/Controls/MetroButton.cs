using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Diff.Shared.UI.Controls
{
    /// <summary>
    /// A flat button with an image above its caption that shows a checked (selected) state; the
    /// screens use it as a toggle or radio choice and set Checked themselves.
    /// </summary>
    [ToolboxItem(true)]
    public class MetroButton : XtraUserControl
    {
        #region Fields
        private readonly Panel m_gallery = new Panel();
        private readonly PictureBox m_picture = new PictureBox();
        private readonly Label m_caption = new Label();
        private readonly ToolTip m_toolTip = new ToolTip();
        private bool m_checked;
        private bool m_hover;
        #endregion

        #region Constructor
        public MetroButton()
        {
            m_picture.SizeMode = PictureBoxSizeMode.CenterImage;
            m_picture.Dock = DockStyle.Fill;
            m_caption.Dock = DockStyle.Bottom;
            m_caption.TextAlign = ContentAlignment.MiddleCenter;
            m_caption.AutoSize = false;
            m_caption.Visible = false;
            m_gallery.Dock = DockStyle.Fill;
            m_gallery.Controls.Add(m_picture);
            m_gallery.Controls.Add(m_caption);
            Controls.Add(m_gallery);

            foreach (Control part in new Control[] { m_gallery, m_picture, m_caption })
            {
                part.Click += (sender, e) => OnClick(e);
                part.MouseEnter += (sender, e) => SetHover(true);
                part.MouseLeave += (sender, e) => SetHover(false);
            }
            Cursor = Cursors.Hand;
            UpdateLook();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The image shown on the button.
        /// </summary>
        public Image Image
        {
            get { return m_picture.Image; }
            set { m_picture.Image = value; }
        }

        /// <summary>
        /// The text under the image; an empty caption shows the image alone.
        /// </summary>
        public string Caption
        {
            get { return m_caption.Text; }
            set
            {
                m_caption.Text = value;
                m_caption.Visible = !string.IsNullOrEmpty(value);
                m_caption.Height = m_caption.Visible ? m_caption.PreferredHeight + 4 : 0;
            }
        }

        /// <summary>
        /// The selected state, drawn with the highlight color.
        /// </summary>
        [DefaultValue(false)]
        public bool Checked
        {
            get { return m_checked; }
            set
            {
                m_checked = value;
                UpdateLook();
            }
        }

        /// <summary>
        /// The surface of the button, whose background the screens may color.
        /// </summary>
        [Browsable(false)]
        public Control MetroGalleryControl
        {
            get { return m_gallery; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the tooltip shown over the button.
        /// </summary>
        public void SetTooltip(string text)
        {
            foreach (Control part in new Control[] { this, m_gallery, m_picture, m_caption })
            {
                m_toolTip.SetToolTip(part, text);
            }
        }

        private void SetHover(bool hover)
        {
            m_hover = hover;
            UpdateLook();
        }

        private void UpdateLook()
        {
            m_gallery.BackColor = m_checked ? SystemColors.GradientInactiveCaption
                : (m_hover ? SystemColors.ControlLight : Color.Transparent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
