using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Diff.Ssms.SsmsLibrary
{
    /// <summary>
    /// Describes an item of a <see cref="SsmsMenu"/>: its name, caption and image.
    /// </summary>
    public struct SsmsMenuItemDescription
    {
        /// <summary>
        /// Gets or sets the name of the item.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the caption of the item; a click is dispatched by it.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets whether a separator is put before the item.
        /// </summary>
        public bool BreakBefore { get; set; }

        /// <summary>
        /// Gets or sets the image of the item.
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Gets or sets the shortcut keys of the item.
        /// </summary>
        public Keys Shortcut { get; set; }
    }
}
