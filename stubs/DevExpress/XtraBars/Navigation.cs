// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars.Navigation): the navigation frame
// and tab pane (pages of which one shows), and the accordion (a list of elements that selects
// one), written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Navigation
{
    /// <summary>Page transition animations (none is played).</summary>
    public enum AnimationType { Default, Office2016, None, Simple }

    /// <summary>How scroll bars show (kept as given).</summary>
    public enum ScrollBarMode { Default, Auto, Touch, Hidden, Fluent }

    /// <summary>Kinds of accordion elements.</summary>
    public enum ElementStyle { Group, Item }

    /// <summary>How a tab page header shows (kept as given).</summary>
    public enum ItemShowMode { Default, Image, Text, ImageAndText, ImageOrText }

    /// <summary>Base of the pages of a frame or tab pane.</summary>
    public class NavigationPageBase : Panel
    {
        private bool m_pageVisible = true;
        private string m_caption = string.Empty;

        /// <summary>Creates a page.</summary>
        public NavigationPageBase()
        {
            Dock = DockStyle.Fill;
        }

        /// <summary>The caption.</summary>
        public string Caption { get { return m_caption; } set { m_caption = value ?? string.Empty; Owner?.OnPagesChanged(); } }
        /// <summary>The tool tip.</summary>
        public string ToolTip { get; set; }
        /// <summary>The image of the header.</summary>
        public Image Image { get; set; }
        /// <summary>Padding of the background (kept as given).</summary>
        public Padding BackgroundPadding { get; set; }
        /// <summary>The frame or pane.</summary>
        internal NavigationPaneBase Owner { get; set; }

        /// <summary>Whether the page may be shown (a hidden page is skipped by the tabs).</summary>
        public bool PageVisible
        {
            get { return m_pageVisible; }
            set { m_pageVisible = value; Owner?.OnPagesChanged(); }
        }

        /// <summary>The caption.</summary>
        public override string Text { get { return base.Text; } set { base.Text = value; } }
    }

    /// <summary>A page of a navigation frame.</summary>
    public class NavigationPage : NavigationPageBase
    {
        /// <summary>Page settings (kept as given).</summary>
        public NavigationPageProperties Properties { get; } = new NavigationPageProperties();
    }

    /// <summary>A page of a tab pane.</summary>
    public class TabNavigationPage : NavigationPage
    {
        /// <summary>How the header shows (kept as given).</summary>
        public ItemShowMode ItemShowMode { get; set; }
    }

    /// <summary>Settings of a page (kept as given).</summary>
    public class NavigationPageProperties
    {
        /// <summary>How the header shows.</summary>
        public ItemShowMode ShowMode { get; set; }
    }

    /// <summary>The pages of a frame or pane.</summary>
    public class NavigationPageCollection : CollectionBase
    {
        private readonly NavigationPaneBase m_owner;

        internal NavigationPageCollection(NavigationPaneBase owner)
        {
            m_owner = owner;
        }

        /// <summary>A page by index.</summary>
        public NavigationPageBase this[int index] => (NavigationPageBase)List[index];

        /// <summary>Adds a page (a page already here stays once).</summary>
        public int Add(NavigationPageBase page) => List.Contains(page) ? List.IndexOf(page) : List.Add(page);

        /// <summary>Adds pages.</summary>
        public void AddRange(NavigationPageBase[] pages)
        {
            foreach (NavigationPageBase page in pages)
            {
                Add(page);
            }
        }

        /// <summary>Removes a page.</summary>
        public void Remove(NavigationPageBase page) => List.Remove(page);

        /// <summary>The position of a page.</summary>
        public int IndexOf(NavigationPageBase page) => List.IndexOf(page);

        /// <summary>Whether a page is there.</summary>
        public bool Contains(NavigationPageBase page) => List.Contains(page);

        /// <summary>The first page that matches.</summary>
        public NavigationPageBase FindFirst(Predicate<NavigationPageBase> match)
        {
            foreach (NavigationPageBase page in List)
            {
                if (match(page))
                {
                    return page;
                }
            }
            return null;
        }

        /// <inheritdoc />
        protected override void OnInsertComplete(int index, object value)
        {
            m_owner.OnPageAdded((NavigationPageBase)value);
        }

        /// <inheritdoc />
        protected override void OnRemoveComplete(int index, object value)
        {
            m_owner.OnPageRemoved((NavigationPageBase)value);
        }

        /// <inheritdoc />
        protected override void OnClear()
        {
            foreach (NavigationPageBase page in List)
            {
                m_owner.OnPageRemoved(page);
            }
        }
    }

    /// <summary>Settings of transitions (kept as given).</summary>
    public class TransitionAnimationProperties
    {
        /// <summary>Number of frames.</summary>
        public int FrameCount { get; set; }
        /// <summary>Time between frames.</summary>
        public int FrameInterval { get; set; }
    }

    /// <summary>Arguments of a page change.</summary>
    public class SelectedPageChangedEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public SelectedPageChangedEventArgs(NavigationPageBase oldPage, NavigationPageBase page)
        {
            OldPage = oldPage;
            Page = page;
        }

        /// <summary>The page before.</summary>
        public NavigationPageBase OldPage { get; private set; }
        /// <summary>The page now shown.</summary>
        public NavigationPageBase Page { get; private set; }
    }

    /// <summary>Handler of a page change.</summary>
    public delegate void SelectedPageChangedEventHandler(object sender, SelectedPageChangedEventArgs e);

    /// <summary>Arguments of a page about to change.</summary>
    public class SelectedPageChangingEventArgs : CancelEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public SelectedPageChangingEventArgs(NavigationPageBase oldPage, NavigationPageBase page)
        {
            OldPage = oldPage;
            Page = page;
        }

        /// <summary>The page shown now.</summary>
        public NavigationPageBase OldPage { get; private set; }
        /// <summary>The page to show.</summary>
        public NavigationPageBase Page { get; private set; }
    }

    /// <summary>Handler of a page about to change.</summary>
    public delegate void SelectedPageChangingEventHandler(object sender, SelectedPageChangingEventArgs e);

    /// <summary>Base of the frame and tab pane: holds pages and shows the selected one.</summary>
    public class NavigationPaneBase : Control, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        private NavigationPageBase m_selected;

        /// <summary>Creates the control.</summary>
        public NavigationPaneBase()
        {
            Pages = new NavigationPageCollection(this);
            Host = this;
        }

        /// <summary>Raised when the shown page changed.</summary>
        public event SelectedPageChangedEventHandler SelectedPageChanged;
        /// <summary>Raised before the shown page changes; may cancel.</summary>
        public event SelectedPageChangingEventHandler SelectedPageChanging;

        /// <summary>The pages.</summary>
        public NavigationPageCollection Pages { get; private set; }
        /// <summary>Whether transitions animate (kept as given).</summary>
        public DefaultBoolean AllowTransitionAnimation { get; set; }
        /// <summary>Transition kind (kept as given).</summary>
        public Utils.Animation.Transitions TransitionType { get; set; }
        /// <summary>Transition settings (kept as given).</summary>
        public TransitionAnimationProperties TransitionAnimationProperties { get; } = new TransitionAnimationProperties();
        /// <summary>The control the pages are put in.</summary>
        protected Control Host { get; set; }

        /// <summary>The page shown.</summary>
        public NavigationPageBase SelectedPage
        {
            get { return m_selected; }
            set { Select(value); }
        }

        /// <summary>The position of the page shown.</summary>
        public int SelectedPageIndex
        {
            get { return m_selected == null ? -1 : Pages.IndexOf(m_selected); }
            set { Select(value >= 0 && value < Pages.Count ? Pages[value] : null); }
        }

        /// <summary>Shows a page.</summary>
        protected void Select(NavigationPageBase page)
        {
            if (page == m_selected)
            {
                return;
            }
            SelectedPageChangingEventArgs changing = new SelectedPageChangingEventArgs(m_selected, page);
            SelectedPageChanging?.Invoke(this, changing);
            if (changing.Cancel)
            {
                return;
            }
            NavigationPageBase old = m_selected;
            m_selected = page;
            if (page != null && !Pages.Contains(page))
            {
                Pages.Add(page);
            }
            foreach (NavigationPageBase each in Pages)
            {
                each.Visible = each == page;
            }
            page?.BringToFront();
            OnSelectedPageShown();
            SelectedPageChanged?.Invoke(this, new SelectedPageChangedEventArgs(old, page));
        }

        /// <summary>Called after the shown page changed.</summary>
        protected virtual void OnSelectedPageShown()
        {
        }

        /// <summary>Called when the pages or their captions changed.</summary>
        internal virtual void OnPagesChanged()
        {
        }

        internal void OnPageAdded(NavigationPageBase page)
        {
            page.Owner = this;
            page.Dock = DockStyle.Fill;
            if (page.Parent != Host)
            {
                Host.Controls.Add(page);
            }
            page.Visible = m_selected == null ? false : page == m_selected;
            if (m_selected == null)
            {
                Select(page);
            }
            OnPagesChanged();
        }

        internal void OnPageRemoved(NavigationPageBase page)
        {
            if (page == m_selected)
            {
                m_selected = null;
            }
            OnPagesChanged();
        }

        /// <summary>Takes a page that a designer adds to Controls as a page.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is NavigationPageBase page && !Pages.Contains(page))
            {
                Pages.Add(page);
            }
        }
    }

    /// <summary>A frame that shows one of its pages (switched by code).</summary>
    public class NavigationFrame : NavigationPaneBase
    {
    }

    /// <summary>A pane of tab pages: a strip of page buttons over the shown page.</summary>
    public class TabPane : NavigationPaneBase
    {
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32, WrapContents = false };
        private readonly Panel m_body = new Panel { Dock = DockStyle.Fill };

        /// <summary>Creates the pane.</summary>
        public TabPane()
        {
            Controls.Add(m_body);
            Controls.Add(m_buttons);
            Host = m_body;
        }

        /// <summary>The size when not collapsed (kept as given).</summary>
        public Size RegularSize { get; set; }

        internal override void OnPagesChanged()
        {
            m_buttons.Controls.Clear();
            foreach (NavigationPageBase page in Pages)
            {
                if (!page.PageVisible)
                {
                    continue;
                }
                NavigationPageBase current = page;
                RadioButton button = new RadioButton
                {
                    Appearance = System.Windows.Forms.Appearance.Button,
                    AutoSize = true,
                    Text = string.IsNullOrEmpty(page.Caption) ? page.Text : page.Caption,
                    Image = page.Image,
                    TextImageRelation = TextImageRelation.ImageBeforeText,
                    Checked = page == SelectedPage,
                };
                button.Click += (s, e) => SelectedPage = current;
                m_buttons.Controls.Add(button);
            }
        }

        /// <inheritdoc />
        protected override void OnSelectedPageShown()
        {
            OnPagesChanged();
        }

        /// <summary>Keeps the strip and body out of the pages.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            if (e.Control == m_body || e.Control == m_buttons)
            {
                return;
            }
            base.OnControlAdded(e);
        }
    }

    /// <summary>Arguments of an element click.</summary>
    public class ElementClickEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public ElementClickEventArgs(AccordionControlElement element, MouseButtons button)
        {
            Element = element;
            MouseButton = button;
        }

        /// <summary>The element.</summary>
        public AccordionControlElement Element { get; private set; }
        /// <summary>The mouse button.</summary>
        public MouseButtons MouseButton { get; private set; }
        /// <summary>Whether the click is handled (and selects nothing).</summary>
        public bool Handled { get; set; }
    }

    /// <summary>Handler of an element click.</summary>
    public delegate void ElementClickEventHandler(object sender, ElementClickEventArgs e);

    /// <summary>Arguments of a selection change.</summary>
    public class SelectedElementChangedEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public SelectedElementChangedEventArgs(AccordionControlElement element)
        {
            Element = element;
        }

        /// <summary>The element now selected.</summary>
        public AccordionControlElement Element { get; private set; }
    }

    /// <summary>Handler of a selection change.</summary>
    public delegate void SelectedElementChangedEventHandler(object sender, SelectedElementChangedEventArgs e);

    /// <summary>An element of an accordion: a group of elements or an item.</summary>
    public class AccordionControlElement : Component
    {
        private string m_text = string.Empty;
        private bool m_visible = true;
        private bool m_expanded;

        /// <summary>Creates an element.</summary>
        public AccordionControlElement()
        {
            Elements = new AccordionControlElementCollection(this);
        }

        /// <summary>Creates an element of a style.</summary>
        public AccordionControlElement(ElementStyle style) : this()
        {
            Style = style;
        }

        /// <summary>The child elements.</summary>
        public AccordionControlElementCollection Elements { get; private set; }
        /// <summary>The kind of element.</summary>
        public ElementStyle Style
        {
            get { return m_style; }
            set { m_style = value; AccordionControl?.OnElementsChanged(); }
        }
        private ElementStyle m_style;
        /// <summary>The name.</summary>
        public string Name { get; set; }
        /// <summary>User data.</summary>
        public object Tag { get; set; }
        /// <summary>Whether the header shows (kept as given).</summary>
        public bool HeaderVisible { get; set; } = true;
        /// <summary>The image.</summary>
        public Image Image { get; set; }
        /// <summary>The image settings (kept as given).</summary>
        public object ImageOptions { get; set; }
        /// <summary>The super tool tip (kept as given).</summary>
        public SuperToolTip SuperTip { get; set; }
        /// <summary>The hint (kept as given).</summary>
        public string Hint { get; set; }
        /// <summary>The parent group.</summary>
        public AccordionControlElement OwnerElement { get; internal set; }
        /// <summary>The accordion.</summary>
        public AccordionControl AccordionControl { get; internal set; }

        /// <summary>The caption.</summary>
        public string Text { get { return m_text; } set { m_text = value ?? string.Empty; AccordionControl?.OnElementsChanged(); } }
        /// <summary>Whether the element shows.</summary>
        public bool Visible { get { return m_visible; } set { m_visible = value; AccordionControl?.OnElementsChanged(); } }
        /// <summary>Whether a group is open.</summary>
        public bool Expanded { get { return m_expanded; } set { m_expanded = value; AccordionControl?.OnElementsChanged(); } }
    }

    /// <summary>The elements of an accordion or group.</summary>
    public class AccordionControlElementCollection : CollectionBase
    {
        private readonly object m_owner;

        internal AccordionControlElementCollection(object owner)
        {
            m_owner = owner;
        }

        /// <summary>An element by index.</summary>
        public AccordionControlElement this[int index] => (AccordionControlElement)List[index];

        /// <summary>Adds an element.</summary>
        public int Add(AccordionControlElement element) => List.Add(element);

        /// <summary>Adds elements.</summary>
        public void AddRange(AccordionControlElement[] elements)
        {
            foreach (AccordionControlElement element in elements)
            {
                List.Add(element);
            }
        }

        /// <summary>Removes an element.</summary>
        public void Remove(AccordionControlElement element) => List.Remove(element);

        /// <inheritdoc />
        protected override void OnInsertComplete(int index, object value)
        {
            AccordionControlElement element = (AccordionControlElement)value;
            element.OwnerElement = m_owner as AccordionControlElement;
            AccordionControl control = m_owner as AccordionControl ?? (m_owner as AccordionControlElement)?.AccordionControl;
            control?.Attach(element);
            control?.OnElementsChanged();
        }
    }

    /// <summary>What lies under a point of an accordion.</summary>
    public class AccordionControlHitInfo
    {
        /// <summary>The empty hit info.</summary>
        public static readonly AccordionControlHitInfo Empty = new AccordionControlHitInfo(null, Rectangle.Empty, null);

        internal AccordionControlHitInfo(AccordionControlElement element, Rectangle bounds, AccordionControl control)
        {
            ItemInfo = new AccordionElementBaseViewInfo(element, bounds, control);
        }

        /// <summary>Whether the point is on an element.</summary>
        public bool IsInElement => ItemInfo.Element != null;
        /// <summary>The element's view info.</summary>
        public AccordionElementBaseViewInfo ItemInfo { get; private set; }
    }

    /// <summary>Bounds of an element.</summary>
    public class AccordionElementBaseViewInfo
    {
        internal AccordionElementBaseViewInfo(AccordionControlElement element, Rectangle bounds, AccordionControl control)
        {
            Element = element;
            HeaderBounds = bounds;
            ControlInfo = new AccordionControlViewInfo();
        }

        /// <summary>The element.</summary>
        public AccordionControlElement Element { get; private set; }
        /// <summary>The header bounds.</summary>
        public Rectangle HeaderBounds { get; private set; }
        /// <summary>The control's view info.</summary>
        public AccordionControlViewInfo ControlInfo { get; private set; }
    }

    /// <summary>The pressed state of an accordion (kept as given).</summary>
    public class AccordionControlViewInfo
    {
        /// <summary>The pressed element.</summary>
        public AccordionControlHitInfo PressedInfo { get; set; }
    }

    /// <summary>A list of elements in groups; selecting an item raises SelectedElementChanged.</summary>
    public class AccordionControl : Control, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        private readonly TreeView m_tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, FullRowSelect = true, ShowLines = false, ShowPlusMinus = true, ItemHeight = 24, BorderStyle = System.Windows.Forms.BorderStyle.None };
        private AccordionControlElement m_selected;
        private bool m_building;
        private MouseButtons m_lastButton = MouseButtons.Left;

        /// <summary>Creates the accordion.</summary>
        public AccordionControl()
        {
            Elements = new AccordionControlElementCollection(this);
            Controls.Add(m_tree);
            m_tree.BeforeSelect += Tree_BeforeSelect;
            m_tree.AfterSelect += Tree_AfterSelect;
            m_tree.MouseDown += (s, e) => m_lastButton = e.Button;
            m_tree.MouseUp += (s, e) => OnMouseUp(e);
            m_tree.AfterExpand += (s, e) => { if (!m_building && e.Node.Tag is AccordionControlElement el) { el.Expanded = true; } };
            m_tree.AfterCollapse += (s, e) => { if (!m_building && e.Node.Tag is AccordionControlElement el) { el.Expanded = false; } };
        }

        /// <summary>Raised when an element is clicked.</summary>
        public event ElementClickEventHandler ElementClick;
        /// <summary>Raised when the selected element changed.</summary>
        public event SelectedElementChangedEventHandler SelectedElementChanged;

        /// <summary>The top elements.</summary>
        public AccordionControlElementCollection Elements { get; private set; }
        /// <summary>Whether items can be selected.</summary>
        public bool AllowItemSelection { get; set; }
        /// <summary>Animation (kept as given).</summary>
        public AnimationType AnimationType { get; set; }
        /// <summary>Scroll bars (kept as given).</summary>
        public ScrollBarMode ScrollBarMode { get; set; }
        /// <summary>Whether tool tips show (kept as given).</summary>
        public bool ShowToolTips { get; set; }
        /// <summary>Height of an item.</summary>
        public int ItemHeight { get { return m_tree.ItemHeight; } set { if (value > 0) { m_tree.ItemHeight = value; } } }
        /// <summary>Appearance (kept as given).</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>The selected element.</summary>
        public AccordionControlElement SelectedElement
        {
            get { return m_selected; }
            set
            {
                if (m_selected == value)
                {
                    return;
                }
                m_selected = value;
                TreeNode node = FindNode(m_tree.Nodes, value);
                if (node != null && m_tree.SelectedNode != node)
                {
                    m_building = true;
                    m_tree.SelectedNode = node;
                    m_building = false;
                }
                SelectedElementChanged?.Invoke(this, new SelectedElementChangedEventArgs(value));
            }
        }

        /// <summary>Builds the list when the control first shows.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            OnElementsChanged();
        }

        /// <summary>What lies under a point.</summary>
        public AccordionControlHitInfo CalcHitInfo(Point point)
        {
            TreeNode node = m_tree.GetNodeAt(point);
            return node == null ? AccordionControlHitInfo.Empty : new AccordionControlHitInfo(node.Tag as AccordionControlElement, node.Bounds, this);
        }

        /// <summary>Opens all groups.</summary>
        public void ExpandAll() => m_tree.ExpandAll();

        /// <summary>Closes all groups.</summary>
        public void CollapseAll() => m_tree.CollapseAll();

        internal void Attach(AccordionControlElement element)
        {
            element.AccordionControl = this;
            foreach (AccordionControlElement child in element.Elements)
            {
                Attach(child);
            }
        }

        internal void OnElementsChanged()
        {
            if (m_building)
            {
                return;
            }
            m_building = true;
            try
            {
                m_tree.BeginUpdate();
                m_tree.Nodes.Clear();
                Build(m_tree.Nodes, Elements);
                m_tree.EndUpdate();
                TreeNode node = FindNode(m_tree.Nodes, m_selected);
                if (node != null)
                {
                    m_tree.SelectedNode = node;
                }
            }
            finally
            {
                m_building = false;
            }
        }

        private static void Build(TreeNodeCollection nodes, AccordionControlElementCollection elements)
        {
            foreach (AccordionControlElement element in elements)
            {
                if (!element.Visible)
                {
                    continue;
                }
                TreeNode node = new TreeNode(element.Text) { Tag = element };
                if (element.Style == ElementStyle.Group)
                {
                    node.NodeFont = new Font(Control.DefaultFont, FontStyle.Bold);
                }
                nodes.Add(node);
                Build(node.Nodes, element.Elements);
                if (element.Expanded || element.Style == ElementStyle.Group && !element.HeaderVisible)
                {
                    node.Expand();
                }
            }
        }

        private static TreeNode FindNode(TreeNodeCollection nodes, AccordionControlElement element)
        {
            if (element == null)
            {
                return null;
            }
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == element)
                {
                    return node;
                }
                TreeNode found = FindNode(node.Nodes, element);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private void Tree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (m_building || !(e.Node.Tag is AccordionControlElement element))
            {
                return;
            }
            ElementClickEventArgs args = new ElementClickEventArgs(element, m_lastButton);
            ElementClick?.Invoke(this, args);
            if (args.Handled || element.Style == ElementStyle.Group || !AllowItemSelection && element.Style != ElementStyle.Item)
            {
                e.Cancel = true;
            }
        }

        private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (m_building || !(e.Node.Tag is AccordionControlElement element))
            {
                return;
            }
            AccordionControlElement old = m_selected;
            SelectedElement = element;
            if (m_selected != element)
            {
                // A handler put the selection back.
                m_building = true;
                m_tree.SelectedNode = FindNode(m_tree.Nodes, m_selected);
                m_building = false;
            }
        }
    }

    /// <summary>An Office-style navigation bar (kept as a plain control).</summary>
    public class OfficeNavigationBar : Control
    {
    }

    /// <summary>A tile navigation pane (kept as a plain control).</summary>
    public class TileNavPane : Control
    {
    }
}
