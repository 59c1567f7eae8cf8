// Stand-in for the DevExpress WinForms suite (DevExpress.Utils): appearance, tool tips, images and
// small helpers, written from the callers. Cosmetic members keep their values and do nothing else.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    /// <summary>A three-state boolean.</summary>
    public enum DefaultBoolean { True, False, Default }

    /// <summary>Horizontal text alignment.</summary>
    public enum HorzAlignment { Default, Near, Center, Far }

    /// <summary>Vertical text alignment.</summary>
    public enum VertAlignment { Default, Top, Center, Bottom }

    /// <summary>Word wrapping of a text.</summary>
    public enum WordWrap { Default, Wrap, NoWrap }

    /// <summary>Text trimming.</summary>
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

    /// <summary>The kind of a value format.</summary>
    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>The kind of a tool tip.</summary>
    public enum ToolTipType { Default, Standard, SuperTip, Flyout }

    /// <summary>Which appearance settings are in use.</summary>
    public class AppearanceOptions
    {
        /// <summary>Use the back color.</summary>
        public bool UseBackColor { get; set; }
        /// <summary>Use the fore color.</summary>
        public bool UseForeColor { get; set; }
        /// <summary>Use the font.</summary>
        public bool UseFont { get; set; }
        /// <summary>Use the text options.</summary>
        public bool UseTextOptions { get; set; }
        /// <summary>Use the border color.</summary>
        public bool UseBorderColor { get; set; }
        /// <summary>Use the image.</summary>
        public bool UseImage { get; set; }
        /// <summary>Use the image alignment.</summary>
        public bool UseImageAlign { get; set; }
    }

    /// <summary>Text layout settings.</summary>
    public class TextOptions
    {
        /// <summary>Horizontal alignment.</summary>
        public HorzAlignment HAlignment { get; set; }
        /// <summary>Vertical alignment.</summary>
        public VertAlignment VAlignment { get; set; }
        /// <summary>Word wrapping.</summary>
        public WordWrap WordWrap { get; set; }
        /// <summary>Trimming.</summary>
        public Trimming Trimming { get; set; }

        /// <summary>The string format that these settings describe.</summary>
        public StringFormat GetStringFormat()
        {
            StringFormat format = new StringFormat();
            format.Alignment = HAlignment == HorzAlignment.Far ? StringAlignment.Far : HAlignment == HorzAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
            format.LineAlignment = VAlignment == VertAlignment.Top ? StringAlignment.Near : VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (WordWrap != WordWrap.Wrap)
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
            }
            format.Trimming = StringTrimming.EllipsisCharacter;
            return format;
        }
    }

    /// <summary>Colors, font and text settings of a painted element.</summary>
    public class AppearanceObject
    {
        private Font m_font;

        /// <summary>Creates an empty appearance.</summary>
        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
        }

        /// <summary>Back color.</summary>
        public Color BackColor { get; set; }
        /// <summary>Second back color of a gradient.</summary>
        public Color BackColor2 { get; set; }
        /// <summary>Fore color.</summary>
        public Color ForeColor { get; set; }
        /// <summary>Border color.</summary>
        public Color BorderColor { get; set; }
        /// <summary>Font; the control font when none is set.</summary>
        public Font Font { get { return m_font ?? Control.DefaultFont; } set { m_font = value; } }
        /// <summary>Image.</summary>
        public Image Image { get; set; }
        /// <summary>Gradient mode.</summary>
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }
        /// <summary>Which settings are in use.</summary>
        public AppearanceOptions Options { get; private set; }
        /// <summary>Text layout.</summary>
        public TextOptions TextOptions { get; private set; }

        /// <summary>The fore color in use.</summary>
        public Color GetForeColor() => ForeColor.IsEmpty ? SystemColors.ControlText : ForeColor;

        /// <summary>The back color in use.</summary>
        public Color GetBackColor() => BackColor.IsEmpty ? SystemColors.Window : BackColor;

        /// <summary>The font in use.</summary>
        public Font GetFont() => Font;

        /// <summary>A solid brush of the back color.</summary>
        public Brush GetBackBrush(GraphicsCache cache)
        {
            return new SolidBrush(BackColor);
        }

        /// <summary>Fills the rectangle with the back color.</summary>
        public void FillRectangle(GraphicsCache cache, Rectangle bounds)
        {
            using (Brush brush = new SolidBrush(BackColor))
            {
                cache.Graphics.FillRectangle(brush, bounds);
            }
        }

        /// <summary>Draws a text in the bounds with this appearance.</summary>
        public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
        {
            using (Brush brush = new SolidBrush(ForeColor.IsEmpty ? SystemColors.ControlText : ForeColor))
            using (StringFormat format = TextOptions.GetStringFormat())
            {
                cache.Graphics.DrawString(text ?? string.Empty, Font, brush, bounds, format);
            }
        }

        /// <summary>Measures a text with the font.</summary>
        public SizeF CalcTextSize(Graphics g, string text, int width)
        {
            return g.MeasureString(text ?? string.Empty, Font, width);
        }

        /// <summary>Copies the settings of another appearance.</summary>
        public void Assign(AppearanceObject source)
        {
            if (source == null)
            {
                return;
            }
            BackColor = source.BackColor;
            BackColor2 = source.BackColor2;
            ForeColor = source.ForeColor;
            BorderColor = source.BorderColor;
            m_font = source.m_font;
            Image = source.Image;
        }

        /// <summary>Clears the settings.</summary>
        public void Reset()
        {
            BackColor = BackColor2 = ForeColor = BorderColor = Color.Empty;
            m_font = null;
            Image = null;
        }
    }

    /// <summary>A value format.</summary>
    public class FormatInfo
    {
        /// <summary>The kind of format.</summary>
        public FormatType FormatType { get; set; }
        /// <summary>The format string.</summary>
        public string FormatString { get; set; }

        /// <summary>Formats a value.</summary>
        public string GetDisplayText(object value)
        {
            if (value is IFormattable formattable && !string.IsNullOrEmpty(FormatString))
            {
                return formattable.ToString(FormatString, null);
            }
            return value == null ? string.Empty : value.ToString();
        }
    }

    /// <summary>An item of a super tool tip.</summary>
    public class BaseToolTipItem
    {
    }

    /// <summary>A text item of a super tool tip.</summary>
    public class ToolTipItem : BaseToolTipItem
    {
        /// <summary>The text.</summary>
        public string Text { get; set; }
        /// <summary>An image.</summary>
        public Image Image { get; set; }
        /// <summary>Left indent.</summary>
        public int LeftIndent { get; set; }
        /// <summary>Whether the text is HTML formatted.</summary>
        public DefaultBoolean AllowHtmlText { get; set; }
        /// <summary>Appearance.</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>A title item of a super tool tip.</summary>
    public class ToolTipTitleItem : ToolTipItem
    {
    }

    /// <summary>A separator of a super tool tip.</summary>
    public class ToolTipSeparatorItem : BaseToolTipItem
    {
    }

    /// <summary>The items of a super tool tip.</summary>
    public class ToolTipItemCollection : List<BaseToolTipItem>
    {
        /// <summary>Adds a text item.</summary>
        public ToolTipItem Add(string text)
        {
            ToolTipItem item = new ToolTipItem { Text = text };
            Add(item);
            return item;
        }

        /// <summary>Adds a title item.</summary>
        public ToolTipTitleItem AddTitle(string text)
        {
            ToolTipTitleItem item = new ToolTipTitleItem { Text = text };
            Add(item);
            return item;
        }

        /// <summary>Adds a separator.</summary>
        public void AddSeparator()
        {
            Add(new ToolTipSeparatorItem());
        }
    }

    /// <summary>A tool tip made of items; shown as its plain text.</summary>
    public class SuperToolTip
    {
        /// <summary>The items.</summary>
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        /// <summary>Whether the text is HTML formatted.</summary>
        public DefaultBoolean AllowHtmlText { get; set; }
        /// <summary>Maximum width.</summary>
        public int MaxWidth { get; set; }

        /// <summary>Sets the tool tip from a title and a text.</summary>
        public void Setup(SuperToolTipSetupArgs args)
        {
            Items.Clear();
            if (args == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(args.Title.Text))
            {
                Items.AddTitle(args.Title.Text);
            }
            if (!string.IsNullOrEmpty(args.Contents.Text))
            {
                Items.Add(args.Contents.Text);
            }
        }

        /// <summary>The text of all items, one a line.</summary>
        public override string ToString()
        {
            List<string> lines = new List<string>();
            foreach (BaseToolTipItem item in Items)
            {
                if (item is ToolTipItem text && !string.IsNullOrEmpty(text.Text))
                {
                    lines.Add(text.Text);
                }
            }
            return string.Join(Environment.NewLine, lines);
        }
    }

    /// <summary>Title and contents of a super tool tip.</summary>
    public class SuperToolTipSetupArgs
    {
        /// <summary>The title.</summary>
        public ToolTipItem Title { get; } = new ToolTipItem();
        /// <summary>The contents.</summary>
        public ToolTipItem Contents { get; } = new ToolTipItem();
    }

    /// <summary>The object under the mouse and the tip to show for it.</summary>
    public class ToolTipControlInfo
    {
        /// <summary>Creates an info for an object with a text.</summary>
        public ToolTipControlInfo(object obj, string text)
        {
            Object = obj;
            Text = text;
        }

        /// <summary>Creates an info for an object with a text and a title.</summary>
        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text)
        {
            Title = title;
        }

        /// <summary>Creates an empty info.</summary>
        public ToolTipControlInfo()
        {
        }

        /// <summary>The object the tip belongs to.</summary>
        public object Object { get; set; }
        /// <summary>The text.</summary>
        public string Text { get; set; }
        /// <summary>The title.</summary>
        public string Title { get; set; }
        /// <summary>A super tool tip.</summary>
        public SuperToolTip SuperTip { get; set; }
        /// <summary>The kind of tip.</summary>
        public ToolTipType ToolTipType { get; set; }
        /// <summary>Whether the tip follows the cursor.</summary>
        public bool ImmediateToolTip { get; set; }
    }

    /// <summary>Asks for the tip of the object under the mouse.</summary>
    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point point)
        {
            SelectedControl = control;
            ControlMousePosition = point;
        }

        /// <summary>The control under the mouse.</summary>
        public Control SelectedControl { get; private set; }
        /// <summary>The mouse position in the control.</summary>
        public Point ControlMousePosition { get; private set; }
        /// <summary>The tip to show; null shows none.</summary>
        public ToolTipControlInfo Info { get; set; }
    }

    /// <summary>Handler of GetActiveObjectInfo.</summary>
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Shows tool tips for the controls that use it, asking GetActiveObjectInfo for each.</summary>
    public class ToolTipController : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        private static ToolTipController s_default;
        private readonly ToolTip m_toolTip = new ToolTip();
        private readonly List<Control> m_controls = new List<Control>();
        private object m_lastObject;

        /// <summary>Creates a controller.</summary>
        public ToolTipController()
        {
        }

        /// <summary>Creates a controller in a container.</summary>
        public ToolTipController(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>The shared controller.</summary>
        public static ToolTipController DefaultController => s_default ?? (s_default = new ToolTipController());

        /// <summary>Raised to ask the tip for the object under the mouse.</summary>
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        /// <summary>Whether tips are shown.</summary>
        public bool Active { get { return m_toolTip.Active; } set { m_toolTip.Active = value; } }
        /// <summary>Delay before a tip shows.</summary>
        public int InitialDelay { get { return m_toolTip.InitialDelay; } set { m_toolTip.InitialDelay = value; } }
        /// <summary>How long a tip stays.</summary>
        public int AutoPopDelay { get { return m_toolTip.AutoPopDelay; } set { m_toolTip.AutoPopDelay = value; } }
        /// <summary>Delay between tips.</summary>
        public int ReshowDelay { get { return m_toolTip.ReshowDelay; } set { m_toolTip.ReshowDelay = value; } }
        /// <summary>Whether the tip keeps showing while the mouse stays.</summary>
        public bool KeepWhileHovered { get; set; }
        /// <summary>The kind of tips.</summary>
        public ToolTipType ToolTipType { get; set; }
        /// <summary>Whether HTML text is allowed.</summary>
        public bool AllowHtmlText { get; set; }
        /// <summary>Appearance of the tips.</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Sets the plain tool tip of a control.</summary>
        public void SetToolTip(Control control, string text)
        {
            m_toolTip.SetToolTip(control, text);
        }

        /// <summary>Sets the super tool tip of a control (shown as text).</summary>
        public void SetSuperTip(Control control, SuperToolTip tip)
        {
            m_toolTip.SetToolTip(control, tip?.ToString());
        }

        /// <summary>Shows a tip now over the attached control under the mouse.</summary>
        public void ShowHint(ToolTipControlInfo info)
        {
            string text = info?.SuperTip != null ? info.SuperTip.ToString() : info?.Text;
            foreach (Control control in m_controls)
            {
                if (!string.IsNullOrEmpty(text) && control.IsHandleCreated && control.ClientRectangle.Contains(control.PointToClient(Cursor.Position)))
                {
                    m_toolTip.Show(text, control, control.PointToClient(Cursor.Position + new Size(12, 18)));
                    return;
                }
            }
        }

        /// <summary>Hides the tip.</summary>
        public void HideHint()
        {
            foreach (Control control in m_controls)
            {
                m_toolTip.Hide(control);
            }
        }

        /// <summary>Lets a control ask this controller for tips (called by the controls that have a ToolTipController property).</summary>
        internal void Attach(Control control)
        {
            if (control == null || m_controls.Contains(control))
            {
                return;
            }
            m_controls.Add(control);
            control.MouseMove += Control_MouseMove;
            control.MouseLeave += (s, e) => { m_lastObject = null; m_toolTip.Hide(control); };
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            ToolTipControllerGetActiveObjectInfoEventArgs args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, e.Location);
            GetActiveObjectInfo?.Invoke(this, args);
            object current = args.Info?.Object;
            if (Equals(current, m_lastObject))
            {
                return;
            }
            m_lastObject = current;
            string text = args.Info?.SuperTip != null ? args.Info.SuperTip.ToString() : args.Info?.Text;
            if (!string.IsNullOrEmpty(args.Info?.Title) && !string.IsNullOrEmpty(text))
            {
                text = args.Info.Title + Environment.NewLine + text;
            }
            if (string.IsNullOrEmpty(text))
            {
                m_toolTip.Hide(control);
            }
            else
            {
                m_toolTip.Show(text, control, e.X + 12, e.Y + 18, AutoPopDelay > 0 ? AutoPopDelay : 5000);
            }
        }
    }

    /// <summary>A list of images, given to the controls as an ImageList.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        private readonly ImageList m_list = new ImageList { ColorDepth = ColorDepth.Depth32Bit };

        /// <summary>Creates an empty collection.</summary>
        public ImageCollection()
        {
        }

        /// <summary>Creates an empty collection in a container.</summary>
        public ImageCollection(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>Whether the images scale with the display (kept as given).</summary>
        public DefaultBoolean IsDpiAware { get; set; }

        /// <summary>Size of the images.</summary>
        public Size ImageSize { get { return m_list.ImageSize; } set { m_list.ImageSize = value; } }
        /// <summary>The images.</summary>
        public ImageList.ImageCollection Images => m_list.Images;
        /// <summary>The WinForms image list.</summary>
        public ImageList ImageList => m_list;

        /// <summary>Adds an image.</summary>
        public void AddImage(Image image)
        {
            m_list.Images.Add(image);
        }

        /// <summary>Adds an image under a key.</summary>
        public void AddImage(Image image, string key)
        {
            m_list.Images.Add(key, image);
        }

        /// <summary>The image list of an ImageCollection.</summary>
        public static implicit operator ImageList(ImageCollection collection)
        {
            return collection?.m_list;
        }
    }

    /// <summary>Mouse arguments that can be marked handled.</summary>
    public class DXMouseEventArgs : MouseEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta)
        {
        }

        /// <summary>Whether the event is handled.</summary>
        public bool Handled { get; set; }

        /// <summary>The DX arguments of mouse arguments (the same object when it is one).</summary>
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            return e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        }
    }

    /// <summary>Saves and loads the layout of a form's docking panels (their sizes and visibility) to a file.</summary>
    public class WorkspaceManager : Component
    {
        private readonly Dictionary<string, Dictionary<string, string[]>> m_workspaces = new Dictionary<string, Dictionary<string, string[]>>();

        /// <summary>The control whose layout is saved.</summary>
        public Control TargetControl { get; set; }
        /// <summary>Whether a transition plays on load (kept as given).</summary>
        public DefaultBoolean AllowTransitionAnimation { get; set; }
        /// <summary>Whether the target's own settings are saved (kept as given).</summary>
        public bool SaveTargetControlSettings { get; set; }

        /// <summary>Takes the current layout into a named workspace.</summary>
        public void CaptureWorkspace(string name, bool replace)
        {
            Dictionary<string, string[]> values = new Dictionary<string, string[]>();
            if (TargetControl != null)
            {
                Collect(TargetControl, values);
            }
            m_workspaces[name] = values;
        }

        /// <summary>Writes a named workspace (the current layout when none was captured) to a file.</summary>
        public void SaveWorkspace(string name, string path, bool createNew)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (!m_workspaces.ContainsKey(name))
            {
                CaptureWorkspace(name, true);
            }
            List<string> lines = new List<string> { name };
            foreach (string[] entry in m_workspaces[name].Values)
            {
                lines.Add(string.Join("\t", entry));
            }
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllLines(path, lines);
        }

        /// <summary>Reads a workspace from a file; false when there is none.</summary>
        public bool LoadWorkspace(string name, string path, bool replace)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return false;
            }
            string[] lines = File.ReadAllLines(path);
            if (lines.Length == 0 || lines[0] != name)
            {
                return false;
            }
            Dictionary<string, string[]> values = new Dictionary<string, string[]>();
            for (int i = 1; i < lines.Length; i++)
            {
                string[] parts = lines[i].Split('\t');
                if (parts.Length == 4)
                {
                    values[parts[0]] = parts;
                }
            }
            m_workspaces[name] = values;
            return true;
        }

        /// <summary>Applies a loaded or captured workspace to the target.</summary>
        public void ApplyWorkspace(string name)
        {
            if (TargetControl != null && m_workspaces.TryGetValue(name, out Dictionary<string, string[]> values))
            {
                Apply(TargetControl, values);
            }
        }

        private static void Collect(Control control, Dictionary<string, string[]> values)
        {
            foreach (Control child in control.Controls)
            {
                if (child is XtraBars.Docking.DockPanel panel && !string.IsNullOrEmpty(child.Name))
                {
                    values[child.Name] = new[] { child.Name, child.Width.ToString(), child.Height.ToString(), (panel.Visibility != XtraBars.Docking.DockVisibility.Hidden).ToString() };
                }
                Collect(child, values);
            }
        }

        private static void Apply(Control control, Dictionary<string, string[]> values)
        {
            foreach (Control child in control.Controls)
            {
                if (child is XtraBars.Docking.DockPanel panel && values.TryGetValue(child.Name ?? string.Empty, out string[] parts))
                {
                    if (int.TryParse(parts[1], out int width) && int.TryParse(parts[2], out int height))
                    {
                        child.Size = new Size(width, height);
                    }
                    if (bool.TryParse(parts[3], out bool visible))
                    {
                        panel.Visibility = visible ? XtraBars.Docking.DockVisibility.Visible : XtraBars.Docking.DockVisibility.Hidden;
                    }
                }
                Apply(child, values);
            }
        }
    }
}

namespace DevExpress.Utils.Animation
{
    /// <summary>Kinds of page transitions (no animation is played).</summary>
    public enum Transitions { Fade, Shape, Push, SlideFade, Cover, Dissolve, Clock, Comb, Zoom }
}

namespace DevExpress.Utils
{
    /// <summary>Reads an image by index from an ImageList, an ImageCollection or a list of images.</summary>
    internal static class ImageListHelper
    {
        /// <summary>The image at an index, or null.</summary>
        public static Image GetImage(object images, int index)
        {
            if (index < 0)
            {
                return null;
            }
            if (images is ImageCollection collection)
            {
                images = collection.ImageList;
            }
            if (images is ImageList list)
            {
                return index < list.Images.Count ? list.Images[index] : null;
            }
            if (images is System.Collections.IList items && index < items.Count)
            {
                return items[index] as Image;
            }
            return null;
        }
    }
}
