// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars.Docking): dock panels docked to a
// side of their form with a splitter to size them and a caption with a close button, written from
// the callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    /// <summary>Where a panel docks.</summary>
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

    /// <summary>Whether a panel shows.</summary>
    public enum DockVisibility { Visible, Hidden, AutoHide }

    /// <summary>Arguments of a visibility change.</summary>
    public class VisibilityChangedEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public VisibilityChangedEventArgs(DockPanel panel, DockVisibility visibility, DockVisibility oldVisibility)
        {
            Panel = panel;
            Visibility = visibility;
            OldVisibility = oldVisibility;
        }

        /// <summary>The panel.</summary>
        public DockPanel Panel { get; private set; }
        /// <summary>The visibility now.</summary>
        public DockVisibility Visibility { get; private set; }
        /// <summary>The visibility before.</summary>
        public DockVisibility OldVisibility { get; private set; }
    }

    /// <summary>Handler of a visibility change.</summary>
    public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);

    /// <summary>Arguments of a panel being sized; may cancel.</summary>
    public class SizingEventArgs : CancelEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public SizingEventArgs(DockPanel panel, Size newSize)
        {
            Panel = panel;
            NewSize = newSize;
        }

        /// <summary>The panel.</summary>
        public DockPanel Panel { get; private set; }
        /// <summary>The size asked.</summary>
        public Size NewSize { get; private set; }
    }

    /// <summary>Handler of a panel being sized.</summary>
    public delegate void SizingEventHandler(object sender, SizingEventArgs e);

    /// <summary>The content area of a dock panel.</summary>
    public class ControlContainer : Panel
    {
        /// <summary>Creates the area; it fills its panel.</summary>
        public ControlContainer()
        {
            Dock = DockStyle.Fill;
        }
    }

    /// <summary>A container control of the docking (a plain panel).</summary>
    public class ContainerControl : Panel
    {
    }

    /// <summary>Docking options (kept as given).</summary>
    public class DockingOptions
    {
        /// <summary>Whether the maximize button shows.</summary>
        public bool ShowMaximizeButton { get; set; } = true;
        /// <summary>Whether the close button shows.</summary>
        public bool ShowCloseButton { get; set; } = true;
        /// <summary>Whether the auto-hide button shows.</summary>
        public bool ShowAutoHideButton { get; set; } = true;
        /// <summary>Whether panels float on double click.</summary>
        public bool FloatOnDblClick { get; set; } = true;
    }

    /// <summary>Options of a panel (kept as given).</summary>
    public class DockPanelOptions
    {
        /// <summary>Whether the close button shows.</summary>
        public bool ShowCloseButton { get; set; } = true;
        /// <summary>Whether the panel may float.</summary>
        public bool AllowFloating { get; set; } = true;
        /// <summary>Whether the auto-hide button shows.</summary>
        public bool ShowAutoHideButton { get; set; } = true;
        /// <summary>Whether the maximize button shows.</summary>
        public bool ShowMaximizeButton { get; set; } = true;
    }

    /// <summary>A panel docked to a side of its form, with a caption and a close button.</summary>
    public class DockPanel : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        private readonly Panel m_caption = new Panel { Dock = DockStyle.Top, Height = 22 };
        private readonly Button m_close = new Button { Dock = DockStyle.Right, Width = 22, Text = "\u00D7", FlatStyle = FlatStyle.Flat, TabStop = false };
        private DockingStyle m_dock = DockingStyle.Left;
        private DockVisibility m_visibility = DockVisibility.Visible;
        private Splitter m_splitter;

        /// <summary>Creates a panel.</summary>
        public DockPanel()
        {
            m_close.FlatAppearance.BorderSize = 0;
            m_close.Click += (s, e) => Visibility = DockVisibility.Hidden;
            m_caption.Controls.Add(m_close);
            m_caption.Paint += (s, e) => TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(4, 0, m_caption.Width - 30, m_caption.Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            m_caption.BackColor = SystemColors.ControlLight;
            Controls.Add(m_caption);
            base.Dock = DockStyle.Left;
        }

        /// <summary>Raised when the visibility changed.</summary>
        public event VisibilityChangedEventHandler VisibilityChanged;
        /// <summary>Raised when the panel is closed.</summary>
        public event DockPanelCancelEventHandler ClosingPanel;

        /// <summary>The id.</summary>
        public Guid ID { get; set; }
        /// <summary>The size before docking (kept as given).</summary>
        public Size OriginalSize { get; set; }
        /// <summary>Whether a floating panel is vertical (kept as given).</summary>
        public bool FloatVertical { get; set; }
        /// <summary>The saved size factor (kept as given).</summary>
        public double SavedSizeFactor { get; set; }
        /// <summary>Options.</summary>
        public DockPanelOptions Options { get; } = new DockPanelOptions();
        /// <summary>The content area.</summary>
        public ControlContainer ControlContainer
        {
            get
            {
                foreach (Control control in Controls)
                {
                    if (control is ControlContainer container)
                    {
                        return container;
                    }
                }
                return null;
            }
        }
        /// <summary>The manager.</summary>
        public DockManager DockManager { get; internal set; }

        /// <summary>The side the panel docks to.</summary>
        public new DockingStyle Dock
        {
            get { return m_dock; }
            set
            {
                m_dock = value;
                switch (value)
                {
                    case DockingStyle.Top:
                        base.Dock = DockStyle.Top;
                        break;
                    case DockingStyle.Bottom:
                        base.Dock = DockStyle.Bottom;
                        break;
                    case DockingStyle.Right:
                        base.Dock = DockStyle.Right;
                        break;
                    case DockingStyle.Fill:
                        base.Dock = DockStyle.Fill;
                        break;
                    case DockingStyle.Float:
                        base.Dock = DockStyle.None;
                        break;
                    default:
                        base.Dock = DockStyle.Left;
                        break;
                }
                if (m_splitter != null)
                {
                    m_splitter.Dock = base.Dock;
                }
            }
        }

        /// <summary>Whether the panel shows.</summary>
        public DockVisibility Visibility
        {
            get { return m_visibility; }
            set
            {
                if (m_visibility == value)
                {
                    return;
                }
                DockVisibility old = m_visibility;
                m_visibility = value;
                Visible = value != DockVisibility.Hidden;
                if (m_splitter != null)
                {
                    m_splitter.Visible = Visible;
                }
                VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(this, value, old));
            }
        }

        /// <summary>The caption.</summary>
        public override string Text { get { return base.Text; } set { base.Text = value; m_caption?.Invalidate(); } }

        /// <summary>Shows the panel.</summary>
        public new void Show() => Visibility = DockVisibility.Visible;

        /// <summary>Hides the panel.</summary>
        public new void Hide() => Visibility = DockVisibility.Hidden;

        /// <summary>Closes the panel (hides it).</summary>
        public void Close()
        {
            DockPanelCancelEventArgs args = new DockPanelCancelEventArgs(this);
            ClosingPanel?.Invoke(this, args);
            if (!args.Cancel)
            {
                Hide();
            }
        }

        /// <summary>Keeps the caption docked above the content added later.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != m_caption)
            {
                e.Control.BringToFront();
            }
        }

        /// <summary>Stacks child dock panels from top to bottom.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            List<DockPanel> children = new List<DockPanel>();
            foreach (Control control in Controls)
            {
                if (control is DockPanel panel && panel.Visible)
                {
                    children.Add(panel);
                }
            }
            if (children.Count > 1)
            {
                m_caption.Visible = false;
                int height = ClientSize.Height / children.Count;
                for (int i = 0; i < children.Count; i++)
                {
                    children[i].SetDockNone();
                    children[i].SetBounds(0, i * height, ClientSize.Width, i == children.Count - 1 ? ClientSize.Height - i * height : height);
                }
                return;
            }
            if (children.Count == 1)
            {
                m_caption.Visible = false;
                children[0].SetDockNone();
                children[0].SetBounds(0, 0, ClientSize.Width, ClientSize.Height);
                return;
            }
            base.OnLayout(levent);
        }

        private void SetDockNone()
        {
            if (base.Dock != DockStyle.None)
            {
                base.Dock = DockStyle.None;
            }
        }

        /// <summary>Puts a splitter beside a root panel when it joins the manager's form.</summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (DockManager == null || Parent == null || Parent is DockPanel || base.Dock == DockStyle.Fill || base.Dock == DockStyle.None)
            {
                return;
            }
            if (m_splitter == null)
            {
                m_splitter = new Splitter { Dock = base.Dock, MinExtra = 50, MinSize = 30 };
                m_splitter.SplitterMoved += Splitter_SplitterMoved;
                m_splitter.SplitterMoving += (s, args) => m_sizeBefore = Size;
            }
            Control parent = Parent;
            parent.Controls.Add(m_splitter);
            parent.Controls.SetChildIndex(m_splitter, parent.Controls.GetChildIndex(this));
        }

        private Size m_sizeBefore;

        private void Splitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (DockManager != null && !DockManager.RaiseSizing(this, Size) && !m_sizeBefore.IsEmpty)
            {
                Size = m_sizeBefore;
            }
        }
    }

    /// <summary>Arguments of a panel closing.</summary>
    public class DockPanelCancelEventArgs : CancelEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public DockPanelCancelEventArgs(DockPanel panel)
        {
            Panel = panel;
        }

        /// <summary>The panel.</summary>
        public DockPanel Panel { get; private set; }
    }

    /// <summary>Handler of a panel closing.</summary>
    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);

    /// <summary>The root panels of a manager.</summary>
    public class DockPanelCollection : List<DockPanel>
    {
        private readonly DockManager m_manager;

        internal DockPanelCollection(DockManager manager)
        {
            m_manager = manager;
        }

        /// <summary>Adds panels.</summary>
        public new void AddRange(IEnumerable<DockPanel> panels)
        {
            foreach (DockPanel panel in panels)
            {
                Add(panel);
            }
        }

        /// <summary>Adds a panel.</summary>
        public new void Add(DockPanel panel)
        {
            m_manager.Attach(panel);
            base.Add(panel);
        }
    }

    /// <summary>Manages the dock panels of a form.</summary>
    public class DockManager : Component, ISupportInitialize
    {
        /// <summary>Creates a manager.</summary>
        public DockManager()
        {
            RootPanels = new DockPanelCollection(this);
        }

        /// <summary>Creates a manager in a container.</summary>
        public DockManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>Raised when a panel is being sized; may cancel.</summary>
        public event SizingEventHandler Sizing;
        /// <summary>Raised when a panel's visibility changed.</summary>
        public event VisibilityChangedEventHandler VisibilityChanged;

        /// <summary>The form of the panels.</summary>
        public Control Form { get; set; }
        /// <summary>The root panels.</summary>
        public DockPanelCollection RootPanels { get; private set; }
        /// <summary>Controls kept above the panels (kept as given).</summary>
        public List<string> TopZIndexControls { get; } = new List<string>();
        /// <summary>Auto-hide speed (kept as given).</summary>
        public int AutoHideSpeed { get; set; }
        /// <summary>Docking options (kept as given).</summary>
        public DockingOptions DockingOptions { get; } = new DockingOptions();
        /// <summary>The shared settings (kept as given).</summary>
        public BarAndDockingController Controller { get; set; }
        /// <summary>The menu manager (kept as given).</summary>
        public BarManager MenuManager { get; set; }

        /// <summary>The panels, root and nested.</summary>
        public IEnumerable<DockPanel> Panels
        {
            get
            {
                foreach (DockPanel root in RootPanels)
                {
                    yield return root;
                    foreach (Control child in root.Controls)
                    {
                        if (child is DockPanel panel)
                        {
                            yield return panel;
                        }
                    }
                }
            }
        }

        /// <summary>Starts initialization.</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization.</summary>
        public void EndInit()
        {
        }

        /// <summary>Starts a batch of changes.</summary>
        public void BeginUpdate()
        {
        }

        /// <summary>Ends a batch of changes.</summary>
        public void EndUpdate()
        {
        }

        internal void Attach(DockPanel panel)
        {
            panel.DockManager = this;
            panel.VisibilityChanged += (s, e) => VisibilityChanged?.Invoke(this, e);
        }

        /// <summary>Raises Sizing; false when cancelled.</summary>
        internal bool RaiseSizing(DockPanel panel, Size newSize)
        {
            SizingEventArgs args = new SizingEventArgs(panel, newSize);
            Sizing?.Invoke(this, args);
            return !args.Cancel;
        }
    }
}
