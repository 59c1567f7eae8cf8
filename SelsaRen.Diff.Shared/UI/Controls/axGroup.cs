using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls
{
    /// <summary>
    /// A group of options under a caption: the options (or groups) added to it stand one under the
    /// other, and loading, saving and resetting the group does it for each of them.
    /// </summary>
    public class axGroup : axOption
    {
        private readonly Label m_header;
        private readonly List<axOption> m_options = new List<axOption>();
        private Point m_headerOffset;
        private Point m_startOffset;

        /// <summary>
        /// Creates an empty group with a caption.
        /// </summary>
        public axGroup(string caption)
        {
            m_header = new Label { Text = caption, AutoSize = true };
            m_header.Font = new Font(m_header.Font, FontStyle.Bold);
            Controls.Add(m_header);
            LayoutOptions();
        }

        /// <summary>
        /// Adds an option (or a group) below the last one.
        /// </summary>
        public void Add(axOption option)
        {
            m_options.Add(option);
            Controls.Add(option);
            // A group inside grows as its options are added, and this group follows.
            option.SizeChanged += (s, e) => LayoutOptions();
            LayoutOptions();
        }

        /// <summary>
        /// Moves the caption by <paramref name="headerOffset"/> and the first option by
        /// <paramref name="startOffset"/> from their places.
        /// </summary>
        public void OffsetHeaderAndStartingLocation(Point headerOffset, Point startOffset)
        {
            m_headerOffset = headerOffset;
            m_startOffset = startOffset;
            LayoutOptions();
        }

        /// <summary>Loads every option of the group.</summary>
        public override void LoadOptions(bool dontChangeDirty)
        {
            foreach (axOption option in m_options)
            {
                option.LoadOptions(dontChangeDirty);
            }
        }

        /// <summary>Saves every option of the group.</summary>
        public override void SaveOptions()
        {
            foreach (axOption option in m_options)
            {
                option.SaveOptions();
            }
        }

        /// <summary>Resets every option of the group.</summary>
        public override void SetDefault()
        {
            foreach (axOption option in m_options)
            {
                option.SetDefault();
            }
        }

        /// <summary>
        /// Lays the options out again for the new width.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutOptions();
        }

        /// <summary>
        /// Puts the caption at the top and the options under it, each as wide as the group; the group
        /// is as high as its content.
        /// </summary>
        private void LayoutOptions()
        {
            if (m_header == null)
            {
                return;
            }
            m_header.Location = new Point(3 + m_headerOffset.X, 3 + m_headerOffset.Y);
            int x = 12 + m_startOffset.X;
            int y = m_header.Bottom + 3 + m_startOffset.Y;
            foreach (axOption option in m_options)
            {
                option.SetBounds(x, y, System.Math.Max(0, ClientSize.Width - x), option.Height);
                y = option.Bottom;
            }
            if (Height != y + 3)
            {
                Height = y + 3;
            }
        }
    }
}
