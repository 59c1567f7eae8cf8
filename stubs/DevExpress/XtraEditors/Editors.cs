// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): the value editors, built on
// the WinForms TextBox, ComboBox, CheckBox and PictureBox so that they show and work, written from
// the callers. Each editor keeps its settings in Properties (a repository item).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>Where an image sits beside a text.</summary>
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }

    /// <summary>A component that gives several editors one style (kept as given).</summary>
    public interface IStyleController
    {
    }

    /// <summary>A shared style of editors.</summary>
    public class StyleController : Component, IStyleController
    {
        /// <summary>Creates a controller.</summary>
        public StyleController()
        {
        }

        /// <summary>Creates a controller in a container.</summary>
        public StyleController(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>Appearance.</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>Base of the editors: a control with settings, a value and value events.</summary>
    [DefaultEvent("EditValueChanged")]
    public class BaseEdit : Control, ISupportInitialize
    {
        /// <summary>
        /// Empty in this stub, so settings apply at once; in DevExpress, BeginInit holds property
        /// changes back until EndInit.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        private readonly RepositoryItem m_properties;
        private object m_editValue;
        private bool m_settingValue;

        /// <summary>Creates an editor with its settings.</summary>
        public BaseEdit()
        {
            m_properties = CreateRepositoryItem();
            m_properties.OwnerEdit = this;
            SetStyle(ControlStyles.Selectable, false);
        }

        /// <summary>Raised when the value changed.</summary>
        public event EventHandler EditValueChanged;
        /// <summary>Raised before the value changes; may cancel.</summary>
        public event ChangingEventHandler EditValueChanging;
        /// <summary>Raised when a value fails validation.</summary>
        public event InvalidValueExceptionEventHandler InvalidValue;

        /// <summary>The settings.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties => m_properties;
        /// <summary>The shared style (kept as given).</summary>
        public IStyleController StyleController { get; set; }
        /// <summary>The bar manager whose menus the editor uses (kept as given).</summary>
        public object MenuManager { get; set; }
        /// <summary>Whether the value was changed by the user.</summary>
        public bool IsModified { get; set; }
        /// <summary>The tool tip (kept as given).</summary>
        public string ToolTip { get; set; }
        /// <summary>The super tool tip (kept as given).</summary>
        public SuperToolTip SuperTip { get; set; }
        /// <summary>Whether the layout control sizes the editor (kept as given).</summary>
        public bool AutoSizeInLayoutControl { get; set; }
        /// <summary>The look and feel (kept as given).</summary>
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        /// <summary>The text shown for the value.</summary>
        public virtual string EditorTypeName => Properties.EditorTypeName;
        /// <summary>Whether the editor is read-only.</summary>
        public bool ReadOnly { get { return Properties.ReadOnly; } set { Properties.ReadOnly = value; } }

        /// <summary>The value.</summary>
        [Bindable(true)]
        public virtual object EditValue
        {
            get { return m_editValue; }
            set { SetEditValue(value, false); }
        }

        /// <summary>The value's text.</summary>
        public override string Text
        {
            get { return Properties.GetDisplayText(EditValue); }
            set { EditValue = value; }
        }

        /// <summary>Creates the settings of this kind of editor.</summary>
        protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();

        /// <summary>Stores a value and raises the value events; false when cancelled.</summary>
        protected bool SetEditValue(object value, bool byUser)
        {
            if (m_settingValue || Equals(m_editValue, value))
            {
                return true;
            }
            object old = m_editValue;
            if (Properties.RaiseEditValueChanging(this, old, value))
            {
                return false;
            }
            if (EditValueChanging != null)
            {
                ChangingEventArgs args = new ChangingEventArgs(old, value);
                EditValueChanging(this, args);
                if (args.Cancel)
                {
                    OnEditValueRejected();
                    return false;
                }
            }
            m_settingValue = true;
            try
            {
                m_editValue = value;
                if (byUser)
                {
                    IsModified = true;
                }
                OnEditValueChanged();
            }
            finally
            {
                m_settingValue = false;
            }
            OnAfterEditValueChanged();
            Properties.RaiseEditValueChanged(this);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            base.OnTextChanged(EventArgs.Empty);
            return true;
        }

        /// <summary>Shows the stored value in the inner control.</summary>
        protected virtual void OnEditValueChanged()
        {
        }

        /// <summary>Raises the editor's own value events, once the value is stored.</summary>
        protected virtual void OnAfterEditValueChanged()
        {
        }

        /// <summary>Puts the inner control back to the stored value after a cancelled change.</summary>
        protected virtual void OnEditValueRejected()
        {
            OnEditValueChanged();
        }

        /// <summary>Called when the settings changed.</summary>
        internal virtual void OnPropertiesChangedInternal()
        {
        }

        /// <summary>Commits the value typed so far.</summary>
        public virtual bool DoValidate() => true;

        /// <summary>Resets the value to null.</summary>
        public virtual void Reset() => EditValue = null;

        /// <summary>Raises InvalidValue.</summary>
        protected void RaiseInvalidValue(InvalidValueExceptionEventArgs e) => InvalidValue?.Invoke(this, e);
    }

    /// <summary>Handler of an invalid value.</summary>
    public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);

    /// <summary>A text box.</summary>
    public class TextEdit : BaseEdit
    {
        private readonly Control m_inner;
        private bool m_syncing;

        /// <summary>Creates the editor.</summary>
        public TextEdit()
        {
            m_inner = CreateInnerControl();
            m_inner.Dock = DockStyle.Fill;
            m_inner.TextChanged += Inner_TextChanged;
            m_inner.KeyDown += (s, e) => OnKeyDown(e);
            m_inner.KeyUp += (s, e) => OnKeyUp(e);
            m_inner.KeyPress += (s, e) => OnKeyPress(e);
            m_inner.Click += (s, e) => OnClick(e);
            m_inner.DoubleClick += (s, e) => OnDoubleClick(e);
            m_inner.MouseDown += (s, e) => OnMouseDown(e);
            m_inner.MouseUp += (s, e) => OnMouseUp(e);
            m_inner.GotFocus += (s, e) => OnGotFocus(e);
            m_inner.LostFocus += (s, e) => OnLostFocus(e);
            m_inner.Validating += (s, e) => OnValidating(e);
            m_inner.Validated += (s, e) => OnValidated(e);
            Controls.Add(m_inner);
            Size = new Size(100, 20);
            ApplyProperties();
        }

        /// <summary>The settings.</summary>
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
        /// <summary>The WinForms control that takes the input.</summary>
        protected Control InnerControl => m_inner;
        /// <summary>The text box that takes the input (null for a combo).</summary>
        public TextBox MaskBox => m_inner as TextBox;

        /// <summary>The typed text.</summary>
        public override string Text
        {
            get { return m_inner.Text; }
            set { EditValue = value; }
        }

        /// <summary>Selected text.</summary>
        public string SelectedText
        {
            get { return (m_inner as TextBox)?.SelectedText ?? (m_inner as ComboBox)?.SelectedText ?? string.Empty; }
            set
            {
                // A combo's selection is read but never set in this stub; DevExpress sets it
                // through the combo's mask box.
                if (m_inner is TextBox box)
                {
                    box.SelectedText = value;
                }
            }
        }

        /// <summary>Start of the selection.</summary>
        public int SelectionStart
        {
            get { return (m_inner as TextBox)?.SelectionStart ?? 0; }
            set
            {
                if (m_inner is TextBox box)
                {
                    box.SelectionStart = value;
                }
            }
        }

        /// <summary>Length of the selection.</summary>
        public int SelectionLength
        {
            get { return (m_inner as TextBox)?.SelectionLength ?? 0; }
            set
            {
                if (m_inner is TextBox box)
                {
                    box.SelectionLength = value;
                }
            }
        }

        /// <inheritdoc />
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();

        /// <summary>Creates the WinForms control that takes the input.</summary>
        protected virtual Control CreateInnerControl() => new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };

        /// <summary>Selects the whole text.</summary>
        public void SelectAll()
        {
            (m_inner as TextBox)?.SelectAll();
            (m_inner as ComboBox)?.SelectAll();
        }

        /// <summary>Gives focus to the input.</summary>
        public new bool Focus() => m_inner.Focus();

        /// <summary>Gives focus to the input.</summary>
        public new void Select() => m_inner.Select();

        /// <summary>Moves the caret to the end.</summary>
        public void DeselectAll()
        {
            (m_inner as TextBox)?.DeselectAll();
        }

        /// <summary>Scrolls to the caret.</summary>
        public void ScrollToCaret()
        {
            (m_inner as TextBox)?.ScrollToCaret();
        }

        /// <inheritdoc />
        protected override void OnEditValueChanged()
        {
            ShowText(Properties.GetDisplayText(EditValue));
        }

        /// <summary>Puts a text into the inner control without raising the value events.</summary>
        protected void ShowText(string text)
        {
            m_syncing = true;
            try
            {
                if (m_inner.Text != text)
                {
                    m_inner.Text = text ?? string.Empty;
                }
            }
            finally
            {
                m_syncing = false;
            }
        }

        /// <summary>Takes the typed text as the value.</summary>
        protected virtual void OnInnerTextChanged()
        {
            SetEditValue(m_inner.Text, true);
        }

        private void Inner_TextChanged(object sender, EventArgs e)
        {
            if (m_syncing)
            {
                return;
            }
            OnInnerTextChanged();
        }

        internal override void OnPropertiesChangedInternal()
        {
            ApplyProperties();
        }

        /// <summary>Applies the settings to the inner control.</summary>
        protected virtual void ApplyProperties()
        {
            if (m_inner == null)
            {
                return;
            }
            if (m_inner is TextBox box)
            {
                box.ReadOnly = Properties.ReadOnly;
                // A MaxLength of 0 means no limit in DevExpress; this stub uses the TextBox
                // default cap of 32767 characters instead.
                box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
                box.UseSystemPasswordChar = Properties.UseSystemPasswordChar;
                if (Properties.PasswordChar != '\0')
                {
                    box.PasswordChar = Properties.PasswordChar;
                }
                box.CharacterCasing = Properties.CharacterCasing;
                box.BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
                if (Properties.ContextMenuStrip != null)
                {
                    box.ContextMenuStrip = Properties.ContextMenuStrip;
                }
            }
            if (Properties.Appearance.Options.UseBackColor && !Properties.Appearance.BackColor.IsEmpty)
            {
                m_inner.BackColor = Properties.Appearance.BackColor;
            }
            if (Properties.Appearance.Options.UseForeColor && !Properties.Appearance.ForeColor.IsEmpty)
            {
                m_inner.ForeColor = Properties.Appearance.ForeColor;
            }
            if (Properties.Appearance.Options.UseFont)
            {
                m_inner.Font = Properties.Appearance.Font;
            }
        }

        /// <summary>Sizes the height to the inner control.</summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (m_inner is TextBox box && !box.Multiline && Properties.AutoHeight)
            {
                height = box.PreferredHeight;
            }
            else if (m_inner is ComboBox combo)
            {
                height = combo.PreferredSize.Height;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>Applies the font to the input.</summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            m_inner.Font = Font;
        }

        /// <summary>Applies the enabled state to the input.</summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            m_inner.Enabled = Enabled;
        }

        /// <summary>Applies the back color to the input.</summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            m_inner.BackColor = BackColor;
        }
    }

    /// <summary>A text box with buttons.</summary>
    [DefaultEvent("ButtonClick")]
    public class ButtonEdit : TextEdit
    {
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };

        /// <summary>Creates the editor.</summary>
        public ButtonEdit()
        {
            Controls.Add(m_buttons);
            m_buttons.SendToBack();
            InnerControl.BringToFront();
            BuildButtons();
        }

        /// <summary>Raised when a button is clicked.</summary>
        public event ButtonPressedEventHandler ButtonClick;
        /// <summary>Raised when a button is pressed.</summary>
        public event ButtonPressedEventHandler ButtonPressed;

        /// <summary>The settings.</summary>
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;

        /// <inheritdoc />
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();

        /// <summary>Clicks a button.</summary>
        public void PerformClick(EditorButton button)
        {
            OnButtonClick(button);
        }

        /// <summary>Raises the button events.</summary>
        protected virtual void OnButtonClick(EditorButton button)
        {
            ButtonPressedEventArgs args = new ButtonPressedEventArgs(button);
            ButtonPressed?.Invoke(this, args);
            Properties.RaiseButtonClick(this, button);
            ButtonClick?.Invoke(this, args);
        }

        /// <inheritdoc />
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (m_buttons == null)
            {
                return;
            }
            BuildButtons();
            if (InnerControl is TextBox box)
            {
                box.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != TextEditStyles.Standard;
                box.Visible = Properties.TextEditStyle != TextEditStyles.HideTextEditor;
            }
        }

        private void BuildButtons()
        {
            if (m_buttons == null || !HasButtons)
            {
                m_buttons?.Controls.Clear();
                return;
            }
            m_buttons.Controls.Clear();
            foreach (EditorButton editorButton in Properties.Buttons)
            {
                if (!editorButton.Visible)
                {
                    continue;
                }
                EditorButton current = editorButton;
                Button button = new Button
                {
                    Text = current.DisplayText,
                    Image = current.Image,
                    Enabled = current.Enabled,
                    Width = current.Width > 0 ? current.Width : Math.Max(20, TextRenderer.MeasureText(current.DisplayText, Font).Width + 8),
                    Height = 20,
                    Margin = Padding.Empty,
                    FlatStyle = FlatStyle.System,
                    TabStop = false,
                };
                button.Click += (s, e) => OnButtonClick(current);
                m_buttons.Controls.Add(button);
            }
        }

        /// <summary>Whether this kind of editor shows its buttons beside the text box.</summary>
        protected virtual bool HasButtons => true;
    }

    /// <summary>An editor with a drop-down.</summary>
    public class PopupBaseEdit : ButtonEdit
    {
        /// <summary>Raised when the drop-down closed.</summary>
        public event EventHandler Closed;
        /// <summary>Raised before the drop-down opens.</summary>
        public event CancelEventHandler QueryPopUp;

        /// <summary>The settings.</summary>
        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;
        /// <summary>Whether the drop-down is open.</summary>
        public bool IsPopupOpen => (InnerControl as ComboBox)?.DroppedDown ?? false;

        /// <inheritdoc />
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupBase();

        /// <inheritdoc />
        protected override bool HasButtons => !(InnerControl is ComboBox);

        /// <summary>Opens the drop-down.</summary>
        public void ShowPopup()
        {
            CancelEventArgs args = new CancelEventArgs();
            QueryPopUp?.Invoke(this, args);
            if (args.Cancel || Properties.RaiseQueryPopUp(this))
            {
                return;
            }
            if (InnerControl is ComboBox combo)
            {
                combo.DroppedDown = true;
            }
        }

        /// <summary>Closes the drop-down.</summary>
        public void ClosePopup()
        {
            if (InnerControl is ComboBox combo)
            {
                combo.DroppedDown = false;
            }
        }

        /// <summary>Raises Closed.</summary>
        protected void RaiseClosed()
        {
            Properties.RaiseClosed(this);
            Closed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Creates a drop-down list box.</summary>
        protected ComboBox CreateCombo()
        {
            ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, IntegralHeight = false, FlatStyle = FlatStyle.Standard };
            combo.DropDownClosed += (s, e) => RaiseClosed();
            combo.DropDown += (s, e) => Properties.RaiseQueryPopUp(this);
            return combo;
        }
    }

    /// <summary>A combo box of items.</summary>
    [DefaultEvent("SelectedIndexChanged")]
    public class ComboBoxEdit : PopupBaseEdit
    {
        private bool m_filling;

        /// <summary>Creates the editor.</summary>
        public ComboBoxEdit()
        {
            Combo.SelectedIndexChanged += Combo_SelectedIndexChanged;
            FillItems();
        }

        /// <summary>Raised when the selected item changed.</summary>
        public event EventHandler SelectedIndexChanged;
        /// <summary>Raised when the selected value changed.</summary>
        public event EventHandler SelectedValueChanged;

        /// <summary>The settings.</summary>
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        /// <summary>The WinForms combo box.</summary>
        protected ComboBox Combo => (ComboBox)InnerControl;

        /// <summary>The selected position (-1 for none).</summary>
        public int SelectedIndex
        {
            get { return IndexOfEditValue(EditValue); }
            set { EditValue = value >= 0 && value < Properties.ItemsCore.Count ? ValueOfItem(Properties.ItemsCore[value]) : null; }
        }

        /// <summary>The selected item.</summary>
        public object SelectedItem
        {
            get { return SelectedIndex >= 0 ? Properties.ItemsCore[SelectedIndex] : null; }
            set { EditValue = value; }
        }

        /// <inheritdoc />
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();

        /// <summary>The position of the item of a value.</summary>
        protected virtual int IndexOfEditValue(object value) => Properties.ItemsCore.IndexOf(value);

        /// <summary>The value of an item.</summary>
        protected virtual object ValueOfItem(object item) => item;

        /// <inheritdoc />
        protected override Control CreateInnerControl() => CreateCombo();

        /// <inheritdoc />
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (!(InnerControl is ComboBox combo))
            {
                return;
            }
            combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard && !Properties.ReadOnly ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            combo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
            FillItems();
        }

        /// <summary>The selected value of the combo.</summary>
        protected override void OnEditValueChanged()
        {
            if (InnerControl is ComboBox combo)
            {
                int index = IndexOfEditValue(EditValue);
                m_filling = true;
                try
                {
                    if (combo.SelectedIndex != index)
                    {
                        combo.SelectedIndex = index < combo.Items.Count ? index : -1;
                    }
                    if (index < 0)
                    {
                        ShowText(Properties.GetDisplayText(EditValue));
                    }
                }
                finally
                {
                    m_filling = false;
                }
            }
        }

        /// <inheritdoc />
        protected override void OnAfterEditValueChanged() => RaiseSelected();

        /// <summary>Takes a typed text as the value.</summary>
        protected override void OnInnerTextChanged()
        {
            if (m_filling || Combo.SelectedIndex >= 0)
            {
                return;
            }
            SetEditValue(Combo.Text, true);
        }

        private void FillItems()
        {
            if (!(InnerControl is ComboBox combo) || Properties == null)
            {
                return;
            }
            m_filling = true;
            try
            {
                combo.BeginUpdate();
                combo.Items.Clear();
                foreach (object item in Properties.ItemsCore)
                {
                    combo.Items.Add(item);
                }
                combo.EndUpdate();
                int index = IndexOfEditValue(EditValue);
                combo.SelectedIndex = index < combo.Items.Count ? index : -1;
                if (index < 0 && EditValue != null)
                {
                    ShowText(Properties.GetDisplayText(EditValue));
                }
            }
            finally
            {
                m_filling = false;
            }
        }

        private void Combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_filling || Combo.SelectedIndex < 0)
            {
                return;
            }
            object item = ValueOfItem(Properties.ItemsCore[Combo.SelectedIndex]);
            if (!SetEditValue(item, true))
            {
                OnEditValueChanged();
            }
        }

        private int m_lastIndex = -2;

        private void RaiseSelected()
        {
            int index = SelectedIndex;
            if (index == m_lastIndex)
            {
                return;
            }
            m_lastIndex = index;
            Properties.RaiseSelectedIndexChanged(this);
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            SelectedValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A combo box whose items have a description, a value and an image.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        /// <summary>Creates the editor.</summary>
        public ImageComboBoxEdit()
        {
            Combo.DropDownStyle = ComboBoxStyle.DropDownList;
            Combo.DrawMode = DrawMode.OwnerDrawFixed;
            Combo.DrawItem += Combo_DrawItem;
        }

        /// <summary>The settings.</summary>
        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;

        /// <summary>The selected item.</summary>
        public new ImageComboBoxItem SelectedItem
        {
            get { return SelectedIndex >= 0 ? Properties.Items[SelectedIndex] : null; }
            set { EditValue = value?.Value; }
        }

        /// <inheritdoc />
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemImageComboBox();

        /// <inheritdoc />
        protected override int IndexOfEditValue(object value)
        {
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                if (Equals(Properties.Items[i].Value, value))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <inheritdoc />
        protected override object ValueOfItem(object item) => (item as ImageComboBoxItem)?.Value;

        /// <inheritdoc />
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (InnerControl is ComboBox combo)
            {
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
            }
        }

        private void Combo_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Properties.Items.Count)
            {
                ImageComboBoxItem item = Properties.Items[e.Index];
                Image image = Properties.GetImage(item.ImageIndex);
                int x = e.Bounds.X + 2;
                if (image != null)
                {
                    e.Graphics.DrawImage(image, x, e.Bounds.Y + (e.Bounds.Height - 16) / 2, 16, 16);
                    x += 20;
                }
                TextRenderer.DrawText(e.Graphics, item.Description, e.Font, new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
            e.DrawFocusRectangle();
        }
    }

    /// <summary>A combo box of the rows of a data source; the value is the ValueMember field.</summary>
    public class LookUpEdit : PopupBaseEdit
    {
        private bool m_filling;

        /// <summary>Creates the editor.</summary>
        public LookUpEdit()
        {
            Combo.DropDownStyle = ComboBoxStyle.DropDownList;
            Combo.SelectedIndexChanged += Combo_SelectedIndexChanged;
        }

        /// <summary>The settings.</summary>
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;
        private ComboBox Combo => (ComboBox)InnerControl;

        /// <summary>The position of the selected row (-1 for none).</summary>
        public int ItemIndex
        {
            get { return Combo.SelectedIndex; }
            set
            {
                IList rows = Rows();
                EditValue = value >= 0 && value < rows.Count ? ListHelperValue(rows[value]) : null;
            }
        }

        /// <summary>The selected row.</summary>
        public object GetSelectedDataRow() => Properties.GetRowByKeyValue(EditValue);

        /// <inheritdoc />
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEdit();

        /// <inheritdoc />
        protected override Control CreateInnerControl() => CreateCombo();

        /// <inheritdoc />
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (!(InnerControl is ComboBox combo))
            {
                return;
            }
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
            m_filling = true;
            try
            {
                combo.BeginUpdate();
                combo.Items.Clear();
                foreach (object row in Rows())
                {
                    combo.Items.Add(Convert.ToString(RowText(row)));
                }
                combo.EndUpdate();
                combo.SelectedIndex = IndexOfValue(EditValue);
            }
            finally
            {
                m_filling = false;
            }
        }

        /// <inheritdoc />
        protected override void OnEditValueChanged()
        {
            if (InnerControl is ComboBox combo)
            {
                m_filling = true;
                try
                {
                    int index = IndexOfValue(EditValue);
                    if (combo.SelectedIndex != index)
                    {
                        combo.SelectedIndex = index;
                    }
                }
                finally
                {
                    m_filling = false;
                }
            }
        }

        /// <inheritdoc />
        protected override void OnInnerTextChanged()
        {
        }

        /// <summary>The shown text of the value.</summary>
        public override string Text
        {
            get { return Properties.GetDisplayText(EditValue); }
            set { base.Text = value; }
        }

        private IList Rows()
        {
            ArrayList rows = new ArrayList();
            foreach (object row in ListHelper.GetRows(Properties.DataSource))
            {
                rows.Add(row);
            }
            return rows;
        }

        private object ListHelperValue(object row) => ListHelper.GetValue(row, Properties.ValueMember);

        private object RowText(object row) => ListHelper.GetValue(row, string.IsNullOrEmpty(Properties.DisplayMember) ? Properties.ValueMember : Properties.DisplayMember);

        private int IndexOfValue(object value)
        {
            int i = 0;
            foreach (object row in Rows())
            {
                if (Equals(ListHelperValue(row), value))
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        private void Combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_filling)
            {
                return;
            }
            IList rows = Rows();
            int index = Combo.SelectedIndex;
            if (!SetEditValue(index >= 0 && index < rows.Count ? ListHelperValue(rows[index]) : null, true))
            {
                OnEditValueChanged();
            }
        }
    }

    /// <summary>A multi-line text box.</summary>
    public class MemoEdit : TextEdit
    {
        /// <summary>The settings.</summary>
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;

        /// <summary>The lines of the text.</summary>
        public string[] Lines { get { return ((TextBox)InnerControl).Lines; } set { Text = string.Join(Environment.NewLine, value ?? new string[0]); } }

        /// <inheritdoc />
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();

        /// <inheritdoc />
        protected override Control CreateInnerControl() => new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };

        /// <inheritdoc />
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (InnerControl is TextBox box)
            {
                box.Multiline = true;
                box.ScrollBars = Properties.ScrollBars;
                box.WordWrap = Properties.WordWrap;
                box.AcceptsTab = Properties.AcceptsTab;
            }
        }
    }

    /// <summary>A hyperlink: shows its value as a link and opens it on click.</summary>
    public class HyperLinkEdit : TextEdit
    {
        /// <summary>Raised when the link opens.</summary>
        public event OpenLinkEventHandler OpenLink;

        /// <summary>The settings.</summary>
        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)base.Properties;

        /// <inheritdoc />
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemHyperLinkEdit();

        /// <inheritdoc />
        protected override Control CreateInnerControl()
        {
            LinkLabel link = new LinkLabel { AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft };
            link.LinkClicked += (s, e) => ShowLink();
            return link;
        }

        /// <summary>Opens the link: raises OpenLink, then starts the link unless handled.</summary>
        public void ShowLink()
        {
            OpenLinkEventArgs args = new OpenLinkEventArgs(EditValue);
            OpenLink?.Invoke(this, args);
            if (args.Handled || Properties.RaiseOpenLink(this, args.EditValue))
            {
                return;
            }
            string target = Convert.ToString(args.EditValue);
            if (!string.IsNullOrEmpty(target))
            {
                try
                {
                    System.Diagnostics.Process.Start(target);
                }
                catch (Exception)
                {
                    // No program opens the link here; nothing else to do.
                }
            }
        }

        /// <inheritdoc />
        protected override void OnEditValueChanged()
        {
            ShowText(string.IsNullOrEmpty(Properties.Caption) ? Convert.ToString(EditValue) : Properties.Caption);
        }

        /// <inheritdoc />
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (InnerControl != null)
            {
                OnEditValueChanged();
            }
        }

        /// <inheritdoc />
        protected override void OnInnerTextChanged()
        {
        }
    }

    /// <summary>A check box; its value is ValueChecked or ValueUnchecked.</summary>
    [DefaultEvent("CheckedChanged")]
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox m_box = new CheckBox { Dock = DockStyle.Fill, AutoEllipsis = true };
        private bool m_syncing;

        /// <summary>Creates the editor.</summary>
        public CheckEdit()
        {
            m_box.CheckStateChanged += Box_CheckStateChanged;
            m_box.Click += (s, e) => OnClick(e);
            m_box.MouseDown += (s, e) => OnMouseDown(e);
            m_box.MouseUp += (s, e) => OnMouseUp(e);
            m_box.KeyDown += (s, e) => OnKeyDown(e);
            m_box.GotFocus += (s, e) => OnGotFocus(e);
            m_box.LostFocus += (s, e) => OnLostFocus(e);
            Controls.Add(m_box);
            Size = new Size(75, 19);
            SetEditValue(Properties.ValueUnchecked, false);
            ApplyProperties();
        }

        /// <summary>Raised when the check changed.</summary>
        public event EventHandler CheckedChanged;
        /// <summary>Raised when the check state changed.</summary>
        public event EventHandler CheckStateChanged;

        /// <summary>The settings.</summary>
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;

        /// <summary>Whether it is checked.</summary>
        [Bindable(true)]
        public bool Checked
        {
            get { return CheckState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        /// <summary>The check state.</summary>
        public CheckState CheckState
        {
            get { return Properties.GetCheckState(EditValue); }
            set { EditValue = Properties.GetValueByState(value); }
        }

        /// <summary>The caption.</summary>
        public override string Text
        {
            get { return Properties.Caption; }
            set { Properties.Caption = value; }
        }

        /// <summary>Flips the check.</summary>
        public void Toggle()
        {
            Checked = !Checked;
        }

        /// <inheritdoc />
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();

        /// <inheritdoc />
        protected override void OnEditValueChanged()
        {
            m_syncing = true;
            try
            {
                m_box.CheckState = CheckState;
            }
            finally
            {
                m_syncing = false;
            }
        }

        /// <summary>Unchecks the other boxes of the radio group and raises the check events.</summary>
        protected override void OnAfterEditValueChanged()
        {
            if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
            {
                foreach (Control sibling in Parent.Controls)
                {
                    if (sibling != this && sibling is CheckEdit other && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex && other.Checked)
                    {
                        other.Checked = false;
                    }
                }
            }
            Properties.RaiseCheckedChanged(this);
            CheckedChanged?.Invoke(this, EventArgs.Empty);
            CheckStateChanged?.Invoke(this, EventArgs.Empty);
        }

        internal override void OnPropertiesChangedInternal()
        {
            ApplyProperties();
        }

        private void ApplyProperties()
        {
            if (m_box == null)
            {
                return;
            }
            m_box.Text = Properties.Caption;
            m_box.ThreeState = Properties.AllowGrayed;
            m_box.AutoEllipsis = !Properties.AutoWidth;
            if (Properties.AutoWidth)
            {
                Width = CaptionWidth;
            }
            m_box.AutoCheck = !Properties.ReadOnly;
            m_box.Appearance = System.Windows.Forms.Appearance.Normal;
            if (Properties.Appearance.Options.UseFont)
            {
                m_box.Font = Properties.Appearance.Font;
            }
            if (Properties.Appearance.Options.UseForeColor && !Properties.Appearance.ForeColor.IsEmpty)
            {
                m_box.ForeColor = Properties.Appearance.ForeColor;
            }
            if (Properties.Appearance.Options.UseBackColor && !Properties.Appearance.BackColor.IsEmpty)
            {
                m_box.BackColor = Properties.Appearance.BackColor;
            }
        }

        // The check glyph and the caption (mono's check box answers its default size as preferred).
        private int CaptionWidth => 20 + TextRenderer.MeasureText(Properties.Caption ?? string.Empty, m_box.Font).Width;

        /// <summary>Keeps the width to the caption when AutoWidth is on, unless the dock sets the width.</summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (Properties != null && Properties.AutoWidth && Dock != DockStyle.Top && Dock != DockStyle.Bottom && Dock != DockStyle.Fill)
            {
                width = CaptionWidth;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        private void Box_CheckStateChanged(object sender, EventArgs e)
        {
            if (m_syncing)
            {
                return;
            }
            CheckState state = m_box.CheckState;
            if (Properties.RadioGroupIndex >= 0 && state != CheckState.Checked && Checked)
            {
                // A radio box is unchecked only by checking another one of its group.
                OnEditValueRejected();
                return;
            }
            if (!SetEditValue(Properties.GetValueByState(state), true))
            {
                OnEditValueRejected();
            }
        }

        /// <inheritdoc />
        protected override void OnEditValueRejected()
        {
            m_syncing = true;
            try
            {
                m_box.CheckState = CheckState;
            }
            finally
            {
                m_syncing = false;
            }
        }

        /// <summary>Applies the font to the box.</summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            m_box.Font = Font;
            ApplyProperties();
        }

        /// <summary>Applies the enabled state to the box.</summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            m_box.Enabled = Enabled;
        }
    }

    /// <summary>A picture box; its value is the image.</summary>
    public class PictureEdit : BaseEdit
    {
        private readonly PictureBox m_box = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.CenterImage };

        /// <summary>Creates the editor.</summary>
        public PictureEdit()
        {
            m_box.Click += (s, e) => OnClick(e);
            m_box.DoubleClick += (s, e) => OnDoubleClick(e);
            m_box.MouseDown += (s, e) => OnMouseDown(e);
            m_box.MouseUp += (s, e) => OnMouseUp(e);
            m_box.MouseMove += (s, e) => OnMouseMove(e);
            Controls.Add(m_box);
        }

        /// <summary>The settings.</summary>
        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;

        /// <summary>The image.</summary>
        public Image Image
        {
            get { return EditValue as Image; }
            set { EditValue = value; }
        }

        /// <inheritdoc />
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPictureEdit();

        /// <inheritdoc />
        protected override void OnEditValueChanged()
        {
            m_box.Image = EditValue as Image;
        }

        internal override void OnPropertiesChangedInternal()
        {
            switch (Properties.SizeMode)
            {
                case PictureSizeMode.Stretch:
                    m_box.SizeMode = PictureBoxSizeMode.StretchImage;
                    break;
                case PictureSizeMode.Zoom:
                // Squeeze in DevExpress shrinks only an image larger than the editor and shows a
                // smaller one at its own size; this stub zooms both ways, so a small image is
                // enlarged.
                case PictureSizeMode.Squeeze:
                    m_box.SizeMode = PictureBoxSizeMode.Zoom;
                    break;
                default:
                    m_box.SizeMode = PictureBoxSizeMode.CenterImage;
                    break;
            }
            if (!Properties.Appearance.BackColor.IsEmpty)
            {
                m_box.BackColor = Properties.Appearance.BackColor;
            }
            if (Properties.ContextMenuStrip != null)
            {
                m_box.ContextMenuStrip = Properties.ContextMenuStrip;
            }
        }

        /// <summary>Applies the cursor to the picture.</summary>
        protected override void OnCursorChanged(EventArgs e)
        {
            base.OnCursorChanged(e);
            m_box.Cursor = Cursor;
        }

        /// <summary>Applies the back color to the picture.</summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            m_box.BackColor = BackColor;
        }
    }
}
