// Stand-in for the DevExpress WinForms suite (DevExpress.XtraFilterEditor and
// DevExpress.XtraEditors.Filtering): a filter editor over the fields of a data source. The filter is
// typed as criteria text ("[Name] Like 'dbo%'"), checked as it is typed, with the fields to insert
// and value suggestions from BeforeShowValueEditor; written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Filtering
{
    /// <summary>A field that a filter can use.</summary>
    public class FilterColumn
    {
        /// <summary>Creates a field.</summary>
        public FilterColumn(string fieldName, string caption, Type columnType)
        {
            FieldName = fieldName;
            ColumnCaption = caption;
            ColumnType = columnType;
        }

        /// <summary>The field name.</summary>
        public string FieldName { get; private set; }
        /// <summary>The caption.</summary>
        public string ColumnCaption { get; private set; }
        /// <summary>The type of the values.</summary>
        public Type ColumnType { get; private set; }

        /// <summary>Sets the caption.</summary>
        public void SetColumnCaption(string caption) => ColumnCaption = caption;

        /// <inheritdoc />
        public override string ToString() => ColumnCaption;
    }

    /// <summary>The fields that a filter can use.</summary>
    public class FilterColumnCollection : CollectionBase, IEnumerable<FilterColumn>
    {
        /// <summary>Raised when the fields change.</summary>
        internal event EventHandler Changed;

        /// <summary>A field by index.</summary>
        public FilterColumn this[int index] => (FilterColumn)List[index];

        /// <summary>A field by name.</summary>
        public FilterColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);

        /// <summary>Adds a field.</summary>
        public int Add(FilterColumn column) => List.Add(column);

        /// <summary>Removes a field.</summary>
        public void Remove(FilterColumn column) => List.Remove(column);

        /// <inheritdoc />
        public new IEnumerator<FilterColumn> GetEnumerator()
        {
            foreach (FilterColumn column in List)
            {
                yield return column;
            }
        }

        /// <inheritdoc />
        protected override void OnInsertComplete(int index, object value) => Changed?.Invoke(this, EventArgs.Empty);

        /// <inheritdoc />
        protected override void OnRemoveComplete(int index, object value) => Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Arguments to pick the editor of a filter value.</summary>
    public class ShowValueEditorEventArgs : EventArgs
    {
        /// <summary>The editor to use (a combo box's items become suggestions).</summary>
        public RepositoryItem CustomRepositoryItem { get; set; }
    }

    /// <summary>Handler to pick the editor of a filter value.</summary>
    public delegate void ShowValueEditorEventHandler(object sender, ShowValueEditorEventArgs e);

    /// <summary>The root of a filter's conditions.</summary>
    public class ClauseNode
    {
        private readonly Action m_delete;

        internal ClauseNode(Action delete)
        {
            m_delete = delete;
        }

        /// <summary>Removes the node and so all conditions.</summary>
        public void DeleteElement() => m_delete();
    }

    /// <summary>The conditions of a filter.</summary>
    public class FilterControlModel
    {
        internal FilterControlModel(ClauseNode root)
        {
            RootNode = root;
        }

        /// <summary>The root node.</summary>
        public ClauseNode RootNode { get; private set; }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>The conditions part of a filter editor.</summary>
    public class FilterControl
    {
        internal FilterControl(FilterControlModel model)
        {
            Model = model;
        }

        /// <summary>The conditions.</summary>
        public FilterControlModel Model { get; private set; }
    }
}

namespace DevExpress.XtraFilterEditor
{
    using DevExpress.XtraEditors;

    /// <summary>A filter editor: the criteria text, the fields to insert and value suggestions.</summary>
    public class FilterEditorControl : Control
    {
        private readonly TextBox m_text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9f) };
        private readonly Panel m_side = new Panel { Dock = DockStyle.Right, Width = 170 };
        private readonly Panel m_status = new Panel { Dock = DockStyle.Bottom, Height = 22 };
        private readonly Label m_message = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
        private readonly DevExpress.XtraEditors.VScrollBar m_scroll = new DevExpress.XtraEditors.VScrollBar { Dock = DockStyle.Right, Width = 0, Visible = false };
        private readonly ListBox m_fields = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly ComboBox m_values = new ComboBox { Dock = DockStyle.Bottom, DropDownStyle = ComboBoxStyle.DropDownList };
        private object m_sourceControl;
        private CriteriaOperator m_criteria;

        /// <summary>Creates the editor.</summary>
        public FilterEditorControl()
        {
            FilterColumns.Changed += (s, e) => FillFields();
            m_side.Controls.Add(m_fields);
            m_side.Controls.Add(m_values);
            m_side.Controls.Add(new Label { Dock = DockStyle.Top, Text = "Fields (double-click to insert):", Height = 18 });
            m_status.Controls.Add(m_message);
            m_status.Controls.Add(m_scroll);
            Controls.Add(m_text);
            Controls.Add(m_side);
            Controls.Add(m_status);
            m_text.TextChanged += (s, e) => ParseText();
            m_text.Enter += (s, e) => FillValues();
            m_fields.DoubleClick += (s, e) => Insert(m_fields.SelectedItem is FilterColumn column ? "[" + column.FieldName + "]" : null);
            m_values.SelectionChangeCommitted += (s, e) => Insert(m_values.SelectedItem == null ? null : CriteriaOperator.ToString(new OperandValue(m_values.SelectedItem.ToString())));
            m_values.DropDown += (s, e) => FillValues();
        }

        /// <summary>Raised to ask for value suggestions.</summary>
        public event ShowValueEditorEventHandler BeforeShowValueEditor;
        /// <summary>Raised when the filter changed.</summary>
        public event EventHandler FilterChanged;

        /// <summary>The fields.</summary>
        public FilterColumnCollection FilterColumns { get; } = new FilterColumnCollection();
        /// <summary>The conditions part.</summary>
        public FilterControl FilterControl => new FilterControl(new FilterControlModel(new ClauseNode(() => FilterString = string.Empty)));
        /// <summary>How the editor shows (kept as given).</summary>
        public FilterEditorViewMode ViewMode { get; set; }
        /// <summary>Whether menus pick operators (kept as given).</summary>
        public bool UseMenuForOperandsAndOperators { get; set; }
        /// <summary>Color of empty values (kept as given).</summary>
        public Color AppearanceEmptyValueColor { get; set; }
        /// <summary>Color of field names (kept as given).</summary>
        public Color AppearanceFieldNameColor { get; set; }
        /// <summary>Color of group operators (kept as given).</summary>
        public Color AppearanceGroupOperatorColor { get; set; }
        /// <summary>Color of operators (kept as given).</summary>
        public Color AppearanceOperatorColor { get; set; }
        /// <summary>Color of values (kept as given).</summary>
        public Color AppearanceValueColor { get; set; }

        /// <summary>The data whose item fields the filter uses.</summary>
        public object SourceControl
        {
            get { return m_sourceControl; }
            set
            {
                m_sourceControl = value;
                FilterColumns.Clear();
                foreach (PropertyDescriptor property in ItemProperties(value))
                {
                    if (property.IsBrowsable)
                    {
                        FilterColumns.Add(new FilterColumn(property.Name, property.DisplayName, property.PropertyType));
                    }
                }
                FillFields();
            }
        }

        /// <summary>The filter as criteria text.</summary>
        public string FilterString
        {
            get { return m_criteria == null ? m_text.Text.Trim() : CriteriaOperator.ToString(m_criteria); }
            set { m_text.Text = value ?? string.Empty; ParseText(); }
        }

        /// <summary>The filter (null when empty or not valid).</summary>
        public CriteriaOperator FilterCriteria
        {
            get { return m_criteria; }
            set { m_text.Text = CriteriaOperator.ToString(value); ParseText(); }
        }

        /// <summary>Takes the typed text as the filter.</summary>
        public void ApplyFilter()
        {
            ParseText();
            FilterChanged?.Invoke(this, EventArgs.Empty);
        }

        private static PropertyDescriptorCollection ItemProperties(object source)
        {
            if (source is ITypedList typed)
            {
                return typed.GetItemProperties(null);
            }
            if (source is Array array)
            {
                return TypeDescriptor.GetProperties(array.GetType().GetElementType());
            }
            if (source is IList list)
            {
                Type type = list.GetType();
                Type item = type.IsGenericType ? type.GetGenericArguments()[0] : null;
                if (item == null && list.Count > 0 && list[0] != null)
                {
                    item = list[0].GetType();
                }
                return item == null ? new PropertyDescriptorCollection(null) : TypeDescriptor.GetProperties(item);
            }
            if (source is IListSource listSource)
            {
                return ItemProperties(listSource.GetList());
            }
            return new PropertyDescriptorCollection(null);
        }

        private void FillFields()
        {
            m_fields.Items.Clear();
            foreach (FilterColumn column in FilterColumns)
            {
                m_fields.Items.Add(column);
            }
        }

        private void FillValues()
        {
            m_values.Items.Clear();
            if (BeforeShowValueEditor == null)
            {
                return;
            }
            ShowValueEditorEventArgs args = new ShowValueEditorEventArgs();
            BeforeShowValueEditor(this, args);
            if (args.CustomRepositoryItem is RepositoryItemComboBox combo)
            {
                foreach (object item in combo.Items)
                {
                    m_values.Items.Add(item);
                }
            }
        }

        private void Insert(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            m_text.SelectedText = text;
            m_text.Focus();
        }

        private void ParseText()
        {
            try
            {
                m_criteria = CriteriaOperator.Parse(m_text.Text);
                m_message.ForeColor = SystemColors.ControlText;
                m_message.Text = m_criteria == null ? "No filter" : "Filter: " + CriteriaOperator.ToString(m_criteria);
            }
            catch (Exception ex) when (ex is CriteriaParserException || ex is FormatException)
            {
                m_criteria = null;
                m_message.ForeColor = Color.Red;
                m_message.Text = ex.Message;
            }
        }
    }
}
