// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars.Ribbon): the ribbon, its pages and
// groups, the status bar and the ribbon form, written from the callers. The ribbon shows one tab per
// page with a tool strip of its groups' links; the status bar is a status strip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>Ribbon styles (kept as given).</summary>
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, Office2019, MacOffice, TabletOffice, OfficeUniversal }

    /// <summary>How an item shows in a ribbon group.</summary>
    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }

    /// <summary>How a group lays out its items (kept as given).</summary>
    public enum RibbonPageGroupItemsLayout { Default, OneRow, TwoRows, ThreeRows }

    /// <summary>Arguments of the ribbon's customization menu.</summary>
    public class RibbonCustomizationMenuEventArgs : EventArgs
    {
        /// <summary>Whether the menu shows.</summary>
        public bool ShowCustomizationMenu { get; set; } = true;
        /// <summary>The link under the mouse.</summary>
        public BarItemLink Link { get; set; }
        /// <summary>The hit info (kept as given).</summary>
        public object HitInfo { get; set; }
    }

    /// <summary>Handler of the ribbon's customization menu.</summary>
    public delegate void RibbonCustomizationMenuEventHandler(object sender, RibbonCustomizationMenuEventArgs e);

    /// <summary>A group of item links in a page.</summary>
    public class RibbonPageGroup : Component
    {
        private string m_text = string.Empty;
        private bool m_visible = true;

        /// <summary>Creates a group.</summary>
        public RibbonPageGroup()
        {
            ItemLinks = new BarItemLinkCollection(this);
            ItemLinks.Changed += (s, e) => Page?.OnChanged();
        }

        /// <summary>Creates a group with a caption.</summary>
        public RibbonPageGroup(string text) : this()
        {
            Text = text;
        }

        /// <summary>The links.</summary>
        public BarItemLinkCollection ItemLinks { get; private set; }
        /// <summary>The page.</summary>
        public RibbonPage Page { get; internal set; }
        /// <summary>The name.</summary>
        public string Name { get; set; }
        /// <summary>Whether the caption button shows (kept as given).</summary>
        public bool ShowCaptionButton { get; set; }
        /// <summary>Whether texts may clip (kept as given).</summary>
        public bool AllowTextClipping { get; set; }
        /// <summary>How items lay out (kept as given).</summary>
        public RibbonPageGroupItemsLayout ItemsLayout { get; set; }
        /// <summary>Image settings (kept as given).</summary>
        public object ImageOptions { get; set; }

        /// <summary>The caption.</summary>
        public string Text { get { return m_text; } set { m_text = value ?? string.Empty; Page?.OnChanged(); } }
        /// <summary>Whether the group shows.</summary>
        public bool Visible { get { return m_visible; } set { m_visible = value; Page?.OnChanged(); } }
    }

    /// <summary>The groups of a page.</summary>
    public class RibbonPageGroupCollection : CollectionBase
    {
        private readonly RibbonPage m_page;

        internal RibbonPageGroupCollection(RibbonPage page)
        {
            m_page = page;
        }

        /// <summary>A group by index.</summary>
        public RibbonPageGroup this[int index] => (RibbonPageGroup)List[index];

        /// <summary>Adds a group.</summary>
        public int Add(RibbonPageGroup group)
        {
            group.Page = m_page;
            int index = List.Add(group);
            m_page.OnChanged();
            return index;
        }

        /// <summary>Adds groups.</summary>
        public void AddRange(RibbonPageGroup[] groups)
        {
            foreach (RibbonPageGroup group in groups)
            {
                Add(group);
            }
        }

        /// <summary>Removes a group.</summary>
        public void Remove(RibbonPageGroup group)
        {
            List.Remove(group);
            m_page.OnChanged();
        }
    }

    /// <summary>A page (tab) of the ribbon.</summary>
    public class RibbonPage : Component
    {
        private string m_text = string.Empty;
        private bool m_visible = true;

        /// <summary>Creates a page.</summary>
        public RibbonPage()
        {
            Groups = new RibbonPageGroupCollection(this);
        }

        /// <summary>Creates a page with a caption.</summary>
        public RibbonPage(string text) : this()
        {
            Text = text;
        }

        /// <summary>The groups.</summary>
        public RibbonPageGroupCollection Groups { get; private set; }
        /// <summary>The ribbon.</summary>
        public RibbonControl Ribbon { get; internal set; }
        /// <summary>The name.</summary>
        public string Name { get; set; }
        /// <summary>User data.</summary>
        public object Tag { get; set; }
        /// <summary>The caption.</summary>
        public string Text { get { return m_text; } set { m_text = value ?? string.Empty; OnChanged(); } }
        /// <summary>Whether the page shows.</summary>
        public bool Visible { get { return m_visible; } set { m_visible = value; OnChanged(); } }

        internal void OnChanged() => Ribbon?.OnLayoutChanged();
    }

    /// <summary>The pages of the ribbon.</summary>
    public class RibbonPageCollection : CollectionBase
    {
        private readonly RibbonControl m_ribbon;

        internal RibbonPageCollection(RibbonControl ribbon)
        {
            m_ribbon = ribbon;
        }

        /// <summary>A page by index.</summary>
        public RibbonPage this[int index] => (RibbonPage)List[index];

        /// <summary>Adds a page.</summary>
        public int Add(RibbonPage page)
        {
            page.Ribbon = m_ribbon;
            int index = List.Add(page);
            m_ribbon.OnLayoutChanged();
            return index;
        }

        /// <summary>Adds pages.</summary>
        public void AddRange(RibbonPage[] pages)
        {
            foreach (RibbonPage page in pages)
            {
                Add(page);
            }
        }

        /// <summary>Removes a page.</summary>
        public void Remove(RibbonPage page)
        {
            List.Remove(page);
            m_ribbon.OnLayoutChanged();
        }
    }

    /// <summary>The quick access toolbar (kept as given).</summary>
    public class RibbonQuickAccessToolbar
    {
        /// <summary>Creates the toolbar.</summary>
        public RibbonQuickAccessToolbar()
        {
            ItemLinks = new BarItemLinkCollection(this);
        }

        /// <summary>Whether the customize item shows.</summary>
        public bool ShowCustomizeItem { get; set; } = true;
        /// <summary>The links.</summary>
        public BarItemLinkCollection ItemLinks { get; private set; }
    }

    /// <summary>The ribbon: one tab per visible page, each a tool strip of its groups' links.</summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        private readonly TabControl m_tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly Dictionary<TabPage, RibbonPage> m_pageOfTab = new Dictionary<TabPage, RibbonPage>();
        private bool m_dirty;
        private int m_init;
        private RibbonPage m_selectedPage;

        /// <summary>Creates the ribbon.</summary>
        public RibbonControl()
        {
            Pages = new RibbonPageCollection(this);
            Manager = new BarManager();
            Items = Manager.Items;
            ExpandCollapseItem = new BarButtonItem();
            SearchEditItem = new BarButtonItem();
            Dock = DockStyle.Top;
            Height = 96;
            Controls.Add(m_tabs);
            m_tabs.SelectedIndexChanged += Tabs_SelectedIndexChanged;
            m_tabs.MouseUp += Tabs_MouseUp;
        }

        /// <summary>Raised when the selected page changed.</summary>
        public event EventHandler SelectedPageChanged;
        /// <summary>Raised before the customization menu shows.</summary>
        public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu;
        /// <summary>Raised when any item is clicked.</summary>
        public event ItemClickEventHandler ItemClick
        {
            add { Manager.ItemClick += value; }
            remove { Manager.ItemClick -= value; }
        }

        /// <summary>The pages.</summary>
        public RibbonPageCollection Pages { get; private set; }
        /// <summary>The items.</summary>
        public BarItems Items { get; private set; }
        /// <summary>The manager of the items.</summary>
        public BarManager Manager { get; private set; }
        /// <summary>The item that expands and collapses the ribbon.</summary>
        public BarButtonItem ExpandCollapseItem { get; private set; }
        /// <summary>The search item.</summary>
        public BarItem SearchEditItem { get; private set; }
        /// <summary>The quick access toolbar.</summary>
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        /// <summary>The status bar.</summary>
        public RibbonStatusBar StatusBar { get; set; }
        /// <summary>The shared settings.</summary>
        public BarAndDockingController Controller { get { return Manager.Controller; } set { Manager.Controller = value; } }
        /// <summary>The next item id.</summary>
        public int MaxItemId { get; set; }
        /// <summary>The style (kept as given).</summary>
        public RibbonControlStyle RibbonStyle { get; set; }
        /// <summary>Whether the application button shows (kept as given).</summary>
        public DefaultBoolean ShowApplicationButton { get; set; }
        /// <summary>Whether page headers show in the caption (kept as given).</summary>
        public DefaultBoolean ShowPageHeadersInFormCaption { get; set; }
        /// <summary>Whether the toolbar customize item shows (kept as given).</summary>
        public bool ShowToolbarCustomizeItem { get; set; }
        /// <summary>Whether the expand button shows (kept as given).</summary>
        public bool ShowExpandCollapseButton { get; set; }
        /// <summary>Whether the caption of the form is in the ribbon (kept as given).</summary>
        public bool ShowDisplayOptionsMenuButton { get; set; }
        /// <summary>Whether the ribbon is minimized.</summary>
        public bool Minimized { get; set; }
        /// <summary>The application menu (kept as given).</summary>
        public object ApplicationButtonDropDownControl { get; set; }
        /// <summary>The images (kept as given).</summary>
        public object Images { get; set; }
        /// <summary>The large images (kept as given).</summary>
        public object LargeImages { get; set; }
        /// <summary>Whether the search item shows (kept as given).</summary>
        public bool ShowSearchItem { get; set; }
        /// <summary>Whether the Qat shows (kept as given).</summary>
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        /// <summary>Whether the ribbon may be minimized (kept as given).</summary>
        public bool AllowMinimizeRibbon { get; set; } = true;
        /// <summary>Whether keyboard tips show (kept as given).</summary>
        public bool AllowKeyTips { get; set; } = true;
        /// <summary>Whether glyph skinning applies (kept as given).</summary>
        public bool AllowGlyphSkinning { get; set; }
        /// <summary>Whether the page header shows (kept as given).</summary>
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        /// <summary>Item options (kept as given).</summary>
        public RibbonOptionsTouch OptionsTouch { get; } = new RibbonOptionsTouch();

        /// <summary>The selected page.</summary>
        public RibbonPage SelectedPage
        {
            get { return m_selectedPage; }
            set
            {
                m_selectedPage = value;
                foreach (KeyValuePair<TabPage, RibbonPage> pair in m_pageOfTab)
                {
                    if (pair.Value == value)
                    {
                        m_tabs.SelectedTab = pair.Key;
                    }
                }
            }
        }

        /// <summary>Starts initialization; the ribbon is built when it ends.</summary>
        public void BeginInit() => m_init++;

        /// <summary>Ends initialization and builds the ribbon.</summary>
        public void EndInit()
        {
            if (--m_init <= 0)
            {
                m_init = 0;
                Rebuild();
            }
        }

        /// <summary>Marks the ribbon to be built again.</summary>
        internal void OnLayoutChanged()
        {
            if (m_dirty)
            {
                return;
            }
            m_dirty = true;
            if (m_init == 0 && IsHandleCreated)
            {
                BeginInvoke(new Action(Rebuild));
            }
        }

        /// <summary>Builds the ribbon when it first shows.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Rebuild();
        }

        private void Rebuild()
        {
            m_dirty = false;
            m_tabs.SuspendLayout();
            TabPage selected = m_tabs.SelectedTab;
            RibbonPage selectedPage = selected != null && m_pageOfTab.TryGetValue(selected, out RibbonPage p) ? p : m_selectedPage;
            foreach (TabPage tab in m_pageOfTab.Keys)
            {
                tab.Dispose();
            }
            m_pageOfTab.Clear();
            m_tabs.TabPages.Clear();
            foreach (RibbonPage page in Pages)
            {
                if (!page.Visible)
                {
                    continue;
                }
                TabPage tab = new TabPage(page.Text);
                ToolStrip strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(32, 32), AutoSize = false, CanOverflow = true };
                foreach (RibbonPageGroup group in page.Groups)
                {
                    if (!group.Visible)
                    {
                        continue;
                    }
                    if (strip.Items.Count > 0)
                    {
                        strip.Items.Add(new ToolStripSeparator());
                    }
                    foreach (BarItemLink link in group.ItemLinks)
                    {
                        if (link.BeginGroup && strip.Items.Count > 0 && !(strip.Items[strip.Items.Count - 1] is ToolStripSeparator))
                        {
                            strip.Items.Add(new ToolStripSeparator());
                        }
                        link.Large = (link.Item.RibbonStyle & RibbonItemStyles.Large) != 0 || link.Item.RibbonStyle == RibbonItemStyles.Default;
                        strip.Items.Add(link.CreateToolStripItem(false));
                    }
                }
                tab.Controls.Add(strip);
                m_tabs.TabPages.Add(tab);
                m_pageOfTab[tab] = page;
                if (page == selectedPage)
                {
                    m_tabs.SelectedTab = tab;
                }
            }
            m_tabs.ResumeLayout();
            if (m_tabs.SelectedTab != null)
            {
                m_selectedPage = m_pageOfTab[m_tabs.SelectedTab];
            }
        }

        private void Tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_tabs.SelectedTab != null && m_pageOfTab.TryGetValue(m_tabs.SelectedTab, out RibbonPage page) && page != m_selectedPage)
            {
                m_selectedPage = page;
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Tabs_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                RibbonCustomizationMenuEventArgs args = new RibbonCustomizationMenuEventArgs();
                ShowCustomizationMenu?.Invoke(this, args);
            }
        }
    }

    /// <summary>Where the quick access toolbar sits (kept as given).</summary>
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }

    /// <summary>When page headers show (kept as given).</summary>
    public enum ShowPageHeadersMode { Default, Show, ShowOnMultiplePages, Hide }

    /// <summary>Touch options (kept as given).</summary>
    public class RibbonOptionsTouch
    {
        /// <summary>Whether touch mode is on.</summary>
        public bool ShowTouchUISelectorInQAT { get; set; }
    }

    /// <summary>The status bar: a status strip of its item links.</summary>
    public class RibbonStatusBar : Control
    {
        private readonly StatusStrip m_strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false };
        private bool m_dirty;

        /// <summary>Creates the status bar.</summary>
        public RibbonStatusBar()
        {
            ItemLinks = new BarItemLinkCollection(this);
            ItemLinks.Changed += (s, e) => OnLinksChanged();
            Dock = DockStyle.Bottom;
            Height = 24;
            Controls.Add(m_strip);
        }

        /// <summary>The links.</summary>
        public BarItemLinkCollection ItemLinks { get; private set; }
        /// <summary>The ribbon.</summary>
        public RibbonControl Ribbon { get; set; }
        /// <summary>Whether the size grip shows (kept as given).</summary>
        public bool ShowSizeGrip { get { return m_strip.SizingGrip; } set { m_strip.SizingGrip = value; } }

        private void OnLinksChanged()
        {
            if (m_dirty)
            {
                return;
            }
            m_dirty = true;
            if (IsHandleCreated)
            {
                BeginInvoke(new Action(Rebuild));
            }
        }

        /// <summary>Builds the strip when it first shows.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Rebuild();
        }

        private void Rebuild()
        {
            m_dirty = false;
            m_strip.Items.Clear();
            foreach (BarItemLink link in ItemLinks)
            {
                if (link.BeginGroup && m_strip.Items.Count > 0)
                {
                    m_strip.Items.Add(new ToolStripSeparator());
                }
                m_strip.Items.Add(link.CreateToolStripItem(false));
            }
        }
    }

    /// <summary>A form with a ribbon.</summary>
    public class RibbonForm : XtraForm
    {
        /// <summary>The ribbon.</summary>
        public RibbonControl Ribbon { get; set; }
        /// <summary>The status bar.</summary>
        public RibbonStatusBar StatusBar { get; set; }
        /// <summary>Whether the ribbon is drawn in the form border (kept as given).</summary>
        public bool AllowRibbonFormBorder { get; set; }
        /// <summary>Whether the form is drawn by the ribbon (kept as given).</summary>
        public DefaultBoolean RibbonVisibility { get; set; }
        /// <summary>Whether the form has a ribbon.</summary>
        protected bool IsRibbonStyle => Ribbon != null;
    }

    /// <summary>Draws the title bar of a ribbon form; the stand-in leaves it to Windows.</summary>
    public class RibbonFormPainter : FormPainter
    {
        /// <summary>Creates a painter of a ribbon form.</summary>
        public RibbonFormPainter(RibbonForm form, ISkinProvider provider) : base(form, provider)
        {
        }
    }

    /// <summary>Draws a borderless ribbon form; the stand-in leaves it to Windows.</summary>
    public class RibbonBorderlessFormPainter : RibbonFormPainter
    {
        /// <summary>Creates a painter.</summary>
        public RibbonBorderlessFormPainter(RibbonForm form, ISkinProvider provider) : base(form, provider)
        {
        }
    }
}
