// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings
// objects of the editors, shared by a stand-alone editor (its Properties) and by grid and tree
// columns (ColumnEdit), written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an editor, and its events.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool m_readOnly;

        /// <summary>Raised when the value of the editor changed.</summary>
        public event EventHandler EditValueChanged;
        /// <summary>Raised before the value of the editor changes.</summary>
        public event ChangingEventHandler EditValueChanging;
        /// <summary>Raised when the settings changed.</summary>
        public event EventHandler PropertiesChanged;
        /// <summary>Raised when a cell or editor is clicked.</summary>
        public event EventHandler Click;
        /// <summary>Raised to format a shown value.</summary>
        public event CustomDisplayTextEventHandler CustomDisplayText;

        /// <summary>The name.</summary>
        public string Name { get; set; }
        /// <summary>The editor that owns these settings (null for a column's repository item).</summary>
        public BaseEdit OwnerEdit { get; internal set; }
        /// <summary>Appearance.</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>Appearance when focused.</summary>
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        /// <summary>Appearance when disabled.</summary>
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        /// <summary>Appearance when read-only.</summary>
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        /// <summary>Whether the editor sizes its height to its font.</summary>
        public bool AutoHeight { get; set; } = true;
        /// <summary>Whether the editor can take focus.</summary>
        public bool AllowFocused { get; set; } = true;
        /// <summary>Border style.</summary>
        public BorderStyles BorderStyle { get; set; }
        /// <summary>The text shown for a null value.</summary>
        public string NullText { get; set; } = string.Empty;
        /// <summary>Whether HTML tags are drawn.</summary>
        public DefaultBoolean AllowHtmlDraw { get; set; }
        /// <summary>Look and feel.</summary>
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        /// <summary>Format of the shown value.</summary>
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        /// <summary>Format of the edited value.</summary>
        public FormatInfo EditFormat { get; } = new FormatInfo();
        /// <summary>Whether the editor is read-only.</summary>
        public bool ReadOnly
        {
            get { return m_readOnly; }
            set { m_readOnly = value; OnPropertiesChanged(); }
        }
        /// <summary>The kind of editor these settings are for.</summary>
        public virtual string EditorTypeName => "BaseEdit";

        /// <summary>Starts initialization.</summary>
        public virtual void BeginInit()
        {
        }

        /// <summary>Ends initialization.</summary>
        public virtual void EndInit()
        {
            OnPropertiesChanged();
        }

        /// <summary>Starts a batch of changes.</summary>
        public void BeginUpdate()
        {
        }

        /// <summary>Ends a batch of changes.</summary>
        public void EndUpdate()
        {
            OnPropertiesChanged();
        }

        /// <summary>Finishes initialization now.</summary>
        public void ForceInitialize()
        {
        }

        /// <summary>Creates the view info that draws a value with these settings.</summary>
        public virtual BaseEditViewInfo CreateViewInfo() => new BaseEditViewInfo(this);

        /// <summary>Creates the painter of these settings.</summary>
        public virtual BaseEditPainter CreatePainter() => new BaseEditPainter();

        /// <summary>The text shown for a value.</summary>
        public virtual string GetDisplayText(object editValue)
        {
            string text = editValue == null || editValue is DBNull ? NullText : DisplayFormat.GetDisplayText(editValue);
            if (CustomDisplayText != null)
            {
                CustomDisplayTextEventArgs args = new CustomDisplayTextEventArgs(editValue, text);
                CustomDisplayText(this, args);
                text = args.DisplayText;
            }
            return text;
        }

        /// <summary>The text shown for a value with a format.</summary>
        public virtual string GetDisplayText(FormatInfo format, object editValue) => GetDisplayText(editValue);

        /// <summary>Copies the settings of another item.</summary>
        public virtual void Assign(RepositoryItem item)
        {
            if (item == null)
            {
                return;
            }
            Appearance.Assign(item.Appearance);
            AutoHeight = item.AutoHeight;
            ReadOnly = item.ReadOnly;
            NullText = item.NullText;
            BorderStyle = item.BorderStyle;
        }

        /// <summary>Raises EditValueChanged.</summary>
        internal void RaiseEditValueChanged(object sender)
        {
            EditValueChanged?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>Raises EditValueChanging; true when cancelled.</summary>
        internal bool RaiseEditValueChanging(object sender, object oldValue, object newValue)
        {
            if (EditValueChanging == null)
            {
                return false;
            }
            ChangingEventArgs args = new ChangingEventArgs(oldValue, newValue);
            EditValueChanging(sender, args);
            return args.Cancel;
        }

        /// <summary>Raises Click.</summary>
        internal void RaiseClick(object sender)
        {
            Click?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>Tells the owner that the settings changed.</summary>
        protected void OnPropertiesChanged()
        {
            PropertiesChanged?.Invoke(this, EventArgs.Empty);
            OwnerEdit?.OnPropertiesChangedInternal();
        }
    }

    /// <summary>Arguments to format a shown value.</summary>
    public class CustomDisplayTextEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public CustomDisplayTextEventArgs(object value, string displayText)
        {
            Value = value;
            DisplayText = displayText;
        }

        /// <summary>The value.</summary>
        public object Value { get; private set; }
        /// <summary>The text shown.</summary>
        public string DisplayText { get; set; }
    }

    /// <summary>Handler to format a shown value.</summary>
    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    /// <summary>Image settings of a text edit's context image.</summary>
    public class ContextImageOptions
    {
        /// <summary>The image.</summary>
        public Image Image { get; set; }
        /// <summary>The SVG image (kept as given).</summary>
        public object SvgImage { get; set; }
        /// <summary>Placement.</summary>
        public ContextImageAlignment Alignment { get; set; }
    }

    /// <summary>Where a context image sits.</summary>
    public enum ContextImageAlignment { Near, Far }

    /// <summary>Mask settings (kept as given).</summary>
    public class MaskProperties
    {
        /// <summary>The mask.</summary>
        public string EditMask { get; set; }
        /// <summary>The kind of mask.</summary>
        public Mask.MaskType MaskType { get; set; }
        /// <summary>Whether the mask formats the shown value.</summary>
        public bool UseMaskAsDisplayFormat { get; set; }
    }

    /// <summary>Settings of a text box editor.</summary>
    public class RepositoryItemTextEdit : RepositoryItem
    {
        /// <summary>Prompt shown while the value is empty.</summary>
        public string NullValuePrompt { get; set; }
        /// <summary>Whether the prompt shows for an empty string too.</summary>
        public bool NullValuePromptShowForEmptyValue { get; set; }
        /// <summary>Maximum length.</summary>
        public int MaxLength { get; set; }
        /// <summary>Password character.</summary>
        public char PasswordChar { get; set; }
        /// <summary>Whether the system password character is used.</summary>
        public bool UseSystemPasswordChar { get; set; }
        /// <summary>Character casing.</summary>
        public CharacterCasing CharacterCasing { get; set; }
        /// <summary>Context image.</summary>
        public ContextImageOptions ContextImageOptions { get; } = new ContextImageOptions();
        /// <summary>The context image.</summary>
        public Image ContextImage { get { return ContextImageOptions.Image; } set { ContextImageOptions.Image = value; } }
        /// <summary>Mask settings.</summary>
        public MaskProperties Mask { get; } = new MaskProperties();
        /// <summary>Menu of the text box.</summary>
        public ContextMenuStrip ContextMenuStrip { get; set; }
        /// <summary>Whether Enter is typed into the box.</summary>
        public bool AcceptsReturn { get; set; }
        /// <summary>Whether Tab is typed into the box.</summary>
        public bool AcceptsTab { get; set; }
        /// <summary>Whether the text is word-wrapped.</summary>
        public bool WordWrap { get; set; } = true;
        /// <summary>Whether the whole text is selected on focus.</summary>
        public bool AutoSelectAllOnFocus { get; set; }

        /// <inheritdoc />
        public override string EditorTypeName => "TextEdit";

        /// <inheritdoc />
        public override BaseEditViewInfo CreateViewInfo() => new TextEditViewInfo(this);

        /// <inheritdoc />
        public override BaseEditPainter CreatePainter() => new TextEditPainter();
    }

    /// <summary>Settings of a text box with buttons.</summary>
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles m_textEditStyle;

        /// <summary>Creates the settings with one ellipsis button.</summary>
        public RepositoryItemButtonEdit()
        {
            Buttons.Add(new EditorButton());
            Buttons.DefaultButton = Buttons[0];
            Buttons.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        /// <summary>Raised when a button is clicked.</summary>
        public event ButtonPressedEventHandler ButtonClick;
        /// <summary>Raised when a button is pressed.</summary>
        public event ButtonPressedEventHandler ButtonPressed;

        /// <summary>The buttons.</summary>
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        /// <summary>Border style of the buttons.</summary>
        public BorderStyles ButtonsStyle { get; set; }
        /// <summary>How the text box behaves.</summary>
        public TextEditStyles TextEditStyle
        {
            get { return m_textEditStyle; }
            set { m_textEditStyle = value; OnPropertiesChanged(); }
        }

        /// <inheritdoc />
        public override string EditorTypeName => "ButtonEdit";

        /// <summary>Raises ButtonPressed and ButtonClick for a button.</summary>
        internal void RaiseButtonClick(object sender, EditorButton button)
        {
            ButtonPressedEventArgs args = new ButtonPressedEventArgs(button);
            ButtonPressed?.Invoke(sender, args);
            ButtonClick?.Invoke(sender, args);
        }
    }

    /// <summary>Settings of an editor with a drop-down.</summary>
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        /// <summary>Creates the settings with one combo button.</summary>
        public RepositoryItemPopupBase()
        {
            Buttons.Clear();
            Buttons.Add(new EditorButton(ButtonPredefines.Combo));
            Buttons.DefaultButton = Buttons[0];
        }

        /// <summary>Raised when the drop-down closes.</summary>
        public event EventHandler Closed;
        /// <summary>Raised before the drop-down opens.</summary>
        public event CancelEventHandler QueryPopUp;
        /// <summary>Raised when the drop-down opened.</summary>
        public event EventHandler Popup;

        /// <summary>Whether the drop-down can be resized.</summary>
        public bool PopupSizeable { get; set; } = true;
        /// <summary>Minimum drop-down size.</summary>
        public Size PopupFormMinSize { get; set; }
        /// <summary>Drop-down size.</summary>
        public Size PopupFormSize { get; set; }
        /// <summary>When the drop-down opens.</summary>
        public ShowDropDown ShowDropDown { get; set; }
        /// <summary>Whether the drop-down closes on mouse leave.</summary>
        public bool CloseOnOuterMouseClick { get; set; } = true;

        /// <summary>Raises QueryPopUp; true when cancelled.</summary>
        internal bool RaiseQueryPopUp(object sender)
        {
            CancelEventArgs args = new CancelEventArgs();
            QueryPopUp?.Invoke(sender, args);
            if (!args.Cancel)
            {
                Popup?.Invoke(sender, EventArgs.Empty);
            }
            return args.Cancel;
        }

        /// <summary>Raises Closed.</summary>
        internal void RaiseClosed(object sender)
        {
            Closed?.Invoke(sender, EventArgs.Empty);
        }
    }

    /// <summary>Settings of a combo box.</summary>
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        /// <summary>Creates the settings.</summary>
        public RepositoryItemComboBox()
        {
            ItemsCore.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        /// <summary>Raised when the selected item changed.</summary>
        public event EventHandler SelectedIndexChanged;
        /// <summary>Raised when the selected value changed.</summary>
        public event EventHandler SelectedValueChanged;

        /// <summary>The items.</summary>
        public ComboBoxItemCollection Items => ItemsCore;
        /// <summary>Number of rows in the drop-down.</summary>
        public int DropDownRows { get; set; } = 7;
        /// <summary>Whether typing completes from the items.</summary>
        public bool AutoComplete { get; set; } = true;
        /// <summary>Whether the items are sorted.</summary>
        public bool Sorted { get; set; }
        /// <summary>Whether DropDownRows is a maximum.</summary>
        public bool UseDropDownRowsAsMaxCount { get; set; }
        /// <summary>Whether Ctrl+wheel changes the value.</summary>
        public bool AllowMouseWheel { get; set; } = true;
        /// <summary>Whether the first item opens when the drop-down shows.</summary>
        public bool HighlightedItemStyle { get; set; }

        /// <summary>The item collection (typed by the subclasses).</summary>
        internal virtual ComboBoxItemCollection ItemsCore { get; } = new ComboBoxItemCollection();

        /// <inheritdoc />
        public override string EditorTypeName => "ComboBoxEdit";

        internal void RaiseSelectedIndexChanged(object sender)
        {
            SelectedIndexChanged?.Invoke(sender, EventArgs.Empty);
            SelectedValueChanged?.Invoke(sender, EventArgs.Empty);
        }
    }

    /// <summary>Settings of a combo box whose items have images and values.</summary>
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        private readonly ImageComboBoxItemCollection m_items = new ImageComboBoxItemCollection();

        /// <summary>The items.</summary>
        public new ImageComboBoxItemCollection Items => m_items;
        /// <summary>Small images (an ImageList or ImageCollection).</summary>
        public object SmallImages { get; set; }
        /// <summary>Large images.</summary>
        public object LargeImages { get; set; }
        /// <summary>Where the image sits.</summary>
        public HorzAlignment GlyphAlignment { get; set; }
        /// <summary>Whether a read-only box still drops down (kept as given).</summary>
        public DefaultBoolean AllowDropDownWhenReadOnly { get; set; }

        internal override ComboBoxItemCollection ItemsCore => m_items;

        /// <inheritdoc />
        public override string EditorTypeName => "ImageComboBoxEdit";

        /// <summary>The description of the item with a value.</summary>
        public override string GetDisplayText(object editValue)
        {
            ImageComboBoxItem item = m_items.GetItem(editValue);
            return item != null ? item.Description : base.GetDisplayText(editValue);
        }

        /// <summary>The small image of an item index.</summary>
        internal Image GetImage(int imageIndex) => Utils.ImageListHelper.GetImage(SmallImages, imageIndex);
    }

    /// <summary>Settings of a look-up editor bound to a list.</summary>
    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        private object m_dataSource;

        /// <summary>The list of choices.</summary>
        public object DataSource { get { return m_dataSource; } set { m_dataSource = value; OnPropertiesChanged(); } }
        /// <summary>The field shown.</summary>
        public string DisplayMember { get { return m_displayMember; } set { m_displayMember = value; OnPropertiesChanged(); } }
        private string m_displayMember;
        /// <summary>The field that is the value.</summary>
        public string ValueMember { get { return m_valueMember; } set { m_valueMember = value; OnPropertiesChanged(); } }
        private string m_valueMember;
        /// <summary>The field that identifies a row.</summary>
        public string KeyMember { get; set; }
        /// <summary>Number of rows in the drop-down.</summary>
        public int DropDownRows { get; set; } = 7;
        /// <summary>Whether DropDownRows is a maximum.</summary>
        public bool UseDropDownRowsAsMaxCount { get; set; }

        /// <summary>The row of a value in the list, or null.</summary>
        public object GetRowByKeyValue(object value)
        {
            foreach (object row in ListHelper.GetRows(DataSource))
            {
                if (Equals(ListHelper.GetValue(row, ValueMember), value))
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>The shown text of the row with a value.</summary>
        public override string GetDisplayText(object editValue)
        {
            object row = GetRowByKeyValue(editValue);
            return row != null ? Convert.ToString(ListHelper.GetValue(row, DisplayMember)) : base.GetDisplayText(editValue);
        }
    }

    /// <summary>Settings of a look-up editor.</summary>
    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        /// <summary>The columns of the drop-down.</summary>
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        /// <summary>Whether a footer shows.</summary>
        public bool ShowFooter { get; set; } = true;
        /// <summary>Whether the header shows.</summary>
        public bool ShowHeader { get; set; } = true;
        /// <summary>Whether lines show.</summary>
        public bool ShowLines { get; set; } = true;
        /// <summary>How the columns fit.</summary>
        public BestFitMode BestFitMode { get; set; }
        /// <summary>How a typed text searches.</summary>
        public SearchMode SearchMode { get; set; }
        /// <summary>Width of the drop-down.</summary>
        public int PopupWidth { get; set; }

        /// <inheritdoc />
        public override string EditorTypeName => "LookUpEdit";

        /// <summary>Makes a column for each field of the data source.</summary>
        public void PopulateColumns()
        {
            Columns.Clear();
            foreach (string field in ListHelper.GetFieldNames(DataSource))
            {
                Columns.Add(new LookUpColumnInfo(field));
            }
        }
    }

    /// <summary>How a look-up searches typed text.</summary>
    public enum SearchMode { OnlyInPopup, AutoComplete, AutoFilter, AutoSearch }

    /// <summary>Base of the check box settings.</summary>
    public class BaseRepositoryItemCheckEdit : RepositoryItem
    {
        private string m_caption = string.Empty;

        /// <summary>Raised when the check changed.</summary>
        public event EventHandler CheckedChanged;
        /// <summary>Raised when the check state changed.</summary>
        public event EventHandler CheckStateChanged;

        /// <summary>The caption.</summary>
        public string Caption { get { return m_caption; } set { m_caption = value; OnPropertiesChanged(); } }
        /// <summary>The check box style.</summary>
        public CheckStyles CheckStyle { get; set; }
        /// <summary>Where the box sits.</summary>
        public HorzAlignment GlyphAlignment { get; set; }
        /// <summary>Whether the caption wraps.</summary>
        public bool AutoWidth { get; set; }
        /// <summary>Boxes of the same index in one container act as radio buttons (-1: none).</summary>
        public int RadioGroupIndex { get; set; } = -1;
        /// <summary>Whether the third state is allowed.</summary>
        public bool AllowGrayed { get; set; }
        /// <summary>The value of the checked state.</summary>
        public object ValueChecked { get; set; } = true;
        /// <summary>The value of the unchecked state.</summary>
        public object ValueUnchecked { get; set; } = false;
        /// <summary>The value of the third state.</summary>
        public object ValueGrayed { get; set; }
        /// <summary>Whether the whole text can be clicked.</summary>
        public bool FullFocusRect { get; set; }
        /// <summary>The image of the checked state (drawn for a user-defined style).</summary>
        public Image PictureChecked { get; set; }
        /// <summary>The image of the unchecked state.</summary>
        public Image PictureUnchecked { get; set; }
        /// <summary>The image of the third state.</summary>
        public Image PictureGrayed { get; set; }

        /// <summary>The state of a value.</summary>
        public CheckState GetCheckState(object value)
        {
            if (Equals(value, ValueChecked) || (value is bool b && b && Equals(ValueChecked, true)))
            {
                return CheckState.Checked;
            }
            if (Equals(value, ValueUnchecked) || value is bool)
            {
                return CheckState.Unchecked;
            }
            // A null value (or the third state's value) shows as the third state.
            return value == null || value is DBNull || Equals(value, ValueGrayed) ? CheckState.Indeterminate : CheckState.Unchecked;
        }

        /// <summary>The value of a state.</summary>
        public object GetValueByState(CheckState state)
        {
            return state == CheckState.Checked ? ValueChecked : state == CheckState.Unchecked ? ValueUnchecked : ValueGrayed;
        }

        /// <inheritdoc />
        public override string GetDisplayText(object editValue) => GetCheckState(editValue).ToString();

        /// <inheritdoc />
        public override BaseEditViewInfo CreateViewInfo() => new CheckEditViewInfo(this);

        /// <inheritdoc />
        public override BaseEditPainter CreatePainter() => new CheckEditPainter();

        internal void RaiseCheckedChanged(object sender)
        {
            CheckedChanged?.Invoke(sender, EventArgs.Empty);
            CheckStateChanged?.Invoke(sender, EventArgs.Empty);
        }
    }

    /// <summary>Settings of a check box.</summary>
    public class RepositoryItemCheckEdit : BaseRepositoryItemCheckEdit
    {
        /// <inheritdoc />
        public override string EditorTypeName => "CheckEdit";
    }

    /// <summary>Settings of a multi-line text box.</summary>
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        /// <summary>Creates the settings.</summary>
        public RepositoryItemMemoEdit()
        {
            AcceptsReturn = true;
        }

        /// <summary>Scroll bars.</summary>
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        /// <summary>Lines shown in a grid cell.</summary>
        public int LinesCount { get; set; }

        /// <inheritdoc />
        public override string EditorTypeName => "MemoEdit";
    }

    /// <summary>How a picture fits its box.</summary>
    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }

    /// <summary>Settings of a picture box.</summary>
    public class RepositoryItemPictureEdit : RepositoryItem
    {
        /// <summary>Whether the menu shows.</summary>
        public bool ShowMenu { get; set; } = true;
        /// <summary>Whether the zoom menu shows.</summary>
        public DefaultBoolean ShowZoomSubMenu { get; set; }
        /// <summary>How the picture fits.</summary>
        public PictureSizeMode SizeMode { get; set; }
        /// <summary>Picture alignment.</summary>
        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        /// <summary>Whether the image can be scrolled.</summary>
        public bool AllowScrollViaMouseDrag { get; set; }
        /// <summary>Whether the image can be zoomed.</summary>
        public DefaultBoolean ShowScrollBars { get; set; }
        /// <summary>The menu of the picture.</summary>
        public ContextMenuStrip ContextMenuStrip { get; set; }

        /// <inheritdoc />
        public override string EditorTypeName => "PictureEdit";
    }

    /// <summary>Settings of a hyperlink editor.</summary>
    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        /// <summary>Raised when the link opens.</summary>
        public event OpenLinkEventHandler OpenLink;

        /// <summary>The caption shown.</summary>
        public string Caption { get { return m_caption; } set { m_caption = value; OnPropertiesChanged(); } }
        private string m_caption;
        /// <summary>Whether one click opens the link.</summary>
        public bool SingleClick { get; set; }
        /// <summary>Color of the link.</summary>
        public Color LinkColor { get; set; }

        /// <inheritdoc />
        public override string EditorTypeName => "HyperLinkEdit";

        /// <summary>Raises OpenLink; true when the caller handled it.</summary>
        internal bool RaiseOpenLink(object sender, object value)
        {
            OpenLinkEventArgs args = new OpenLinkEventArgs(value);
            OpenLink?.Invoke(sender, args);
            return args.Handled;
        }
    }

    /// <summary>Arguments of a hyperlink opening.</summary>
    public class OpenLinkEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public OpenLinkEventArgs(object editValue)
        {
            EditValue = editValue;
        }

        /// <summary>The link.</summary>
        public object EditValue { get; set; }
        /// <summary>Whether the caller opened it.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>Handler of a hyperlink opening.</summary>
    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

    /// <summary>The repository items of a grid or tree.</summary>
    public class RepositoryItemCollection : CollectionBase
    {
        /// <summary>An item by index.</summary>
        public RepositoryItem this[int index] => (RepositoryItem)List[index];

        /// <summary>Adds an item.</summary>
        public int Add(RepositoryItem item) => List.Add(item);

        /// <summary>Creates and adds the settings of an editor by name ("CheckEdit", "TextEdit", ...).</summary>
        public RepositoryItem Add(string editorName)
        {
            RepositoryItem item;
            switch (editorName)
            {
                case "CheckEdit":
                    item = new RepositoryItemCheckEdit();
                    break;
                case "ButtonEdit":
                    item = new RepositoryItemButtonEdit();
                    break;
                case "ComboBoxEdit":
                    item = new RepositoryItemComboBox();
                    break;
                case "ImageComboBoxEdit":
                    item = new RepositoryItemImageComboBox();
                    break;
                case "LookUpEdit":
                    item = new RepositoryItemLookUpEdit();
                    break;
                case "MemoEdit":
                    item = new RepositoryItemMemoEdit();
                    break;
                case "PictureEdit":
                    item = new RepositoryItemPictureEdit();
                    break;
                case "HyperLinkEdit":
                    item = new RepositoryItemHyperLinkEdit();
                    break;
                default:
                    item = new RepositoryItemTextEdit();
                    break;
            }
            Add(item);
            return item;
        }

        /// <summary>Adds items.</summary>
        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem item in items)
            {
                List.Add(item);
            }
        }

        /// <summary>Removes an item.</summary>
        public void Remove(RepositoryItem item) => List.Remove(item);

        /// <summary>Whether an item is there.</summary>
        public bool Contains(RepositoryItem item) => List.Contains(item);
    }

    /// <summary>A store of repository items shared by several controls.</summary>
    public class PersistentRepository : Component
    {
        /// <summary>The items.</summary>
        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
    }

    /// <summary>Helpers to read rows of a data source and images of an image list.</summary>
    internal static class ListHelper
    {
        /// <summary>The rows of a data source (a list, a table or a list source).</summary>
        public static IEnumerable GetRows(object dataSource)
        {
            if (dataSource is System.Data.DataTable table)
            {
                return table.DefaultView;
            }
            if (dataSource is System.Data.DataSet set && set.Tables.Count > 0)
            {
                return set.Tables[0].DefaultView;
            }
            if (dataSource is IListSource source)
            {
                return source.GetList();
            }
            if (dataSource is IEnumerable list && !(dataSource is string))
            {
                return list;
            }
            return new object[0];
        }

        /// <summary>A field of a row; the row itself when no field is named.</summary>
        public static object GetValue(object row, string field)
        {
            if (string.IsNullOrEmpty(field))
            {
                return row;
            }
            return Data.Filtering.Helpers.ExpressionEvaluator.GetValue(row, field);
        }

        /// <summary>The field names of a data source.</summary>
        public static IEnumerable<string> GetFieldNames(object dataSource)
        {
            IEnumerable rows = GetRows(dataSource);
            PropertyDescriptorCollection properties = null;
            if (rows is ITypedList typed)
            {
                properties = typed.GetItemProperties(null);
            }
            else
            {
                foreach (object row in rows)
                {
                    properties = TypeDescriptor.GetProperties(row);
                    break;
                }
            }
            if (properties == null)
            {
                yield break;
            }
            foreach (PropertyDescriptor property in properties)
            {
                if (property.IsBrowsable)
                {
                    yield return property.Name;
                }
            }
        }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>Kinds of masks.</summary>
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }
}
