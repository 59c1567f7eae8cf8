// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Controls): editor buttons,
// combo items, look-up columns, enums and event arguments of the editors, written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Data;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>Border styles of the editors.</summary>
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    /// <summary>Kinds of editor buttons.</summary>
    public enum ButtonPredefines { Ellipsis, Glyph, Combo, DropDown, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Delete, Search, Clear, Separator }

    /// <summary>How the text box of a button edit behaves.</summary>
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    /// <summary>Check box styles.</summary>
    public enum CheckStyles { Standard, Radio, Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13, Style14, Style15, Style16, UserDefined }

    /// <summary>When a drop-down opens.</summary>
    public enum ShowDropDown { SingleClick, DoubleClick, Never }

    /// <summary>How a look-up fits its columns.</summary>
    public enum BestFitMode { None, BestFit, BestFitResizePopup }

    /// <summary>What an invalid value does.</summary>
    public enum ExceptionMode { DisplayError, ThrowException, NoAction, Ignore }

    /// <summary>Image settings of an editor button.</summary>
    public class EditorButtonImageOptions
    {
        /// <summary>The image.</summary>
        public Image Image { get; set; }
        /// <summary>The SVG image (kept as given).</summary>
        public object SvgImage { get; set; }
        /// <summary>Image placement.</summary>
        public ImageAlignToText Location { get; set; }
    }

    /// <summary>A button of a button edit.</summary>
    public class EditorButton
    {
        /// <summary>Creates an ellipsis button.</summary>
        public EditorButton() : this(ButtonPredefines.Ellipsis)
        {
        }

        /// <summary>Creates a button of a kind.</summary>
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        /// <summary>Creates a button of a kind with a caption.</summary>
        public EditorButton(ButtonPredefines kind, string caption) : this(kind)
        {
            Caption = caption;
        }

        /// <summary>The kind.</summary>
        public ButtonPredefines Kind { get; set; }
        /// <summary>The caption.</summary>
        public string Caption { get; set; }
        /// <summary>User data.</summary>
        public object Tag { get; set; }
        /// <summary>Whether the button is enabled.</summary>
        public bool Enabled { get; set; } = true;
        /// <summary>Whether the button is shown.</summary>
        public bool Visible { get; set; } = true;
        /// <summary>The tool tip.</summary>
        public string ToolTip { get; set; }
        /// <summary>The super tool tip.</summary>
        public SuperToolTip SuperTip { get; set; }
        /// <summary>The width (-1 is automatic).</summary>
        public int Width { get; set; } = -1;
        /// <summary>Whether the button sits at the left.</summary>
        public bool IsLeft { get; set; }
        /// <summary>The image.</summary>
        public Image Image { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }
        /// <summary>Image settings.</summary>
        public EditorButtonImageOptions ImageOptions { get; } = new EditorButtonImageOptions();
        /// <summary>Appearance.</summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>The button's position in its collection.</summary>
        public int Index { get; internal set; }

        /// <summary>The text the button shows.</summary>
        internal string DisplayText
        {
            get
            {
                if (!string.IsNullOrEmpty(Caption))
                {
                    return Caption;
                }
                switch (Kind)
                {
                    case ButtonPredefines.Combo:
                    case ButtonPredefines.DropDown:
                    case ButtonPredefines.Down:
                        return "\u25BE";
                    case ButtonPredefines.Close:
                    case ButtonPredefines.Delete:
                    case ButtonPredefines.Clear:
                        return "\u00D7";
                    case ButtonPredefines.Plus:
                        return "+";
                    case ButtonPredefines.Minus:
                        return "-";
                    case ButtonPredefines.Glyph:
                        return Image == null ? "\u2026" : string.Empty;
                    case ButtonPredefines.OK:
                        return "OK";
                    case ButtonPredefines.Search:
                        return "\u2315";
                    default:
                        return "\u2026";
                }
            }
        }
    }

    /// <summary>The buttons of a button edit.</summary>
    public class EditorButtonCollection : CollectionBase
    {
        /// <summary>Raised when the buttons change.</summary>
        public event EventHandler CollectionChanged;

        /// <summary>A button by index.</summary>
        public EditorButton this[int index] => (EditorButton)List[index];

        /// <summary>Adds a button.</summary>
        public int Add(EditorButton button)
        {
            int index = List.Add(button);
            button.Index = index;
            CollectionChanged?.Invoke(this, EventArgs.Empty);
            return index;
        }

        /// <summary>The button the settings start with; a designer's buttons replace it.</summary>
        internal EditorButton DefaultButton { get; set; }

        /// <summary>Adds buttons (replacing the untouched starting button).</summary>
        public void AddRange(EditorButton[] buttons)
        {
            if (List.Count == 1 && List[0] == DefaultButton)
            {
                List.Clear();
            }
            DefaultButton = null;
            foreach (EditorButton button in buttons)
            {
                Add(button);
            }
        }

        /// <summary>Inserts a button.</summary>
        public void Insert(int index, EditorButton button)
        {
            List.Insert(index, button);
            Renumber();
        }

        /// <summary>Removes a button.</summary>
        public void Remove(EditorButton button)
        {
            List.Remove(button);
            Renumber();
        }

        /// <summary>The position of a button.</summary>
        public int IndexOf(EditorButton button) => List.IndexOf(button);

        /// <summary>Renumbers the buttons after a removal.</summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            Renumber();
        }

        /// <summary>Announces a clear.</summary>
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Renumber()
        {
            for (int i = 0; i < List.Count; i++)
            {
                ((EditorButton)List[i]).Index = i;
            }
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Arguments of a button click of a button edit.</summary>
    public class ButtonPressedEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        /// <summary>The button.</summary>
        public EditorButton Button { get; private set; }
    }

    /// <summary>Handler of a button click of a button edit.</summary>
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    /// <summary>Arguments of a value about to change.</summary>
    public class ChangingEventArgs : CancelEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>The value before.</summary>
        public object OldValue { get; private set; }
        /// <summary>The value after.</summary>
        public object NewValue { get; set; }
    }

    /// <summary>Handler of a value about to change.</summary>
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    /// <summary>Arguments of an error.</summary>
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public ErrorEventArgs(Exception exception)
        {
            Exception = exception;
            ErrorText = exception?.Message;
        }

        /// <summary>The error.</summary>
        public Exception Exception { get; private set; }
        /// <summary>The message shown.</summary>
        public string ErrorText { get; set; }
        /// <summary>Whether a message box shows.</summary>
        public bool ShowMessageBox { get; set; } = true;
    }

    /// <summary>Arguments of an invalid value.</summary>
    public class InvalidValueExceptionEventArgs : ErrorEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public InvalidValueExceptionEventArgs(string errorText, object value) : base(new Exception(errorText))
        {
            Value = value;
        }

        /// <summary>The value.</summary>
        public object Value { get; private set; }
        /// <summary>What happens next.</summary>
        public ExceptionMode ExceptionMode { get; set; }
    }

    /// <summary>An item of an image combo box: a description, a value and an image index.</summary>
    public class ImageComboBoxItem
    {
        /// <summary>Creates an empty item.</summary>
        public ImageComboBoxItem()
        {
        }

        /// <summary>Creates an item whose value is its description.</summary>
        public ImageComboBoxItem(string description) : this(description, description, -1)
        {
        }

        /// <summary>Creates an item whose value is its description, with an image.</summary>
        public ImageComboBoxItem(string description, int imageIndex) : this(description, description, imageIndex)
        {
        }

        /// <summary>Creates an item with a value.</summary>
        public ImageComboBoxItem(string description, object value) : this(description, value, -1)
        {
        }

        /// <summary>Creates an item with a value and an image.</summary>
        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        /// <summary>The text shown.</summary>
        public string Description { get; set; }
        /// <summary>The value.</summary>
        public object Value { get; set; }
        /// <summary>The image index.</summary>
        public int ImageIndex { get; set; }

        /// <inheritdoc />
        public override string ToString() => Description;
    }

    /// <summary>The items of an image combo box.</summary>
    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        /// <summary>An item by index.</summary>
        public new ImageComboBoxItem this[int index] => (ImageComboBoxItem)base[index];

        /// <summary>Adds an item with a description, a value and an image.</summary>
        public ImageComboBoxItem Add(string description, object value, int imageIndex)
        {
            ImageComboBoxItem item = new ImageComboBoxItem(description, value, imageIndex);
            Add(item);
            return item;
        }

        /// <summary>The item with a value.</summary>
        public ImageComboBoxItem GetItem(object value)
        {
            foreach (object item in this)
            {
                if (item is ImageComboBoxItem image && Equals(image.Value, value))
                {
                    return image;
                }
            }
            return null;
        }
    }

    /// <summary>The items of a combo box; raises CollectionChanged on change.</summary>
    public class ComboBoxItemCollection : CollectionBase
    {
        private int m_updating;

        /// <summary>Raised when the items change.</summary>
        public event EventHandler CollectionChanged;

        /// <summary>An item by index.</summary>
        public object this[int index] { get { return List[index]; } set { List[index] = value; } }

        /// <summary>Adds an item.</summary>
        public int Add(object item) => List.Add(item);

        /// <summary>Adds items.</summary>
        public void AddRange(ICollection items)
        {
            BeginUpdate();
            foreach (object item in items)
            {
                List.Add(item);
            }
            EndUpdate();
        }

        /// <summary>Inserts an item.</summary>
        public void Insert(int index, object item) => List.Insert(index, item);

        /// <summary>Removes an item.</summary>
        public void Remove(object item) => List.Remove(item);

        /// <summary>The position of an item.</summary>
        public int IndexOf(object item) => List.IndexOf(item);

        /// <summary>Whether an item is there.</summary>
        public bool Contains(object item) => List.Contains(item);

        /// <summary>Stops change notices.</summary>
        public void BeginUpdate() => m_updating++;

        /// <summary>Resumes change notices and sends one.</summary>
        public void EndUpdate()
        {
            if (--m_updating <= 0)
            {
                m_updating = 0;
                Changed();
            }
        }

        private void Changed()
        {
            if (m_updating == 0)
            {
                CollectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <inheritdoc />
        protected override void OnInsertComplete(int index, object value) => Changed();
        /// <inheritdoc />
        protected override void OnRemoveComplete(int index, object value) => Changed();
        /// <inheritdoc />
        protected override void OnSetComplete(int index, object oldValue, object newValue) => Changed();
        /// <inheritdoc />
        protected override void OnClearComplete() => Changed();
    }

    /// <summary>A column of a look-up drop-down.</summary>
    public class LookUpColumnInfo
    {
        /// <summary>Creates a column.</summary>
        public LookUpColumnInfo()
        {
        }

        /// <summary>Creates a column for a field.</summary>
        public LookUpColumnInfo(string fieldName) : this(fieldName, fieldName)
        {
        }

        /// <summary>Creates a column for a field with a caption.</summary>
        public LookUpColumnInfo(string fieldName, string caption)
        {
            FieldName = fieldName;
            Caption = caption;
        }

        /// <summary>Creates a column with all its settings.</summary>
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment, ColumnSortOrder sortOrder, DefaultBoolean allowSort) : this(fieldName, caption)
        {
            Width = width;
            FormatType = formatType;
            FormatString = formatString;
            Visible = visible;
            Alignment = alignment;
            SortOrder = sortOrder;
            AllowSort = allowSort;
        }

        /// <summary>The field.</summary>
        public string FieldName { get; set; }
        /// <summary>The caption.</summary>
        public string Caption { get; set; }
        /// <summary>The width.</summary>
        public int Width { get; set; } = 20;
        /// <summary>Format kind.</summary>
        public FormatType FormatType { get; set; }
        /// <summary>Format string.</summary>
        public string FormatString { get; set; }
        /// <summary>Whether it shows.</summary>
        public bool Visible { get; set; } = true;
        /// <summary>Alignment.</summary>
        public HorzAlignment Alignment { get; set; }
        /// <summary>Sort order.</summary>
        public ColumnSortOrder SortOrder { get; set; }
        /// <summary>Whether sorting is allowed.</summary>
        public DefaultBoolean AllowSort { get; set; }
    }

    /// <summary>The columns of a look-up drop-down.</summary>
    public class LookUpColumnInfoCollection : List<LookUpColumnInfo>
    {
        /// <summary>A column by field name.</summary>
        public LookUpColumnInfo this[string fieldName] => Find(c => c.FieldName == fieldName);
    }
}
