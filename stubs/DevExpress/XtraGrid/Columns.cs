// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid.Columns and DevExpress.XtraGrid):
// grid columns, their options and sort infos, written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    /// <summary>How a column sorts.</summary>
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    /// <summary>Arguments to compare two values of a column.</summary>
    public class CustomColumnSortEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public CustomColumnSortEventArgs(Columns.GridColumn column, object value1, object value2, int listSourceRowIndex1, int listSourceRowIndex2, ColumnSortOrder sortOrder)
        {
            Column = column;
            Value1 = value1;
            Value2 = value2;
            ListSourceRowIndex1 = listSourceRowIndex1;
            ListSourceRowIndex2 = listSourceRowIndex2;
            SortOrder = sortOrder;
        }

        /// <summary>The column.</summary>
        public Columns.GridColumn Column { get; private set; }
        /// <summary>The first value.</summary>
        public object Value1 { get; private set; }
        /// <summary>The second value.</summary>
        public object Value2 { get; private set; }
        /// <summary>The source index of the first row.</summary>
        public int ListSourceRowIndex1 { get; private set; }
        /// <summary>The source index of the second row.</summary>
        public int ListSourceRowIndex2 { get; private set; }
        /// <summary>The sort order.</summary>
        public ColumnSortOrder SortOrder { get; private set; }
        /// <summary>The comparison result.</summary>
        public int Result { get; set; }
        /// <summary>Whether Result is to be used.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>Handler to compare two values of a column.</summary>
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    /// <summary>The navigator under a grid (kept as given).</summary>
    public class ControlNavigator
    {
        /// <summary>Margin.</summary>
        public System.Windows.Forms.Padding Margin { get; set; }
        /// <summary>Whether it shows.</summary>
        public bool Visible { get; set; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>Options of a column.</summary>
    public class OptionsColumn
    {
        /// <summary>Whether cells can be edited.</summary>
        public bool AllowEdit { get; set; } = true;
        /// <summary>Whether cells can be focused.</summary>
        public bool AllowFocus { get; set; } = true;
        /// <summary>Whether the column can be moved.</summary>
        public bool AllowMove { get; set; } = true;
        /// <summary>Whether the column can be hidden.</summary>
        public bool AllowShowHide { get; set; } = true;
        /// <summary>Whether the column can be sized.</summary>
        public bool AllowSize { get; set; } = true;
        /// <summary>Whether the column can be sorted.</summary>
        public DefaultBoolean AllowSort { get; set; }
        /// <summary>Whether the column can be grouped.</summary>
        public DefaultBoolean AllowGroup { get; set; }
        /// <summary>Whether the width is fixed when columns fit the grid.</summary>
        public bool FixedWidth { get; set; }
        /// <summary>Whether cells are read-only.</summary>
        public bool ReadOnly { get; set; }
        /// <summary>Whether the caption shows.</summary>
        public bool ShowCaption { get; set; } = true;
        /// <summary>Whether the column shows in the customization form (kept as given).</summary>
        public bool ShowInCustomizationForm { get; set; } = true;
        /// <summary>Whether the column shows in the expression editor (kept as given).</summary>
        public bool ShowInExpressionEditor { get; set; } = true;
        /// <summary>Whether Tab stops at the column (kept as given).</summary>
        public bool TabStop { get; set; } = true;
        /// <summary>Whether the column can be merged (kept as given).</summary>
        public DefaultBoolean AllowMerge { get; set; }
    }

    /// <summary>Filter options of a column (kept as given).</summary>
    public class OptionsColumnFilter
    {
        /// <summary>Whether the column can be filtered.</summary>
        public bool AllowFilter { get; set; } = true;
        /// <summary>Whether the auto filter row applies.</summary>
        public bool AllowAutoFilter { get; set; } = true;
    }

    /// <summary>Image settings of a column header.</summary>
    public class GridColumnImageOptions
    {
        /// <summary>The image.</summary>
        public Image Image { get; set; }
        /// <summary>The image alignment.</summary>
        public StringAlignment Alignment { get; set; }
        /// <summary>The image index.</summary>
        public int ImageIndex { get; set; } = -1;
    }

    /// <summary>A column of a grid view.</summary>
    public class GridColumn : Component
    {
        private bool m_visible;
        private int m_visibleIndex = -1;
        private int m_width = 75;
        private int m_groupIndex = -1;
        private ColumnSortOrder m_sortOrder;
        private string m_caption;

        /// <summary>The view.</summary>
        public ColumnView View { get; internal set; }
        /// <summary>The field shown.</summary>
        public string FieldName { get; set; } = string.Empty;
        /// <summary>The name.</summary>
        public string Name { get; set; }
        /// <summary>The editor settings of the cells.</summary>
        public RepositoryItem ColumnEdit { get; set; }
        /// <summary>Options.</summary>
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        /// <summary>Filter options.</summary>
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        /// <summary>Appearance of the cells.</summary>
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        /// <summary>Appearance of the header.</summary>
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        /// <summary>Format of the shown values.</summary>
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        /// <summary>How the column sorts.</summary>
        public ColumnSortMode SortMode { get; set; }
        /// <summary>Type of an unbound column.</summary>
        public UnboundColumnType UnboundType { get; set; }
        /// <summary>User data.</summary>
        public object Tag { get; set; }
        /// <summary>Minimum width.</summary>
        public int MinWidth { get; set; } = 20;
        /// <summary>Maximum width (0: none).</summary>
        public int MaxWidth { get; set; }
        /// <summary>Header image settings.</summary>
        public GridColumnImageOptions ImageOptions { get; } = new GridColumnImageOptions();
        /// <summary>Tool tip of the header.</summary>
        public string ToolTip { get; set; }
        /// <summary>The position among all columns.</summary>
        public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;
        /// <summary>The width on screen.</summary>
        public int VisibleWidth { get; internal set; }
        /// <summary>The editor in use (ColumnEdit or a text editor).</summary>
        public RepositoryItem RealColumnEdit => ColumnEdit ?? (m_defaultEdit ?? (m_defaultEdit = new RepositoryItemTextEdit()));
        private RepositoryItem m_defaultEdit;

        /// <summary>The caption; the field name when none is set.</summary>
        public string Caption
        {
            get { return m_caption ?? FieldName; }
            set { m_caption = value; View?.LayoutChanged(); }
        }

        /// <summary>The caption as shown.</summary>
        public string GetCaption() => Caption;

        /// <summary>The width.</summary>
        public int Width
        {
            get { return m_width; }
            set { m_width = value; View?.LayoutChanged(); }
        }

        /// <summary>Whether the column shows.</summary>
        public bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_visible == value)
                {
                    return;
                }
                m_visible = value;
                if (value && m_visibleIndex < 0)
                {
                    m_visibleIndex = View?.NextVisibleIndex() ?? 0;
                }
                else if (!value)
                {
                    m_visibleIndex = -1;
                }
                View?.LayoutChanged();
            }
        }

        /// <summary>The position among the shown columns (-1: hidden).</summary>
        public int VisibleIndex
        {
            get { return m_visibleIndex; }
            set
            {
                m_visibleIndex = value;
                m_visible = value >= 0;
                View?.LayoutChanged();
            }
        }

        /// <summary>The grouping level (-1: not grouped).</summary>
        public int GroupIndex
        {
            get { return m_groupIndex; }
            set { m_groupIndex = value; View?.DataChanged(); }
        }

        /// <summary>The sort order.</summary>
        public ColumnSortOrder SortOrder
        {
            get { return m_sortOrder; }
            set { m_sortOrder = value; View?.DataChanged(); }
        }

        /// <summary>The sort position.</summary>
        public int SortIndex { get; set; } = -1;

        /// <summary>The column's filter; rows must meet it and the view's filter.</summary>
        public ColumnFilterInfo FilterInfo
        {
            get { return m_filterInfo; }
            set { m_filterInfo = value; View?.DataChanged(); }
        }
        private ColumnFilterInfo m_filterInfo;

        /// <summary>Groups the view by this column.</summary>
        public void Group()
        {
            if (m_groupIndex < 0)
            {
                GroupIndex = View?.NextGroupIndex() ?? 0;
            }
        }

        /// <summary>Stops grouping by this column.</summary>
        public void UnGroup() => GroupIndex = -1;

        /// <summary>Fits the width to the contents.</summary>
        public void BestFit()
        {
            int width = GetBestWidth();
            if (width > 0)
            {
                Width = MaxWidth > 0 ? Math.Min(width, MaxWidth) : width;
            }
        }

        /// <summary>The width that fits the header and the cells.</summary>
        public int GetBestWidth() => View?.CalcBestWidth(this) ?? m_width;

        /// <inheritdoc />
        public override string ToString() => Caption;
    }

    /// <summary>The columns of a view.</summary>
    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        private readonly ColumnView m_view;

        internal GridColumnCollection(ColumnView view)
        {
            m_view = view;
        }

        /// <summary>A column by index.</summary>
        public GridColumn this[int index] => (GridColumn)List[index];

        /// <summary>A column by field name (null when there is none).</summary>
        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);

        /// <summary>Adds a column.</summary>
        public int Add(GridColumn column)
        {
            column.View = m_view;
            int index = List.Add(column);
            m_view.LayoutChanged();
            return index;
        }

        /// <summary>Adds a hidden column of a field.</summary>
        public GridColumn AddField(string fieldName)
        {
            GridColumn column = new GridColumn { FieldName = fieldName };
            Add(column);
            return column;
        }

        /// <summary>Adds a shown column of a field.</summary>
        public GridColumn AddVisible(string fieldName)
        {
            GridColumn column = AddField(fieldName);
            column.Visible = true;
            return column;
        }

        /// <summary>Adds a shown column of a field with a caption.</summary>
        public GridColumn AddVisible(string fieldName, string caption)
        {
            GridColumn column = AddVisible(fieldName);
            column.Caption = caption;
            return column;
        }

        /// <summary>Adds columns.</summary>
        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns)
            {
                Add(column);
            }
        }

        /// <summary>Removes a column.</summary>
        public void Remove(GridColumn column)
        {
            List.Remove(column);
            m_view.LayoutChanged();
        }

        /// <summary>Whether a column is there.</summary>
        public bool Contains(GridColumn column) => List.Contains(column);

        /// <summary>The position of a column.</summary>
        public int IndexOf(GridColumn column) => List.IndexOf(column);

        /// <summary>The column of a field.</summary>
        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (GridColumn column in List)
            {
                if (column.FieldName == fieldName)
                {
                    return column;
                }
            }
            return null;
        }

        /// <summary>The column of a name.</summary>
        public GridColumn ColumnByName(string name)
        {
            foreach (GridColumn column in List)
            {
                if (column.Name == name)
                {
                    return column;
                }
            }
            return null;
        }

        /// <inheritdoc />
        public new IEnumerator<GridColumn> GetEnumerator()
        {
            foreach (GridColumn column in List)
            {
                yield return column;
            }
        }

        /// <inheritdoc />
        protected override void OnClearComplete()
        {
            m_view.LayoutChanged();
        }
    }

    /// <summary>The filter of a column, as criteria text.</summary>
    public class ColumnFilterInfo
    {
        /// <summary>Creates an empty filter.</summary>
        public ColumnFilterInfo()
        {
        }

        /// <summary>Creates a filter from criteria text.</summary>
        public ColumnFilterInfo(string filterString)
        {
            FilterString = filterString;
        }

        /// <summary>Creates a filter from criteria.</summary>
        public ColumnFilterInfo(DevExpress.Data.Filtering.CriteriaOperator filterCriteria) : this(DevExpress.Data.Filtering.CriteriaOperator.ToString(filterCriteria))
        {
        }

        /// <summary>The criteria text.</summary>
        public string FilterString { get; private set; }
        /// <summary>The criteria.</summary>
        public DevExpress.Data.Filtering.CriteriaOperator FilterCriteria => DevExpress.Data.Filtering.CriteriaOperator.Parse(FilterString);
    }

    /// <summary>A column and its sort order.</summary>
    public class GridColumnSortInfo
    {
        /// <summary>Creates the info.</summary>
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        /// <summary>The column.</summary>
        public GridColumn Column { get; private set; }
        /// <summary>The order.</summary>
        public ColumnSortOrder SortOrder { get; private set; }
    }

    /// <summary>The sort of a view: columns in order.</summary>
    public class GridColumnSortInfoCollection : CollectionBase
    {
        private readonly ColumnView m_view;

        internal GridColumnSortInfoCollection(ColumnView view)
        {
            m_view = view;
        }

        /// <summary>An info by index.</summary>
        public GridColumnSortInfo this[int index] => (GridColumnSortInfo)List[index];

        /// <summary>Adds infos: sets the columns' sort orders.</summary>
        public void AddRange(GridColumnSortInfo[] infos)
        {
            foreach (GridColumnSortInfo info in infos)
            {
                Add(info);
            }
        }

        /// <summary>Adds an info.</summary>
        public int Add(GridColumnSortInfo info)
        {
            info.Column.SortIndex = List.Count;
            info.Column.SortOrder = info.SortOrder;
            int index = List.Add(info);
            m_view.DataChanged();
            return index;
        }

        /// <summary>Replaces the infos.</summary>
        public void ClearAndAddRange(GridColumnSortInfo[] infos)
        {
            Clear();
            AddRange(infos);
        }

        /// <inheritdoc />
        protected override void OnClear()
        {
            foreach (GridColumnSortInfo info in List)
            {
                info.Column.SortIndex = -1;
                info.Column.SortOrder = ColumnSortOrder.None;
            }
        }
    }
}
