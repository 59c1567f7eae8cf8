// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars): bar items, their links, pop-up
// menus and the bar manager, written from the callers. Every link of an item is shown as a WinForms
// ToolStrip item, and clicking it raises the item's ItemClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    /// <summary>Whether an item shows.</summary>
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    /// <summary>How a button item behaves.</summary>
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

    /// <summary>How a menu draws its items.</summary>
    public enum MenuDrawMode { Default, SmallImagesText, LargeImagesText, LargeImagesTextDescription }

    /// <summary>Where a link sits in a bar.</summary>
    public enum BarItemLinkAlignment { Default, Left, Right }

    /// <summary>What a link shows.</summary>
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

    /// <summary>Image settings of a bar item.</summary>
    public class BarItemImageOptions
    {
        private readonly BarItem m_owner;
        private Image m_image;
        private Image m_largeImage;

        internal BarItemImageOptions(BarItem owner)
        {
            m_owner = owner;
        }

        /// <summary>The small image.</summary>
        public Image Image { get { return m_image; } set { m_image = value; m_owner.UpdateLinks(); } }
        /// <summary>The large image.</summary>
        public Image LargeImage { get { return m_largeImage; } set { m_largeImage = value; m_owner.UpdateLinks(); } }
        /// <summary>The image index.</summary>
        public int ImageIndex { get; set; } = -1;
        /// <summary>The large image index.</summary>
        public int LargeImageIndex { get; set; } = -1;
        /// <summary>The SVG image (kept as given).</summary>
        public object SvgImage { get; set; }
        /// <summary>Whether the image is shown in menus (kept as given).</summary>
        public bool AllowGlyphSkinning { get; set; }
    }

    /// <summary>A command shown in bars, menus and the ribbon.</summary>
    [DefaultEvent("ItemClick")]
    public class BarItem : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        private string m_caption = string.Empty;
        private bool m_enabled = true;
        private BarItemVisibility m_visibility;
        private SuperToolTip m_superTip;
        private string m_hint;

        /// <summary>Creates an item.</summary>
        public BarItem()
        {
            ImageOptions = new BarItemImageOptions(this);
        }

        /// <summary>Raised when a link of the item is clicked.</summary>
        public event ItemClickEventHandler ItemClick;
        /// <summary>Raised when a link is pressed.</summary>
        public event ItemClickEventHandler ItemPress;
        /// <summary>Raised when a link is double-clicked.</summary>
        public event ItemClickEventHandler ItemDoubleClick;

        /// <summary>The links that show the item.</summary>
        public BarItemLinkCollection Links { get; } = new BarItemLinkCollection(null);
        /// <summary>Image settings.</summary>
        public BarItemImageOptions ImageOptions { get; private set; }
        /// <summary>The item id.</summary>
        public int Id { get; set; }
        /// <summary>The name.</summary>
        public string Name { get; set; }
        /// <summary>The category (kept as given).</summary>
        public object Category { get; set; }
        /// <summary>The description (shown in large menus).</summary>
        public string Description { get; set; }
        /// <summary>User data.</summary>
        public object Tag { get; set; }
        /// <summary>The bar manager.</summary>
        public BarManager Manager { get; set; }
        /// <summary>Ribbon styles (kept as given).</summary>
        public Ribbon.RibbonItemStyles RibbonStyle { get; set; }
        /// <summary>What a link shows.</summary>
        public BarItemPaintStyle PaintStyle { get; set; }
        /// <summary>Where the item sits in a bar.</summary>
        public BarItemLinkAlignment Alignment { get; set; }
        /// <summary>Shortcut keys (kept as given).</summary>
        public BarShortcut ItemShortcut { get; set; }
        /// <summary>Appearance of the item (kept as given).</summary>
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();
        /// <summary>The width of a text item (kept as given).</summary>
        public int SmallWithTextWidth { get; set; }
        /// <summary>Whether only the content shows (kept as given).</summary>
        public bool ContentVisible { get; set; } = true;
        /// <summary>Whether the item can be customized (kept as given).</summary>
        public bool AllowRightClickInMenu { get; set; } = true;

        /// <summary>The small image.</summary>
        public Image Glyph { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }
        /// <summary>The large image.</summary>
        public Image LargeGlyph { get { return ImageOptions.LargeImage; } set { ImageOptions.LargeImage = value; } }

        /// <summary>The caption.</summary>
        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value ?? string.Empty; UpdateLinks(); }
        }

        /// <summary>Whether the item can be clicked.</summary>
        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; UpdateLinks(); }
        }

        /// <summary>Whether the item shows.</summary>
        public BarItemVisibility Visibility
        {
            get { return m_visibility; }
            set { m_visibility = value; UpdateLinks(); }
        }

        /// <summary>The super tool tip (shown as text).</summary>
        public SuperToolTip SuperTip
        {
            get { return m_superTip; }
            set { m_superTip = value; UpdateLinks(); }
        }

        /// <summary>The plain tool tip.</summary>
        public string Hint
        {
            get { return m_hint; }
            set { m_hint = value; UpdateLinks(); }
        }

        /// <summary>Whether the item shows now.</summary>
        internal bool IsVisible => m_visibility == BarItemVisibility.Always || m_visibility == BarItemVisibility.OnlyInRuntime;

        /// <summary>Clicks the item.</summary>
        public virtual void PerformClick()
        {
            OnClick(Links.Count > 0 ? Links[0] : null);
        }

        /// <summary>Clicks the item through a link.</summary>
        public void PerformClick(BarItemLink link)
        {
            OnClick(link);
        }

        /// <summary>Reacts to a click and raises ItemClick.</summary>
        protected internal virtual void OnClick(BarItemLink link)
        {
            ItemClickEventArgs args = new ItemClickEventArgs(this, link);
            ItemPress?.Invoke(this, args);
            ItemClick?.Invoke(this, args);
            Manager?.RaiseItemClick(args);
        }

        /// <summary>Raises ItemDoubleClick.</summary>
        protected internal void OnDoubleClick(BarItemLink link)
        {
            ItemDoubleClick?.Invoke(this, new ItemClickEventArgs(this, link));
        }

        /// <summary>Brings all links up to date with the item.</summary>
        internal void UpdateLinks()
        {
            foreach (BarItemLink link in Links)
            {
                link.Update();
            }
        }

        /// <summary>Creates the WinForms item of a link.</summary>
        internal virtual ToolStripItem CreateToolStripItem(BarItemLink link, bool large)
        {
            ToolStripButton button = new ToolStripButton();
            button.Click += (s, e) => OnClick(link);
            button.DoubleClick += (s, e) => OnDoubleClick(link);
            return button;
        }

        /// <summary>Updates the WinForms item of a link.</summary>
        internal virtual void UpdateToolStripItem(ToolStripItem item, BarItemLink link, bool large, bool inMenu)
        {
            item.Text = m_caption;
            Image image = large && ImageOptions.LargeImage != null ? ImageOptions.LargeImage : ImageOptions.Image ?? ImageOptions.LargeImage;
            item.Image = image;
            item.ImageScaling = inMenu ? ToolStripItemImageScaling.SizeToFit : ToolStripItemImageScaling.None;
            if (!inMenu)
            {
                item.DisplayStyle = image == null || PaintStyle == BarItemPaintStyle.Caption ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
                item.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
                item.Alignment = Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            }
            item.Enabled = m_enabled;
            item.Visible = IsVisible && link.Visible;
            item.ToolTipText = m_superTip != null ? m_superTip.ToString() : m_hint;
        }
    }

    /// <summary>Shortcut keys of an item.</summary>
    public class BarShortcut
    {
        /// <summary>Creates a shortcut.</summary>
        public BarShortcut(Keys key)
        {
            Key = key;
        }

        /// <summary>The keys.</summary>
        public Keys Key { get; private set; }
    }

    /// <summary>Appearances of an item (kept as given).</summary>
    public class BarItemAppearances
    {
        /// <summary>Normal appearance.</summary>
        public AppearanceObject Normal { get; } = new AppearanceObject();
        /// <summary>Hovered appearance.</summary>
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        /// <summary>Pressed appearance.</summary>
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        /// <summary>Disabled appearance.</summary>
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }

    /// <summary>A button item.</summary>
    public class BarButtonItem : BarItem
    {
        private bool m_down;

        /// <summary>Creates an item.</summary>
        public BarButtonItem()
        {
        }

        /// <summary>Creates an item of a manager with a caption.</summary>
        public BarButtonItem(BarManager manager, string caption)
        {
            Caption = caption;
            manager?.Items.Add(this);
        }

        /// <summary>Creates an item of a manager with a caption and an image of the manager's images.</summary>
        public BarButtonItem(BarManager manager, string caption, int imageIndex) : this(manager, caption)
        {
            ImageOptions.ImageIndex = imageIndex;
            ImageOptions.Image = Utils.ImageListHelper.GetImage(manager?.Images, imageIndex);
        }

        /// <summary>How the button behaves.</summary>
        public BarButtonStyle ButtonStyle { get; set; }
        /// <summary>The drop-down menu.</summary>
        public PopupControl DropDownControl { get; set; }
        /// <summary>Whether the drop-down opens on click.</summary>
        public bool ActAsDropDown { get; set; }
        /// <summary>Whether a check button may be released.</summary>
        public bool AllowAllUp { get; set; }
        /// <summary>Whether a drop-down is allowed.</summary>
        public bool DropDownEnabled { get; set; } = true;
        /// <summary>Whether a click closes the sub menu (kept as given).</summary>
        public bool CloseSubMenuOnClick { get; set; } = true;
        /// <summary>Check buttons of one index act as radio buttons.</summary>
        public int GroupIndex { get; set; }

        /// <summary>Whether a check button is pressed.</summary>
        public bool Down
        {
            get { return m_down; }
            set { m_down = value; UpdateLinks(); }
        }

        /// <summary>Toggles a check button, then raises ItemClick.</summary>
        protected internal override void OnClick(BarItemLink link)
        {
            if (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown)
            {
                Down = AllowAllUp || GroupIndex == 0 ? !Down : true;
            }
            if (ActAsDropDown && DropDownControl is PopupMenu menu)
            {
                menu.ShowPopup(Cursor.Position);
                return;
            }
            base.OnClick(link);
        }

        internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool large)
        {
            if ((ButtonStyle == BarButtonStyle.DropDown || ButtonStyle == BarButtonStyle.CheckDropDown) && DropDownControl is PopupMenu menu)
            {
                ToolStripSplitButton split = new ToolStripSplitButton();
                split.ButtonClick += (s, e) => OnClick(link);
                split.DropDownOpening += (s, e) =>
                {
                    split.DropDownItems.Clear();
                    menu.FillItems(split.DropDownItems);
                };
                split.DropDownItems.Add(new ToolStripMenuItem(" "));
                return split;
            }
            return base.CreateToolStripItem(link, large);
        }

        internal override void UpdateToolStripItem(ToolStripItem item, BarItemLink link, bool large, bool inMenu)
        {
            base.UpdateToolStripItem(item, link, large, inMenu);
            if (item is ToolStripButton button)
            {
                button.Checked = m_down;
            }
            if (item is ToolStripMenuItem menuItem)
            {
                menuItem.Checked = m_down;
            }
        }
    }

    /// <summary>A check item: Checked toggles on click; items of one GroupIndex act as radio items.</summary>
    public class BarCheckItem : BarItem
    {
        private bool m_checked;

        /// <summary>Raised when the check changed.</summary>
        public event ItemClickEventHandler CheckedChanged;

        /// <summary>Items of the same index act as radio items (0: none).</summary>
        public int GroupIndex { get; set; }
        /// <summary>Whether the check box shows (kept as given).</summary>
        public CheckBoxVisibility CheckBoxVisibility { get; set; }
        /// <summary>Whether the check style applies (kept as given).</summary>
        public BarCheckStyles CheckStyle { get; set; }

        /// <summary>Whether the item is checked.</summary>
        public bool Checked
        {
            get { return m_checked; }
            set
            {
                if (m_checked == value)
                {
                    return;
                }
                m_checked = value;
                if (m_checked && GroupIndex != 0 && Manager != null)
                {
                    foreach (BarItem item in Manager.Items)
                    {
                        if (item != this && item is BarCheckItem other && other.GroupIndex == GroupIndex)
                        {
                            other.Checked = false;
                        }
                    }
                }
                UpdateLinks();
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, Links.Count > 0 ? Links[0] : null));
            }
        }

        /// <summary>The check as a bindable value.</summary>
        [Bindable(true)]
        public bool BindableChecked
        {
            get { return Checked; }
            set { Checked = value; }
        }

        /// <summary>Toggles the check, then raises ItemClick.</summary>
        protected internal override void OnClick(BarItemLink link)
        {
            if (GroupIndex == 0 || !Checked)
            {
                Checked = !Checked;
            }
            base.OnClick(link);
        }

        internal override void UpdateToolStripItem(ToolStripItem item, BarItemLink link, bool large, bool inMenu)
        {
            base.UpdateToolStripItem(item, link, large, inMenu);
            if (item is ToolStripButton button)
            {
                button.Checked = m_checked;
            }
            if (item is ToolStripMenuItem menuItem)
            {
                menuItem.Checked = m_checked;
            }
        }
    }

    /// <summary>Whether a check item shows its box.</summary>
    public enum CheckBoxVisibility { None, BeforeText, AfterText }

    /// <summary>Check styles of a check item.</summary>
    public enum BarCheckStyles { Standard, Radio }

    /// <summary>A text item (a label in a bar or status bar).</summary>
    public class BarStaticItem : BarItem
    {
        /// <summary>Whether the item fills the bar (kept as given).</summary>
        public bool AutoSize { get; set; }
        /// <summary>The text alignment (kept as given).</summary>
        public StringAlignment TextAlignment { get; set; }
        /// <summary>Whether the border shows (kept as given).</summary>
        public DevExpress.XtraEditors.Controls.BorderStyles Border { get; set; }

        internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool large)
        {
            ToolStripLabel label = new ToolStripLabel();
            label.Click += (s, e) => OnClick(link);
            return label;
        }
    }

    /// <summary>A header item of a menu (shown as a disabled caption).</summary>
    public class BarHeaderItem : BarStaticItem
    {
    }

    /// <summary>A sub menu item.</summary>
    public class BarSubItem : BarItem
    {
        /// <summary>Creates an item.</summary>
        public BarSubItem()
        {
            ItemLinks = new BarItemLinkCollection(this);
        }

        /// <summary>Raised before the sub menu opens.</summary>
        public event EventHandler Popup;

        /// <summary>The links of the sub menu.</summary>
        public BarItemLinkCollection ItemLinks { get; private set; }
        /// <summary>How the sub menu draws (kept as given).</summary>
        public MenuDrawMode MenuDrawMode { get; set; }

        /// <summary>The links of the sub menu as given by a designer.</summary>
        public LinksInfo LinksPersistInfo => new LinksInfo(ItemLinks);

        /// <summary>Adds an item to the sub menu.</summary>
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);

        internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool large)
        {
            ToolStripDropDownButton button = new ToolStripDropDownButton();
            Fill(button.DropDownItems, button);
            return button;
        }

        /// <summary>Creates the menu item of the sub menu in a menu.</summary>
        internal ToolStripMenuItem CreateMenuItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Caption, ImageOptions.Image);
            Fill(item.DropDownItems, item);
            return item;
        }

        private void Fill(ToolStripItemCollection items, ToolStripDropDownItem owner)
        {
            owner.DropDownOpening += (s, e) =>
            {
                Popup?.Invoke(this, EventArgs.Empty);
                items.Clear();
                PopupMenu.FillLinks(items, ItemLinks);
            };
            PopupMenu.FillLinks(items, ItemLinks);
        }
    }

    /// <summary>A link of an item in a bar, menu, page group or status bar.</summary>
    public class BarItemLink
    {
        private readonly List<ToolStripItem> m_shown = new List<ToolStripItem>();
        private bool m_visible = true;
        private bool m_beginGroup;

        internal BarItemLink(BarItem item, BarItemLinkCollection owner)
        {
            Item = item;
            Owner = owner;
        }

        /// <summary>The item.</summary>
        public BarItem Item { get; private set; }
        /// <summary>The collection that holds the link.</summary>
        internal BarItemLinkCollection Owner { get; private set; }
        /// <summary>The caption of the item.</summary>
        public string Caption => Item.Caption;
        /// <summary>Whether the link is shown as a large button.</summary>
        internal bool Large { get; set; }
        /// <summary>User data.</summary>
        public object Data { get; set; }

        /// <summary>Whether a separator goes before the link.</summary>
        public bool BeginGroup
        {
            get { return m_beginGroup; }
            set { m_beginGroup = value; Owner?.OnChanged(); }
        }

        /// <summary>Whether the link shows.</summary>
        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; Update(); }
        }

        /// <summary>Clicks the link.</summary>
        public void PerformClick() => Item.PerformClick(this);

        /// <summary>A WinForms item showing the link; it follows the item's state.</summary>
        internal ToolStripItem CreateToolStripItem(bool inMenu)
        {
            ToolStripItem shown;
            if (inMenu)
            {
                if (Item is BarSubItem sub)
                {
                    shown = sub.CreateMenuItem();
                }
                else if (Item is BarStaticItem)
                {
                    shown = new ToolStripMenuItem { Enabled = false };
                }
                else
                {
                    ToolStripMenuItem menuItem = new ToolStripMenuItem();
                    menuItem.Click += (s, e) => Item.OnClick(this);
                    if (Item is BarButtonItem button && (button.ButtonStyle == BarButtonStyle.DropDown || button.ButtonStyle == BarButtonStyle.CheckDropDown) && button.DropDownControl is PopupMenu menu)
                    {
                        menu.FillItems(menuItem.DropDownItems);
                    }
                    shown = menuItem;
                }
            }
            else
            {
                shown = Item.CreateToolStripItem(this, Large);
            }
            shown.Tag = this;
            m_shown.Add(shown);
            shown.Disposed += (s, e) => m_shown.Remove(shown);
            Item.UpdateToolStripItem(shown, this, Large && !inMenu, inMenu);
            if (Item is BarStaticItem && inMenu)
            {
                shown.Enabled = false;
            }
            return shown;
        }

        /// <summary>Brings the shown items up to date.</summary>
        internal void Update()
        {
            foreach (ToolStripItem shown in m_shown.ToArray())
            {
                bool inMenu = shown.Owner is ToolStripDropDown;
                Item.UpdateToolStripItem(shown, this, Large && !inMenu, inMenu);
            }
        }

        /// <summary>Forgets the shown items of a strip that is rebuilt.</summary>
        internal void Forget(ToolStripItem shown) => m_shown.Remove(shown);
    }

    /// <summary>The links of a menu, bar, page group or status bar.</summary>
    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        private readonly List<BarItemLink> m_links = new List<BarItemLink>();

        internal BarItemLinkCollection(object owner)
        {
            Owner = owner;
        }

        /// <summary>Raised when the links change.</summary>
        internal event EventHandler Changed;

        /// <summary>The owner.</summary>
        internal object Owner { get; private set; }
        /// <summary>The number of links.</summary>
        public int Count => m_links.Count;
        /// <summary>A link by index.</summary>
        public BarItemLink this[int index] => m_links[index];

        /// <summary>Adds a link of an item.</summary>
        public BarItemLink Add(BarItem item) => Add(item, false);

        /// <summary>Adds a link of an item, with a separator before it or not.</summary>
        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            BarItemLink link = new BarItemLink(item, this) { Large = Owner is Ribbon.RibbonPageGroup };
            link.BeginGroup = beginGroup;
            if (Owner != null)
            {
                item.Links.m_links.Add(link);
            }
            m_links.Add(link);
            OnChanged();
            return link;
        }

        /// <summary>Adds a link of an item with a separator before it or not, and a caption (kept).</summary>
        public BarItemLink Add(BarItem item, bool beginGroup, string keyTip) => Add(item, beginGroup);

        /// <summary>Adds links of items.</summary>
        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
            {
                Add(item);
            }
        }

        /// <summary>Inserts a link.</summary>
        public BarItemLink Insert(int index, BarItem item)
        {
            BarItemLink link = new BarItemLink(item, this);
            item.Links.m_links.Add(link);
            m_links.Insert(index, link);
            OnChanged();
            return link;
        }

        /// <summary>Removes a link.</summary>
        public void Remove(BarItemLink link)
        {
            m_links.Remove(link);
            link.Item.Links.m_links.Remove(link);
            OnChanged();
        }

        /// <summary>Removes the links of an item.</summary>
        public void Remove(BarItem item)
        {
            foreach (BarItemLink link in m_links.FindAll(l => l.Item == item))
            {
                Remove(link);
            }
        }

        /// <summary>Removes all links.</summary>
        public void Clear()
        {
            foreach (BarItemLink link in m_links)
            {
                link.Item.Links.m_links.Remove(link);
            }
            m_links.Clear();
            OnChanged();
        }

        /// <summary>Whether an item has a link here.</summary>
        public bool Contains(BarItem item) => m_links.Exists(l => l.Item == item);

        /// <inheritdoc />
        public IEnumerator<BarItemLink> GetEnumerator() => m_links.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => m_links.GetEnumerator();

        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A link given by a designer: an item with or without a separator before it.</summary>
    public class LinkPersistInfo
    {
        /// <summary>Creates the info.</summary>
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        /// <summary>Creates the info with a separator before it or not.</summary>
        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        /// <summary>The item.</summary>
        public BarItem Item { get; private set; }
        /// <summary>Whether a separator goes before the link.</summary>
        public bool BeginGroup { get; private set; }
    }

    /// <summary>Adds the links given by a designer.</summary>
    public class LinksInfo
    {
        private readonly BarItemLinkCollection m_links;

        internal LinksInfo(BarItemLinkCollection links)
        {
            m_links = links;
        }

        /// <summary>Adds links.</summary>
        public void AddRange(LinkPersistInfo[] infos)
        {
            foreach (LinkPersistInfo info in infos)
            {
                m_links.Add(info.Item, info.BeginGroup);
            }
        }
    }

    /// <summary>Arguments of an item click.</summary>
    public class ItemClickEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        /// <summary>The item.</summary>
        public BarItem Item { get; private set; }
        /// <summary>The link clicked.</summary>
        public BarItemLink Link { get; private set; }
    }

    /// <summary>Handler of an item click.</summary>
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>Base of pop-up controls of the bars.</summary>
    public class PopupControl : Component
    {
    }

    /// <summary>A pop-up menu of item links.</summary>
    public class PopupMenu : PopupControl, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>Creates a menu.</summary>
        public PopupMenu()
        {
            ItemLinks = new BarItemLinkCollection(this);
        }

        /// <summary>Creates a menu in a container.</summary>
        public PopupMenu(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>Creates a menu of a manager.</summary>
        public PopupMenu(BarManager manager) : this()
        {
            Manager = manager;
        }

        /// <summary>Raised before the menu opens; may cancel.</summary>
        public event CancelEventHandler BeforePopup;
        /// <summary>Raised when the menu opened.</summary>
        public event EventHandler Popup;
        /// <summary>Raised when the menu closed.</summary>
        public event EventHandler CloseUp;

        /// <summary>The links.</summary>
        public BarItemLinkCollection ItemLinks { get; private set; }
        /// <summary>The links as given by a designer.</summary>
        public LinksInfo LinksPersistInfo => new LinksInfo(ItemLinks);
        /// <summary>The bar manager.</summary>
        public BarManager Manager { get; set; }
        /// <summary>The ribbon.</summary>
        public Ribbon.RibbonControl Ribbon { get; set; }
        /// <summary>How the menu draws.</summary>
        public MenuDrawMode MenuDrawMode { get; set; }
        /// <summary>The name.</summary>
        public string Name { get; set; }
        /// <summary>Whether the menu is open.</summary>
        public bool Opened => m_strip != null && m_strip.Visible;

        private ContextMenuStrip m_strip;

        /// <summary>Adds an item.</summary>
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);

        /// <summary>Adds items.</summary>
        public void AddItems(BarItem[] items) => ItemLinks.AddRange(items);

        /// <summary>Opens the menu at a screen point.</summary>
        public void ShowPopup(Point point)
        {
            CancelEventArgs args = new CancelEventArgs();
            BeforePopup?.Invoke(this, args);
            if (args.Cancel)
            {
                return;
            }
            m_strip?.Dispose();
            m_strip = CreateStrip();
            m_strip.Show(point);
            Popup?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Opens the menu at a screen point for a manager.</summary>
        public void ShowPopup(BarManager manager, Point point) => ShowPopup(point);

        /// <summary>Closes the menu.</summary>
        public void HidePopup() => m_strip?.Close();

        /// <summary>The WinForms menu of this menu.</summary>
        internal ContextMenuStrip CreateStrip()
        {
            ContextMenuStrip strip = new ContextMenuStrip();
            FillItems(strip.Items);
            strip.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            return strip;
        }

        /// <summary>Adds the WinForms items of the links.</summary>
        internal void FillItems(ToolStripItemCollection items) => FillLinks(items, ItemLinks);

        /// <summary>Adds the WinForms menu items of links.</summary>
        internal static void FillLinks(ToolStripItemCollection items, IEnumerable<BarItemLink> links)
        {
            foreach (BarItemLink link in links)
            {
                if (link.BeginGroup && items.Count > 0)
                {
                    items.Add(new ToolStripSeparator());
                }
                items.Add(link.CreateToolStripItem(true));
            }
        }
    }

    /// <summary>Bar manager options (kept as given).</summary>
    public class BarManagerProperties
    {
        /// <summary>Whether links light up.</summary>
        public bool AllowLinkLighting { get; set; }
        /// <summary>Default image size.</summary>
        public Size DefaultGlyphSize { get; set; }
        /// <summary>Default large image size.</summary>
        public Size DefaultLargeGlyphSize { get; set; }
        /// <summary>Whether icons scale.</summary>
        public bool ScaleIcons { get; set; }
    }

    /// <summary>Shared settings of bar managers (kept as given).</summary>
    public class BarAndDockingController : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>Creates a controller.</summary>
        public BarAndDockingController()
        {
        }

        /// <summary>Creates a controller in a container.</summary>
        public BarAndDockingController(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>Bar options.</summary>
        public BarManagerProperties PropertiesBar { get; } = new BarManagerProperties();
        /// <summary>Look and feel.</summary>
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        /// <summary>Appearances.</summary>
        public BarItemAppearances AppearancesBar { get; } = new BarItemAppearances();
    }

    /// <summary>The items of a bar manager or ribbon.</summary>
    public class BarItems : CollectionBase
    {
        private readonly Func<BarManager> m_manager;

        internal BarItems(Func<BarManager> manager)
        {
            m_manager = manager;
        }

        /// <summary>An item by index.</summary>
        public BarItem this[int index] => (BarItem)List[index];

        /// <summary>Adds an item.</summary>
        public int Add(BarItem item)
        {
            if (item.Manager == null)
            {
                item.Manager = m_manager();
            }
            return List.Add(item);
        }

        /// <summary>Adds items.</summary>
        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
            {
                if (item != null)
                {
                    Add(item);
                }
            }
        }

        /// <summary>Removes an item and its links.</summary>
        public void Remove(BarItem item)
        {
            List.Remove(item);
            foreach (BarItemLink link in new List<BarItemLink>(item.Links))
            {
                link.Owner?.Remove(link);
            }
        }

        /// <summary>Whether an item is there.</summary>
        public bool Contains(BarItem item) => List.Contains(item);

        /// <summary>The position of an item.</summary>
        public int IndexOf(BarItem item) => List.IndexOf(item);
    }

    /// <summary>Holds the items and menus of a form.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, PopupMenu> m_popupMenus = new Dictionary<Control, PopupMenu>();

        /// <summary>Creates a manager.</summary>
        public BarManager()
        {
            Items = new BarItems(() => this);
        }

        /// <summary>Creates a manager in a container.</summary>
        public BarManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>Raised when any item is clicked.</summary>
        public event ItemClickEventHandler ItemClick;

        /// <summary>The items.</summary>
        public BarItems Items { get; private set; }
        /// <summary>The form of the bars.</summary>
        public Control Form { get; set; }
        /// <summary>The dock controls.</summary>
        public BarDockControls DockControls { get; } = new BarDockControls();
        /// <summary>The shared settings.</summary>
        public BarAndDockingController Controller { get; set; }
        /// <summary>The images (kept as given).</summary>
        public object Images { get; set; }
        /// <summary>The large images (kept as given).</summary>
        public object LargeImages { get; set; }
        /// <summary>The next item id.</summary>
        public int MaxItemId { get; set; }
        /// <summary>Whether the bars can be customized (kept as given).</summary>
        public bool AllowCustomization { get; set; }
        /// <summary>Whether quick customization shows (kept as given).</summary>
        public bool AllowQuickCustomization { get; set; }
        /// <summary>Whether the item menu shows (kept as given).</summary>
        public bool AllowShowToolbarsPopup { get; set; }

        /// <summary>Opens a menu on a right click of a control.</summary>
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            if (control == null)
            {
                return;
            }
            if (m_popupMenus.ContainsKey(control))
            {
                m_popupMenus[control] = menu;
                return;
            }
            m_popupMenus[control] = menu;
            control.MouseUp += (s, e) =>
            {
                if (e.Button == MouseButtons.Right && m_popupMenus.TryGetValue(control, out PopupMenu popup) && popup != null)
                {
                    popup.ShowPopup(control.PointToScreen(e.Location));
                }
            };
        }

        /// <summary>The menu of a control.</summary>
        public PopupMenu GetPopupContextMenu(Control control) => control != null && m_popupMenus.TryGetValue(control, out PopupMenu menu) ? menu : null;

        /// <summary>Starts a batch of changes.</summary>
        public void BeginUpdate()
        {
        }

        /// <summary>Ends a batch of changes.</summary>
        public void EndUpdate()
        {
        }

        /// <summary>Starts initialization.</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization.</summary>
        public void EndInit()
        {
        }

        internal void RaiseItemClick(ItemClickEventArgs e) => ItemClick?.Invoke(this, e);
    }

    /// <summary>The dock controls of a bar manager.</summary>
    public class BarDockControls : List<BarDockControl>
    {
    }

    /// <summary>A dock area of the bars (an empty strip here).</summary>
    public class BarDockControl : Control
    {
        /// <summary>Creates the area.</summary>
        public BarDockControl()
        {
            Size = Size.Empty;
        }

        /// <summary>The manager.</summary>
        public BarManager Manager { get; set; }
    }

    /// <summary>A dock area placed anywhere on a form.</summary>
    public class StandaloneBarDockControl : BarDockControl
    {
    }

    /// <summary>A form with tabs in its title (shown as a plain form).</summary>
    public class TabFormControl : Control
    {
    }
}
