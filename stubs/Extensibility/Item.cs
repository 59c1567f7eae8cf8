// Stand-in for a menu item of the IDE wrapper host (SelsaRen.Common.Extensibility): the add-in builds
// its main menu and its Object Explorer menu from these, and the host shows them as WinForms menu items.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// A menu item, with its sub-items.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// A separator line.
        /// </summary>
        public static readonly Item SEPARATOR = new Item("-");

        private readonly Action<Item> m_onClick;

        /// <summary>
        /// Creates a menu item that runs the handler when clicked.
        /// </summary>
        public Item(string caption, Image image = null, Action<Item> onClick = null, string toolTip = "",
            bool isChecked = false, bool beginGroup = false, bool enabled = true)
        {
            Caption = caption;
            Image = image;
            m_onClick = onClick;
            ToolTip = toolTip;
            IsChecked = isChecked;
            BeginGroup = beginGroup;
            Enabled = enabled;
        }

        /// <summary>
        /// Occurs before the menu shows, so the add-in can set <see cref="Visible"/>; the sender is the item.
        /// </summary>
        public event Action<object, EventArgs> OnQueryStatus;

        /// <summary>
        /// Gets the caption.
        /// </summary>
        public string Caption { get; }

        /// <summary>
        /// Gets the picture.
        /// </summary>
        public Image Image { get; }

        /// <summary>
        /// Gets the tool tip.
        /// </summary>
        public string ToolTip { get; }

        /// <summary>
        /// Gets whether the item shows a check mark.
        /// </summary>
        public bool IsChecked { get; }

        /// <summary>
        /// Gets whether a separator stands before the item.
        /// </summary>
        public bool BeginGroup { get; }

        /// <summary>
        /// Gets whether the item can be clicked.
        /// </summary>
        public bool Enabled { get; }

        /// <summary>
        /// Gets or sets whether the item shows.
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Gets the sub-items.
        /// </summary>
        public List<Item> Items { get; } = new List<Item>();

        /// <summary>
        /// Asks the add-in for the item's state, then for that of its sub-items.
        /// </summary>
        internal void QueryStatus()
        {
            OnQueryStatus?.Invoke(this, EventArgs.Empty);
            Items.ForEach(i => i.QueryStatus());
        }

        /// <summary>
        /// Runs the item's handler.
        /// </summary>
        internal void Click()
        {
            m_onClick?.Invoke(this);
        }
    }
}
