// Stand-in for the DevExpress WinForms suite (DevExpress.XtraLayout and DevExpress.XtraLayout.Utils):
// a layout control that places each item's control in the item's bounds (with its caption at the
// left), stretching the layout to the control's size, written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    /// <summary>Whether a layout item shows.</summary>
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }

    /// <summary>Padding of a layout item (left, right, top, bottom).</summary>
    public struct Padding
    {
        /// <summary>Creates the same padding on all sides.</summary>
        public Padding(int all) : this(all, all, all, all)
        {
        }

        /// <summary>Creates a padding.</summary>
        public Padding(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        /// <summary>Left.</summary>
        public int Left { get; set; }
        /// <summary>Right.</summary>
        public int Right { get; set; }
        /// <summary>Top.</summary>
        public int Top { get; set; }
        /// <summary>Bottom.</summary>
        public int Bottom { get; set; }
        /// <summary>Left and right.</summary>
        public int Width => Left + Right;
        /// <summary>Top and bottom.</summary>
        public int Height => Top + Bottom;
    }
}

namespace DevExpress.XtraLayout
{
    /// <summary>How an item's size is constrained.</summary>
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    /// <summary>How an item's text is sized.</summary>
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize, AlignInGroups, AlignInLayoutControl }

    /// <summary>Where an item's text sits.</summary>
    public enum TextLocation { Default, Left, Top, Right, Bottom }

    /// <summary>Base of the layout items.</summary>
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        private LayoutVisibility m_visibility;

        /// <summary>The name.</summary>
        public string Name { get; set; }
        /// <summary>The caption.</summary>
        public string Text { get; set; }
        /// <summary>The location in the layout.</summary>
        public Point Location { get; set; }
        /// <summary>The size in the layout.</summary>
        public Size Size { get; set; }
        /// <summary>Minimum size.</summary>
        public Size MinSize { get; set; }
        /// <summary>Maximum size (0: none).</summary>
        public Size MaxSize { get; set; }
        /// <summary>How the size is constrained.</summary>
        public SizeConstraintsType SizeConstraintsType { get; set; }
        /// <summary>Padding.</summary>
        public Utils.Padding Padding { get; set; } = new Utils.Padding(5, 5, 5, 5);
        /// <summary>Spacing.</summary>
        public Utils.Padding Spacing { get; set; }
        /// <summary>The size of the caption.</summary>
        public Size TextSize { get; set; }
        /// <summary>Whether the caption shows.</summary>
        public bool TextVisible { get; set; } = true;
        /// <summary>Where the caption sits.</summary>
        public TextLocation TextLocation { get; set; }
        /// <summary>Whether the item is highlighted under the mouse (kept as given).</summary>
        public bool AllowHotTrack { get; set; }
        /// <summary>The text of the customization form (kept as given).</summary>
        public string CustomizationFormText { get; set; }
        /// <summary>Appearance of the caption.</summary>
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        /// <summary>The owner.</summary>
        public LayoutControlGroup Parent { get; internal set; }
        /// <summary>The layout control.</summary>
        public LayoutControl Owner => Parent?.Owner ?? (this as LayoutControlGroup)?.OwnerControl;
        /// <summary>Width.</summary>
        public int Width { get { return Size.Width; } set { Size = new Size(value, Size.Height); } }
        /// <summary>Height.</summary>
        public int Height { get { return Size.Height; } set { Size = new Size(Size.Width, value); } }
        /// <summary>Bounds in the layout.</summary>
        public Rectangle Bounds => new Rectangle(Location, Size);

        /// <summary>Whether the item shows.</summary>
        public LayoutVisibility Visibility
        {
            get { return m_visibility; }
            set { m_visibility = value; Owner?.PerformLayout(); }
        }

        /// <summary>Whether the item shows now.</summary>
        public bool IsHidden => m_visibility == LayoutVisibility.Never || m_visibility == LayoutVisibility.OnlyInCustomization;

        /// <summary>Starts initialization.</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends initialization.</summary>
        public void EndInit()
        {
        }

        /// <summary>Places the item's content in its layout bounds; answers the room it took.</summary>
        internal virtual Rectangle Arrange(LayoutControl owner, Rectangle bounds)
        {
            return bounds;
        }
    }

    /// <summary>A space with nothing in it.</summary>
    public class EmptySpaceItem : BaseLayoutItem
    {
    }

    /// <summary>A splitter item (kept as a space).</summary>
    public class SplitterItem : BaseLayoutItem
    {
    }

    /// <summary>An item that shows a control with a caption.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        private Control m_control;
        private Label m_label;

        /// <summary>Creates an item with the designer's default padding.</summary>
        public LayoutControlItem()
        {
            Padding = new Utils.Padding(2);
        }

        /// <summary>The control.</summary>
        public Control Control
        {
            get { return m_control; }
            set { m_control = value; Owner?.PerformLayout(); }
        }

        /// <summary>How the caption is sized.</summary>
        public TextAlignModeItem TextAlignMode { get; set; }
        /// <summary>Space between caption and control.</summary>
        public int TextToControlDistance { get; set; } = 5;
        /// <summary>Whether the control shows.</summary>
        public bool ContentVisible { get; set; } = true;
        /// <summary>Image settings (kept as given).</summary>
        public object ImageOptions { get; set; }
        /// <summary>Whether the item is the control's only item (kept as given).</summary>
        public bool ControlAlignment { get; set; }

        internal override Rectangle Arrange(LayoutControl owner, Rectangle bounds)
        {
            bool hidden = IsHidden;
            Rectangle inner = new Rectangle(bounds.X + Padding.Left, bounds.Y + Padding.Top, Math.Max(0, bounds.Width - Padding.Width), Math.Max(0, bounds.Height - Padding.Height));
            bool showText = TextVisible && !string.IsNullOrEmpty(Text) && !hidden;
            if (showText)
            {
                if (m_label == null)
                {
                    m_label = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
                    owner.Controls.Add(m_label);
                }
                int textWidth = TextSize.Width > 0 ? TextSize.Width : TextRenderer.MeasureText(Text, owner.Font).Width;
                m_label.Text = Text;
                m_label.Visible = true;
                if (TextLocation == TextLocation.Top)
                {
                    int textHeight = TextSize.Height > 0 ? TextSize.Height : owner.Font.Height + 2;
                    m_label.Bounds = new Rectangle(inner.X, inner.Y, inner.Width, textHeight);
                    inner = new Rectangle(inner.X, inner.Y + textHeight + TextToControlDistance, inner.Width, Math.Max(0, inner.Height - textHeight - TextToControlDistance));
                }
                else
                {
                    m_label.Bounds = new Rectangle(inner.X, inner.Y, textWidth, Math.Min(inner.Height, Math.Max(owner.Font.Height + 4, m_control?.Height ?? 0)));
                    inner = new Rectangle(inner.X + textWidth + TextToControlDistance, inner.Y, Math.Max(0, inner.Width - textWidth - TextToControlDistance), inner.Height);
                }
            }
            else if (m_label != null)
            {
                m_label.Visible = false;
            }
            if (m_control == null)
            {
                return bounds;
            }
            if (m_control.Parent != owner)
            {
                owner.Controls.Add(m_control);
            }
            m_control.Visible = !hidden && ContentVisible;
            if (!hidden)
            {
                // The control may keep a larger size (its minimum or its own size): the item takes that room.
                m_control.Bounds = inner;
                return Rectangle.Union(bounds, new Rectangle(m_control.Left - Padding.Left, m_control.Top - Padding.Top, m_control.Width + Padding.Width, m_control.Height + Padding.Height));
            }
            return bounds;
        }
    }

    /// <summary>The items of a group.</summary>
    public class LayoutGroupItemCollection : CollectionBase, IEnumerable<BaseLayoutItem>
    {
        private readonly LayoutControlGroup m_group;

        internal LayoutGroupItemCollection(LayoutControlGroup group)
        {
            m_group = group;
        }

        /// <summary>An item by index.</summary>
        public BaseLayoutItem this[int index] => (BaseLayoutItem)List[index];

        /// <summary>Adds an item.</summary>
        public int Add(BaseLayoutItem item)
        {
            item.Parent = m_group;
            return List.Add(item);
        }

        /// <summary>Adds items.</summary>
        public void AddRange(BaseLayoutItem[] items)
        {
            foreach (BaseLayoutItem item in items)
            {
                Add(item);
            }
        }

        /// <summary>Removes an item.</summary>
        public void Remove(BaseLayoutItem item) => List.Remove(item);

        /// <summary>Whether an item is here.</summary>
        public bool Contains(BaseLayoutItem item) => List.Contains(item);

        /// <inheritdoc />
        public new IEnumerator<BaseLayoutItem> GetEnumerator()
        {
            foreach (BaseLayoutItem item in List)
            {
                yield return item;
            }
        }
    }

    /// <summary>Caption options of a group's items.</summary>
    public class OptionsItemText
    {
        /// <summary>Space between caption and control.</summary>
        public int TextToControlDistance { get; set; } = 5;
        /// <summary>How captions align (kept as given).</summary>
        public TextAlignModeGroup TextAlignMode { get; set; }
    }

    /// <summary>How a group aligns captions (kept as given).</summary>
    public enum TextAlignModeGroup { UseParentOptions, AlignLocal, AlignWithChildren, AutoSize, CustomSize }

    /// <summary>A group of items.</summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        /// <summary>Creates a group.</summary>
        public LayoutControlGroup()
        {
            Items = new LayoutGroupItemCollection(this);
        }

        /// <summary>The items.</summary>
        public LayoutGroupItemCollection Items { get; private set; }
        /// <summary>Whether the border shows.</summary>
        public bool GroupBordersVisible { get; set; } = true;
        /// <summary>Whether indents apply without borders (kept as given).</summary>
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        /// <summary>Whether children can be customized (kept as given).</summary>
        public bool AllowCustomizeChildren { get; set; } = true;
        /// <summary>Caption options of the items.</summary>
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        /// <summary>The layout control of a root group.</summary>
        internal LayoutControl OwnerControl { get; set; }

        /// <summary>Adds a control in a new item.</summary>
        public LayoutControlItem AddItem(string text, Control control)
        {
            LayoutControlItem item = new LayoutControlItem { Text = text, Control = control, Size = control.Size };
            Items.Add(item);
            return item;
        }

        /// <summary>Adds an item.</summary>
        public BaseLayoutItem AddItem(BaseLayoutItem item)
        {
            Items.Add(item);
            return item;
        }

        /// <summary>Adds a new group.</summary>
        public LayoutControlGroup AddGroup()
        {
            LayoutControlGroup group = new LayoutControlGroup();
            Items.Add(group);
            return group;
        }

        internal override Rectangle Arrange(LayoutControl owner, Rectangle bounds)
        {
            Size design = Size;
            List<Rectangle[]> placed = new List<Rectangle[]>();
            Rectangle taken = bounds;
            int offsetX = GroupBordersVisible ? 2 : 0;
            int offsetY = GroupBordersVisible && TextVisible ? 20 : 0;
            double sx = design.Width > 0 ? (double)bounds.Width / design.Width : 1;
            double sy = design.Height > 0 ? (double)bounds.Height / design.Height : 1;
            foreach (BaseLayoutItem item in Items.OrderBy(i => i.Location.Y))
            {
                Rectangle r = item.Bounds;
                int x = bounds.X + offsetX + (int)Math.Round((r.X - Location.X) * sx);
                int y = bounds.Y + offsetY + (int)Math.Round((r.Y - Location.Y) * sy);
                int right = bounds.X + offsetX + (int)Math.Round((r.Right - Location.X) * sx);
                int bottom = bounds.Y + offsetY + (int)Math.Round((r.Bottom - Location.Y) * sy);
                int width = right - x;
                int height = bottom - y;
                if (item.SizeConstraintsType == SizeConstraintsType.Custom)
                {
                    if (item.MaxSize.Width > 0 && width > item.MaxSize.Width)
                    {
                        width = item.MaxSize.Width;
                    }
                    if (item.MaxSize.Height > 0 && height > item.MaxSize.Height)
                    {
                        height = item.MaxSize.Height;
                    }
                    width = Math.Max(width, item.MinSize.Width);
                    height = Math.Max(height, item.MinSize.Height);
                }
                // An item starts below the room taken by the items above it in the design that share its columns.
                foreach (Rectangle[] above in placed)
                {
                    if (above[0].Bottom <= r.Y && above[0].X < r.Right && r.X < above[0].Right)
                    {
                        y = Math.Max(y, above[1].Bottom);
                    }
                }
                Rectangle room = item.Arrange(owner, new Rectangle(x, y, Math.Max(0, width), Math.Max(0, height)));
                placed.Add(new[] { r, room });
                taken = Rectangle.Union(taken, room);
            }
            return taken;
        }
    }

    /// <summary>Customization form options (kept as given).</summary>
    public class OptionsCustomizationForm
    {
        /// <summary>Design-time position of the form.</summary>
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    /// <summary>View options (kept as given).</summary>
    public class LayoutOptionsView
    {
        /// <summary>Whether the parent's scale is used.</summary>
        public bool UseParentAutoScaleFactor { get; set; }
        /// <summary>Whether hot-tracking draws.</summary>
        public bool DrawItemBorders { get; set; }
    }

    /// <summary>Lays out its items' controls in the items' bounds.</summary>
    public class LayoutControl : ScrollableControl, ISupportInitialize, XtraEditors.IStyleController
    {
        private LayoutControlGroup m_root;
        private int m_init;
        private bool m_arranging;

        /// <summary>Creates the control.</summary>
        public LayoutControl()
        {
            Root = new LayoutControlGroup { Name = "Root", GroupBordersVisible = false, TextVisible = false };
        }

        /// <summary>The root group.</summary>
        public LayoutControlGroup Root
        {
            get { return m_root; }
            set
            {
                m_root = value;
                if (value != null)
                {
                    value.OwnerControl = this;
                }
                PerformLayout();
            }
        }

        /// <summary>Whether the user may customize (kept as given).</summary>
        public bool AllowCustomization { get; set; }
        /// <summary>Customization form options (kept as given).</summary>
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        /// <summary>View options (kept as given).</summary>
        public LayoutOptionsView OptionsView { get; } = new LayoutOptionsView();
        /// <summary>The look and feel (kept as given).</summary>
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        /// <summary>The shared style (kept as given).</summary>
        public XtraEditors.IStyleController StyleController { get; set; }
        /// <summary>How the control sizes itself (kept as given).</summary>
        public AutoSizeMode AutoSizeMode { get; set; }

        /// <summary>Starts initialization.</summary>
        public void BeginInit() => m_init++;

        /// <summary>Ends initialization and lays out.</summary>
        public void EndInit()
        {
            if (--m_init <= 0)
            {
                m_init = 0;
                PerformLayout();
            }
        }

        /// <summary>Starts a batch of changes.</summary>
        public void BeginUpdate() => m_init++;

        /// <summary>Ends a batch of changes.</summary>
        public void EndUpdate() => EndInit();

        /// <summary>The item of a control.</summary>
        public LayoutControlItem GetItemByControl(Control control) => AllItems(m_root).OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control);

        private static IEnumerable<BaseLayoutItem> AllItems(LayoutControlGroup group)
        {
            if (group == null)
            {
                yield break;
            }
            foreach (BaseLayoutItem item in group.Items)
            {
                yield return item;
                if (item is LayoutControlGroup child)
                {
                    foreach (BaseLayoutItem inner in AllItems(child))
                    {
                        yield return inner;
                    }
                }
            }
        }

        /// <summary>Places the items' controls.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (m_init > 0 || m_root == null || m_arranging || ClientSize.Width <= 0)
            {
                return;
            }
            m_arranging = true;
            try
            {
                Rectangle bounds = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
                Rectangle inner = new Rectangle(bounds.X + m_root.Padding.Left, bounds.Y + m_root.Padding.Top, Math.Max(0, bounds.Width - m_root.Padding.Width), Math.Max(0, bounds.Height - m_root.Padding.Height));
                Size design = m_root.Size;
                if (!design.IsEmpty)
                {
                    m_root.Size = new Size(Math.Max(1, design.Width - m_root.Padding.Width), Math.Max(1, design.Height - m_root.Padding.Height));
                }
                m_root.Arrange(this, inner);
                m_root.Size = design;
            }
            finally
            {
                m_arranging = false;
            }
        }
    }
}
