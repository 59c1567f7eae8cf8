// Stand-in for the DevExpress WinForms suite (DevExpress.Utils.Menu): menu items shown through a
// WinForms ContextMenuStrip.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>A menu command.</summary>
    public class DXMenuItem
    {
        /// <summary>Creates an empty item.</summary>
        public DXMenuItem()
        {
        }

        /// <summary>Creates an item with a caption.</summary>
        public DXMenuItem(string caption)
        {
            Caption = caption;
        }

        /// <summary>Creates an item with a caption and a click handler.</summary>
        public DXMenuItem(string caption, EventHandler click) : this(caption)
        {
            if (click != null)
            {
                Click += click;
            }
        }

        /// <summary>Creates an item with a caption, a click handler and an image.</summary>
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click)
        {
            Image = image;
        }

        /// <summary>Raised when the item is clicked.</summary>
        public event EventHandler Click;

        /// <summary>The caption.</summary>
        public string Caption { get; set; }
        /// <summary>The image.</summary>
        public Image Image { get; set; }
        /// <summary>The image options.</summary>
        public DXMenuItemImageOptions ImageOptions { get; } = new DXMenuItemImageOptions();
        /// <summary>Whether a separator goes before the item.</summary>
        public bool BeginGroup { get; set; }
        /// <summary>Whether the item is enabled.</summary>
        public bool Enabled { get; set; } = true;
        /// <summary>Whether the item is shown.</summary>
        public bool Visible { get; set; } = true;
        /// <summary>User data.</summary>
        public object Tag { get; set; }
        /// <summary>Shortcut.</summary>
        public Shortcut Shortcut { get; set; }

        /// <summary>Raises Click.</summary>
        public virtual void GenerateClickEvent()
        {
            OnClick();
        }

        /// <summary>Raises Click.</summary>
        protected virtual void OnClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The WinForms item that shows this one.</summary>
        internal virtual ToolStripItem CreateToolStripItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Caption, Image ?? ImageOptions.Image) { Enabled = Enabled, Visible = Visible, Tag = this };
            item.Click += (s, e) => OnClick();
            return item;
        }
    }

    /// <summary>Image settings of a menu item.</summary>
    public class DXMenuItemImageOptions
    {
        /// <summary>The image.</summary>
        public Image Image { get; set; }
        /// <summary>The SVG image (kept as given).</summary>
        public object SvgImage { get; set; }
    }

    /// <summary>A menu item with a check mark.</summary>
    public class DXMenuCheckItem : DXMenuItem
    {
        /// <summary>Creates an item.</summary>
        public DXMenuCheckItem()
        {
        }

        /// <summary>Creates an item with a caption and a state.</summary>
        public DXMenuCheckItem(string caption, bool check) : base(caption)
        {
            Checked = check;
        }

        /// <summary>Creates an item with a caption, a state, an image and a handler of CheckedChanged.</summary>
        public DXMenuCheckItem(string caption, bool check, Image image, EventHandler checkedChanged) : this(caption, check)
        {
            Image = image;
            if (checkedChanged != null)
            {
                CheckedChanged += checkedChanged;
            }
        }

        /// <summary>Raised when the check changes.</summary>
        public event EventHandler CheckedChanged;

        /// <summary>Whether the item is checked.</summary>
        public bool Checked { get; set; }

        /// <summary>Toggles the check and raises the events.</summary>
        protected override void OnClick()
        {
            Checked = !Checked;
            CheckedChanged?.Invoke(this, EventArgs.Empty);
            base.OnClick();
        }

        internal override ToolStripItem CreateToolStripItem()
        {
            ToolStripMenuItem item = (ToolStripMenuItem)base.CreateToolStripItem();
            item.Checked = Checked;
            return item;
        }
    }

    /// <summary>The items of a menu.</summary>
    public class DXMenuItemCollection : List<DXMenuItem>
    {
        /// <summary>Adds an item and returns it.</summary>
        public new DXMenuItem Add(DXMenuItem item)
        {
            base.Add(item);
            return item;
        }
    }

    /// <summary>A menu item with sub items.</summary>
    public class DXSubMenuItem : DXMenuItem
    {
        /// <summary>Creates an item.</summary>
        public DXSubMenuItem()
        {
        }

        /// <summary>Creates an item with a caption.</summary>
        public DXSubMenuItem(string caption) : base(caption)
        {
        }

        /// <summary>Raised before the sub items show.</summary>
        public event EventHandler BeforePopup;

        /// <summary>The sub items.</summary>
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

        internal override ToolStripItem CreateToolStripItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Caption, Image ?? ImageOptions.Image) { Enabled = Enabled, Visible = Visible, Tag = this };
            item.DropDownOpening += (s, e) =>
            {
                BeforePopup?.Invoke(this, EventArgs.Empty);
                item.DropDownItems.Clear();
                DXPopupMenu.Fill(item.DropDownItems, Items);
            };
            DXPopupMenu.Fill(item.DropDownItems, Items);
            return item;
        }
    }

    /// <summary>A pop-up menu.</summary>
    public class DXPopupMenu : DXSubMenuItem
    {
        /// <summary>Creates a menu.</summary>
        public DXPopupMenu()
        {
        }

        /// <summary>Creates a menu with a close handler.</summary>
        public DXPopupMenu(EventHandler closeUp)
        {
            if (closeUp != null)
            {
                CloseUp += closeUp;
            }
        }

        /// <summary>Raised when the menu closes.</summary>
        public event EventHandler CloseUp;

        /// <summary>Shows the menu at a point of a control.</summary>
        public void ShowPopup(Control control, Point point)
        {
            ContextMenuStrip strip = new ContextMenuStrip();
            Fill(strip.Items, Items);
            strip.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            strip.Show(control, point);
        }

        /// <summary>Adds the WinForms items for menu items.</summary>
        internal static void Fill(ToolStripItemCollection target, IEnumerable<DXMenuItem> items)
        {
            foreach (DXMenuItem item in items)
            {
                if (item.BeginGroup && target.Count > 0)
                {
                    target.Add(new ToolStripSeparator());
                }
                target.Add(item.CreateToolStripItem());
            }
        }
    }
}
