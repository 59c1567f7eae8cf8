// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): forms, user controls,
// buttons, labels, panels, dialogs and the message box, built on their WinForms counterparts and
// written from the callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Skins.XtraForm;

namespace DevExpress.XtraEditors
{
    /// <summary>How the drop-down arrow of a drop-down button shows.</summary>
    public enum DropDownArrowStyle { Default, Show, Hide, SplitButton }

    /// <summary>How a label sizes itself.</summary>
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    /// <summary>The border effect of a form.</summary>
    public enum FormBorderEffect { Default, None, Shadow, Glow }

    /// <summary>How a filter editor shows.</summary>
    public enum FilterEditorViewMode { Visual, Text, VisualAndText, TextAndVisual }

    /// <summary>A form.</summary>
    public class XtraForm : Form
    {
        private FormPainter m_painter;

        /// <summary>Creates a form.</summary>
        public XtraForm()
        {
            LookAndFeel = new LookAndFeel.UserLookAndFeel(this);
        }

        /// <summary>The look and feel (kept as given).</summary>
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; private set; }
        /// <summary>Appearance (kept as given).</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>The border effect (kept as given).</summary>
        public FormBorderEffect FormBorderEffect { get; set; }
        /// <summary>Whether the caption allows HTML (kept as given).</summary>
        public bool AllowFormSkin { get; set; } = true;
        /// <summary>Whether the icon shows in the title bar (kept as given).</summary>
        public DefaultBoolean ShowMdiChildCaptionInParentTitle { get; set; }
        /// <summary>The icon options.</summary>
        public FormIconOptions IconOptions => m_iconOptions ?? (m_iconOptions = new FormIconOptions(this));
        private FormIconOptions m_iconOptions;

        /// <summary>Creates the painter of the title bar.</summary>
        protected virtual FormPainter CreateFormBorderPainter() => new FormPainter(this, LookAndFeel);

        /// <summary>How much the form is scaled for the display (1 at 96 DPI).</summary>
        protected SizeF GetScaleFactor()
        {
            SizeF design = AutoScaleDimensions;
            SizeF current = CurrentAutoScaleDimensions;
            if (design.Width <= 0 || design.Height <= 0 || current.Width <= 0 || current.Height <= 0)
            {
                using (Graphics g = CreateGraphics())
                {
                    return new SizeF(g.DpiX / 96f, g.DpiY / 96f);
                }
            }
            return new SizeF(current.Width / design.Width, current.Height / design.Height);
        }

