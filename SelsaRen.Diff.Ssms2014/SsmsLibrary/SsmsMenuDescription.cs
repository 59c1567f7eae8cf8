using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Diff.Ssms.SsmsLibrary
{
    /// <summary>
    /// Describes a menu that is added to the context menu of an Object Explorer node: its name,
    /// caption and image, the node type it belongs to and the items under it.
    /// </summary>
    public struct SsmsMenuDescription
    {
        /// <summary>
        /// Gets or sets the name of the menu; the node's context menu holds one menu of a name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the caption of the menu.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the Object Explorer node type the menu is shown for.
        /// </summary>
        public string NodeType { get; set; }

        /// <summary>
        /// Gets or sets whether a separator is put before the menu.
        /// </summary>
        public bool BreakBefore { get; set; }

        /// <summary>
        /// Gets or sets the image of the menu.
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Gets or sets the shortcut keys of the menu.
        /// </summary>
        public Keys Shortcut { get; set; }

        /// <summary>
        /// Gets or sets the items under the menu.
        /// </summary>
        public List<SsmsMenuItemDescription> MenuItemDescriptions { get; set; }
    }
}
