// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.ViewInfo and
// DevExpress.XtraEditors.Drawing): what an editor draws in a cell and the painters that draw it with
// System.Drawing, written from the callers' custom drawing.
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>Bounds and state of a control's drawing.</summary>
    public class BaseControlViewInfo : ObjectInfoArgs
    {
        /// <summary>Calculates the layout for a Graphics.</summary>
        public virtual void CalcViewInfo(Graphics g)
        {
        }

        /// <summary>Calculates the layout.</summary>
        public void CalcViewInfo()
        {
            CalcViewInfo(null);
        }
    }

    /// <summary>What an editor draws: a value with its settings.</summary>
    public class BaseEditViewInfo : BaseControlViewInfo
    {
        /// <summary>Creates the view info of a repository item.</summary>
        public BaseEditViewInfo(RepositoryItem item)
        {
            Item = item;
            Appearance.Assign(item?.Appearance);
        }

        /// <summary>The settings.</summary>
        public RepositoryItem Item { get; private set; }
        /// <summary>The value.</summary>
        public object EditValue { get; set; }
        /// <summary>The appearance.</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>The text shown.</summary>
        public virtual string DisplayText => OverrideDisplayText ?? Item?.GetDisplayText(EditValue) ?? Convert.ToString(EditValue);
        /// <summary>A text shown instead of the value's.</summary>
        internal string OverrideDisplayText { get; set; }
        /// <summary>Whether the editor has focus.</summary>
        public bool Focused { get; set; }
    }

    /// <summary>What a text editor draws; it may show a context image before the text.</summary>
    public class TextEditViewInfo : BaseEditViewInfo
    {
        /// <summary>Creates the view info.</summary>
        public TextEditViewInfo(RepositoryItem item) : base(item)
        {
            m_contextImage = (item as RepositoryItemTextEdit)?.ContextImage;
        }

        private Image m_contextImage;

        /// <summary>The image before the text (an image combo's item image when none is set).</summary>
        public Image ContextImage
        {
            get
            {
                if (m_contextImage == null && Item is RepositoryItemImageComboBox combo)
                {
                    Controls.ImageComboBoxItem entry = combo.Items.GetItem(EditValue);
                    return entry == null ? null : combo.GetImage(entry.ImageIndex);
                }
                return m_contextImage;
            }
            set { m_contextImage = value; }
        }
        /// <summary>Bounds of the image.</summary>
        public Rectangle ContextImageBounds { get; private set; }
        /// <summary>Bounds of the text.</summary>
        public Rectangle MaskBoxRect { get; private set; }

        /// <inheritdoc />
        public override void CalcViewInfo(Graphics g)
        {
            Rectangle r = Bounds;
            if (ContextImage != null)
            {
                int size = Math.Min(16, r.Height);
                ContextImageBounds = new Rectangle(r.X + 2, r.Y + (r.Height - size) / 2, size, size);
                r.X += size + 4;
                r.Width -= size + 4;
            }
            else
            {
                ContextImageBounds = Rectangle.Empty;
            }
            MaskBoxRect = r;
        }
    }

    /// <summary>What a check box draws.</summary>
    public class CheckEditViewInfo : BaseEditViewInfo
    {
        /// <summary>Creates the view info.</summary>
        public CheckEditViewInfo(RepositoryItem item) : base(item)
        {
        }

        /// <summary>The check state of the value.</summary>
        public CheckState CheckState => (Item as BaseRepositoryItemCheckEdit)?.GetCheckState(EditValue) ?? (EditValue is bool b && b ? CheckState.Checked : CheckState.Unchecked);
        /// <summary>Bounds of the box.</summary>
        public Rectangle CheckBoxBounds { get; private set; }
        /// <summary>Bounds of the caption.</summary>
        public Rectangle CaptionRect { get; private set; }

        /// <inheritdoc />
        public override void CalcViewInfo(Graphics g)
        {
            Rectangle r = Bounds;
            int size = Math.Min(13, Math.Min(r.Width, r.Height));
            string caption = (Item as BaseRepositoryItemCheckEdit)?.Caption;
            int x = string.IsNullOrEmpty(caption) ? r.X + (r.Width - size) / 2 : r.X + 2;
            CheckBoxBounds = new Rectangle(x, r.Y + (r.Height - size) / 2, size, size);
            CaptionRect = string.IsNullOrEmpty(caption) ? Rectangle.Empty : new Rectangle(CheckBoxBounds.Right + 3, r.Y, Math.Max(0, r.Right - CheckBoxBounds.Right - 3), r.Height);
        }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    using DevExpress.XtraEditors.ViewInfo;

    /// <summary>The cache, view info and bounds of one draw.</summary>
    public class ControlGraphicsInfoArgs : ObjectInfoArgs
    {
        /// <summary>Creates the arguments.</summary>
        public ControlGraphicsInfoArgs(BaseControlViewInfo viewInfo, GraphicsCache cache, Rectangle bounds)
        {
            ViewInfo = viewInfo;
            Cache = cache;
            Bounds = bounds;
        }

        /// <summary>What is drawn.</summary>
        public BaseControlViewInfo ViewInfo { get; private set; }
    }

    /// <summary>Draws an editor's value: its text.</summary>
    public class BaseEditPainter : ObjectPainter
    {
        /// <summary>Draws the view info of the arguments.</summary>
        public override void DrawObject(ObjectInfoArgs e)
        {
            if (e is BaseEditViewInfo own && own.Graphics != null)
            {
                Draw(own.Cache, own, own.Bounds);
                return;
            }
            if (!(e is ControlGraphicsInfoArgs args) || !(args.ViewInfo is BaseEditViewInfo info) || args.Graphics == null)
            {
                return;
            }
            Draw(args.Cache, info, args.Bounds.IsEmpty ? info.Bounds : args.Bounds);
        }

        /// <summary>Draws the view info of the arguments.</summary>
        public void Draw(ControlGraphicsInfoArgs info) => DrawObject(info);

        /// <summary>Draws a value's text in bounds.</summary>
        protected virtual void Draw(GraphicsCache cache, BaseEditViewInfo info, Rectangle bounds)
        {
            info.Appearance.DrawString(cache, info.DisplayText, bounds);
        }
    }

    /// <summary>Draws a text editor's value with its context image.</summary>
    public class TextEditPainter : BaseEditPainter
    {
        /// <inheritdoc />
        protected override void Draw(GraphicsCache cache, BaseEditViewInfo info, Rectangle bounds)
        {
            if (info is TextEditViewInfo text)
            {
                text.Bounds = bounds;
                text.CalcViewInfo(cache.Graphics);
                if (text.ContextImage != null)
                {
                    cache.Graphics.DrawImage(text.ContextImage, text.ContextImageBounds);
                }
                info.Appearance.DrawString(cache, info.DisplayText, text.MaskBoxRect);
                return;
            }
            base.Draw(cache, info, bounds);
        }
    }

    /// <summary>Draws a check box.</summary>
    public class CheckEditPainter : BaseEditPainter
    {
        /// <inheritdoc />
        protected override void Draw(GraphicsCache cache, BaseEditViewInfo info, Rectangle bounds)
        {
            if (!(info is CheckEditViewInfo check))
            {
                base.Draw(cache, info, bounds);
                return;
            }
            check.Bounds = bounds;
            check.CalcViewInfo(cache.Graphics);
            BaseRepositoryItemCheckEdit item = check.Item as BaseRepositoryItemCheckEdit;
            Image picture = item == null ? null : check.CheckState == CheckState.Checked ? item.PictureChecked : check.CheckState == CheckState.Unchecked ? item.PictureUnchecked : item.PictureGrayed;
            if (picture != null || item != null && (item.PictureChecked != null || item.PictureUnchecked != null))
            {
                if (picture != null)
                {
                    Rectangle r = check.CheckBoxBounds;
                    int size = Math.Min(16, Math.Min(bounds.Width, bounds.Height));
                    cache.Graphics.DrawImage(picture, new Rectangle(r.X + (r.Width - size) / 2, r.Y + (r.Height - size) / 2, size, size));
                }
            }
            else
            {
                DrawBox(cache.Graphics, check.CheckBoxBounds, check.CheckState, item?.CheckStyle == Controls.CheckStyles.Radio);
            }
            if (!check.CaptionRect.IsEmpty)
            {
                check.Appearance.DrawString(cache, ((BaseRepositoryItemCheckEdit)check.Item).Caption, check.CaptionRect);
            }
        }

        /// <summary>Draws a check box or radio circle of a state.</summary>
        internal static void DrawBox(Graphics g, Rectangle r, CheckState state, bool radio)
        {
            if (r.Width <= 0 || r.Height <= 0)
            {
                return;
            }
            if (radio)
            {
                ControlPaint.DrawRadioButton(g, r, state == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal);
                return;
            }
            ButtonState buttonState = state == CheckState.Checked ? ButtonState.Checked : state == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal;
            ControlPaint.DrawCheckBox(g, r, buttonState | ButtonState.Flat);
        }
    }
}