        /// <summary>Applies the title bar painter once the form has its handle.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (m_painter == null)
            {
                m_painter = CreateFormBorderPainter();
                m_painter?.Apply();
            }
        }
    }

    /// <summary>Icon settings of a form.</summary>
    public class FormIconOptions
    {
        private readonly Form m_owner;

        internal FormIconOptions(Form owner)
        {
            m_owner = owner;
        }

        /// <summary>Whether the title bar shows the icon.</summary>
        public bool ShowIcon { get { return m_owner.ShowIcon; } set { m_owner.ShowIcon = value; } }

        /// <summary>The icon.</summary>
        public Icon Icon { get; set; }
        /// <summary>The image.</summary>
        public Image Image { get; set; }
        /// <summary>The SVG image (kept as given).</summary>
        public object SvgImage { get; set; }
    }

    /// <summary>A user control.</summary>
    public class XtraUserControl : UserControl
    {
        /// <summary>The look and feel (kept as given).</summary>
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        /// <summary>Appearance (kept as given).</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>A scrollable panel.</summary>
    public class XtraScrollableControl : ScrollableControl
    {
        /// <summary>Creates the panel; it scrolls its children.</summary>
        public XtraScrollableControl()
        {
            AutoScroll = true;
        }

        /// <summary>The look and feel (kept as given).</summary>
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        /// <summary>Appearance (kept as given).</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>Image settings of a button.</summary>
    public class SimpleButtonImageOptions
    {
        private readonly Button m_owner;
        private Image m_image;
        private ImageAlignToText m_imageToTextAlignment;

        internal SimpleButtonImageOptions(Button owner)
        {
            m_owner = owner;
        }

        /// <summary>The image.</summary>
        public Image Image
        {
            get { return m_image; }
            set { m_image = value; m_owner.Image = value; Apply(); }
        }

        /// <summary>The image list.</summary>
        public object ImageList { get; set; }
        /// <summary>The image index in the image list.</summary>
        public int ImageIndex { get; set; } = -1;
        /// <summary>The SVG image (kept as given).</summary>
        public object SvgImage { get; set; }
        /// <summary>The SVG image size (kept as given).</summary>
        public Size SvgImageSize { get; set; }
        /// <summary>The image location.</summary>
        public ImageLocation Location { get; set; }
        /// <summary>The space between image and text.</summary>
        public int ImageToTextIndent { get; set; }

        /// <summary>Where the image sits beside the text.</summary>
        public ImageAlignToText ImageToTextAlignment
        {
            get { return m_imageToTextAlignment; }
            set { m_imageToTextAlignment = value; Apply(); }
        }

        private void Apply()
        {
            if (m_image == null)
            {
                return;
            }
            switch (m_imageToTextAlignment)
            {
                case ImageAlignToText.TopCenter:
                case ImageAlignToText.TopLeft:
                case ImageAlignToText.TopRight:
                    m_owner.TextImageRelation = TextImageRelation.ImageAboveText;
                    break;
                case ImageAlignToText.RightCenter:
                case ImageAlignToText.RightTop:
                case ImageAlignToText.RightBottom:
                    m_owner.TextImageRelation = TextImageRelation.TextBeforeImage;
                    break;
                case ImageAlignToText.BottomCenter:
                case ImageAlignToText.BottomLeft:
                case ImageAlignToText.BottomRight:
                    m_owner.TextImageRelation = TextImageRelation.TextAboveImage;
                    break;
                default:
                    m_owner.TextImageRelation = TextImageRelation.ImageBeforeText;
                    break;
            }
        }
    }

    /// <summary>Where an image sits on a button.</summary>
    public enum ImageLocation { Default, MiddleCenter, MiddleLeft, MiddleRight, TopCenter, BottomCenter }

    /// <summary>A push button.</summary>
    public class SimpleButton : Button
    {
        private readonly ToolTip m_toolTip = new ToolTip();
        private string m_toolTipText;
        private SuperToolTip m_superTip;

        /// <summary>Creates a button.</summary>
        public SimpleButton()
        {
            ImageOptions = new SimpleButtonImageOptions(this);
            UseVisualStyleBackColor = true;
        }

        /// <summary>Image settings.</summary>
        public SimpleButtonImageOptions ImageOptions { get; private set; }
        /// <summary>Appearance (kept as given).</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>Appearance when hovered (kept as given).</summary>
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        /// <summary>Appearance when pressed (kept as given).</summary>
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        /// <summary>The look and feel (kept as given).</summary>
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        /// <summary>Whether the focus rectangle shows (kept as given).</summary>
        public DefaultBoolean ShowFocusRectangle { get; set; }
        /// <summary>The shared style (kept as given).</summary>
        public IStyleController StyleController { get; set; }
        /// <summary>Whether the button allows focus.</summary>
        public bool AllowFocus { get { return TabStop; } set { TabStop = value; } }
        /// <summary>The button paint style (kept as given).</summary>
        public PaintStyles PaintStyle { get; set; }
        /// <summary>Whether HTML text is drawn (kept as given).</summary>
        public DefaultBoolean AllowHtmlDraw { get; set; }
        /// <summary>Whether the button is drawn as a glyph only (kept as given).</summary>
        public bool AllowGlyphSkinning { get; set; }
        /// <summary>The caption.</summary>
        public string Caption { get { return Text; } set { Text = value; } }

        /// <summary>The tool tip.</summary>
        public string ToolTip
        {
            get { return m_toolTipText; }
            set { m_toolTipText = value; ShowTip(); }
        }

        /// <summary>The super tool tip (shown as its text).</summary>
        public SuperToolTip SuperTip
        {
            get { return m_superTip; }
            set { m_superTip = value; ShowTip(); }
        }

        private void ShowTip()
        {
            string text = m_superTip != null ? m_superTip.ToString() : m_toolTipText;
            m_toolTip.SetToolTip(this, text);
        }
    }

    /// <summary>How a button paints.</summary>
    public enum PaintStyles { Default, Light }

    /// <summary>A button that stays pressed: Checked toggles on click; buttons of one GroupIndex act as radio buttons.</summary>
    public class CheckButton : SimpleButton
    {
        private bool m_checked;

        /// <summary>Raised when the check changed.</summary>
        public event EventHandler CheckedChanged;

        /// <summary>Buttons of the same index in one container act as radio buttons (-1: none).</summary>
        public int GroupIndex { get; set; } = -1;
        /// <summary>Whether a click toggles the button.</summary>
        public bool AllowAllUnchecked { get; set; }

        /// <summary>Whether the button is pressed.</summary>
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
                FlatStyle = m_checked ? FlatStyle.Flat : FlatStyle.Standard;
                BackColor = m_checked ? SystemColors.ControlDark : SystemColors.Control;
                UseVisualStyleBackColor = !m_checked;
                if (m_checked && GroupIndex >= 0 && Parent != null)
                {
                    foreach (Control sibling in Parent.Controls)
                    {
                        if (sibling != this && sibling is CheckButton other && other.GroupIndex == GroupIndex)
                        {
                            other.Checked = false;
                        }
                    }
                }
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Toggles the check, then raises Click.</summary>
        protected override void OnClick(EventArgs e)
        {
            if (GroupIndex < 0 || !Checked)
            {
                Checked = !Checked;
            }
            base.OnClick(e);
        }
    }

    /// <summary>A button with a drop-down menu.</summary>
    public class DropDownButton : SimpleButton
    {
        /// <summary>Raised when the arrow is clicked.</summary>
        public event EventHandler ArrowButtonClick;

        /// <summary>The drop-down: a DXPopupMenu, a PopupMenu or a ContextMenuStrip.</summary>
        public object DropDownControl { get; set; }
        /// <summary>How the arrow shows.</summary>
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        /// <summary>The bar manager (kept as given).</summary>
        public object MenuManager { get; set; }
        /// <summary>Whether a click on the button opens the menu.</summary>
        public bool ActAsDropDown { get; set; }

        /// <summary>Opens the drop-down.</summary>
        public void ShowDropDown()
        {
            Point point = new Point(0, Height);
            switch (DropDownControl)
            {
                case Utils.Menu.DXPopupMenu menu:
                    menu.ShowPopup(this, point);
                    break;
                case XtraBars.PopupMenu popup:
                    popup.ShowPopup(PointToScreen(point));
                    break;
                case ContextMenuStrip strip:
                    strip.Show(this, point);
                    break;
            }
        }

        /// <summary>Opens the menu from the arrow part, else clicks.</summary>
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
        }

        /// <summary>Opens the menu from the arrow part (or any part when the arrow is not split), else clicks.</summary>
        protected override void OnClick(EventArgs e)
        {
            Point p = PointToClient(Cursor.Position);
            bool onArrow = p.X >= Width - 18;
            if (DropDownControl != null && (ActAsDropDown || DropDownArrowStyle != DropDownArrowStyle.SplitButton && DropDownArrowStyle != DropDownArrowStyle.Default || onArrow))
            {
                ArrowButtonClick?.Invoke(this, EventArgs.Empty);
                ShowDropDown();
                return;
            }
            base.OnClick(e);
        }

        /// <summary>Draws the arrow.</summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (DropDownControl != null && DropDownArrowStyle != DropDownArrowStyle.Hide)
            {
                int x = Width - 12;
                int y = Height / 2 - 1;
                pevent.Graphics.FillPolygon(SystemBrushes.ControlText, new[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
            }
        }
    }

    /// <summary>A label.</summary>
    public class LabelControl : Label
    {
        private LabelAutoSizeMode m_autoSizeMode;

        /// <summary>Creates a label.</summary>
        public LabelControl()
        {
            AutoSize = true;
        }

        /// <summary>Appearance; its font, colors and image are applied when set.</summary>
        public LabelAppearance Appearance => m_appearance ?? (m_appearance = new LabelAppearance(this));
        private LabelAppearance m_appearance;
        /// <summary>The shared style (kept as given).</summary>
        public IStyleController StyleController { get; set; }
        /// <summary>Where the image sits beside the text.</summary>
        public ImageAlignToText ImageAlignToText { get; set; }
        /// <summary>Whether HTML is drawn (kept as given).</summary>
        public bool AllowHtmlString { get; set; }
        /// <summary>Line settings (kept as given).</summary>
        public LineOrientation LineOrientation { get; set; }
        /// <summary>Whether a line shows (kept as given).</summary>
        public bool LineVisible { get; set; }
        /// <summary>Image settings.</summary>
        public LabelImageOptions ImageOptions => m_imageOptions ?? (m_imageOptions = new LabelImageOptions(this));
        private LabelImageOptions m_imageOptions;

        /// <summary>How the label sizes itself.</summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return m_autoSizeMode; }
            set
            {
                m_autoSizeMode = value;
                AutoSize = value != LabelAutoSizeMode.None && value != LabelAutoSizeMode.Vertical;
                if (value == LabelAutoSizeMode.Vertical)
                {
                    FitHeight();
                }
            }
        }

        /// <summary>One line of text unless the label sizes vertically (a label wraps only then).</summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            if (m_autoSizeMode == LabelAutoSizeMode.Vertical)
            {
                return base.GetPreferredSize(proposedSize);
            }
            Size text = TextRenderer.MeasureText(Text ?? string.Empty, Font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.SingleLine);
            return new Size(text.Width + Padding.Horizontal, text.Height + Padding.Vertical);
        }

        /// <summary>Keeps the height to the wrapped text when the label sizes vertically.</summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        /// <summary>Keeps the height to the wrapped text when the label sizes vertically.</summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        private bool m_fitting;

        private void FitHeight()
        {
            if (m_autoSizeMode != LabelAutoSizeMode.Vertical || m_fitting || Width <= 0)
            {
                return;
            }
            m_fitting = true;
            try
            {
                Size size = TextRenderer.MeasureText(Text ?? string.Empty, Font, new Size(Width - Padding.Horizontal, int.MaxValue), TextFormatFlags.WordBreak);
                Height = size.Height + Padding.Vertical + 2;
            }
            finally
            {
                m_fitting = false;
            }
        }
    }

    /// <summary>Orientation of a label line.</summary>
    public enum LineOrientation { Default, Horizontal, Vertical }

    /// <summary>Image settings of a label.</summary>
    public class LabelImageOptions
    {
        private readonly Label m_owner;

        internal LabelImageOptions(Label owner)
        {
            m_owner = owner;
        }

        /// <summary>The image.</summary>
        public Image Image
        {
            get { return m_owner.Image; }
            set
            {
                m_owner.Image = value;
                m_owner.ImageAlign = ContentAlignment.MiddleLeft;
            }
        }

        /// <summary>The SVG image (kept as given).</summary>
        public object SvgImage { get; set; }
        /// <summary>The image alignment.</summary>
        public ContentAlignment Alignment { get { return m_owner.ImageAlign; } set { m_owner.ImageAlign = value; } }
    }

    /// <summary>The appearance of a label, applied to the label as it is set.</summary>
    public class LabelAppearance : AppearanceObject
    {
        private readonly Label m_owner;

        internal LabelAppearance(Label owner)
        {
            m_owner = owner;
        }

        /// <summary>Back color.</summary>
        public new Color BackColor { get { return base.BackColor; } set { base.BackColor = value; if (!value.IsEmpty) { m_owner.BackColor = value; } } }
        /// <summary>Fore color.</summary>
        public new Color ForeColor { get { return base.ForeColor; } set { base.ForeColor = value; if (!value.IsEmpty) { m_owner.ForeColor = value; } } }
        /// <summary>Font.</summary>
        public new Font Font { get { return base.Font; } set { base.Font = value; if (value != null) { m_owner.Font = value; } } }
        /// <summary>Image.</summary>
        public new Image Image { get { return base.Image; } set { base.Image = value; m_owner.Image = value; m_owner.ImageAlign = ContentAlignment.MiddleLeft; } }
        /// <summary>Image alignment.</summary>
        public ContentAlignment ImageAlign { get { return m_owner.ImageAlign; } set { m_owner.ImageAlign = value; } }
    }

    /// <summary>A label whose links raise HyperlinkClick.</summary>
    public class HyperlinkLabelControl : LabelControl
    {
        /// <summary>Raised when the link is clicked.</summary>
        public event HyperlinkClickEventHandler HyperlinkClick;

        /// <summary>Creates the label.</summary>
        public HyperlinkLabelControl()
        {
            ForeColor = Color.Blue;
            Cursor = Cursors.Hand;
        }

        /// <summary>Raises HyperlinkClick, then Click.</summary>
        protected override void OnClick(EventArgs e)
        {
            HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Text = Text, Link = Text });
            base.OnClick(e);
        }
    }

    /// <summary>Arguments of a link click.</summary>
    public class HyperlinkClickEventArgs : EventArgs
    {
        /// <summary>The text of the link.</summary>
        public string Text { get; set; }
        /// <summary>The link.</summary>
        public string Link { get; set; }
    }

    /// <summary>Handler of a link click.</summary>
    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    /// <summary>A panel.</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>Appearance; its back color is applied when set.</summary>
        public ControlAppearance Appearance => m_appearance ?? (m_appearance = new ControlAppearance(this));
        private ControlAppearance m_appearance;
        /// <summary>The look and feel (kept as given).</summary>
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);

        /// <summary>Border style.</summary>
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get { return m_borderStyle; }
            set
            {
                m_borderStyle = value;
                base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        private DevExpress.XtraEditors.Controls.BorderStyles m_borderStyle;
    }

    /// <summary>The appearance of a control, applied to it as it is set.</summary>
    public class ControlAppearance : AppearanceObject
    {
        private readonly Control m_owner;

        internal ControlAppearance(Control owner)
        {
            m_owner = owner;
        }

        /// <summary>Back color.</summary>
        public new Color BackColor { get { return base.BackColor; } set { base.BackColor = value; if (!value.IsEmpty) { m_owner.BackColor = value; } } }
        /// <summary>Fore color.</summary>
        public new Color ForeColor { get { return base.ForeColor; } set { base.ForeColor = value; if (!value.IsEmpty) { m_owner.ForeColor = value; } } }
        /// <summary>Font.</summary>
        public new Font Font { get { return base.Font; } set { base.Font = value; if (value != null) { m_owner.Font = value; } } }
    }

    /// <summary>A panel with a caption.</summary>
    public class GroupControl : PanelControl
    {
        private bool m_showCaption = true;

        /// <summary>Creates the panel.</summary>
        public GroupControl()
        {
            Padding = new Padding(2, 22, 2, 2);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>Whether the caption shows.</summary>
        public bool ShowCaption
        {
            get { return m_showCaption; }
            set { m_showCaption = value; Padding = value ? new Padding(2, 22, 2, 2) : new Padding(2); Invalidate(); }
        }

        /// <summary>Appearance of the caption (kept as given).</summary>
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        /// <summary>Caption location (kept as given).</summary>
        public Utils.Locations CaptionLocation { get; set; }

        /// <summary>The caption.</summary>
        [Browsable(true)]
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        /// <summary>Draws the caption bar.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!m_showCaption)
            {
                return;
            }
            Rectangle bar = new Rectangle(0, 0, Width, 20);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, bar);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(4, 0, Width - 8, 20), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>A split container with two panels.</summary>
    public class SplitContainerControl : SplitContainer
    {
        /// <summary>Distance of the splitter from the fixed panel.</summary>
        public int SplitterPosition
        {
            get { return m_pendingPosition > 0 ? m_pendingPosition : SplitterDistance; }
            set
            {
                m_pendingPosition = value;
                ApplyPosition();
            }
        }

        private int m_pendingPosition;

        /// <summary>Applies a splitter position the control was too small for.</summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplyPosition();
        }

        private void ApplyPosition()
        {
            int length = Orientation == Orientation.Vertical ? Width : Height;
            if (m_pendingPosition > 0 && m_pendingPosition >= Panel1MinSize && m_pendingPosition <= length - Panel2MinSize - SplitterWidth)
            {
                SplitterDistance = m_pendingPosition;
                m_pendingPosition = 0;
            }
        }

        /// <summary>Whether the panels sit side by side.</summary>
        public bool Horizontal
        {
            get { return Orientation == Orientation.Vertical; }
            set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        /// <summary>Which panel stays fixed.</summary>
        public SplitFixedPanel FixedPanel2
        {
            get { return (SplitFixedPanel)FixedPanel; }
            set { FixedPanel = (FixedPanel)value; }
        }

        /// <summary>Appearance (kept as given).</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>Which panel of a split container stays fixed.</summary>
    public enum SplitFixedPanel { None, Panel1, Panel2 }

    /// <summary>A vertical scroll bar.</summary>
    public class VScrollBar : System.Windows.Forms.VScrollBar
    {
    }

    /// <summary>A horizontal scroll bar.</summary>
    public class HScrollBar : System.Windows.Forms.HScrollBar
    {
    }

    /// <summary>A folder dialog; shows the WinForms folder browser.</summary>
    public class XtraFolderBrowserDialog : Component
    {
        /// <summary>Creates the dialog.</summary>
        public XtraFolderBrowserDialog()
        {
        }

        /// <summary>Creates the dialog in a container.</summary>
        public XtraFolderBrowserDialog(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>The text above the tree.</summary>
        public string Description { get; set; }
        /// <summary>The chosen folder.</summary>
        public string SelectedPath { get; set; }
        /// <summary>Whether the new-folder button shows.</summary>
        public bool ShowNewFolderButton { get; set; } = true;
        /// <summary>The title.</summary>
        public string Title { get; set; }
        /// <summary>The file name (kept as given).</summary>
        public string FileName { get; set; }
        /// <summary>The file names (kept as given).</summary>
        public string[] FileNames { get; set; } = new string[0];
        /// <summary>The filter (kept as given).</summary>
        public string Filter { get; set; }
        /// <summary>The start folder.</summary>
        public string InitialDirectory { get; set; }
        /// <summary>Whether several may be chosen (kept as given).</summary>
        public bool Multiselect { get; set; }
        /// <summary>Whether the owner's icon is used (kept as given).</summary>
        public bool UseParentFormIcon { get; set; }
        /// <summary>The root folder.</summary>
        public Environment.SpecialFolder RootFolder { get; set; } = Environment.SpecialFolder.Desktop;
        /// <summary>Kind of dialog (kept as given).</summary>
        public FolderBrowserDialogStyle DialogStyle { get; set; }

        /// <summary>Shows the dialog.</summary>
        public DialogResult ShowDialog() => ShowDialog(null);

        /// <summary>The description the active localizer gives (either of its two ids).</summary>
        private static string LocalizedDescription()
        {
            Dialogs.Core.Localization.DialogsLocalizer active = Dialogs.Core.Localization.DialogsLocalizer.Active;
            Dialogs.Core.Localization.DialogsLocalizer standard = new Dialogs.Core.Localization.DialogsLocalizer();
            foreach (Dialogs.Core.Localization.DialogsStringId id in new[] { Dialogs.Core.Localization.DialogsStringId.FolderBrowserDialog_Description, Dialogs.Core.Localization.DialogsStringId.FolderBrowseDescription })
            {
                string text = active.GetLocalizedString(id);
                if (text != standard.GetLocalizedString(id))
                {
                    return text;
                }
            }
            return standard.GetLocalizedString(Dialogs.Core.Localization.DialogsStringId.FolderBrowserDialog_Description);
        }

        /// <summary>Shows the dialog over an owner.</summary>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = Description ?? LocalizedDescription();
                dialog.ShowNewFolderButton = ShowNewFolderButton;
                dialog.RootFolder = RootFolder;
                dialog.SelectedPath = !string.IsNullOrEmpty(SelectedPath) ? SelectedPath : InitialDirectory ?? string.Empty;
                DialogResult result = owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    SelectedPath = dialog.SelectedPath;
                }
                return result;
            }
        }
    }

    /// <summary>Kinds of folder dialogs.</summary>
    public enum FolderBrowserDialogStyle { Default, Compact, Wide }

    /// <summary>An open-file dialog; shows the WinForms one.</summary>
    public class XtraOpenFileDialog : FileDialogBase
    {
        /// <summary>Whether several files may be chosen.</summary>
        public bool Multiselect { get; set; }
        /// <summary>The chosen folder (kept as given).</summary>
        public string SelectedPath { get; set; }
        /// <summary>The text (kept as given).</summary>
        public string Description { get; set; }
        /// <summary>Whether the new-folder button shows (kept as given).</summary>
        public bool ShowNewFolderButton { get; set; }
        /// <summary>Whether the file must exist.</summary>
        public bool CheckFileExists { get; set; } = true;

        /// <inheritdoc />
        protected override FileDialog CreateDialog() => new OpenFileDialog { Multiselect = Multiselect, CheckFileExists = CheckFileExists };
    }

    /// <summary>A save-file dialog; shows the WinForms one.</summary>
    public class XtraSaveFileDialog : FileDialogBase
    {
        /// <summary>Whether overwriting is confirmed.</summary>
        public bool OverwritePrompt { get; set; } = true;

        /// <inheritdoc />
        protected override FileDialog CreateDialog() => new SaveFileDialog { OverwritePrompt = OverwritePrompt };
    }

    /// <summary>Base of the file dialogs.</summary>
    public abstract class FileDialogBase : Component
    {
        /// <summary>The chosen file.</summary>
        public string FileName { get; set; } = string.Empty;
        /// <summary>The chosen files.</summary>
        public string[] FileNames { get; set; } = new string[0];
        /// <summary>The filter.</summary>
        public string Filter { get; set; }
        /// <summary>The filter index.</summary>
        public int FilterIndex { get; set; } = 1;
        /// <summary>The start folder.</summary>
        public string InitialDirectory { get; set; }
        /// <summary>The title.</summary>
        public string Title { get; set; }
        /// <summary>The default extension.</summary>
        public string DefaultExt { get; set; }
        /// <summary>Whether the extension is added.</summary>
        public bool AddExtension { get; set; } = true;
        /// <summary>Whether the folder is restored.</summary>
        public bool RestoreDirectory { get; set; }
        /// <summary>Whether the path must exist.</summary>
        public bool CheckPathExists { get; set; } = true;

        /// <summary>Creates the WinForms dialog.</summary>
        protected abstract FileDialog CreateDialog();

        /// <summary>Shows the dialog.</summary>
        public DialogResult ShowDialog() => ShowDialog(null);

        /// <summary>Shows the dialog over an owner.</summary>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (FileDialog dialog = CreateDialog())
            {
                dialog.FileName = FileName ?? string.Empty;
                if (!string.IsNullOrEmpty(Filter))
                {
                    dialog.Filter = Filter;
                }
                dialog.FilterIndex = FilterIndex;
                dialog.InitialDirectory = InitialDirectory ?? string.Empty;
                if (!string.IsNullOrEmpty(Title))
                {
                    dialog.Title = Title;
                }
                dialog.DefaultExt = DefaultExt ?? string.Empty;
                dialog.AddExtension = AddExtension;
                dialog.RestoreDirectory = RestoreDirectory;
                dialog.CheckPathExists = CheckPathExists;
                DialogResult result = owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    FileName = dialog.FileName;
                    FileNames = dialog.FileNames;
                    FilterIndex = dialog.FilterIndex;
                }
                return result;
            }
        }
    }

    /// <summary>The message box: shows a WinForms MessageBox and returns the button pressed.</summary>
    public static class XtraMessageBox
    {
        /// <summary>Whether long texts are wrapped (kept as given).</summary>
        public static bool SmartTextWrap { get; set; }
        /// <summary>Whether HTML is drawn (kept as given).</summary>
        public static DefaultBoolean AllowHtmlText { get; set; }

        /// <summary>Shows a text.</summary>
        public static DialogResult Show(string text) => MessageBox.Show(text ?? string.Empty);

        /// <summary>Shows a text with a caption.</summary>
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text ?? string.Empty, caption ?? string.Empty);

        /// <summary>Shows a text with a caption and buttons.</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text ?? string.Empty, caption ?? string.Empty, buttons);

        /// <summary>Shows a text with a caption, buttons and an icon.</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text ?? string.Empty, caption ?? string.Empty, buttons, icon);

        /// <summary>Shows a text with a caption, buttons, an icon and a default button.</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(text ?? string.Empty, caption ?? string.Empty, buttons, icon, defaultButton);

        /// <summary>Shows a text over an owner.</summary>
        public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text ?? string.Empty);

        /// <summary>Shows a text with a caption over an owner.</summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption) => MessageBox.Show(owner, text ?? string.Empty, caption ?? string.Empty);

        /// <summary>Shows a text with a caption and buttons over an owner.</summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(owner, text ?? string.Empty, caption ?? string.Empty, buttons);

        /// <summary>Shows a text with a caption, buttons and an icon over an owner.</summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text ?? string.Empty, caption ?? string.Empty, buttons, icon);

        /// <summary>Shows a text with a caption, buttons, an icon and a default button over an owner.</summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(owner, text ?? string.Empty, caption ?? string.Empty, buttons, icon, defaultButton);
    }
}

namespace DevExpress.Utils
{
    /// <summary>Locations of a caption.</summary>
    public enum Locations { Default, Top, Bottom, Left, Right }
}
