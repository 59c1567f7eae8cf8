// Stand-in for the DevExpress WinForms suite (DevExpress.Utils.Drawing): the graphics cache and the
// painter base types that the screens' custom drawing uses, drawn with System.Drawing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
    /// <summary>State of a painted element.</summary>
    [Flags]
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

    /// <summary>Helper drawing of the cache.</summary>
    public class GraphicsPaint
    {
        /// <summary>Draws a focus rectangle.</summary>
        public void DrawFocusRectangle(Graphics g, Rectangle r, Color foreColor, Color backColor)
        {
            ControlPaint.DrawFocusRectangle(g, r, foreColor, backColor);
        }
    }

    /// <summary>A Graphics with the brushes and pens of one paint.</summary>
    public class GraphicsCache : IDisposable
    {
        /// <summary>Wraps a Graphics.</summary>
        public GraphicsCache(Graphics g)
        {
            Graphics = g;
        }

        /// <summary>Wraps the Graphics of paint arguments.</summary>
        public GraphicsCache(PaintEventArgs e) : this(e.Graphics)
        {
        }

        /// <summary>The Graphics.</summary>
        public Graphics Graphics { get; private set; }
        /// <summary>Helper drawing.</summary>
        public GraphicsPaint Paint { get; } = new GraphicsPaint();

        /// <summary>A solid brush of a color.</summary>
        public Brush GetSolidBrush(Color color) => new SolidBrush(color);

        /// <summary>Fills a rectangle.</summary>
        public void FillRectangle(Brush brush, Rectangle r) => Graphics.FillRectangle(brush, r);

        /// <summary>Fills a rectangle with a color.</summary>
        public void FillRectangle(Color color, Rectangle r)
        {
            using (Brush brush = new SolidBrush(color))
            {
                Graphics.FillRectangle(brush, r);
            }
        }

        /// <summary>Draws a rectangle.</summary>
        public void DrawRectangle(Pen pen, Rectangle r) => Graphics.DrawRectangle(pen, r);

        /// <summary>Draws a text.</summary>
        public void DrawString(string text, Font font, Brush brush, Rectangle r, StringFormat format) => Graphics.DrawString(text, font, brush, r, format);

        /// <summary>Draws an image.</summary>
        public void DrawImage(Image image, Rectangle r) => Graphics.DrawImage(image, r);

        /// <summary>Draws an image at a point.</summary>
        public void DrawImage(Image image, Point p) => Graphics.DrawImage(image, p);

        /// <summary>Releases the cache (the Graphics belongs to the caller).</summary>
        public void Dispose()
        {
        }
    }

    /// <summary>What a painter draws: bounds, state and the cache.</summary>
    public class ObjectInfoArgs
    {
        /// <summary>Creates empty arguments.</summary>
        public ObjectInfoArgs()
        {
        }

        /// <summary>Creates arguments for a cache and bounds.</summary>
        public ObjectInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state)
        {
            Cache = cache;
            Bounds = bounds;
            State = state;
        }

        /// <summary>The bounds.</summary>
        public Rectangle Bounds { get; set; }
        /// <summary>The state.</summary>
        public ObjectState State { get; set; }
        /// <summary>The cache.</summary>
        public GraphicsCache Cache { get; set; }
        /// <summary>The Graphics of the cache.</summary>
        public Graphics Graphics => Cache?.Graphics;
    }

    /// <summary>Arguments with an appearance.</summary>
    public class StyleObjectInfoArgs : ObjectInfoArgs
    {
        /// <summary>The appearance.</summary>
        public AppearanceObject Appearance { get; set; } = new AppearanceObject();
    }

    /// <summary>Draws one kind of element.</summary>
    public class ObjectPainter
    {
        /// <summary>Draws the element.</summary>
        public virtual void DrawObject(ObjectInfoArgs e)
        {
        }

        /// <summary>Draws an element with a painter on a cache.</summary>
        public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e)
        {
            if (painter == null || e == null)
            {
                return;
            }
            GraphicsCache old = e.Cache;
            e.Cache = cache;
            painter.DrawObject(e);
            e.Cache = old;
        }
    }

    /// <summary>The expand/collapse button of a group row.</summary>
    public class OpenCloseButtonInfoArgs : StyleObjectInfoArgs
    {
        /// <summary>Creates the arguments.</summary>
        public OpenCloseButtonInfoArgs(GraphicsCache cache, Rectangle bounds, bool opened, AppearanceObject appearance, ObjectState state)
        {
            Cache = cache;
            Bounds = bounds;
            Opened = opened;
            Appearance = appearance ?? new AppearanceObject();
            State = state;
        }

        /// <summary>Whether the group is open.</summary>
        public bool Opened { get; set; }
    }

    /// <summary>Draws a plus/minus box.</summary>
    public class OpenCloseButtonPainter : ObjectPainter
    {
        /// <inheritdoc />
        public override void DrawObject(ObjectInfoArgs e)
        {
            Rectangle r = e.Bounds;
            if (r.IsEmpty || e.Graphics == null)
            {
                return;
            }
            int size = Math.Min(9, Math.Min(r.Width, r.Height));
            Rectangle box = new Rectangle(r.X + (r.Width - size) / 2, r.Y + (r.Height - size) / 2, size - 1, size - 1);
            e.Graphics.FillRectangle(Brushes.White, box);
            e.Graphics.DrawRectangle(Pens.Gray, box);
            int mid = box.Y + box.Height / 2;
            e.Graphics.DrawLine(Pens.Black, box.X + 2, mid, box.Right - 2, mid);
            if (!(e is OpenCloseButtonInfoArgs args) || !args.Opened)
            {
                int cx = box.X + box.Width / 2;
                e.Graphics.DrawLine(Pens.Black, cx, box.Y + 2, cx, box.Bottom - 2);
            }
        }
    }
}

namespace DevExpress.Utils
{
    /// <summary>The find box strip of a grid or tree: typing sets the owner's find text.</summary>
    internal class FindPanel : Panel
    {
        private readonly TextBox m_text = new TextBox { Dock = DockStyle.Fill };
        private readonly Timer m_timer = new Timer { Interval = 300 };
        private bool m_syncing;

        public FindPanel(Action<string> apply)
        {
            Dock = DockStyle.Top;
            Height = 26;
            Padding = new Padding(4, 3, 4, 3);
            Visible = false;
            Button clear = new Button { Text = "Clear", Dock = DockStyle.Right, Width = 60, FlatStyle = FlatStyle.System };
            Label label = new Label { Text = "Find:", Dock = DockStyle.Left, Width = 40, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            Controls.Add(m_text);
            Controls.Add(clear);
            Controls.Add(label);
            m_text.TextChanged += (s, e) =>
            {
                if (!m_syncing)
                {
                    m_timer.Stop();
                    m_timer.Start();
                }
            };
            m_timer.Tick += (s, e) =>
            {
                m_timer.Stop();
                apply(m_text.Text);
            };
            clear.Click += (s, e) => m_text.Text = string.Empty;
        }

        /// <summary>Shows a text without applying it again.</summary>
        public void ShowText(string text)
        {
            m_syncing = true;
            m_text.Text = text ?? string.Empty;
            m_syncing = false;
        }
    }
}
