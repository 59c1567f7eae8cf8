// Stand-in for the Janus WinForms controls (Janus.Windows.GridEX): a grid over a data source with a
// check box per record, sort keys and groups, shown by a WinForms DataGridView; written from the
// callers (the grid helper).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    /// <summary>Kinds of rows.</summary>
    public enum RowType { Record, GroupHeader, GroupFooter, NewRecord, FilterRow, TotalRow, EmptyRow }

    /// <summary>How a column is edited.</summary>
    public enum EditType { NoEdit, TextBox, CheckBox, DropDownList, Combo, Button, CalendarDropDown, MultiColumnDropDown, Custom }

    /// <summary>How a column's filter is edited.</summary>
    public enum FilterEditType { Default, NoEdit, TextBox, Combo, DropDownList, SortedDropDown, CheckBox, CalendarDropDown }

    /// <summary>Which cells of a column can be selected.</summary>
    [Flags]
    public enum SelectableCells { None = 0, DataRows = 1, NewRow = 2, FilterRow = 4, All = 7 }

    /// <summary>What Tab does in the grid.</summary>
    public enum TabKeyBehavior { ColumnNavigation, ControlNavigation }

    /// <summary>An item of a column's value list.</summary>
    public class GridEXValueListItem
    {
        /// <summary>Creates an item.</summary>
        public GridEXValueListItem(object value, string text, int imageIndex)
        {
            Value = value;
            Text = text;
            ImageIndex = imageIndex;
        }

        /// <summary>The value.</summary>
        public object Value { get; private set; }
        /// <summary>The text shown.</summary>
        public string Text { get; private set; }
        /// <summary>The image index.</summary>
        public int ImageIndex { get; private set; }
    }

    /// <summary>The value list of a column.</summary>
    public class GridEXValueListItemCollection : List<GridEXValueListItem>
    {
    }

    /// <summary>A column of a grid table.</summary>
    public class GridEXColumn
    {
        /// <summary>Creates a column of a field.</summary>
        public GridEXColumn(string key)
        {
            Key = key;
            DataMember = key;
            Caption = key;
        }

        /// <summary>Creates a column.</summary>
        public GridEXColumn() : this(string.Empty)
        {
        }

        /// <summary>The key.</summary>
        public string Key { get; set; }
        /// <summary>The field.</summary>
        public string DataMember { get; set; }
        /// <summary>The caption.</summary>
        public string Caption { get; set; }
        /// <summary>Whether the column shows.</summary>
        public bool Visible { get; set; } = true;
        /// <summary>The width.</summary>
        public int Width { get; set; } = 100;
        /// <summary>Whether the column is the row check box.</summary>
        public bool ActAsSelector { get; set; }
        /// <summary>How the column is edited.</summary>
        public EditType EditType { get; set; } = EditType.TextBox;
        /// <summary>How the column's filter is edited.</summary>
        public FilterEditType FilterEditType { get; set; }
        /// <summary>Whether the column can be sized.</summary>
        public bool AllowSize { get; set; } = true;
        /// <summary>Whether the column uses its value list.</summary>
        public bool HasValueList { get; set; }
        /// <summary>The value list.</summary>
        public GridEXValueListItemCollection ValueList { get; } = new GridEXValueListItemCollection();
        /// <summary>Which cells can be selected.</summary>
        public SelectableCells SelectableCells { get; set; } = SelectableCells.All;
        /// <summary>The position among the columns.</summary>
        public int Position { get; internal set; }
        /// <summary>The table.</summary>
        public GridEXTable Table { get; internal set; }

        /// <summary>The text of a value (through the value list when the column has one).</summary>
        internal string Format(object value)
        {
            if (HasValueList)
            {
                GridEXValueListItem item = ValueList.FirstOrDefault(v => Equals(v.Value, value));
                if (item != null)
                {
                    return item.Text;
                }
            }
            return value == null || value is DBNull ? string.Empty : Convert.ToString(value);
        }
    }

    /// <summary>The columns of a table.</summary>
    public class GridEXColumnCollection : IEnumerable<GridEXColumn>
    {
        private readonly List<GridEXColumn> m_columns = new List<GridEXColumn>();
        private readonly GridEXTable m_table;

        internal GridEXColumnCollection(GridEXTable table)
        {
            m_table = table;
        }

        /// <summary>The number of columns.</summary>
        public int Count => m_columns.Count;
        /// <summary>A column by position.</summary>
        public GridEXColumn this[int index] => m_columns[index];
        /// <summary>A column by key.</summary>
        public GridEXColumn this[string key] => m_columns.FirstOrDefault(c => c.Key == key);

        /// <summary>Adds a column.</summary>
        public GridEXColumn Add(GridEXColumn column)
        {
            column.Position = m_columns.Count;
            column.Table = m_table;
            m_columns.Add(column);
            m_table.GridEX?.RefreshView();
            return column;
        }

        /// <summary>Adds a column of a field.</summary>
        public GridEXColumn Add(string key) => Add(new GridEXColumn(key));

        /// <summary>Whether a column of a key is here.</summary>
        public bool Contains(string key) => m_columns.Any(c => c.Key == key);

        /// <summary>The column at a position.</summary>
        public GridEXColumn GetColumnInPosition(int position) => m_columns.FirstOrDefault(c => c.Position == position) ?? m_columns[position];

        /// <summary>Removes all columns.</summary>
        public void Clear() => m_columns.Clear();

        /// <inheritdoc />
        public IEnumerator<GridEXColumn> GetEnumerator() => m_columns.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => m_columns.GetEnumerator();
    }

    /// <summary>A sort key: a column and an order.</summary>
    public class GridEXSortKey
    {
        /// <summary>Creates a sort key.</summary>
        public GridEXSortKey(GridEXColumn column, SortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        /// <summary>The column.</summary>
        public GridEXColumn Column { get; private set; }
        /// <summary>The order.</summary>
        public SortOrder SortOrder { get; private set; }
    }

    /// <summary>A grouping by a column.</summary>
    public class GridEXGroup
    {
        /// <summary>Creates a group.</summary>
        public GridEXGroup(GridEXColumn column)
        {
            Column = column;
        }

        /// <summary>The column.</summary>
        public GridEXColumn Column { get; private set; }
    }

    /// <summary>A list that rebuilds the grid when it changes.</summary>
    public class GridEXTableList<T> : IEnumerable<T>
    {
        private readonly List<T> m_items = new List<T>();
        private readonly GridEXTable m_table;

        internal GridEXTableList(GridEXTable table)
        {
            m_table = table;
        }

        /// <summary>The number of items.</summary>
        public int Count => m_items.Count;
        /// <summary>An item by index.</summary>
        public T this[int index] => m_items[index];

        /// <summary>Adds an item.</summary>
        public void Add(T item)
        {
            m_items.Add(item);
            m_table.GridEX?.Rebuild();
        }

        /// <summary>Removes all items.</summary>
        public void Clear()
        {
            m_items.Clear();
            m_table.GridEX?.Rebuild();
        }

        /// <inheritdoc />
        public IEnumerator<T> GetEnumerator() => m_items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => m_items.GetEnumerator();
    }

    /// <summary>The table of a grid: its columns, sort keys and groups.</summary>
    public class GridEXTable
    {
        internal GridEXTable(GridEX grid)
        {
            GridEX = grid;
            Columns = new GridEXColumnCollection(this);
            SortKeys = new GridEXTableList<GridEXSortKey>(this);
            Groups = new GridEXTableList<GridEXGroup>(this);
        }

        /// <summary>The grid.</summary>
        public GridEX GridEX { get; private set; }
        /// <summary>The columns.</summary>
        public GridEXColumnCollection Columns { get; private set; }
        /// <summary>The sort keys.</summary>
        public GridEXTableList<GridEXSortKey> SortKeys { get; private set; }
        /// <summary>The groups.</summary>
        public GridEXTableList<GridEXGroup> Groups { get; private set; }
    }

    /// <summary>A cell of a row.</summary>
    public class GridEXCell
    {
        internal GridEXCell(GridEXRow row, GridEXColumn column)
        {
            Row = row;
            Column = column;
        }

        /// <summary>The row.</summary>
        public GridEXRow Row { get; private set; }
        /// <summary>The column.</summary>
        public GridEXColumn Column { get; private set; }

        /// <summary>The value; setting it writes the data row.</summary>
        public object Value
        {
            get { return Row.GetValue(Column); }
            set { Row.SetValue(Column, value); }
        }

        /// <summary>The text shown.</summary>
        public string Text => Column.Format(Value);
    }

    /// <summary>The cells of a row.</summary>
    public class GridEXCellCollection : IEnumerable<GridEXCell>
    {
        private readonly GridEXRow m_row;

        internal GridEXCellCollection(GridEXRow row)
        {
            m_row = row;
        }

        /// <summary>A cell by column key.</summary>
        public GridEXCell this[string key]
        {
            get
            {
                GridEXColumn column = m_row.GridEX.RootTable.Columns[key] ?? new GridEXColumn(key) { Visible = false };
                return new GridEXCell(m_row, column);
            }
        }

        /// <summary>A cell by column position.</summary>
        public GridEXCell this[int index] => new GridEXCell(m_row, m_row.GridEX.RootTable.Columns[index]);

        /// <inheritdoc />
        public IEnumerator<GridEXCell> GetEnumerator() => m_row.GridEX.RootTable.Columns.Select(c => new GridEXCell(m_row, c)).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A row of a grid: a record or a group header.</summary>
    public class GridEXRow
    {
        internal GridEXRow(GridEX grid, RowType rowType, object dataRow)
        {
            GridEX = grid;
            RowType = rowType;
            DataRow = dataRow;
            Cells = new GridEXCellCollection(this);
        }

        /// <summary>The grid.</summary>
        public GridEX GridEX { get; private set; }
        /// <summary>The kind of row.</summary>
        public RowType RowType { get; private set; }
        /// <summary>The data row of a record.</summary>
        public object DataRow { get; private set; }
        /// <summary>The cells.</summary>
        public GridEXCellCollection Cells { get; private set; }
        /// <summary>The position among the rows shown.</summary>
        public int Position => GridEX.PositionOf(this);
        /// <summary>The group value of a group header.</summary>
        public object GroupValue { get; internal set; }
        /// <summary>The children of a group header.</summary>
        internal List<GridEXRow> Children { get; } = new List<GridEXRow>();
        /// <summary>Whether a group header is open.</summary>
        public bool Expanded { get; set; } = true;
        /// <summary>Whether the row is shown (its groups are open).</summary>
        public bool IsVisible => GridEX.PositionOf(this) >= 0;

        /// <summary>Starts changing the row's values.</summary>
        public void BeginEdit() => (DataRow as DataRowView)?.BeginEdit();

        /// <summary>Commits the row's values.</summary>
        public void EndEdit()
        {
            (DataRow as DataRowView)?.EndEdit();
            GridEX.RefreshView();
        }

        /// <summary>Whether the record's check box is checked.</summary>
        public bool IsChecked
        {
            get { return GridEX.IsRowChecked(this); }
            set { GridEX.SetRowChecked(this, value); }
        }

        /// <summary>The records under a group header.</summary>
        public GridEXRow[] GetChildRecords() => Children.SelectMany(c => c.RowType == RowType.Record ? new[] { c } : c.GetChildRecords()).ToArray();

        /// <summary>The rows directly under a group header.</summary>
        public GridEXRow[] GetChildRows() => Children.ToArray();

        internal object GetValue(GridEXColumn column)
        {
            if (DataRow == null)
            {
                return RowType == RowType.GroupHeader ? GroupValue : null;
            }
            string field = string.IsNullOrEmpty(column.DataMember) ? column.Key : column.DataMember;
            if (DataRow is DataRowView view)
            {
                return view.Row.Table.Columns.Contains(field) ? view[field] : null;
            }
            return TypeDescriptor.GetProperties(DataRow).Find(field, true)?.GetValue(DataRow);
        }

        internal void SetValue(GridEXColumn column, object value)
        {
            if (DataRow == null)
            {
                return;
            }
            string field = string.IsNullOrEmpty(column.DataMember) ? column.Key : column.DataMember;
            if (DataRow is DataRowView view)
            {
                if (view.Row.Table.Columns.Contains(field))
                {
                    view.Row[field] = value ?? DBNull.Value;
                }
            }
            else
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(DataRow).Find(field, true);
                if (property != null && !property.IsReadOnly)
                {
                    property.SetValue(DataRow, value);
                }
            }
            GridEX.RefreshView();
        }
    }

    /// <summary>A selected row.</summary>
    public class GridEXSelectedItem
    {
        private readonly GridEX m_grid;

        internal GridEXSelectedItem(GridEX grid, int position)
        {
            m_grid = grid;
            Position = position;
        }

        /// <summary>The position of the row.</summary>
        public int Position { get; private set; }

        /// <summary>The row.</summary>
        public GridEXRow GetRow() => m_grid.GetRow(Position);
    }

    /// <summary>The selected rows.</summary>
    public class GridEXSelectedItemCollection : IEnumerable<GridEXSelectedItem>
    {
        private readonly GridEX m_grid;

        internal GridEXSelectedItemCollection(GridEX grid)
        {
            m_grid = grid;
        }

        /// <summary>The number of selected rows.</summary>
        public int Count => m_grid.SelectedPositions.Count;

        /// <summary>Selects the row at a position.</summary>
        public void Add(int position)
        {
            m_grid.SelectedPositions.Add(position);
            m_grid.ShowSelection();
        }

        /// <summary>Clears the selection.</summary>
        public void Clear()
        {
            m_grid.SelectedPositions.Clear();
            m_grid.ShowSelection();
        }

        /// <inheritdoc />
        public IEnumerator<GridEXSelectedItem> GetEnumerator() => m_grid.SelectedPositions.OrderBy(p => p).Select(p => new GridEXSelectedItem(m_grid, p)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A grid of records (shown in a DataGridView), with a check box per record, sorting and grouping.</summary>
    public class GridEX : UserControl
    {
        private readonly DataGridView m_view = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            AutoGenerateColumns = false,
        };
        private readonly HashSet<object> m_checked = new HashSet<object>();
        private List<GridEXRow> m_rows = new List<GridEXRow>();
        private List<GridEXRow> m_top = new List<GridEXRow>();
        private object m_dataSource;
        private bool m_syncing;

        /// <summary>Creates the grid.</summary>
        public GridEX()
        {
            RootTable = new GridEXTable(this);
            SelectedItems = new GridEXSelectedItemCollection(this);
            FilterRow = new GridEXRow(this, RowType.FilterRow, null);
            Controls.Add(m_view);
            m_view.KeyDown += (s, e) => OnKeyDown(e);
            m_view.KeyUp += (s, e) => OnKeyUp(e);
            m_view.SelectionChanged += View_SelectionChanged;
            m_view.CellContentClick += View_CellContentClick;
        }

        /// <summary>The table.</summary>
        public GridEXTable RootTable { get; private set; }
        /// <summary>The selected rows.</summary>
        public GridEXSelectedItemCollection SelectedItems { get; private set; }
        /// <summary>The filter row.</summary>
        public GridEXRow FilterRow { get; private set; }
        /// <summary>What Tab does.</summary>
        public TabKeyBehavior TabKeyBehavior { get; set; }
        /// <summary>How rows are selected.</summary>
        public SelectionMode SelectionMode { get; set; } = SelectionMode.MultiExtended;
        /// <summary>Whether columns fit the width.</summary>
        public bool ColumnAutoResize
        {
            get { return m_view.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill; }
            set { m_view.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
        }
        /// <summary>The number of rows shown (group headers and records).</summary>
        public int RowCount => m_rows.Count;
        /// <summary>The focused column (-1 for none).</summary>
        public int Col => m_view.CurrentCell == null ? -1 : ColumnOfView(m_view.CurrentCell.ColumnIndex);
        /// <summary>The selected positions.</summary>
        internal HashSet<int> SelectedPositions { get; } = new HashSet<int>();

        /// <summary>The data source: a table, a view or a list.</summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                if (RootTable.Columns.Count == 0)
                {
                    foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(Source()))
                    {
                        RootTable.Columns.Add(property.Name);
                    }
                }
                Rebuild();
            }
        }

        /// <summary>The position of the current row (-1 for none).</summary>
        public int Row
        {
            get { return m_view.CurrentRow == null ? -1 : m_view.CurrentRow.Index; }
            set
            {
                if (value >= 0 && value < m_view.Rows.Count)
                {
                    m_view.CurrentCell = m_view.Rows[value].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
                }
            }
        }

        /// <summary>The current row.</summary>
        public GridEXRow GetRow() => GetRow(Row);

        /// <summary>The row at a position (null for none).</summary>
        public GridEXRow GetRow(int position) => position >= 0 && position < m_rows.Count ? m_rows[position] : null;

        /// <summary>The row of a data row (null for none).</summary>
        public GridEXRow GetRow(object dataRow) => m_rows.FirstOrDefault(r => r.DataRow != null && (Equals(r.DataRow, dataRow) || r.DataRow is DataRowView v && dataRow is DataRowView d && v.Row == d.Row));

        /// <summary>The top rows: the group headers when grouped, else the records.</summary>
        public GridEXRow[] GetRows() => m_top.ToArray();

        /// <summary>The checked records.</summary>
        public GridEXRow[] GetCheckedRows() => AllRecords().Where(r => r.IsChecked).ToArray();

        /// <summary>The unchecked records.</summary>
        public GridEXRow[] GetUncheckedRows() => AllRecords().Where(r => !r.IsChecked).ToArray();

        /// <summary>Unchecks all records.</summary>
        public void UnCheckAllRecords()
        {
            m_checked.Clear();
            RefreshView();
        }

        /// <summary>Checks all records.</summary>
        public void CheckAllRecords()
        {
            foreach (GridEXRow row in AllRecords())
            {
                m_checked.Add(Key(row));
            }
            RefreshView();
        }

        /// <summary>Moves to the next row.</summary>
        public void MoveNext() => Row = Math.Min(Row + 1, RowCount - 1);

        /// <summary>Opens all groups.</summary>
        public void ExpandGroups() => SetExpanded(true);

        /// <summary>Closes all groups.</summary>
        public void CollapseGroups() => SetExpanded(false);

        /// <summary>Fits the widths of a table's columns.</summary>
        public void AutoSizeColumns(GridEXTable table)
        {
            m_view.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            foreach (DataGridViewColumn column in m_view.Columns)
            {
                if (column.Tag is GridEXColumn gridColumn)
                {
                    gridColumn.Width = column.Width;
                }
            }
        }

        /// <summary>Sets a value of the current row (the filter row's values are cleared).</summary>
        public void SetValue(GridEXColumn column, object value)
        {
            GridEXRow row = GetRow();
            if (row != null && row.RowType == RowType.Record)
            {
                row.SetValue(column, value);
            }
        }

        private IEnumerable<GridEXRow> AllRecords() => m_top.SelectMany(r => r.RowType == RowType.Record ? new[] { r } : r.GetChildRecords());

        private IList Source()
        {
            switch (m_dataSource)
            {
                case DataTable table:
                    return table.DefaultView;
                case IListSource source:
                    return source.GetList();
                case IList list:
                    return list;
                default:
                    return new object[0];
            }
        }

        private object Key(GridEXRow row) => row.DataRow is DataRowView view ? view.Row : row.DataRow;

        internal bool IsRowChecked(GridEXRow row) => row.DataRow != null ? m_checked.Contains(Key(row)) : row.GetChildRecords().Length > 0 && row.GetChildRecords().All(r => r.IsChecked);

        internal void SetRowChecked(GridEXRow row, bool value)
        {
            if (row.DataRow == null)
            {
                foreach (GridEXRow child in row.GetChildRecords())
                {
                    SetRowChecked(child, value);
                }
                return;
            }
            if (value)
            {
                m_checked.Add(Key(row));
            }
            else
            {
                m_checked.Remove(Key(row));
            }
            RefreshView();
        }

        internal int PositionOf(GridEXRow row) => m_rows.IndexOf(row);

        private void SetExpanded(bool expanded)
        {
            foreach (GridEXRow row in m_top)
            {
                row.Expanded = expanded;
            }
            Flatten();
        }

        /// <summary>Rebuilds the rows from the data source, sort keys and groups.</summary>
        internal void Rebuild()
        {
            List<GridEXRow> records = Source().Cast<object>().Select(o => new GridEXRow(this, RowType.Record, o)).ToList();
            IOrderedEnumerable<GridEXRow> ordered = null;
            foreach (GridEXColumn column in RootTable.Groups.Select(g => g.Column).Concat(RootTable.SortKeys.Select(k => k.Column)))
            {
                bool descending = RootTable.SortKeys.Any(k => k.Column == column && k.SortOrder == SortOrder.Descending);
                Func<GridEXRow, object> key = r => r.GetValue(column) as IComparable ?? r.GetValue(column)?.ToString();
                ordered = ordered == null
                    ? (descending ? records.OrderByDescending(key) : records.OrderBy(key))
                    : (descending ? ordered.ThenByDescending(key) : ordered.ThenBy(key));
            }
            if (ordered != null)
            {
                records = ordered.ToList();
            }
            m_top = RootTable.Groups.Count == 0 ? records : Group(records, 0);
            Flatten();
        }

        private List<GridEXRow> Group(List<GridEXRow> records, int level)
        {
            if (level >= RootTable.Groups.Count)
            {
                return records;
            }
            GridEXColumn column = RootTable.Groups[level].Column;
            List<GridEXRow> headers = new List<GridEXRow>();
            foreach (IGrouping<string, GridEXRow> group in records.GroupBy(r => column.Format(r.GetValue(column))))
            {
                GridEXRow header = new GridEXRow(this, RowType.GroupHeader, null) { GroupValue = group.Key };
                header.Children.AddRange(Group(group.ToList(), level + 1));
                headers.Add(header);
            }
            return headers;
        }

        private void Flatten()
        {
            List<GridEXRow> rows = new List<GridEXRow>();
            foreach (GridEXRow row in m_top)
            {
                Add(rows, row);
            }
            m_rows = rows;
            SelectedPositions.RemoveWhere(p => p >= m_rows.Count);
            RefreshView();
        }

        private static void Add(List<GridEXRow> rows, GridEXRow row)
        {
            rows.Add(row);
            if (row.RowType == RowType.GroupHeader && row.Expanded)
            {
                foreach (GridEXRow child in row.Children)
                {
                    Add(rows, child);
                }
            }
        }

        private int ColumnOfView(int viewColumn)
        {
            GridEXColumn column = viewColumn >= 0 && viewColumn < m_view.Columns.Count ? m_view.Columns[viewColumn].Tag as GridEXColumn : null;
            return column == null ? -1 : column.Position;
        }

        /// <summary>Shows the rows in the view.</summary>
        internal void RefreshView()
        {
            m_syncing = true;
            try
            {
                m_view.Columns.Clear();
                m_view.Columns.Add(new DataGridViewCheckBoxColumn { Width = 24, HeaderText = string.Empty, Name = "$check" });
                foreach (GridEXColumn column in RootTable.Columns)
                {
                    if (column.ActAsSelector)
                    {
                        continue;
                    }
                    m_view.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = column.Caption, Width = Math.Max(20, column.Width), Visible = column.Visible, Tag = column, ReadOnly = true, SortMode = DataGridViewColumnSortMode.NotSortable });
                }
                m_view.Rows.Clear();
                foreach (GridEXRow row in m_rows)
                {
                    List<object> values = new List<object> { row.IsChecked };
                    foreach (GridEXColumn column in RootTable.Columns.Where(c => !c.ActAsSelector))
                    {
                        values.Add(row.RowType == RowType.GroupHeader ? (column == RootTable.Columns.FirstOrDefault(c => !c.ActAsSelector && c.Visible) ? Convert.ToString(row.GroupValue) : string.Empty) : column.Format(row.GetValue(column)));
                    }
                    int index = m_view.Rows.Add(values.ToArray());
                    if (row.RowType == RowType.GroupHeader)
                    {
                        m_view.Rows[index].DefaultCellStyle.BackColor = System.Drawing.SystemColors.ControlLight;
                    }
                }
                ShowSelection();
            }
            finally
            {
                m_syncing = false;
            }
        }

        internal void ShowSelection()
        {
            bool old = m_syncing;
            m_syncing = true;
            try
            {
                m_view.ClearSelection();
                foreach (int position in SelectedPositions)
                {
                    if (position < m_view.Rows.Count)
                    {
                        m_view.Rows[position].Selected = true;
                    }
                }
            }
            finally
            {
                m_syncing = old;
            }
        }

        private void View_SelectionChanged(object sender, EventArgs e)
        {
            if (m_syncing)
            {
                return;
            }
            SelectedPositions.Clear();
            foreach (DataGridViewRow row in m_view.SelectedRows)
            {
                SelectedPositions.Add(row.Index);
            }
        }

        private void View_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex >= 0 && e.RowIndex < m_rows.Count)
            {
                GridEXRow row = m_rows[e.RowIndex];
                row.IsChecked = !row.IsChecked;
            }
        }
    }
}
