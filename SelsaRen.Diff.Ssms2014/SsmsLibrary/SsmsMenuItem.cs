using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SelsaRen.Diff.Ssms.SsmsLibrary
{
    /// <summary>
    /// An item of a <see cref="SsmsMenu"/>. A click is handed to
    /// <see cref="SsmsManager.MenuItemClicked"/> with the context of the menu's node.
    /// </summary>
    public class SsmsMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// Creates an item of a menu.
        /// </summary>
        /// <param name="parentMenu">The menu that holds the item.</param>
        /// <param name="name">Name of the item.</param>
        /// <param name="text">Caption of the item.</param>
        /// <param name="image">Image of the item.</param>
        /// <param name="shortcut">Shortcut keys of the item.</param>
        public SsmsMenuItem(SsmsMenu parentMenu, string name, string text, Image image, Keys shortcut)
            : base(text, image)
        {
            ParentMenu = parentMenu;
            Name = name;
            ShortcutKeys = shortcut;
        }

        /// <summary>
        /// Gets the menu that holds the item.
        /// </summary>
        public SsmsMenu ParentMenu { get; private set; }

        /// <summary>
        /// Gets the node type of the menu that holds the item.
        /// </summary>
        public string NodeType
        {
            get { return ParentMenu.NodeType; }
        }

        /// <summary>
        /// Raises the click and hands it to the add-in with the context of the menu's node.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            INodeInformation node = ParentMenu.Parent;
            SsmsManager.MenuItemClicked(this, new SsmsMenuClickEventArgs(this, new SsmsNodeContext(node.Context, node.Connection)));
        }
    }
}
