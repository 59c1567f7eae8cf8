/*
 * Shows a borderless popup balloon beside the mouse cursor. The balloon holds an optional bold
 * title, an optional image and wrapped body text, inside a rounded outline with an arrow pointing
 * at the cursor. Show measures the content, sizes the client area and picks one of four arrow
 * corners from the cursor position and the screen's working area. It then sets the window Region
 * from GetFormShape and shows the form fully transparent, and a timer raises the opacity to fade
 * it in. OnPaint reuses GetFormShape and the anchorPosition, captionHeight and content fields, so
 * Show must set them before any painting.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// Popup form that, through ShowWithoutActivation, is shown without taking focus from its
    /// owner.
    /// </summary>
    internal class BalloonTooltip:Form
    {
        #region Runtime Constants
        /// <summary>
        /// Win32 window style, extended window style and class style bits, merged into the window's
        /// creation parameters.
        /// </summary>
        private const UInt32 WS_POPUP = 0x80000000;
        private const UInt32 WS_MAXIMIZEBOX = 0x00010000;
        private const UInt32 WS_EX_TOOLWINDOW = 0x00000080;
        private const int CS_DROPSHADOW = 0x00020000;
        #endregion

        #region Private Fields
        /// <summary>
        /// Which corner carries the arrow. Top values push all content down by one caption height
        /// in OnPaint; bottom values draw the arrow below the body.
        /// </summary>
        private enum AnchorPosition
        {
            TopLeft = 1,
            TopRight = 2,
            BottomLeft = 3,
            BottomRight = 4
        }
        #endregion
        #region Private Fields
        /// <summary>
        /// Placeholder until Show picks the real corner from the cursor position.
        /// </summary>
        private AnchorPosition anchorPosition = AnchorPosition.TopLeft;

        private string objectKey;
        private string toolTipTitle;
        private string toolTipText;
        private System.Drawing.Image toolTipImage;
        /// <summary>
        /// radius, captionHeight and minSize are recomputed by UpdateFormParameters on every Show.
        /// </summary>
        private int radius;
        private int captionHeight;
        private Size minSize;
        private Timer popupTimer = new Timer();
        /// <summary>
        /// Vertical start of the body text, measured in Show. It is 0 with no title, otherwise half
        /// a caption plus the title height plus half a caption.
        /// </summary>
        private float informationOffsetY;
        /// <summary>
        /// Shared by the painted border and by the widening in UpdateRegion, so the window region
        /// covers the full stroke.
        /// </summary>
        const int penWidth = 1;
        #endregion

        #region Public Properties
        /// <summary>
        /// Key last passed to Show; null before the first call.
        /// </summary>
        public string ObjectKey
        {
            get { return objectKey; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// The tick handler is attached once here. The timer itself is only started in OnLoad.
        /// </summary>
        public BalloonTooltip()
        {
            InitializeComponent();
            this.MaximizeBox = false;
            popupTimer.Interval = 50;
            popupTimer.Tick += popupTimer_Tick;
        }
        #endregion

        #region Protected Properties
        /// <summary>
        /// Makes a popup with no maximize box, marks it as a tool window (kept off the taskbar and
        /// Alt+Tab), and creates it with the system tooltip window class.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams parameters = base.CreateParams;
                // unchecked is needed because 0x80000000 does not fit in a positive int.
                parameters.Style |= unchecked((int) WS_POPUP);
                parameters.Style &= ~ (int)WS_MAXIMIZEBOX;
                parameters.ExStyle |= (int)WS_EX_TOOLWINDOW;
                parameters.ClassName = "tooltips_class32";
                // this adds a smooth shadow effect for the window
                parameters.ClassStyle |= CS_DROPSHADOW;
                return parameters;
            }
        }
        #endregion

        #region On Events
        /// <summary>
        /// OnLoad runs once, before the first display, so the timer keeps ticking afterwards. Every
        /// later Show that resets Opacity to 0 therefore fades in again.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            popupTimer.Start();
        }

        /// <summary>
        /// Paints the filled outline first, then the title, image and body on top of it. With an
        /// image, the title and body start to the right of it. Example: captionHeight 18 and a
        /// 16-pixel-wide image give x = 9 + 16 + 9 = 34.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using (var p = new Pen(Color.FromArgb(105, 105, 105), penWidth))
            {
                // The gradient runs vertically from y = 1 over the client height minus 2; the
                // outline itself comes from GetFormShape.
                DrawRoundRectangle(e.Graphics, p, 1, 1, ClientSize.Height - 2);
            }

            if (!String.IsNullOrEmpty(toolTipTitle))
            {
                var titleFont = new Font("Segoe UI", 8, FontStyle.Bold);
                var titleOffset = new PointF(captionHeight / 2, captionHeight / 2);

                if (this.toolTipImage != null)
                    titleOffset.X += toolTipImage.Size.Width + captionHeight / 2;

                // A top arrow occupies the first caption-height strip, so the title moves below
                // it.
                if (anchorPosition == AnchorPosition.TopLeft || anchorPosition == AnchorPosition.TopRight)
                    titleOffset.Y += captionHeight;
                
                e.Graphics.DrawString(toolTipTitle, titleFont, SystemBrushes.ControlText, titleOffset);
            }


            if (toolTipImage != null)
            {
                Point imageLocation = new Point(captionHeight / 2, captionHeight / 2);

                if (anchorPosition == AnchorPosition.TopLeft || anchorPosition == AnchorPosition.TopRight)
                    imageLocation.Y += captionHeight;

                e.Graphics.DrawImage(toolTipImage, imageLocation);
            }

            if (!String.IsNullOrEmpty(toolTipText))
            {
                var bodyFont = new Font("Segoe UI", 8, FontStyle.Regular);
                var bodyOffset = new PointF(captionHeight / 2, informationOffsetY);

                if (this.toolTipImage != null)
                    bodyOffset.X += toolTipImage.Size.Width + captionHeight / 2;

                if (anchorPosition == AnchorPosition.TopLeft || anchorPosition == AnchorPosition.TopRight)
                    bodyOffset.Y += captionHeight;

                // Body text wraps inside a rectangle that ends a quarter caption before the right
                // edge and is 120 pixels tall.
                e.Graphics.DrawString(toolTipText, bodyFont, SystemBrushes.ControlText, new RectangleF(bodyOffset.X, bodyOffset.Y, this.Width - bodyOffset.X - captionHeight / 4, 120));
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Every padding, the arrow size and the minimum size scale with the system tool-window
        /// caption height. Example: a caption of 18 gives a minimum of 108 by 54.
        /// </summary>
        private void UpdateFormParameters()
        {
            captionHeight = SystemInformation.ToolWindowCaptionHeight;
            radius = 3;
            minSize = new Size(6 * captionHeight, 3 * captionHeight);
        }
            
        /// <summary>
        /// Traces the outline clockwise: top edge, upper right arc, right edge, lower right arc,
        /// bottom edge, lower left arc, left edge, upper left arc. At most one edge carries an
        /// arrow, as chosen by anchorPosition. The body is ClientSize minus 2 wide and a further
        /// caption height shorter, which leaves a strip for the arrow.
        /// </summary>
        private GraphicsPath GetFormShape()
        {
            int x = 1;
            int y = 1;
            int width = ClientSize.Width - 2;
            int height = ClientSize.Height - 2;
            int titleHeight = captionHeight;
            int arrowSize = captionHeight;
            int arcSize = 2 * radius; 

            var path = new GraphicsPath();
            // Example: client height 54 and caption 18 give a body height of 34. The bottom edge
            // then sits at y = 35, and a bottom arrow reaches y = 53, still inside the client
            // area.
            height -= titleHeight;
            path.StartFigure();
            
            // Top

            if (anchorPosition == AnchorPosition.TopLeft)
            {
                // Displays the arrow in the upper left corner
                y += arcSize;
                // Top-left arrow: a vertical side rises at one arrow size from the left, and a
                // slanted side returns to the edge at two arrow sizes.
                path.AddLine(x + radius, y, x + arrowSize, y);
                path.AddLine(x + arrowSize, y, x + arrowSize, y - titleHeight);
                path.AddLine(x + arrowSize, y - titleHeight, x + 2 * arrowSize, y);
                path.AddLine(x + 2 * arrowSize, y, x + width - radius, y);
            }
            else if (anchorPosition == AnchorPosition.TopRight)
            {
                // Displays the arrow in the upper right corner
                y += arcSize;
                path.AddLine(x + radius, y, x + width - 2 * arrowSize, y);
                // Top-right arrow: a slanted side rises to the tip one arrow size from the right,
                // then drops straight back down. Its height is arcSize.
                path.AddLine(x + width - 2 * arrowSize, y, x + width - arrowSize, y - arcSize);
                path.AddLine(x + width - arrowSize, y - arcSize, x + width - arrowSize, y);
                path.AddLine(x + width - arrowSize, y, x + width - radius, y);
            }
            else
            {
                path.AddLine(x + radius, y, x + width - radius, y);
            }

            // Upper right corner
            path.AddArc(x + width - (arcSize), y, arcSize, arcSize, 270, 90);

            // Right
            path.AddLine(x + width, y + radius, x + width, y + height - radius);

            // Lower right corner
            path.AddArc(x + width - arcSize, y + height - arcSize, arcSize, arcSize, 0, 90);

            // Lower
            if (anchorPosition == AnchorPosition.BottomLeft)
            {
                // Displays the arrow in the lower left corner
                var orgY = y;
                // y moves to the bottom edge only while the arrow is traced. It is restored
                // afterwards because the lower-left arc and the left edge still compute from the
                // top y.
                y += height;
                path.AddLine(x + width - radius, y, x + 2 * arrowSize, y);
                path.AddLine(x + 2 * arrowSize, y, x + arrowSize, y + arrowSize);
                path.AddLine(x + arrowSize, y + arrowSize, x + arrowSize, y);
                path.AddLine(x + arrowSize, y, x + radius, y);
                y = orgY;
            }
            else if (anchorPosition == AnchorPosition.BottomRight)
            {
                // Displays the arrow in the lower right corner
                var orgY = y;
                y += height;
                path.AddLine(x + width - radius, y, x + width - arrowSize, y);
                path.AddLine(x + width - arrowSize, y, x + width - arrowSize, y + arrowSize);
                path.AddLine(x + width - arrowSize, y + arrowSize, x + width - 2 * arrowSize, y);
                path.AddLine(x + width - 2 * arrowSize, y, x + radius, y);
                y = orgY;
            }
            else
            {
                // No bottom arrow, so the bottom edge is a straight line.
                path.AddLine(x + width - radius, y + height, x + radius, y + height);
            }

            // Lower Left Corner
            path.AddArc(x, y + height - arcSize, arcSize, arcSize, 90, 90);

            // Left
            path.AddLine(x, y + height - radius, x, y + radius);

            // Upper Left Corner
            path.AddArc(x, y, arcSize, arcSize, 180, 90);

            // End
            path.CloseFigure();

            return path;
        }
        /// <summary>
        /// The window region is the outline plus the outline widened by the pen. Without the union,
        /// the region would clip the outer half of the border that OnPaint strokes. Call it only
        /// after ClientSize and anchorPosition are final, since the shape depends on both.
        /// </summary>
        private void UpdateRegion()
        {
            using (GraphicsPath path = GetFormShape())
            {
                var region = new Region(path);
                path.Widen(new Pen(Color.Black, penWidth));
                region.Union(path);
                Region = region;
            }

        }

        /// <summary>
        /// Fills the balloon shape with a white-to-light-gray vertical gradient. It then widens the
        /// same path by the pen and fills that band in the pen's color to draw the border.
        /// </summary>
        private void DrawRoundRectangle(Graphics g, Pen p, int x, int y, int height)
        {
            using (GraphicsPath path = GetFormShape())
            {
                var b = new LinearGradientBrush(new Point(x, y), new Point(x, y + height), Color.FromArgb(255, 255, 255), Color.FromArgb(239, 239, 239));
                g.FillPath(b, path);
                path.Widen(p);
                g.FillPath(new SolidBrush(p.Color), path);
            }
        }

        #endregion
        #region Tick Event Handlers
        /// <summary>
        /// Raises opacity by 0.2 per 50 ms tick, so a fade from 0 takes five ticks, about a quarter
        /// second.
        /// </summary>
        void popupTimer_Tick(object sender, EventArgs e)
        {
            if (Opacity < 1f)
                Opacity += 0.2;
        }
        #endregion

        /// <summary>
        /// Returns immediately when the form is disposed or already visible. A call during display
        /// therefore changes neither content nor position. The order matters: metrics, content,
        /// size, placement, owner, region, opacity, then display.
        /// </summary>
        public void Show(Control parent, string title, System.Drawing.Image image, string information, string key)
        {
            if (IsDisposed || Disposing || Visible)
                return;

            UpdateFormParameters();

            // Ampersands are removed from the stored title that OnPaint draws.
            this.toolTipTitle = title.Replace("&", string.Empty);
            this.toolTipImage = image;
            this.toolTipText = information;
            this.objectKey = key;

            // The width of the working area of the parent's screen, divided by four, caps the
            // measured text width so long text wraps. Example: 1920 pixels wide gives 480.
            var workingArea = Screen.GetWorkingArea(parent);
            
            using (Graphics g = CreateGraphics())
            {
                informationOffsetY = 0;
                SizeF titleAndBodySize = new SizeF();
                
                if (!String.IsNullOrEmpty(title))
                {
                    using (Font titleFont = new Font("Segoe UI", 8, FontStyle.Bold))
                    {
                        SizeF size = g.MeasureString(title, titleFont, workingArea.Width / 4);
                        titleAndBodySize.Width = size.Width;
                        titleAndBodySize.Height = size.Height;
                        informationOffsetY = captionHeight / 2 + size.Height + captionHeight / 2;
                    }
                }

                if (image != null)
                {
                    // The image adds its own width plus a full caption of padding: half before the
                    // image and half before the text.
                    titleAndBodySize.Width += image.Width + captionHeight;
                    titleAndBodySize.Height = Math.Max(image.Height, titleAndBodySize.Height);
                }

                if (!String.IsNullOrEmpty(information))
                {
                    using (Font bodyFont = new Font("Segoe UI", 8, FontStyle.Regular))
                    {
                        SizeF bodySize = g.MeasureString(information, bodyFont, workingArea.Width / 4);
                        // The body's column starts after the image, so the image width is added to
                        // the measured body width before the widths are compared.
                        titleAndBodySize.Width = Math.Max(titleAndBodySize.Width, bodySize.Width + (image != null ? image.Width + captionHeight : 0));
                        titleAndBodySize.Height = Math.Max(titleAndBodySize.Height, informationOffsetY + bodySize.Height + captionHeight / 2);
                    }
                }

                // Adds a caption of padding in each direction. Example: content of 200 by 60 with
                // caption 18 becomes 218 by 78, well above the 108 by 54 minimum.
                titleAndBodySize.Width += captionHeight;
                titleAndBodySize.Height += captionHeight;

                // ClientSize must be set here because the placement below reads the resulting
                // outer Size.
                ClientSize = new Size(Math.Max(minSize.Width, (int)titleAndBodySize.Width),
                    Math.Max(minSize.Height, (int)titleAndBodySize.Height));
            }

            var mouseLocation = Cursor.Position;

            // The balloon goes above the cursor, with a bottom arrow, when the cursor is lower
            // than the balloon's height; otherwise it goes below. The arrow goes on the left when
            // the space to the right exceeds the balloon width, otherwise on the right.
            if (mouseLocation.Y + Cursor.HotSpot.Y > Size.Height)
            {
                if (workingArea.Width - mouseLocation.X + Cursor.HotSpot.X > Size.Width)
                {
                    anchorPosition = AnchorPosition.BottomLeft;
                    // The arrow's vertical side sits one caption from the left edge, so this shift
                    // puts it under the cursor x.
                    mouseLocation.X -= captionHeight;
                }
                else
                {
                    anchorPosition = AnchorPosition.BottomRight;
                    // The arrow's vertical side sits one caption from the right edge, so the form
                    // moves left by its width minus one caption.
                    mouseLocation.X -= (Size.Width - captionHeight);
                }
                // Puts the balloon's bottom one pixel above the cursor point.
                mouseLocation.Y -= (Size.Height + 1);
            }
            else
            {
                if (workingArea.Width - mouseLocation.X + Cursor.HotSpot.X > Size.Width)
                {
                    anchorPosition = AnchorPosition.TopLeft;
                    mouseLocation.X -= captionHeight;
                }
                else
                {
                    anchorPosition = AnchorPosition.TopRight;
                    mouseLocation.X -= (Size.Width - captionHeight);
                }
                // Moves the balloon below the part of the current cursor image under its hotspot,
                // so the pointer stays uncovered.
                mouseLocation.Y += (Cursor.Current.Size.Height - Cursor.Current.HotSpot.Y);
            }

            Location = mouseLocation;
            
            // The owner form keeps the balloon above it.
            Owner = parent.FindForm();
            
            UpdateRegion();
            // Starts transparent; the timer ticks fade it in.
            Opacity = 0;

            Show();
        }

        /// <summary>
        /// Stops the fade timer so no ticks reach the closed form.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            popupTimer.Stop();

            base.OnFormClosed(e);
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        [DllImport("user32.dll")]
        private static extern bool TrackMouseEvent(
            ref TRACKMOUSEEVENT lpEventTrack
            );

        /// <summary>
        /// Asks Windows for one more hover notification on the control, using the system default
        /// hover time. Windows ends hover tracking after each hover message, so this re-arms it
        /// without the mouse leaving the control.
        /// </summary>
        public static void RestartMouseHoverTrack(
            Control control)
        {
            TRACKMOUSEEVENT tme = new TRACKMOUSEEVENT();
            tme.hwndTrack = control.Handle;
            tme.dwFlags = TME_HOVER;
            tme.dwHoverTime = HOVER_DEFAULT;
            // Win32 requires cbSize to be the marshalled struct size.
            tme.cbSize = (uint)Marshal.SizeOf(tme);
            TrackMouseEvent(ref tme);
        }

        private const uint TME_HOVER = 0x00000001;
        private const uint TME_LEAVE = 0x00000002;
        private const uint HOVER_DEFAULT = 0xFFFFFFFF;

        /// <summary>
        /// Field order must follow the Win32 TRACKMOUSEEVENT layout, since the struct is marshalled
        /// as declared.
        /// </summary>
        private struct TRACKMOUSEEVENT
        {
            public uint cbSize;
            public uint dwFlags;
            public IntPtr hwndTrack;
            public uint dwHoverTime;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Designer defaults: borderless, off the taskbar, DPI scaling. The 250 by 88 size is
        /// replaced by Show.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BalloonTooltip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(250, 88);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BalloonTooltip";
            this.ShowInTaskbar = false;
            this.Text = "BalloonTooltip";
            this.ResumeLayout(false);
        }
    }
}
