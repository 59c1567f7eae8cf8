using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SelsaRen.Diff.Ssms.SsmsLibrary
{
    /// <summary>
    /// A menu that the add-in adds to the context menu of an Object Explorer node: a root menu item
    /// with the add-in's items under it. The node's menu handler shows it through
    /// <see cref="GetMenuItems"/>.
    /// </summary>
    public class SsmsMenu : IWinformsMenuHandler
    {
        #region Fields

        private readonly ToolStripMenuItem rootMenuItem;
        private readonly bool breakBefore;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a menu for the context menu of a node type.
        /// </summary>
        /// <param name="name">Name of the menu.</param>
        /// <param name="text">Caption of the menu.</param>
        /// <param name="nodeType">Node type the menu is shown for.</param>
        /// <param name="breakBefore">Whether a separator is put before the menu.</param>
        /// <param name="image">Image of the menu.</param>
        /// <param name="shortcut">Shortcut keys of the menu.</param>
        public SsmsMenu(string name, string text, string nodeType, bool breakBefore, Image image, Keys shortcut)
        {
            Name = name;
            NodeType = nodeType;
            this.breakBefore = breakBefore;
            rootMenuItem = new ToolStripMenuItem(text, image) { Name = name, ShortcutKeys = shortcut };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the menu.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the node type the menu is shown for.
        /// </summary>
        public string NodeType { get; private set; }

        /// <summary>
        /// Gets or sets the node whose context menu holds the menu.
        /// </summary>
        public INodeInformation Parent { get; set; }

        /// <summary>
        /// Gets the root menu item, by the menu's name.
        /// </summary>
        public KeyValuePair<string, ToolStripMenuItem> RootMenuItem
        {
            get { return new KeyValuePair<string, ToolStripMenuItem>(Name, rootMenuItem); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds an item under the menu.
        /// </summary>
        /// <param name="name">Name of the item.</param>
        /// <param name="text">Caption of the item.</param>
        /// <param name="breakBefore">Whether a separator is put before the item.</param>
        /// <param name="image">Image of the item.</param>
        /// <param name="shortcut">Shortcut keys of the item.</param>
        /// <returns>The new item.</returns>
        public SsmsMenuItem AddNewMenuItem(string name, string text, bool breakBefore, Image image, Keys shortcut)
        {
            if (breakBefore && rootMenuItem.DropDownItems.Count > 0)
            {
                rootMenuItem.DropDownItems.Add(new ToolStripSeparator());
            }

            var menuItem = new SsmsMenuItem(this, name, text, image, shortcut);
            rootMenuItem.DropDownItems.Add(menuItem);
            return menuItem;
        }

        /// <summary>
        /// Gets the menu items the node's context menu shows: the root menu item, after a separator
        /// when the menu breaks before.
        /// </summary>
        public ToolStripItem[] GetMenuItems()
        {
            if (breakBefore)
            {
                return new ToolStripItem[] { new ToolStripSeparator(), rootMenuItem };
            }

            return new ToolStripItem[] { rootMenuItem };
        }

        #endregion
    }
}
