// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid.Views.Base): the base views of a
// grid, holding its rows: the data source's rows, filtered, sorted and grouped, addressed by row
// handles (data rows 0.., group rows -1, -2, ...), written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>When scroll bars show.</summary>
    public enum ScrollVisibility { Never, Always, Auto }

    /// <summary>When cell buttons show (kept as given).</summary>
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    /// <summary>When the filter panel shows (kept as given).</summary>
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    /// <summary>Arguments of a changed cell value.</summary>
    public class CellValueChangedEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        /// <summary>The row.</summary>
        public int RowHandle { get; private set; }
        /// <summary>The column.</summary>
        public GridColumn Column { get; private set; }
        /// <summary>The new value.</summary>
        public object Value { get; private set; }
    }

    /// <summary>Handler of a changed cell value.</summary>
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>Arguments of a row event.</summary>
    public class RowEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public RowEventArgs(int rowHandle)
        {
            RowHandle = rowHandle;
        }

        /// <summary>The row.</summary>
        public int RowHandle { get; private set; }
    }

    /// <summary>Handler of a row event.</summary>
    public delegate void RowEventHandler(object sender, RowEventArgs e);

    /// <summary>Arguments of a focused row change.</summary>
    public class FocusedRowChangedEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        /// <summary>The row before.</summary>
        public int PrevFocusedRowHandle { get; private set; }
        /// <summary>The row now.</summary>
        public int FocusedRowHandle { get; private set; }
    }

    /// <summary>Handler of a focused row change.</summary>
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    /// <summary>Arguments of a focused row object change.</summary>
    public class FocusedRowObjectChangedEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public FocusedRowObjectChangedEventArgs(int rowHandle, object row)
        {
            RowHandle = rowHandle;
            Row = row;
        }

        /// <summary>The row handle.</summary>
        public int RowHandle { get; private set; }
        /// <summary>The row object.</summary>
        public object Row { get; private set; }
    }

    /// <summary>Handler of a focused row object change.</summary>
    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);

    /// <summary>Arguments of custom drawing.</summary>
    public class CustomDrawEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance)
        {
            Cache = cache;
            Bounds = bounds;
            Appearance = appearance ?? new AppearanceObject();
        }

        /// <summary>The cache.</summary>
        public GraphicsCache Cache { get; private set; }
        /// <summary>The Graphics.</summary>
        public Graphics Graphics => Cache.Graphics;
        /// <summary>The bounds.</summary>
        public Rectangle Bounds { get; private set; }
        /// <summary>The appearance.</summary>
        public AppearanceObject Appearance { get; private set; }
        /// <summary>Whether the default drawing is skipped.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>Handler of custom drawing.</summary>
    public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);

    /// <summary>Arguments of custom drawing of a cell.</summary>
    public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public RowCellCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText, object cell) : base(cache, bounds, appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            DisplayText = displayText;
            Cell = cell;
        }

        /// <summary>The row.</summary>
        public int RowHandle { get; private set; }
        /// <summary>The column.</summary>
        public GridColumn Column { get; private set; }
        /// <summary>The value.</summary>
        public object CellValue { get; private set; }
        /// <summary>The text shown.</summary>
        public string DisplayText { get; set; }
        /// <summary>The cell's view info (a GridCellInfo).</summary>
        public object Cell { get; private set; }
    }

    /// <summary>Handler of custom drawing of a cell.</summary>
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    /// <summary>Arguments of custom drawing of a row element.</summary>
    public class RowObjectCustomDrawEventArgs : CustomDrawEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public RowObjectCustomDrawEventArgs(GraphicsCache cache, int rowHandle, ObjectPainter painter, ObjectInfoArgs info, AppearanceObject appearance) : base(cache, info.Bounds, appearance)
        {
            RowHandle = rowHandle;
            Painter = painter;
            Info = info;
        }

        /// <summary>The row.</summary>
        public int RowHandle { get; private set; }
        /// <summary>The painter.</summary>
        public ObjectPainter Painter { get; private set; }
        /// <summary>What is drawn.</summary>
        public ObjectInfoArgs Info { get; private set; }
    }

    /// <summary>Handler of custom drawing of a row element.</summary>
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);

    /// <summary>Arguments to filter a row.</summary>
    public class RowFilterEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public RowFilterEventArgs(int listSourceRow, bool visible)
        {
            ListSourceRow = listSourceRow;
            Visible = visible;
        }

        /// <summary>The source index of the row.</summary>
        public int ListSourceRow { get; private set; }
        /// <summary>Whether the row shows.</summary>
        public bool Visible { get; set; }
        /// <summary>Whether Visible is to be used.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>Handler to filter a row.</summary>
    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

    /// <summary>Arguments to get or set an unbound value.</summary>
    public class CustomColumnDataEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, object value, bool isGetData)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            Row = row;
            Value = value;
            IsGetData = isGetData;
        }

        /// <summary>The column.</summary>
        public GridColumn Column { get; private set; }
        /// <summary>The source index of the row.</summary>
        public int ListSourceRowIndex { get; private set; }
        /// <summary>The row object.</summary>
        public object Row { get; private set; }
        /// <summary>The value.</summary>
        public object Value { get; set; }
        /// <summary>Whether the value is read (else written).</summary>
        public bool IsGetData { get; private set; }
        /// <summary>Whether the value is written.</summary>
        public bool IsSetData => !IsGetData;
    }

    /// <summary>Handler to get or set an unbound value.</summary>
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    /// <summary>Arguments of a selection change.</summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow)
        {
            Action = action;
            ControllerRow = controllerRow;
        }

        /// <summary>What changed.</summary>
        public CollectionChangeAction Action { get; private set; }
        /// <summary>The row.</summary>
        public int ControllerRow { get; private set; }
    }

    /// <summary>Handler of a selection change.</summary>
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>Base of the views of a grid.</summary>
    public class BaseView : Component, ISupportInitialize
    {
        /// <summary>The grid.</summary>
        public GridControl GridControl { get; set; }
        /// <summary>The name.</summary>
        public string Name { get; set; }
        /// <summary>Whether an update is in progress.</summary>
        protected int UpdateCount { get; set; }

        /// <summary>Starts initialization.</summary>
        public virtual void BeginInit() => UpdateCount++;

        /// <summary>Ends initialization.</summary>
        public virtual void EndInit()
        {
            if (--UpdateCount <= 0)
            {
                UpdateCount = 0;
                DataChanged();
            }
        }

        /// <summary>Starts a batch of changes.</summary>
        public void BeginUpdate() => UpdateCount++;

        /// <summary>Ends a batch of changes.</summary>
        public void EndUpdate() => EndInit();

        /// <summary>Starts a batch of data changes.</summary>
        public void BeginDataUpdate() => BeginUpdate();

        /// <summary>Ends a batch of data changes.</summary>
        public void EndDataUpdate() => EndUpdate();

        /// <summary>Starts a batch of sort changes.</summary>
        public void BeginSort() => BeginUpdate();

        /// <summary>Ends a batch of sort changes.</summary>
        public void EndSort() => EndUpdate();

        /// <summary>Reloads the rows.</summary>
        public virtual void RefreshData() => DataChanged();

        /// <summary>Redraws the view.</summary>
        public virtual void LayoutChanged() => GridControl?.Invalidate();

        /// <summary>Redraws the view.</summary>
        public void Invalidate() => GridControl?.Invalidate();

        /// <summary>Called when rows must be rebuilt.</summary>
        internal virtual void DataChanged() => LayoutChanged();

        /// <summary>Commits the open editor's value.</summary>
        public virtual bool PostEditor() => true;

        /// <summary>Closes the open editor.</summary>
        public virtual void CloseEditor()
        {
        }

        /// <summary>Opens the editor of the focused cell.</summary>
        public virtual void ShowEditor()
        {
        }

        /// <summary>Closes the open editor without saving.</summary>
        public virtual void HideEditor()
        {
        }

        /// <summary>Validates the open editor.</summary>
        public virtual bool ValidateEditor() => PostEditor();

        /// <summary>The view info of the view.</summary>
        public virtual object GetViewInfo() => null;

        /// <summary>The object of a row.</summary>
        public virtual object GetRow(int rowHandle) => null;

        /// <summary>Called when the grid's data source changed.</summary>
        internal virtual void OnDataSourceChanged() => DataChanged();

        /// <summary>Draws the view.</summary>
        internal virtual void Draw(Graphics g, Rectangle bounds)
        {
        }

        /// <summary>Handles the grid's mouse and key input.</summary>
        internal virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        internal virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        internal virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        internal virtual void OnMouseDoubleClick(MouseEventArgs e)
        {
        }

        internal virtual void OnKeyDown(KeyEventArgs e)
        {
        }

        internal virtual void OnMouseWheel(MouseEventArgs e)
        {
        }

        internal virtual void OnResize()
        {
        }
    }

    /// <summary>A view of columns and rows.</summary>
    public class ColumnView : BaseView
    {
        private IList m_list = new object[0];
        private PropertyDescriptorCollection m_properties = new PropertyDescriptorCollection(null);
        private IBindingList m_bindingList;
        private List<int> m_rows = new List<int>();
        private List<object> m_rowObjects = new List<object>();
        private int m_focusedRowHandle = GridControl.InvalidRowHandle;
        private string m_activeFilterString = string.Empty;
        private string m_findFilterText = string.Empty;
        private bool m_building;

        /// <summary>Creates the view.</summary>
        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
        }

        /// <summary>Raised when the focused row changed.</summary>
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        /// <summary>Raised when the focused row object changed.</summary>
        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;
        /// <summary>Raised when the focused column changed.</summary>
        public event EventHandler FocusedColumnChanged;
        /// <summary>Raised when the selection changed.</summary>
        public event SelectionChangedEventHandler SelectionChanged;
        /// <summary>Raised when a cell value changed.</summary>
        public event CellValueChangedEventHandler CellValueChanged;
        /// <summary>Raised when a cell value is changing.</summary>
        public event CellValueChangedEventHandler CellValueChanging;
        /// <summary>Raised to compare values of a custom-sorted column.</summary>
        public event CustomColumnSortEventHandler CustomColumnSort;
        /// <summary>Raised to filter each row.</summary>
        public event RowFilterEventHandler CustomRowFilter;
        /// <summary>Raised to read and write unbound values.</summary>
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        /// <summary>Raised before an editor opens; may cancel.</summary>
        public event CancelEventHandler ShowingEditor;
        /// <summary>Raised when the filter changed.</summary>
        public event EventHandler ColumnFilterChanged;
        /// <summary>Raised when the view's data source changed.</summary>
        public event EventHandler DataSourceChanged;

        /// <summary>The columns.</summary>
        public GridColumnCollection Columns { get; private set; }
        /// <summary>The sort.</summary>
        public GridColumnSortInfoCollection SortInfo { get; private set; }
        /// <summary>The grid's data source.</summary>
        public object DataSource => GridControl?.DataSource;
        /// <summary>The number of data rows after filtering.</summary>
        public int DataRowCount => m_rows.Count;
        /// <summary>The number of rows on screen (group and data rows, as far as expanded).</summary>
        public virtual int RowCount => m_rows.Count;
        /// <summary>The focused column.</summary>
        public GridColumn FocusedColumn
        {
            get { return m_focusedColumn; }
            set { m_focusedColumn = value; FocusedColumnChanged?.Invoke(this, EventArgs.Empty); LayoutChanged(); }
        }
        private GridColumn m_focusedColumn;
        /// <summary>The selected data rows.</summary>
        protected HashSet<int> Selected { get; } = new HashSet<int>();
        /// <summary>The source indexes of the filtered, sorted rows (by data row handle).</summary>
        protected List<int> DataRows => m_rows;
        /// <summary>The source list.</summary>
        protected IList SourceList => m_list;
        /// <summary>Whether several rows may be selected.</summary>
        protected virtual bool MultiSelectAllowed => false;

        /// <summary>The filter text, e.g. "[FilterMatched] = true".</summary>
        public string ActiveFilterString
        {
            get { return m_activeFilterString; }
            set
            {
                m_activeFilterString = value ?? string.Empty;
                DataChanged();
                ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The filter.</summary>
        public CriteriaOperator ActiveFilterCriteria
        {
            get { return CriteriaOperator.Parse(m_activeFilterString); }
            set { ActiveFilterString = CriteriaOperator.ToString(value); }
        }

        /// <summary>The text of the find panel.</summary>
        public string FindFilterText
        {
            get { return m_findFilterText; }
            set { m_findFilterText = value ?? string.Empty; DataChanged(); }
        }

        /// <summary>The focused row.</summary>
        public int FocusedRowHandle
        {
            get { return m_focusedRowHandle; }
            set { SetFocusedRow(value, true); }
        }

        /// <summary>Clears the filter.</summary>
        public void ClearColumnsFilter() => ActiveFilterString = string.Empty;

        /// <summary>Clears filter and find text.</summary>
        public void ClearFindFilter() => FindFilterText = string.Empty;

        /// <summary>Applies a find text.</summary>
        public void ApplyFindFilter(string text) => FindFilterText = text;

        /// <summary>Makes a column for each field of the data source.</summary>
        public void PopulateColumns()
        {
            Columns.Clear();
            foreach (PropertyDescriptor property in m_properties)
            {
                if (property.IsBrowsable)
                {
                    Columns.AddVisible(property.Name);
                }
            }
        }

        /// <summary>Whether a handle is a row of the view.</summary>
        public bool IsValidRowHandle(int rowHandle) => IsDataRow(rowHandle) || IsGroupHandle(rowHandle);

        /// <summary>Whether a handle is a data row.</summary>
        public bool IsDataRow(int rowHandle) => rowHandle >= 0 && rowHandle < m_rows.Count;

        /// <summary>Whether a handle is a group row.</summary>
        protected virtual bool IsGroupHandle(int rowHandle) => false;

        /// <summary>The object of a data row (null for others).</summary>
        public override object GetRow(int rowHandle) => IsDataRow(rowHandle) && m_rows[rowHandle] < m_list.Count ? m_list[m_rows[rowHandle]] : null;

        /// <summary>The object of the focused row.</summary>
        public object GetFocusedRow() => GetRow(m_focusedRowHandle);

        /// <summary>The data row of the focused row.</summary>
        public System.Data.DataRow GetFocusedDataRow() => (GetFocusedRow() as System.Data.DataRowView)?.Row;

        /// <summary>The data row of a row.</summary>
        public System.Data.DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as System.Data.DataRowView)?.Row;

        /// <summary>The source index of a data row (-1 for others).</summary>
        public int GetDataSourceRowIndex(int rowHandle) => IsDataRow(rowHandle) ? m_rows[rowHandle] : -1;

        /// <summary>The row handle of a source index.</summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            int handle = m_rows.IndexOf(dataSourceIndex);
            return handle >= 0 ? handle : GridControl.InvalidRowHandle;
        }

        /// <summary>The value of a cell.</summary>
        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            if (column == null)
            {
                return null;
            }
            return IsDataRow(rowHandle) ? GetListValue(m_rows[rowHandle], column) : GetGroupCellValue(rowHandle, column);
        }

        /// <summary>The value of a cell by field name.</summary>
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            GridColumn column = Columns.ColumnByFieldName(fieldName);
            if (column != null)
            {
                return GetRowCellValue(rowHandle, column);
            }
            return ExpressionEvaluator.GetValue(GetRow(rowHandle), fieldName);
        }

        /// <summary>The value of a focused row's cell.</summary>
        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(m_focusedRowHandle, column);

        /// <summary>The value of a focused row's cell by field name.</summary>
        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(m_focusedRowHandle, fieldName);

        /// <summary>The text of a cell.</summary>
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            object value = GetRowCellValue(rowHandle, column);
            return column == null ? string.Empty : FormatValue(column, value);
        }

        /// <summary>The text of a cell by field name.</summary>
        public string GetRowCellDisplayText(int rowHandle, string fieldName) => GetRowCellDisplayText(rowHandle, Columns.ColumnByFieldName(fieldName));

        /// <summary>The text of a focused row's cell.</summary>
        public string GetFocusedRowCellDisplayText(GridColumn column) => GetRowCellDisplayText(m_focusedRowHandle, column);

        /// <summary>The text of a focused row's cell by field name.</summary>
        public string GetFocusedRowCellDisplayText(string fieldName) => GetRowCellDisplayText(m_focusedRowHandle, fieldName);

        /// <summary>Writes a cell value and raises CellValueChanging and CellValueChanged.</summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (column == null || !IsDataRow(rowHandle))
            {
                return;
            }
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            int source = m_rows[rowHandle];
            PropertyDescriptor property = m_properties.Find(column.FieldName, false);
            if (property != null && !property.IsReadOnly)
            {
                object converted = value;
                try
                {
                    if (value != null && !property.PropertyType.IsInstanceOfType(value))
                    {
                        Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                        converted = target.IsEnum ? Enum.Parse(target, value.ToString()) : Convert.ChangeType(value, target);
                    }
                }
                catch (Exception)
                {
                    converted = value;
                }
                property.SetValue(m_list[source], converted);
            }
            else if (property == null && CustomUnboundColumnData != null)
            {
                CustomUnboundColumnData(this, new CustomColumnDataEventArgs(column, source, m_list[source], value, false));
            }
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            LayoutChanged();
        }

        /// <summary>Writes a cell value by field name.</summary>
        public void SetRowCellValue(int rowHandle, string fieldName, object value) => SetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName), value);

        /// <summary>Writes a value to the focused row's cell.</summary>
        public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(m_focusedRowHandle, column, value);

        /// <summary>Removes a data row from the source list.</summary>
        public void DeleteRow(int rowHandle)
        {
            if (!IsDataRow(rowHandle))
            {
                return;
            }
            object row = GetRow(rowHandle);
            if (row is System.Data.DataRowView view)
            {
                view.Delete();
            }
            else if (!m_list.IsReadOnly && !m_list.IsFixedSize)
            {
                m_list.RemoveAt(m_rows[rowHandle]);
            }
            DataChanged();
        }

        /// <summary>Removes the selected rows.</summary>
        public void DeleteSelectedRows()
        {
            foreach (int handle in GetSelectedRows().OrderByDescending(h => h))
            {
                DeleteRow(handle);
            }
        }

        /// <summary>Redraws a row.</summary>
        public void RefreshRow(int rowHandle) => LayoutChanged();

        /// <summary>Redraws a row.</summary>
        public void InvalidateRow(int rowHandle) => LayoutChanged();

        /// <summary>Redraws a cell.</summary>
        public void InvalidateRowCell(int rowHandle, GridColumn column) => LayoutChanged();

        /// <summary>Redraws the headers.</summary>
        public void InvalidateColumnHeader(GridColumn column) => LayoutChanged();

        /// <summary>Commits the focused row.</summary>
        public bool UpdateCurrentRow() => PostEditor();

        /// <summary>The selected data rows (the focused row when none are selected).</summary>
        public int[] GetSelectedRows()
        {
            if (Selected.Count == 0 && IsDataRow(m_focusedRowHandle))
            {
                return new[] { m_focusedRowHandle };
            }
            return Selected.Where(IsDataRow).OrderBy(h => h).ToArray();
        }

        /// <summary>The number of selected rows.</summary>
        public int SelectedRowsCount => GetSelectedRows().Length;

        /// <summary>Whether a row is selected.</summary>
        public bool IsRowSelected(int rowHandle) => Selected.Contains(rowHandle) || Selected.Count == 0 && rowHandle == m_focusedRowHandle;

        /// <summary>Selects a row.</summary>
        public void SelectRow(int rowHandle)
        {
            if (Selected.Add(rowHandle))
            {
                RaiseSelectionChanged(CollectionChangeAction.Add, rowHandle);
            }
        }

        /// <summary>Unselects a row.</summary>
        public void UnselectRow(int rowHandle)
        {
            if (Selected.Remove(rowHandle))
            {
                RaiseSelectionChanged(CollectionChangeAction.Remove, rowHandle);
            }
        }

        /// <summary>Selects all data rows.</summary>
        public void SelectAll()
        {
            for (int i = 0; i < m_rows.Count; i++)
            {
                Selected.Add(i);
            }
            RaiseSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        /// <summary>Clears the selection.</summary>
        public void ClearSelection()
        {
            Selected.Clear();
            RaiseSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        /// <summary>Selects a range of rows.</summary>
        public void SelectRange(int startRowHandle, int endRowHandle)
        {
            for (int i = Math.Min(startRowHandle, endRowHandle); i <= Math.Max(startRowHandle, endRowHandle); i++)
            {
                Selected.Add(i);
            }
            RaiseSelectionChanged(CollectionChangeAction.Refresh, endRowHandle);
        }

        /// <summary>Raises SelectionChanged and redraws.</summary>
        protected void RaiseSelectionChanged(CollectionChangeAction action, int rowHandle)
        {
            LayoutChanged();
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(action, rowHandle));
        }

        /// <summary>Sets the focused row and raises the focus events.</summary>
        protected void SetFocusedRow(int rowHandle, bool select)
        {
            if (rowHandle != GridControl.InvalidRowHandle && !IsValidRowHandle(rowHandle))
            {
                rowHandle = RowCount > 0 ? Math.Max(0, Math.Min(rowHandle, m_rows.Count - 1)) : GridControl.InvalidRowHandle;
            }
            if (rowHandle == m_focusedRowHandle)
            {
                return;
            }
            PostEditor();
            CloseEditor();
            int previous = m_focusedRowHandle;
            m_focusedRowHandle = rowHandle;
            if (select && !MultiSelectAllowed)
            {
                Selected.Clear();
            }
            MakeRowVisible(rowHandle);
            LayoutChanged();
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, rowHandle));
            FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(rowHandle, GetRow(rowHandle)));
        }

        /// <summary>Scrolls a row into view.</summary>
        public virtual void MakeRowVisible(int rowHandle)
        {
        }

        /// <summary>Raises ShowingEditor; true when cancelled.</summary>
        protected bool RaiseShowingEditor()
        {
            CancelEventArgs args = new CancelEventArgs();
            ShowingEditor?.Invoke(this, args);
            return args.Cancel;
        }

        /// <summary>The text of a value in a column.</summary>
        protected internal string FormatValue(GridColumn column, object value)
        {
            RepositoryItem edit = column.ColumnEdit;
            if (edit is BaseRepositoryItemCheckEdit)
            {
                return Convert.ToString(value);
            }
            if (edit != null)
            {
                return edit.GetDisplayText(value);
            }
            if (value == null || value is DBNull)
            {
                return string.Empty;
            }
            return column.DisplayFormat.GetDisplayText(value);
        }

        /// <summary>The value of a source row in a column.</summary>
        protected object GetListValue(int sourceIndex, GridColumn column)
        {
            if (sourceIndex >= m_list.Count)
            {
                return null;
            }
            object row = m_list[sourceIndex];
            PropertyDescriptor property = m_properties.Find(column.FieldName, false);
            if (property != null)
            {
                object value = property.GetValue(row);
                return value is DBNull ? null : value;
            }
            if (CustomUnboundColumnData != null)
            {
                CustomColumnDataEventArgs args = new CustomColumnDataEventArgs(column, sourceIndex, row, null, true);
                CustomUnboundColumnData(this, args);
                return args.Value;
            }
            return ExpressionEvaluator.GetValue(row, column.FieldName);
        }

        /// <summary>The value of a group row in a column.</summary>
        protected virtual object GetGroupCellValue(int rowHandle, GridColumn column) => null;

        /// <summary>Called when rows must be rebuilt.</summary>
        internal override void DataChanged()
        {
            if (UpdateCount > 0 || m_building)
            {
                return;
            }
            m_building = true;
            try
            {
                // The rows as last built: the list may have changed under them already.
                object focusedRow = IsDataRow(m_focusedRowHandle) ? m_rowObjects[m_focusedRowHandle] : null;
                List<object> selectedRows = Selected.Where(IsDataRow).Select(h => m_rowObjects[h]).ToList();
                LoadList();
                BuildRows();
                m_rowObjects = m_rows.Select(r => m_list[r]).ToList();
                Selected.Clear();
                foreach (object row in selectedRows)
                {
                    int handle = HandleOf(row);
                    if (handle >= 0)
                    {
                        Selected.Add(handle);
                    }
                }
                int focused = focusedRow != null ? HandleOf(focusedRow) : m_focusedRowHandle;
                if (!IsValidRowHandle(focused))
                {
                    focused = m_rows.Count > 0 ? FirstRowHandle() : GridControl.InvalidRowHandle;
                }
                if (focused != m_focusedRowHandle || !ReferenceEquals(focusedRow, GetRow(focused)))
                {
                    int previous = m_focusedRowHandle;
                    m_focusedRowHandle = focused;
                    FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, focused));
                    FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(focused, GetRow(focused)));
                }
            }
            finally
            {
                m_building = false;
            }
            LayoutChanged();
        }

        /// <summary>The first handle on screen.</summary>
        protected virtual int FirstRowHandle() => 0;

        private int HandleOf(object row)
        {
            for (int i = 0; i < m_rows.Count; i++)
            {
                if (ReferenceEquals(m_list[m_rows[i]], row))
                {
                    return i;
                }
            }
            return -1;
        }

        internal override void OnDataSourceChanged()
        {
            LoadList();
            if (Columns.Count == 0)
            {
                PopulateColumns();
            }
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
            DataChanged();
        }

        private void LoadList()
        {
            if (m_bindingList != null)
            {
                m_bindingList.ListChanged -= BindingList_ListChanged;
                m_bindingList = null;
            }
            object source = DataSource;
            IList list;
            if (source is BindingSource binding)
            {
                list = binding;
            }
            else if (source is IListSource listSource)
            {
                list = listSource.GetList();
            }
            else if (source is IList plain)
            {
                list = plain;
            }
            else if (source is IEnumerable enumerable && !(source is string))
            {
                list = enumerable.Cast<object>().ToList();
            }
            else
            {
                list = new object[0];
            }
            m_list = list;
            m_properties = ListBindingHelper.GetListItemProperties(list);
            if (m_properties.Count == 0 && list.Count > 0 && list[0] != null)
            {
                m_properties = TypeDescriptor.GetProperties(list[0]);
            }
            m_bindingList = list as IBindingList;
            if (m_bindingList != null)
            {
                m_bindingList.ListChanged += BindingList_ListChanged;
            }
        }

        private void BindingList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                LayoutChanged();
                return;
            }
            if (GridControl != null && GridControl.InvokeRequired)
            {
                GridControl.BeginInvoke(new Action(DataChanged));
                return;
            }
            DataChanged();
        }

        /// <summary>Filters and sorts the source rows into data row handles.</summary>
        protected virtual void BuildRows()
        {
            List<int> rows = new List<int>();
            ExpressionEvaluator evaluator = null;
            List<string> filters = Columns.Where(c => !string.IsNullOrWhiteSpace(c.FilterInfo?.FilterString)).Select(c => "(" + c.FilterInfo.FilterString + ")").ToList();
            if (!string.IsNullOrWhiteSpace(m_activeFilterString))
            {
                filters.Insert(0, "(" + m_activeFilterString + ")");
            }
            if (filters.Count > 0)
            {
                try
                {
                    evaluator = new ExpressionEvaluator(m_properties, CriteriaOperator.Parse(string.Join(" And ", filters)), false);
                }
                catch (CriteriaParserException)
                {
                    evaluator = null;
                }
            }
            for (int i = 0; i < m_list.Count; i++)
            {
                bool visible = evaluator == null || evaluator.Fit(m_list[i]);
                if (visible && !string.IsNullOrEmpty(m_findFilterText))
                {
                    visible = Columns.Any(c => c.Visible && FormatValue(c, GetListValue(i, c)).IndexOf(m_findFilterText, StringComparison.OrdinalIgnoreCase) >= 0);
                }
                if (CustomRowFilter != null)
                {
                    RowFilterEventArgs args = new RowFilterEventArgs(i, visible);
                    CustomRowFilter(this, args);
                    if (args.Handled)
                    {
                        visible = args.Visible;
                    }
                }
                if (visible)
                {
                    rows.Add(i);
                }
            }
            List<GridColumn> keys = SortColumns();
            if (keys.Count > 0)
            {
                Dictionary<int, object[]> values = rows.ToDictionary(r => r, r => keys.Select(k => GetListValue(r, k)).ToArray());
                rows = rows.OrderBy(r => r, Comparer<int>.Create((a, b) =>
                {
                    for (int k = 0; k < keys.Count; k++)
                    {
                        int result = CompareValues(keys[k], values[a][k], values[b][k], a, b);
                        if (result != 0)
                        {
                            return keys[k].SortOrder == ColumnSortOrder.Descending ? -result : result;
                        }
                    }
                    return a.CompareTo(b);
                })).ToList();
            }
            m_rows = rows;
        }

        /// <summary>The columns rows are sorted by: grouped columns first, then sorted columns.</summary>
        protected virtual List<GridColumn> SortColumns()
        {
            return Columns.Where(c => c.SortOrder != ColumnSortOrder.None).OrderBy(c => c.SortIndex < 0 ? int.MaxValue : c.SortIndex).ToList();
        }

        /// <summary>Compares two values of a column, asking CustomColumnSort for custom-sorted columns.</summary>
        protected int CompareValues(GridColumn column, object a, object b, int rowA, int rowB)
        {
            if (column.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
            {
                CustomColumnSortEventArgs args = new CustomColumnSortEventArgs(column, a, b, rowA, rowB, column.SortOrder);
                CustomColumnSort(this, args);
                if (args.Handled)
                {
                    return args.Result;
                }
            }
            if (column.SortMode == ColumnSortMode.DisplayText)
            {
                return string.Compare(FormatValue(column, a), FormatValue(column, b), StringComparison.CurrentCultureIgnoreCase);
            }
            if (a == null || b == null)
            {
                return a == null ? (b == null ? 0 : -1) : 1;
            }
            if (a is IComparable comparable && a.GetType() == b.GetType())
            {
                return comparable.CompareTo(b);
            }
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>The next free visible index.</summary>
        internal int NextVisibleIndex() => Columns.Count == 0 ? 0 : Columns.Max(c => c.VisibleIndex) + 1;

        /// <summary>The next free group index.</summary>
        internal int NextGroupIndex() => Columns.Count == 0 ? 0 : Columns.Max(c => c.GroupIndex) + 1;

        /// <summary>The width that fits a column's header and cells.</summary>
        internal virtual int CalcBestWidth(GridColumn column)
        {
            Font font = GridControl?.Font ?? Control.DefaultFont;
            int width = TextRenderer.MeasureText(column.Caption ?? string.Empty, font).Width + 16;
            int count = Math.Min(m_rows.Count, 500);
            for (int i = 0; i < count; i++)
            {
                width = Math.Max(width, TextRenderer.MeasureText(FormatValue(column, GetListValue(m_rows[i], column)), font).Width + 10);
            }
            if (column.ColumnEdit is BaseRepositoryItemCheckEdit)
            {
                width = Math.Max(24, TextRenderer.MeasureText(column.OptionsColumn.ShowCaption ? column.Caption ?? string.Empty : string.Empty, font).Width + 12);
            }
            return width;
        }

        /// <summary>Fits the widths of all shown columns.</summary>
        public virtual void BestFitColumns()
        {
            foreach (GridColumn column in Columns)
            {
                if (column.Visible && !column.OptionsColumn.FixedWidth)
                {
                    column.BestFit();
                }
            }
            LayoutChanged();
        }

        /// <summary>Fits the widths of all shown columns.</summary>
        public void BestFitColumns(bool fast) => BestFitColumns();
    }
}
