// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid.Views.Grid and its ViewInfo and
// Menu namespaces): the grid view drawn by its grid control with System.Drawing (headers, group rows,
// cells through the columns' repository items) and its mouse, key and editor handling, raising the
// custom-draw, focus, selection and value events that the callers handle.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>How the focused cell or row is framed.</summary>
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    /// <summary>How best fit measures (kept as given).</summary>
    public enum GridBestFitMode { Default, Fast, Full }

    /// <summary>How rows are selected (kept as given).</summary>
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    /// <summary>Kinds of grid menus.</summary>
    public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter }

    /// <summary>View options.</summary>
    public class GridOptionsView
    {
        /// <summary>Whether columns fit the width.</summary>
        public bool ColumnAutoWidth { get; set; } = true;
        /// <summary>Whether the indicator shows.</summary>
        public bool ShowIndicator { get; set; } = true;
        /// <summary>Whether the group panel shows (kept as given).</summary>
        public bool ShowGroupPanel { get; set; } = true;
        /// <summary>Whether headers show.</summary>
        public bool ShowColumnHeaders { get; set; } = true;
        /// <summary>Whether horizontal lines show.</summary>
        public DefaultBoolean ShowHorizontalLines { get; set; }
        /// <summary>Whether vertical lines show.</summary>
        public DefaultBoolean ShowVerticalLines { get; set; }
        /// <summary>Whether detail buttons show (kept as given).</summary>
        public bool ShowDetailButtons { get; set; } = true;
        /// <summary>When the filter panel shows (kept as given).</summary>
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        /// <summary>When cell buttons show (kept as given).</summary>
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        /// <summary>Whether group expand buttons show.</summary>
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        /// <summary>Whether a preview line shows (kept as given).</summary>
        public bool ShowPreview { get; set; }
        /// <summary>How best fit measures (kept as given).</summary>
        public GridBestFitMode BestFitMode { get; set; }
        /// <summary>Whether the parent's scale is used (kept as given).</summary>
        public bool UseParentAutoScaleFactor { get; set; }
        /// <summary>Whether grouped columns stay shown (kept as given).</summary>
        public bool ShowGroupedColumns { get; set; }
        /// <summary>Whether the footer shows (kept as given).</summary>
        public bool ShowFooter { get; set; }
        /// <summary>Whether the auto filter row shows (kept as given).</summary>
        public bool ShowAutoFilterRow { get; set; }
        /// <summary>Whether rows have even/odd colors (kept as given).</summary>
        public bool EnableAppearanceEvenRow { get; set; }
        /// <summary>Whether rows have even/odd colors (kept as given).</summary>
        public bool EnableAppearanceOddRow { get; set; }
    }

    /// <summary>Behavior options.</summary>
    public class GridOptionsBehavior
    {
        /// <summary>Whether cells can be edited.</summary>
        public bool Editable { get; set; } = true;
        /// <summary>Whether cells are read-only.</summary>
        public bool ReadOnly { get; set; }
        /// <summary>When an editor opens.</summary>
        public EditorShowMode EditorShowMode { get; set; }
        /// <summary>Whether groups open when built.</summary>
        public bool AutoExpandAllGroups { get; set; }
        /// <summary>Whether focus may leave the grid by Tab (kept as given).</summary>
        public bool FocusLeaveOnTab { get; set; }
        /// <summary>Whether the grid can be scrolled with the mouse (kept as given).</summary>
        public bool AllowIncrementalSearch { get; set; }
    }

    /// <summary>Selection options.</summary>
    public class GridOptionsSelection
    {
        /// <summary>Whether several rows can be selected.</summary>
        public bool MultiSelect { get; set; }
        /// <summary>How rows are selected (kept as given).</summary>
        public GridMultiSelectMode MultiSelectMode { get; set; }
        /// <summary>Whether the focused cell is highlighted.</summary>
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        /// <summary>Whether the focused row is highlighted.</summary>
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        /// <summary>Whether selected rows are highlighted when the grid has no focus.</summary>
        public bool EnableAppearanceHideSelection { get; set; } = true;
        /// <summary>Width of the check box selector (kept as given).</summary>
        public int CheckBoxSelectorColumnWidth { get; set; }
        /// <summary>Whether the header check box shows (kept as given).</summary>
        public DefaultBoolean ShowCheckBoxSelectorInColumnHeader { get; set; }
        /// <summary>Whether group check boxes show (kept as given).</summary>
        public DefaultBoolean ShowCheckBoxSelectorInGroupRow { get; set; }
        /// <summary>Whether the indicator selects (kept as given).</summary>
        public bool UseIndicatorForSelection { get; set; } = true;
    }

    /// <summary>Customization options.</summary>
    public class GridOptionsCustomization
    {
        /// <summary>Whether columns can be hidden by dragging (kept as given).</summary>
        public bool AllowQuickHideColumns { get; set; } = true;
        /// <summary>Whether columns can be sorted by clicking the header.</summary>
        public bool AllowSort { get; set; } = true;
        /// <summary>Whether columns can be grouped (kept as given).</summary>
        public bool AllowGroup { get; set; } = true;
        /// <summary>Whether filtering is allowed (kept as given).</summary>
        public bool AllowFilter { get; set; } = true;
        /// <summary>Whether columns can be moved (kept as given).</summary>
        public bool AllowColumnMoving { get; set; } = true;
        /// <summary>Whether columns can be sized.</summary>
        public bool AllowColumnResizing { get; set; } = true;
    }

    /// <summary>Menu options.</summary>
    public class GridOptionsMenu
    {
        /// <summary>Whether the header menu shows.</summary>
        public bool EnableColumnMenu { get; set; } = true;
        /// <summary>Whether the footer menu shows (kept as given).</summary>
        public bool EnableFooterMenu { get; set; } = true;
        /// <summary>Whether the group panel menu shows (kept as given).</summary>
        public bool EnableGroupPanelMenu { get; set; } = true;
        /// <summary>Whether the group row menu shows.</summary>
        public bool EnableGroupRowMenu { get; set; }
        /// <summary>Kept as given.</summary>
        public DefaultBoolean ShowAddNewSummaryItem { get; set; }
        /// <summary>Kept as given.</summary>
        public bool ShowAutoFilterRowItem { get; set; } = true;
        /// <summary>Kept as given.</summary>
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
        /// <summary>Kept as given.</summary>
        public bool ShowGroupSortSummaryItems { get; set; } = true;
        /// <summary>Kept as given.</summary>
        public bool ShowSplitItem { get; set; } = true;
        /// <summary>Kept as given.</summary>
        public FormBorderEffect DialogFormBorderEffect { get; set; }
    }

    /// <summary>Find panel options.</summary>
    public class GridOptionsFind
    {
        private bool m_alwaysVisible;

        /// <summary>Called when the find panel is to show or hide.</summary>
        internal Action<bool> VisibleChanged { get; set; }

        /// <summary>Whether the find panel always shows.</summary>
        public bool AlwaysVisible
        {
            get { return m_alwaysVisible; }
            set { m_alwaysVisible = value; VisibleChanged?.Invoke(value); }
        }
        /// <summary>Whether the find panel may show (kept as given).</summary>
        public bool AllowFindPanel { get; set; } = true;
    }

    /// <summary>Filter options (kept as given).</summary>
    public class GridOptionsFilter
    {
        /// <summary>Whether the operator can change.</summary>
        public DefaultBoolean AllowAutoFilterConditionChange { get; set; }
        /// <summary>Whether the filter editor may open.</summary>
        public bool AllowFilterEditor { get; set; } = true;
        /// <summary>Whether filtering is allowed.</summary>
        public bool AllowFilter { get; set; } = true;
    }

    /// <summary>Layout options (kept as given).</summary>
    public class GridOptionsLayout
    {
        /// <summary>Column layout options.</summary>
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
    }

    /// <summary>Column layout options (kept as given).</summary>
    public class OptionsColumnLayout
    {
        /// <summary>Whether columns are added when a layout is restored.</summary>
        public bool AddNewColumns { get; set; } = true;
        /// <summary>Whether columns are removed when a layout is restored.</summary>
        public bool RemoveOldColumns { get; set; } = true;
        /// <summary>Whether only the visual layout is stored.</summary>
        public bool StoreLayout { get; set; } = true;
    }

    /// <summary>Appearances of a grid view.</summary>
    public class GridViewAppearances
    {
        /// <summary>Focused cell.</summary>
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        /// <summary>Focused row.</summary>
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        /// <summary>Selected row.</summary>
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        /// <summary>Rows.</summary>
        public AppearanceObject Row { get; } = new AppearanceObject();
        /// <summary>Group rows.</summary>
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        /// <summary>Headers.</summary>
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        /// <summary>Empty space.</summary>
        public AppearanceObject Empty { get; } = new AppearanceObject();
        /// <summary>Even rows.</summary>
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        /// <summary>Odd rows.</summary>
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        /// <summary>Hide selection rows.</summary>
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
    }

    /// <summary>Arguments of custom drawing of a column header.</summary>
    public class ColumnHeaderCustomDrawEventArgs : CustomDrawEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public ColumnHeaderCustomDrawEventArgs(GraphicsCache cache, GridColumn column, ObjectPainter painter, HeaderObjectInfoArgs info) : base(cache, info.Bounds, info.Appearance)
        {
            Column = column;
            Painter = painter;
            Info = info;
        }

        /// <summary>The column (null for the empty header space).</summary>
        public GridColumn Column { get; private set; }
        /// <summary>The header painter.</summary>
        public ObjectPainter Painter { get; private set; }
        /// <summary>What is drawn.</summary>
        public HeaderObjectInfoArgs Info { get; private set; }
    }

    /// <summary>Handler of custom drawing of a column header.</summary>
    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

    /// <summary>Arguments to pick the editor of a cell.</summary>
    public class CustomRowCellEditEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, object cellValue, RepositoryItem repositoryItem)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            RepositoryItem = repositoryItem;
        }

        /// <summary>The row.</summary>
        public int RowHandle { get; private set; }
        /// <summary>The column.</summary>
        public GridColumn Column { get; private set; }
        /// <summary>The value.</summary>
        public object CellValue { get; private set; }
        /// <summary>The editor to use.</summary>
        public RepositoryItem RepositoryItem { get; set; }
    }

    /// <summary>Handler to pick the editor of a cell.</summary>
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    /// <summary>Arguments of a grid menu about to show.</summary>
    public class PopupMenuShowingEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo, Point point)
        {
            MenuType = menuType;
            Menu = menu;
            HitInfo = hitInfo;
            Point = point;
        }

        /// <summary>The kind of menu.</summary>
        public GridMenuType MenuType { get; private set; }
        /// <summary>The menu (null for none).</summary>
        public GridViewMenu Menu { get; set; }
        /// <summary>What was clicked.</summary>
        public GridHitInfo HitInfo { get; private set; }
        /// <summary>The point in the grid.</summary>
        public Point Point { get; private set; }
        /// <summary>Whether the menu may show.</summary>
        public bool Allow { get; set; } = true;
    }

    /// <summary>Handler of a grid menu about to show.</summary>
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>A group of rows sharing the values of the grouped columns.</summary>
    internal class GroupNode
    {
        public int Handle;
        public GridColumn Column;
        public object Value;
        public int Level;
        public bool Expanded;
        public GroupNode Parent;
        public readonly List<GroupNode> Groups = new List<GroupNode>();
        public readonly List<int> Rows = new List<int>();

        public int DataRowCount => Rows.Count + Groups.Sum(g => g.DataRowCount);
    }

    /// <summary>A table of rows and columns with optional grouping.</summary>
    public class GridView : ColumnView
    {
        private readonly Dictionary<int, GroupNode> m_groups = new Dictionary<int, GroupNode>();
        private readonly List<GroupNode> m_rootGroups = new List<GroupNode>();
        private readonly Dictionary<object, bool> m_expandedValues = new Dictionary<object, bool>();
        private List<int> m_display = new List<int>();
        private int m_topIndex;
        private int m_leftOffset;
        private int m_anchorRow = GridControl.InvalidRowHandle;
        private BaseEdit m_activeEditor;
        private int m_editorRow;
        private GridColumn m_editorColumn;
        private GridColumn m_sizingColumn;
        private int m_sizingStart;
        private int m_sizingWidth;

        /// <summary>Creates the view.</summary>
        public GridView()
        {
            OptionsFind.VisibleChanged = visible => GridControl?.ShowFindPanel(visible, FindFilterText);
        }

        /// <summary>Creates the view of a grid.</summary>
        public GridView(GridControl grid) : this()
        {
            GridControl = grid;
        }

        /// <summary>Raised to draw a cell.</summary>
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        /// <summary>Raised to draw a column header.</summary>
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        /// <summary>Raised to draw a group row.</summary>
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        /// <summary>Raised to draw the empty space.</summary>
        public event CustomDrawEventHandler CustomDrawEmptyForeground;
        /// <summary>Raised to pick a cell's editor.</summary>
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        /// <summary>Raised before a menu shows.</summary>
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        /// <summary>Raised when a group opened.</summary>
        public event RowEventHandler GroupRowExpanded;
        /// <summary>Raised when a group closed.</summary>
        public event RowEventHandler GroupRowCollapsed;
        /// <summary>Raised on a mouse press.</summary>
        public event MouseEventHandler MouseDown;
        /// <summary>Raised on a mouse release.</summary>
        public event MouseEventHandler MouseUp;
        /// <summary>Raised on a mouse move.</summary>
        public event MouseEventHandler MouseMove;
        /// <summary>Raised on a click.</summary>
        public event EventHandler Click;
        /// <summary>Raised on a double click.</summary>
        public event EventHandler DoubleClick;
        /// <summary>Raised on a key press.</summary>
        public event KeyEventHandler KeyDown;
        /// <summary>Raised on a key release.</summary>
        public event KeyEventHandler KeyUp;
        /// <summary>Raised when the view is about to lose focus (kept as given).</summary>
        public event EventHandler LostFocus;

        /// <summary>View options.</summary>
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        /// <summary>Behavior options.</summary>
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        /// <summary>Selection options.</summary>
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        /// <summary>Customization options.</summary>
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        /// <summary>Menu options.</summary>
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        /// <summary>Find panel options.</summary>
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        /// <summary>Filter options.</summary>
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        /// <summary>Layout options.</summary>
        public GridOptionsLayout OptionsLayout { get; } = new GridOptionsLayout();
        /// <summary>Appearances.</summary>
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        /// <summary>The group text format (kept; "{0}: {1}" style).</summary>
        public string GroupFormat { get; set; } = "{0}: [#image]{1} {2}";
        /// <summary>Height of a data row (0: automatic).</summary>
        public int RowHeight { get; set; }
        /// <summary>Height of a group row (0: automatic).</summary>
        public int GroupRowHeight { get; set; }
        /// <summary>Height of the header row (0: automatic).</summary>
        public int ColumnPanelRowHeight { get; set; }
        /// <summary>Height of the footer (kept as given).</summary>
        public int FooterPanelHeight { get; set; }
        /// <summary>Indent of a group level.</summary>
        public int LevelIndent { get; set; } = -1;
        /// <summary>Preview indent (kept as given).</summary>
        public int PreviewIndent { get; set; }
        /// <summary>Detail height (kept as given).</summary>
        public int DetailHeight { get; set; }
        /// <summary>Fixed line width (kept as given).</summary>
        public int FixedLineWidth { get; set; }
        /// <summary>Caption height (kept as given).</summary>
        public int ViewCaptionHeight { get; set; }
        /// <summary>When the vertical scroll bar shows.</summary>
        public ScrollVisibility VertScrollVisibility { get; set; } = ScrollVisibility.Auto;
        /// <summary>When the horizontal scroll bar shows.</summary>
        public ScrollVisibility HorzScrollVisibility { get; set; } = ScrollVisibility.Auto;
        /// <summary>How the focused cell is framed.</summary>
        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
        /// <summary>Border style (kept as given).</summary>
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        /// <summary>Images (kept as given).</summary>
        public object Images { get; set; }
        /// <summary>The column that fills the free width (kept as given).</summary>
        public GridColumn AutoFillColumn { get; set; }
        /// <summary>The open editor.</summary>
        public BaseEdit ActiveEditor => m_activeEditor;
        /// <summary>Whether an editor is open.</summary>
        public bool IsEditing => m_activeEditor != null;
        /// <summary>The grouped columns, by group index.</summary>
        public GridColumn[] GroupedColumns => Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToArray();
        /// <summary>The number of rows on screen.</summary>
        public override int RowCount => m_display.Count;
        /// <summary>The top row shown.</summary>
        public int TopRowIndex
        {
            get { return m_topIndex; }
            set { m_topIndex = Math.Max(0, Math.Min(value, Math.Max(0, m_display.Count - 1))); UpdateScrollBars(); LayoutChanged(); }
        }

        /// <inheritdoc />
        protected override bool MultiSelectAllowed => OptionsSelection.MultiSelect;

        /// <inheritdoc />
        protected override bool IsGroupHandle(int rowHandle) => m_groups.ContainsKey(rowHandle);

        /// <summary>Whether a handle is a group row.</summary>
        public bool IsGroupRow(int rowHandle) => m_groups.ContainsKey(rowHandle);

        /// <summary>The value of a group row.</summary>
        public object GetGroupRowValue(int rowHandle) => m_groups.TryGetValue(rowHandle, out GroupNode group) ? group.Value : null;

        /// <summary>The value of a group row in a column.</summary>
        public object GetGroupRowValue(int rowHandle, GridColumn column) => GetGroupRowValue(rowHandle);

        /// <summary>The text of a group row's value.</summary>
        public string GetGroupRowDisplayText(int rowHandle) => m_groups.TryGetValue(rowHandle, out GroupNode group) ? FormatValue(group.Column, group.Value) : string.Empty;

        /// <summary>The number of children of a group row (groups or rows).</summary>
        public int GetChildRowCount(int rowHandle) => m_groups.TryGetValue(rowHandle, out GroupNode group) ? (group.Groups.Count > 0 ? group.Groups.Count : group.Rows.Count) : 0;

        /// <summary>A child of a group row.</summary>
        public int GetChildRowHandle(int rowHandle, int childIndex)
        {
            if (!m_groups.TryGetValue(rowHandle, out GroupNode group))
            {
                return GridControl.InvalidRowHandle;
            }
            if (group.Groups.Count > 0)
            {
                return childIndex < group.Groups.Count ? group.Groups[childIndex].Handle : GridControl.InvalidRowHandle;
            }
            return childIndex < group.Rows.Count ? group.Rows[childIndex] : GridControl.InvalidRowHandle;
        }

        /// <summary>The group row of a row.</summary>
        public int GetParentRowHandle(int rowHandle)
        {
            foreach (GroupNode group in m_groups.Values)
            {
                if (group.Rows.Contains(rowHandle) || group.Groups.Any(g => g.Handle == rowHandle))
                {
                    return group.Handle;
                }
            }
            return GridControl.InvalidRowHandle;
        }

        /// <summary>The level of a row.</summary>
        public int GetRowLevel(int rowHandle)
        {
            if (m_groups.TryGetValue(rowHandle, out GroupNode group))
            {
                return group.Level;
            }
            return GroupedColumns.Length;
        }

        /// <summary>The row handle at a visible position.</summary>
        public int GetVisibleRowHandle(int rowVisibleIndex) => rowVisibleIndex >= 0 && rowVisibleIndex < m_display.Count ? m_display[rowVisibleIndex] : GridControl.InvalidRowHandle;

        /// <summary>The visible position of a row.</summary>
        public int GetVisibleIndex(int rowHandle) => m_display.IndexOf(rowHandle);

        /// <summary>Whether a group row is open.</summary>
        public bool GetRowExpanded(int rowHandle) => m_groups.TryGetValue(rowHandle, out GroupNode group) && group.Expanded;

        /// <summary>Opens a group row.</summary>
        public void ExpandGroupRow(int rowHandle) => SetGroupExpanded(rowHandle, true, false);

        /// <summary>Opens a group row and maybe its children.</summary>
        public void ExpandGroupRow(int rowHandle, bool recursive) => SetGroupExpanded(rowHandle, true, recursive);

        /// <summary>Closes a group row.</summary>
        public void CollapseGroupRow(int rowHandle) => SetGroupExpanded(rowHandle, false, false);

        /// <summary>Opens or closes a group row.</summary>
        public void SetRowExpanded(int rowHandle, bool expanded) => SetGroupExpanded(rowHandle, expanded, false);

        /// <summary>Opens all groups.</summary>
        public void ExpandAllGroups()
        {
            foreach (int handle in m_groups.Keys.ToList())
            {
                SetGroupExpanded(handle, true, false);
            }
        }

        /// <summary>Closes all groups.</summary>
        public void CollapseAllGroups()
        {
            foreach (int handle in m_groups.Keys.ToList())
            {
                SetGroupExpanded(handle, false, false);
            }
        }

        /// <summary>Groups by one column only.</summary>
        public void ClearGrouping()
        {
            BeginUpdate();
            foreach (GridColumn column in Columns)
            {
                column.GroupIndex = -1;
            }
            EndUpdate();
        }

        /// <summary>Clears the sorting.</summary>
        public void ClearSorting() => SortInfo.Clear();

        /// <summary>Shows the find panel.</summary>
        public void ShowFindPanel() => GridControl?.ShowFindPanel(true, FindFilterText);

        /// <summary>Hides the find panel and clears its text.</summary>
        public void HideFindPanel()
        {
            FindFilterText = string.Empty;
            GridControl?.ShowFindPanel(OptionsFind.AlwaysVisible, string.Empty);
        }

        /// <summary>The view info of the view.</summary>
        public override object GetViewInfo() => new GridViewInfo(this);

        /// <summary>The view info of the view.</summary>
        public GridViewInfo ViewInfo => new GridViewInfo(this);

        /// <inheritdoc />
        protected override object GetGroupCellValue(int rowHandle, GridColumn column)
        {
            return m_groups.TryGetValue(rowHandle, out GroupNode group) && group.Column == column ? group.Value : null;
        }

        /// <inheritdoc />
        protected override int FirstRowHandle() => m_display.Count > 0 ? m_display[0] : GridControl.InvalidRowHandle;

        /// <inheritdoc />
        protected override List<GridColumn> SortColumns()
        {
            List<GridColumn> keys = GroupedColumns.ToList();
            keys.AddRange(base.SortColumns().Where(c => !keys.Contains(c)));
            return keys;
        }

        /// <summary>Builds the groups of the sorted rows and the rows on screen.</summary>
        protected override void BuildRows()
        {
            base.BuildRows();
            foreach (GroupNode old in m_groups.Values)
            {
                m_expandedValues[GroupKey(old)] = old.Expanded;
            }
            m_groups.Clear();
            m_rootGroups.Clear();
            GridColumn[] grouped = GroupedColumns;
            int nextHandle = -1;
            if (grouped.Length > 0)
            {
                for (int handle = 0; handle < DataRows.Count; handle++)
                {
                    List<GroupNode> level = m_rootGroups;
                    GroupNode parent = null;
                    for (int g = 0; g < grouped.Length; g++)
                    {
                        object value = GetListValue(DataRows[handle], grouped[g]);
                        GroupNode node = level.Count > 0 && Equals(level[level.Count - 1].Value, value) ? level[level.Count - 1] : null;
                        if (node == null)
                        {
                            node = new GroupNode { Handle = nextHandle--, Column = grouped[g], Value = value, Level = g, Parent = parent };
                            node.Expanded = m_expandedValues.TryGetValue(GroupKey(node), out bool expanded) ? expanded : OptionsBehavior.AutoExpandAllGroups;
                            level.Add(node);
                            m_groups[node.Handle] = node;
                        }
                        parent = node;
                        level = node.Groups;
                    }
                    parent.Rows.Add(handle);
                }
            }
            BuildDisplay();
        }

        private static object GroupKey(GroupNode node)
        {
            string key = string.Empty;
            for (GroupNode n = node; n != null; n = n.Parent)
            {
                key = n.Column?.FieldName + "=" + n.Value + "/" + key;
            }
            return key;
        }

        private void BuildDisplay()
        {
            List<int> display = new List<int>();
            if (m_rootGroups.Count == 0)
            {
                for (int i = 0; i < DataRows.Count; i++)
                {
                    display.Add(i);
                }
            }
            else
            {
                foreach (GroupNode group in m_rootGroups)
                {
                    AddGroup(display, group);
                }
            }
            m_display = display;
            m_topIndex = Math.Max(0, Math.Min(m_topIndex, Math.Max(0, m_display.Count - 1)));
            UpdateScrollBars();
        }

        private static void AddGroup(List<int> display, GroupNode group)
        {
            display.Add(group.Handle);
            if (!group.Expanded)
            {
                return;
            }
            foreach (GroupNode child in group.Groups)
            {
                AddGroup(display, child);
            }
            display.AddRange(group.Rows);
        }

        private void SetGroupExpanded(int rowHandle, bool expanded, bool recursive)
        {
            if (!m_groups.TryGetValue(rowHandle, out GroupNode group))
            {
                return;
            }
            bool changed = group.Expanded != expanded;
            group.Expanded = expanded;
            m_expandedValues[GroupKey(group)] = expanded;
            if (recursive)
            {
                foreach (GroupNode child in group.Groups)
                {
                    SetGroupExpanded(child.Handle, expanded, true);
                }
            }
            BuildDisplay();
            LayoutChanged();
            if (changed)
            {
                if (expanded)
                {
                    GroupRowExpanded?.Invoke(this, new RowEventArgs(rowHandle));
                }
                else
                {
                    GroupRowCollapsed?.Invoke(this, new RowEventArgs(rowHandle));
                }
            }
        }

        #region Layout

        internal int IndicatorWidth => OptionsView.ShowIndicator ? 14 : 0;
        internal int HeaderHeight => OptionsView.ShowColumnHeaders ? (ColumnPanelRowHeight > 0 ? ColumnPanelRowHeight : Math.Max(20, FontHeight + 8)) : 0;
        internal int DataRowHeight => RowHeight > 0 ? RowHeight : Math.Max(18, FontHeight + 5);
        internal int GroupHeight => GroupRowHeight > 0 ? GroupRowHeight : Math.Max(20, FontHeight + 7);
        internal int LevelWidth => LevelIndent >= 0 ? LevelIndent : 16;
        private int FontHeight => (GridControl?.Font ?? Control.DefaultFont).Height;
        private Rectangle ClientArea => GridControl?.ViewArea ?? Rectangle.Empty;

        internal int HeightOf(int rowHandle) => m_groups.ContainsKey(rowHandle) ? GroupHeight : DataRowHeight;

        /// <summary>The shown columns in order, with their left offsets and widths.</summary>
        internal List<KeyValuePair<GridColumn, Rectangle>> ColumnBounds()
        {
            List<GridColumn> visible = Columns.Where(c => c.Visible && (c.GroupIndex < 0 || OptionsView.ShowGroupedColumns)).OrderBy(c => c.VisibleIndex).ToList();
            Rectangle area = ClientArea;
            int indent = GroupedColumns.Length * LevelWidth;
            int left = area.X + IndicatorWidth + indent;
            int available = Math.Max(0, area.Right - left);
            List<int> widths = visible.Select(c => c.Width).ToList();
            if (OptionsView.ColumnAutoWidth && visible.Count > 0)
            {
                int fixedWidth = 0;
                int flexible = 0;
                for (int i = 0; i < visible.Count; i++)
                {
                    if (visible[i].OptionsColumn.FixedWidth)
                    {
                        fixedWidth += widths[i];
                    }
                    else
                    {
                        flexible += widths[i];
                    }
                }
                int space = Math.Max(0, available - fixedWidth);
                if (flexible > 0)
                {
                    int used = 0;
                    int last = -1;
                    for (int i = 0; i < visible.Count; i++)
                    {
                        if (!visible[i].OptionsColumn.FixedWidth)
                        {
                            widths[i] = Math.Max(visible[i].MinWidth, widths[i] * space / flexible);
                            used += widths[i];
                            last = i;
                        }
                    }
                    if (last >= 0 && used < space)
                    {
                        widths[last] += space - used;
                    }
                }
            }
            List<KeyValuePair<GridColumn, Rectangle>> result = new List<KeyValuePair<GridColumn, Rectangle>>();
            int x = left - m_leftOffset;
            for (int i = 0; i < visible.Count; i++)
            {
                visible[i].VisibleWidth = widths[i];
                result.Add(new KeyValuePair<GridColumn, Rectangle>(visible[i], new Rectangle(x, area.Y, widths[i], HeaderHeight)));
                x += widths[i];
            }
            return result;
        }

        internal int TotalColumnsWidth => ColumnBounds().Sum(c => c.Value.Width) + IndicatorWidth + GroupedColumns.Length * LevelWidth;

        /// <summary>The visible rows with their bounds.</summary>
        internal IEnumerable<KeyValuePair<int, Rectangle>> RowBounds()
        {
            Rectangle area = ClientArea;
            int y = area.Y + HeaderHeight;
            for (int i = m_topIndex; i < m_display.Count && y < area.Bottom; i++)
            {
                int handle = m_display[i];
                int height = HeightOf(handle);
                yield return new KeyValuePair<int, Rectangle>(handle, new Rectangle(area.X, y, area.Width, height));
                y += height;
            }
        }

        internal int VisibleRowCapacity
        {
            get
            {
                int height = ClientArea.Height - HeaderHeight;
                return Math.Max(1, height / Math.Max(1, DataRowHeight));
            }
        }

        internal void UpdateScrollBars()
        {
            GridControl?.UpdateScrollBars(m_display.Count, VisibleRowCapacity, m_topIndex, TotalColumnsWidth, m_leftOffset);
        }

        internal void OnScroll(int topIndex, int leftOffset)
        {
            m_topIndex = Math.Max(0, Math.Min(topIndex, Math.Max(0, m_display.Count - 1)));
            m_leftOffset = Math.Max(0, leftOffset);
            CloseEditor();
            LayoutChanged();
        }

        /// <inheritdoc />
        public override void MakeRowVisible(int rowHandle)
        {
            int index = m_display.IndexOf(rowHandle);
            if (index < 0)
            {
                foreach (GroupNode group in m_groups.Values)
                {
                    if (group.Rows.Contains(rowHandle) && !group.Expanded)
                    {
                        for (GroupNode g = group; g != null; g = g.Parent)
                        {
                            g.Expanded = true;
                        }
                        BuildDisplay();
                        index = m_display.IndexOf(rowHandle);
                        break;
                    }
                }
            }
            if (index < 0)
            {
                return;
            }
            int capacity = VisibleRowCapacity;
            if (index < m_topIndex)
            {
                m_topIndex = index;
            }
            else if (index >= m_topIndex + capacity)
            {
                m_topIndex = index - capacity + 1;
            }
            UpdateScrollBars();
        }

        #endregion

        #region Hit info

        /// <summary>What lies under a point of the grid.</summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            GridHitInfo info = new GridHitInfo { HitPoint = point, View = this };
            Rectangle area = ClientArea;
            if (!area.Contains(point))
            {
                return info;
            }
            List<KeyValuePair<GridColumn, Rectangle>> columns = ColumnBounds();
            if (point.Y < area.Y + HeaderHeight)
            {
                info.HitTest = GridHitTest.ColumnPanel;
                foreach (KeyValuePair<GridColumn, Rectangle> pair in columns)
                {
                    if (point.X >= pair.Value.X && point.X < pair.Value.Right)
                    {
                        info.Column = pair.Key;
                        info.HitTest = point.X >= pair.Value.Right - 4 ? GridHitTest.ColumnEdge : GridHitTest.Column;
                    }
                }
                return info;
            }
            foreach (KeyValuePair<int, Rectangle> row in RowBounds())
            {
                if (!row.Value.Contains(point))
                {
                    continue;
                }
                info.RowHandle = row.Key;
                if (point.X < area.X + IndicatorWidth)
                {
                    info.HitTest = GridHitTest.RowIndicator;
                    return info;
                }
                if (m_groups.TryGetValue(row.Key, out GroupNode group))
                {
                    info.HitTest = GroupButtonBounds(group, row.Value).Contains(point) ? GridHitTest.RowGroupButton : GridHitTest.Row;
                    return info;
                }
                info.HitTest = GridHitTest.Row;
                foreach (KeyValuePair<GridColumn, Rectangle> pair in columns)
                {
                    if (point.X >= pair.Value.X && point.X < pair.Value.Right)
                    {
                        info.Column = pair.Key;
                        info.HitTest = GridHitTest.RowCell;
                    }
                }
                return info;
            }
            info.HitTest = GridHitTest.EmptyRow;
            return info;
        }

        internal Rectangle GroupButtonBounds(GroupNode group, Rectangle rowBounds)
        {
            int x = rowBounds.X + IndicatorWidth + group.Level * LevelWidth;
            return OptionsView.ShowGroupExpandCollapseButtons ? new Rectangle(x + 2, rowBounds.Y + (rowBounds.Height - 12) / 2, 12, 12) : Rectangle.Empty;
        }

        #endregion

        #region Drawing

        internal override void Draw(Graphics g, Rectangle bounds)
        {
            using (GraphicsCache cache = new GraphicsCache(g))
            {
                Rectangle area = ClientArea;
                g.FillRectangle(SystemBrushes.Window, area);
                List<KeyValuePair<GridColumn, Rectangle>> columns = ColumnBounds();
                int bottom = area.Y + HeaderHeight;
                foreach (KeyValuePair<int, Rectangle> row in RowBounds())
                {
                    if (m_groups.TryGetValue(row.Key, out GroupNode group))
                    {
                        DrawGroupRow(cache, group, row.Value);
                    }
                    else
                    {
                        DrawDataRow(cache, row.Key, row.Value, columns);
                    }
                    bottom = row.Value.Bottom;
                }
                if (bottom < area.Bottom)
                {
                    Rectangle empty = new Rectangle(area.X, bottom, area.Width, area.Bottom - bottom);
                    CustomDrawEventArgs args = new CustomDrawEventArgs(cache, empty, Merge(Appearance.Empty, null));
                    CustomDrawEmptyForeground?.Invoke(this, args);
                }
                if (HeaderHeight > 0)
                {
                    DrawHeaders(cache, columns, area);
                }
            }
        }

        private AppearanceObject Merge(AppearanceObject first, AppearanceObject second)
        {
            AppearanceObject result = new AppearanceObject();
            result.ForeColor = SystemColors.WindowText;
            result.BackColor = SystemColors.Window;
            result.Font = GridControl?.Font ?? Control.DefaultFont;
            foreach (AppearanceObject source in new[] { first, second })
            {
                if (source == null)
                {
                    continue;
                }
                if (!source.BackColor.IsEmpty)
                {
                    result.BackColor = source.BackColor;
                }
                if (!source.ForeColor.IsEmpty)
                {
                    result.ForeColor = source.ForeColor;
                }
                if (source.Options.UseFont)
                {
                    result.Font = source.Font;
                }
                if (source.Options.UseTextOptions)
                {
                    result.TextOptions.HAlignment = source.TextOptions.HAlignment;
                    result.TextOptions.VAlignment = source.TextOptions.VAlignment;
                    result.TextOptions.WordWrap = source.TextOptions.WordWrap;
                }
            }
            return result;
        }

        private void DrawHeaders(GraphicsCache cache, List<KeyValuePair<GridColumn, Rectangle>> columns, Rectangle area)
        {
            Rectangle panel = new Rectangle(area.X, area.Y, area.Width, HeaderHeight);
            cache.Graphics.FillRectangle(SystemBrushes.Control, panel);
            HeaderObjectPainter painter = new HeaderObjectPainter();
            if (IndicatorWidth > 0)
            {
                painter.DrawObject(new HeaderObjectInfoArgs { Cache = cache, Bounds = new Rectangle(area.X, area.Y, IndicatorWidth, HeaderHeight), Caption = string.Empty });
            }
            int right = area.X + IndicatorWidth;
            foreach (KeyValuePair<GridColumn, Rectangle> pair in columns)
            {
                GridColumn column = pair.Key;
                HeaderObjectInfoArgs info = new HeaderObjectInfoArgs
                {
                    Cache = cache,
                    Bounds = pair.Value,
                    Caption = column.OptionsColumn.ShowCaption ? column.Caption : string.Empty,
                    SortOrder = column.SortOrder,
                    Column = column,
                };
                info.Appearance.Assign(Merge(Appearance.HeaderPanel, column.AppearanceHeader));
                info.Appearance.BackColor = SystemColors.Control;
                info.InnerElements.Add(new DrawElementInfo { Kind = "Sort" });
                ColumnHeaderCustomDrawEventArgs args = new ColumnHeaderCustomDrawEventArgs(cache, column, painter, info);
                // This stub raises the event only for real columns. DevExpress also raises it with
                // a null Column for the empty header space past the last column.
                CustomDrawColumnHeader?.Invoke(this, args);
                if (!args.Handled)
                {
                    painter.DrawObject(info);
                }
                right = pair.Value.Right;
            }
        }

        private void DrawGroupRow(GraphicsCache cache, GroupNode group, Rectangle bounds)
        {
            GridGroupRowInfo info = new GridGroupRowInfo(new GridViewInfo(this))
            {
                Cache = cache,
                Bounds = bounds,
                RowHandle = group.Handle,
                Column = group.Column,
                Level = group.Level,
                GroupExpanded = group.Expanded,
                GroupValueText = FormatValue(group.Column, group.Value),
                ButtonBounds = GroupButtonBounds(group, bounds),
            };
            int dataX = bounds.X + IndicatorWidth + group.Level * LevelWidth;
            info.DataBounds = new Rectangle(dataX, bounds.Y, Math.Max(0, bounds.Right - dataX), bounds.Height);
            // This stub ignores GroupFormat and always writes "(Count=n)" after the value.
            // DevExpress builds the group text from GroupFormat, which puts the group summary text
            // in place of {2}.
            info.GroupText = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: [#image]{1} (Count={2})", group.Column?.Caption, info.GroupValueText, group.DataRowCount);
            bool focused = group.Handle == FocusedRowHandle;
            info.RowState = focused ? GridRowCellState.Focused | GridRowCellState.Selected : GridRowCellState.Default;
            info.Appearance.Assign(Merge(Appearance.GroupRow, null));
            // The back and fore colours of Appearance.GroupRow are always replaced here: by
            // Highlight and HighlightText on the focused group row, by ControlLight and
            // ControlText elsewhere. DevExpress paints group rows with the colours of
            // Appearance.GroupRow.
            info.Appearance.BackColor = focused && OptionsSelection.EnableAppearanceFocusedRow ? SystemColors.Highlight : SystemColors.ControlLight;
            info.Appearance.ForeColor = focused && OptionsSelection.EnableAppearanceFocusedRow ? SystemColors.HighlightText : SystemColors.ControlText;
            RowObjectCustomDrawEventArgs args = new RowObjectCustomDrawEventArgs(cache, group.Handle, new GridGroupRowPainter(), info, info.Appearance);
            CustomDrawGroupRow?.Invoke(this, args);
            if (!args.Handled)
            {
                new GridGroupRowPainter().DrawObject(info);
            }
        }

        private void DrawDataRow(GraphicsCache cache, int rowHandle, Rectangle bounds, List<KeyValuePair<GridColumn, Rectangle>> columns)
        {
            bool focused = rowHandle == FocusedRowHandle;
            bool selected = IsRowSelected(rowHandle) && (OptionsSelection.MultiSelect ? Selected.Contains(rowHandle) || focused : focused);
            Graphics g = cache.Graphics;
            if (IndicatorWidth > 0)
            {
                Rectangle indicator = new Rectangle(bounds.X, bounds.Y, IndicatorWidth, bounds.Height);
                g.FillRectangle(SystemBrushes.Control, indicator);
                if (focused)
                {
                    int cy = indicator.Y + indicator.Height / 2;
                    g.FillPolygon(SystemBrushes.ControlText, new[] { new Point(indicator.X + 4, cy - 4), new Point(indicator.X + 4, cy + 4), new Point(indicator.X + 9, cy) });
                }
            }
            bool horizontalLines = OptionsView.ShowHorizontalLines != DefaultBoolean.False;
            bool verticalLines = OptionsView.ShowVerticalLines != DefaultBoolean.False;
            foreach (KeyValuePair<GridColumn, Rectangle> pair in columns)
            {
                GridColumn column = pair.Key;
                Rectangle cell = new Rectangle(pair.Value.X, bounds.Y, pair.Value.Width, bounds.Height);
                if (cell.Right < bounds.X || cell.X > bounds.Right)
                {
                    continue;
                }
                object value = GetRowCellValue(rowHandle, column);
                RepositoryItem item = GetRowCellRepositoryItem(rowHandle, column, value);
                // Appearance.EvenRow and Appearance.OddRow are never applied in this stub, even
                // when OptionsView enables them. DevExpress paints alternate rows with them when
                // the matching option is set.
                AppearanceObject appearance = Merge(Appearance.Row, column.AppearanceCell);
                bool focusedCell = focused && column == FocusedColumn;
                // Selected rows always get the system highlight colours here.
                // Appearance.SelectedRow and Appearance.HideSelectionRow are never read, and
                // EnableAppearanceHideSelection is never checked, so the highlight stays when the
                // grid loses focus. DevExpress uses those appearances and that option.
                if (selected && (OptionsSelection.EnableAppearanceFocusedRow || !focused))
                {
                    appearance.BackColor = !Appearance.FocusedRow.BackColor.IsEmpty && focused ? Appearance.FocusedRow.BackColor : SystemColors.Highlight;
                    appearance.ForeColor = !Appearance.FocusedRow.ForeColor.IsEmpty && focused ? Appearance.FocusedRow.ForeColor : SystemColors.HighlightText;
                }
                if (focusedCell && OptionsSelection.EnableAppearanceFocusedCell && FocusRectStyle == DrawFocusRectStyle.CellFocus)
                {
                    if (!Appearance.FocusedCell.BackColor.IsEmpty)
                    {
                        appearance.BackColor = Appearance.FocusedCell.BackColor;
                    }
                    if (!Appearance.FocusedCell.ForeColor.IsEmpty)
                    {
                        appearance.ForeColor = Appearance.FocusedCell.ForeColor;
                    }
                }
                BaseEditViewInfo viewInfo = item.CreateViewInfo();
                viewInfo.Bounds = cell;
                viewInfo.EditValue = value;
                viewInfo.Cache = cache;
                GridCellInfo cellInfo = new GridCellInfo(viewInfo, column, rowHandle, cell, value);
                RowCellCustomDrawEventArgs args = new RowCellCustomDrawEventArgs(cache, cell, appearance, rowHandle, column, value, item.GetDisplayText(value), cellInfo);
                Region clip = g.Clip;
                g.SetClip(cell);
                CustomDrawCell?.Invoke(this, args);
                if (!args.Handled)
                {
                    appearance.FillRectangle(cache, cell);
                    viewInfo.Appearance.Assign(appearance);
                    viewInfo.Appearance.TextOptions.HAlignment = appearance.TextOptions.HAlignment;
                    if (!(item is BaseRepositoryItemCheckEdit) && args.DisplayText != item.GetDisplayText(value))
                    {
                        viewInfo.OverrideDisplayText = args.DisplayText;
                    }
                    Rectangle textBounds = Rectangle.Inflate(cell, -2, 0);
                    if (item is RepositoryItemButtonEdit buttonEdit && CellButtonsShown(rowHandle, column))
                    {
                        Rectangle buttonBounds = CellButtonBounds(cell);
                        ControlPaint.DrawButton(g, buttonBounds, ButtonState.Normal);
                        DevExpress.XtraEditors.Controls.EditorButton first = buttonEdit.Buttons.Count > 0 ? buttonEdit.Buttons[0] : null;
                        if (first?.Image != null)
                        {
                            g.DrawImage(first.Image, buttonBounds.X + (buttonBounds.Width - 16) / 2, buttonBounds.Y + (buttonBounds.Height - 16) / 2, 16, 16);
                        }
                        else if (first != null)
                        {
                            TextRenderer.DrawText(g, first.DisplayText, appearance.Font, buttonBounds, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                        }
                        textBounds.Width -= buttonBounds.Width + 2;
                    }
                    item.CreatePainter().DrawObject(new ControlGraphicsInfoArgs(viewInfo, cache, textBounds));
                }
                g.Clip = clip;
                if (focusedCell && FocusRectStyle == DrawFocusRectStyle.CellFocus && GridControl != null && GridControl.Focused)
                {
                    ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(cell, -1, -1));
                }
                if (verticalLines)
                {
                    g.DrawLine(SystemPens.ControlLight, cell.Right - 1, cell.Y, cell.Right - 1, cell.Bottom - 1);
                }
            }
            if (horizontalLines)
            {
                g.DrawLine(SystemPens.ControlLight, bounds.X + IndicatorWidth, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
            }
            if (focused && FocusRectStyle == DrawFocusRectStyle.RowFocus && GridControl != null && GridControl.Focused)
            {
                ControlPaint.DrawFocusRectangle(g, new Rectangle(bounds.X + IndicatorWidth, bounds.Y, bounds.Width - IndicatorWidth, bounds.Height - 1));
            }
        }

        private static Rectangle CellButtonBounds(Rectangle cell) => new Rectangle(cell.Right - 20, cell.Y + 1, 19, Math.Max(1, cell.Height - 2));

        private bool CellButtonsShown(int rowHandle, GridColumn column)
        {
            switch (OptionsView.ShowButtonMode)
            {
                case ShowButtonModeEnum.ShowAlways:
                    return true;
                case ShowButtonModeEnum.ShowOnlyInEditor:
                    return false;
                case ShowButtonModeEnum.ShowForFocusedCell:
                    return rowHandle == FocusedRowHandle && column == FocusedColumn;
                default:
                    return rowHandle == FocusedRowHandle;
            }
        }

        /// <summary>The editor of a cell: CustomRowCellEdit's answer or the column's.</summary>
        public RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column) => GetRowCellRepositoryItem(rowHandle, column, GetRowCellValue(rowHandle, column));

        private RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column, object value)
        {
            RepositoryItem item = column.RealColumnEdit;
            if (CustomRowCellEdit != null)
            {
                CustomRowCellEditEventArgs args = new CustomRowCellEditEventArgs(rowHandle, column, value, item);
                CustomRowCellEdit(this, args);
                item = args.RepositoryItem ?? item;
            }
            return item;
        }

        #endregion

        #region Input

        private bool CanEdit(int rowHandle, GridColumn column, RepositoryItem item)
        {
            return IsDataRow(rowHandle) && column != null && OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly && !item.ReadOnly;
        }

        internal override void OnMouseDown(MouseEventArgs e)
        {
            DXMouseEventArgs args = DXMouseEventArgs.GetMouseArgs(e);
            CloseEditorCommit();
            MouseDown?.Invoke(this, args);
            if (args.Handled)
            {
                return;
            }
            GridHitInfo hit = CalcHitInfo(e.Location);
            if (hit.HitTest == GridHitTest.ColumnEdge && e.Button == MouseButtons.Left && hit.Column != null && hit.Column.OptionsColumn.AllowSize && OptionsCustomization.AllowColumnResizing)
            {
                m_sizingColumn = hit.Column;
                m_sizingStart = e.X;
                m_sizingWidth = hit.Column.VisibleWidth;
                return;
            }
            if (hit.InColumn && e.Button == MouseButtons.Left)
            {
                // In this stub a header click never sorts a column whose editor is a check box.
                // DevExpress sorts such columns like any other.
                if (hit.Column != null && OptionsCustomization.AllowSort && hit.Column.OptionsColumn.AllowSort != DefaultBoolean.False && !(hit.Column.ColumnEdit is BaseRepositoryItemCheckEdit))
                {
                    ColumnSortOrder order = hit.Column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
                    BeginUpdate();
                    foreach (GridColumn other in Columns)
                    {
                        if (other != hit.Column && other.GroupIndex < 0)
                        {
                            other.SortOrder = ColumnSortOrder.None;
                        }
                    }
                    hit.Column.SortIndex = 0;
                    hit.Column.SortOrder = order;
                    EndUpdate();
                }
                return;
            }
            if (hit.RowHandle == GridControl.InvalidRowHandle || !hit.InRow)
            {
                return;
            }
            if (hit.HitTest == GridHitTest.RowGroupButton && e.Button == MouseButtons.Left)
            {
                SetGroupExpanded(hit.RowHandle, !GetRowExpanded(hit.RowHandle), false);
                return;
            }
            bool control = (Control.ModifierKeys & Keys.Control) != 0;
            bool shift = (Control.ModifierKeys & Keys.Shift) != 0;
            bool wasFocusedCell = hit.RowHandle == FocusedRowHandle && hit.Column == FocusedColumn;
            bool buttonShownBefore = hit.Column != null && CellButtonsShown(hit.RowHandle, hit.Column);
            // OptionsSelection.MultiSelectMode is never read here, so clicks always select whole
            // rows. DevExpress selects cells under CellSelect and uses the check box selector
            // column under CheckBoxRowSelect.
            if (OptionsSelection.MultiSelect && e.Button == MouseButtons.Left && IsDataRow(hit.RowHandle))
            {
                if (control)
                {
                    if (Selected.Contains(hit.RowHandle))
                    {
                        Selected.Remove(hit.RowHandle);
                    }
                    else
                    {
                        Selected.Add(hit.RowHandle);
                    }
                }
                else if (shift && IsDataRow(m_anchorRow))
                {
                    Selected.Clear();
                    int from = GetVisibleIndex(m_anchorRow);
                    int to = GetVisibleIndex(hit.RowHandle);
                    for (int i = Math.Min(from, to); i <= Math.Max(from, to); i++)
                    {
                        if (IsDataRow(m_display[i]))
                        {
                            Selected.Add(m_display[i]);
                        }
                    }
                }
                else
                {
                    Selected.Clear();
                    Selected.Add(hit.RowHandle);
                    m_anchorRow = hit.RowHandle;
                }
            }
            else if (e.Button == MouseButtons.Left || !IsRowSelected(hit.RowHandle))
            {
                Selected.Clear();
                m_anchorRow = hit.RowHandle;
            }
            if (hit.Column != null && hit.Column != FocusedColumn)
            {
                FocusedColumn = hit.Column;
            }
            SetFocusedRow(hit.RowHandle, false);
            RaiseSelectionChanged(CollectionChangeAction.Refresh, hit.RowHandle);
            if (e.Button != MouseButtons.Left || !hit.InRowCell || control || shift)
            {
                return;
            }
            RepositoryItem item = GetRowCellRepositoryItem(hit.RowHandle, hit.Column);
            if (item is RepositoryItemButtonEdit cellButton && buttonShownBefore && cellButton.Buttons.Count > 0 && e.X >= ColumnBounds().First(c => c.Key == hit.Column).Value.Right - 20)
            {
                ButtonEdit sender = new ButtonEdit();
                try
                {
                    sender.EditValue = GetRowCellValue(hit.RowHandle, hit.Column);
                    cellButton.RaiseButtonClick(sender, cellButton.Buttons[0]);
                }
                finally
                {
                    sender.Dispose();
                }
                return;
            }
            if (!CanEdit(hit.RowHandle, hit.Column, item))
            {
                item.RaiseClick(this);
                return;
            }
            if (item is BaseRepositoryItemCheckEdit check)
            {
                ToggleCheck(hit.RowHandle, hit.Column, check);
            }
            else if (wasFocusedCell || OptionsBehavior.EditorShowMode == EditorShowMode.MouseDown || OptionsBehavior.EditorShowMode == EditorShowMode.MouseDownFocused)
            {
                ShowEditor();
            }
        }

        private void ToggleCheck(int rowHandle, GridColumn column, BaseRepositoryItemCheckEdit check)
        {
            object oldValue = GetRowCellValue(rowHandle, column);
            CheckState state = check.GetCheckState(oldValue);
            object newValue = check.GetValueByState(state == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked);
            if (RaiseShowingEditor())
            {
                return;
            }
            CheckEdit editor = new CheckEdit();
            editor.Properties.ValueChecked = check.ValueChecked;
            editor.Properties.ValueUnchecked = check.ValueUnchecked;
            editor.Properties.ValueGrayed = check.ValueGrayed;
            editor.EditValue = oldValue;
            m_activeEditor = editor;
            try
            {
                if (check.RaiseEditValueChanging(editor, oldValue, newValue))
                {
                    return;
                }
                editor.EditValue = newValue;
                SetRowCellValue(rowHandle, column, newValue);
                check.RaiseEditValueChanged(editor);
                check.RaiseCheckedChanged(editor);
            }
            finally
            {
                m_activeEditor = null;
                editor.Dispose();
            }
        }

        /// <summary>Opens the editor of the focused cell.</summary>
        public override void ShowEditor()
        {
            GridColumn column = FocusedColumn;
            int rowHandle = FocusedRowHandle;
            if (column == null || !IsDataRow(rowHandle) || GridControl == null || m_activeEditor != null)
            {
                return;
            }
            RepositoryItem item = GetRowCellRepositoryItem(rowHandle, column);
            if (!CanEdit(rowHandle, column, item) || item is BaseRepositoryItemCheckEdit || item is RepositoryItemPictureEdit || RaiseShowingEditor())
            {
                return;
            }
            Rectangle cell = Rectangle.Empty;
            foreach (KeyValuePair<int, Rectangle> row in RowBounds())
            {
                if (row.Key == rowHandle)
                {
                    KeyValuePair<GridColumn, Rectangle> col = ColumnBounds().FirstOrDefault(c => c.Key == column);
                    cell = new Rectangle(col.Value.X, row.Value.Y, col.Value.Width, row.Value.Height);
                }
            }
            if (cell.IsEmpty)
            {
                return;
            }
            BaseEdit editor = CreateEditor(item);
            editor.EditValue = GetRowCellValue(rowHandle, column);
            editor.Bounds = cell;
            m_activeEditor = editor;
            m_editorRow = rowHandle;
            m_editorColumn = column;
            editor.EditValueChanged += (s, e) => item.RaiseEditValueChanged(editor);
            editor.KeyDown += Editor_KeyDown;
            editor.Leave += (s, e) => CloseEditorCommit();
            GridControl.Controls.Add(editor);
            editor.BringToFront();
            editor.Focus();
        }

        private BaseEdit CreateEditor(RepositoryItem item)
        {
            BaseEdit editor;
            switch (item)
            {
                case RepositoryItemImageComboBox image:
                    ImageComboBoxEdit imageCombo = new ImageComboBoxEdit();
                    imageCombo.Properties.SmallImages = image.SmallImages;
                    foreach (object entry in image.Items)
                    {
                        imageCombo.Properties.Items.Add(entry);
                    }
                    editor = imageCombo;
                    break;
                case RepositoryItemComboBox combo:
                    ComboBoxEdit comboEdit = new ComboBoxEdit();
                    comboEdit.Properties.TextEditStyle = combo.TextEditStyle;
                    foreach (object entry in combo.Items)
                    {
                        comboEdit.Properties.Items.Add(entry);
                    }
                    editor = comboEdit;
                    break;
                case RepositoryItemLookUpEdit lookUp:
                    LookUpEdit lookUpEdit = new LookUpEdit();
                    lookUpEdit.Properties.DisplayMember = lookUp.DisplayMember;
                    lookUpEdit.Properties.ValueMember = lookUp.ValueMember;
                    lookUpEdit.Properties.DataSource = lookUp.DataSource;
                    editor = lookUpEdit;
                    break;
                case RepositoryItemButtonEdit button:
                    ButtonEdit buttonEdit = new ButtonEdit();
                    buttonEdit.Properties.Buttons.Clear();
                    foreach (DevExpress.XtraEditors.Controls.EditorButton b in button.Buttons)
                    {
                        buttonEdit.Properties.Buttons.Add(b);
                    }
                    buttonEdit.Properties.TextEditStyle = button.TextEditStyle;
                    buttonEdit.ButtonClick += (s, e) => button.RaiseButtonClick(s, e.Button);
                    editor = buttonEdit;
                    break;
                case RepositoryItemMemoEdit _:
                    editor = new MemoEdit();
                    break;
                default:
                    editor = new TextEdit();
                    break;
            }
            return editor;
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                CloseEditorCommit();
                GridControl?.Focus();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                HideEditor();
                GridControl?.Focus();
                e.Handled = true;
            }
        }

        /// <summary>Commits the open editor's value.</summary>
        public override bool PostEditor()
        {
            if (m_activeEditor != null && m_editorColumn != null && IsDataRow(m_editorRow) && !(m_activeEditor is CheckEdit))
            {
                object value = m_activeEditor.EditValue;
                if (!Equals(value, GetRowCellValue(m_editorRow, m_editorColumn)))
                {
                    SetRowCellValue(m_editorRow, m_editorColumn, value);
                }
            }
            // This stub always returns true and runs no validation. DevExpress returns false when
            // the editor's value fails validation and is not saved.
            return true;
        }

        /// <summary>Commits and closes the open editor.</summary>
        public override void CloseEditor() => CloseEditorCommit();

        private void CloseEditorCommit()
        {
            if (m_activeEditor == null || m_activeEditor is CheckEdit)
            {
                return;
            }
            PostEditor();
            HideEditor();
        }

        /// <summary>Closes the open editor without saving.</summary>
        public override void HideEditor()
        {
            if (m_activeEditor == null || m_activeEditor is CheckEdit)
            {
                return;
            }
            BaseEdit editor = m_activeEditor;
            m_activeEditor = null;
            m_editorColumn = null;
            editor.Parent?.Controls.Remove(editor);
            editor.Dispose();
            LayoutChanged();
        }

        internal override void OnMouseUp(MouseEventArgs e)
        {
            if (m_sizingColumn != null)
            {
                m_sizingColumn = null;
                return;
            }
            DXMouseEventArgs args = DXMouseEventArgs.GetMouseArgs(e);
            MouseUp?.Invoke(this, args);
            if (args.Handled)
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                Click?.Invoke(this, EventArgs.Empty);
            }
            if (e.Button == MouseButtons.Right)
            {
                ShowMenu(e.Location);
            }
        }

        internal override void OnMouseMove(MouseEventArgs e)
        {
            if (m_sizingColumn != null)
            {
                // With ColumnAutoWidth on, DevExpress keeps the option and resizes the other
                // columns so that all of them still fill the width. This stub instead turns the
                // option off for good as soon as a header edge is dragged.
                m_sizingColumn.Width = Math.Max(Math.Max(10, m_sizingColumn.MinWidth), m_sizingWidth + e.X - m_sizingStart);
                // A column sized by hand keeps its width: the columns no longer fit the grid.
                OptionsView.ColumnAutoWidth = false;
                UpdateScrollBars();
                return;
            }
            if (GridControl != null)
            {
                GridHitInfo hit = CalcHitInfo(e.Location);
                GridControl.Cursor = hit.HitTest == GridHitTest.ColumnEdge ? Cursors.VSplit : Cursors.Default;
            }
            MouseMove?.Invoke(this, e);
        }

        private void ShowMenu(Point point)
        {
            GridHitInfo hit = CalcHitInfo(point);
            GridMenuType type = hit.InColumn ? GridMenuType.Column : hit.InGroupRow ? GridMenuType.Group : hit.InRow ? GridMenuType.Row : GridMenuType.User;
            GridViewMenu menu = null;
            if (type == GridMenuType.Column && OptionsMenu.EnableColumnMenu)
            {
                menu = new GridViewMenu(this);
                GridColumn column = hit.Column;
                if (column != null && OptionsCustomization.AllowSort)
                {
                    menu.Items.Add(new DXMenuItem("Sort Ascending", (s, e) => SortBy(column, ColumnSortOrder.Ascending)));
                    menu.Items.Add(new DXMenuItem("Sort Descending", (s, e) => SortBy(column, ColumnSortOrder.Descending)));
                    menu.Items.Add(new DXMenuItem("Clear Sorting", (s, e) => SortBy(column, ColumnSortOrder.None)));
                }
                if (column != null)
                {
                    menu.Items.Add(new DXMenuItem("Best Fit", (s, e) => column.BestFit()) { BeginGroup = true });
                }
                menu.Items.Add(new DXMenuItem("Best Fit (all columns)", (s, e) => BestFitColumns()));
            }
            else if (type == GridMenuType.Group && OptionsMenu.EnableGroupRowMenu)
            {
                menu = new GridViewMenu(this);
                menu.Items.Add(new DXMenuItem("Full Expand", (s, e) => ExpandAllGroups()));
                menu.Items.Add(new DXMenuItem("Full Collapse", (s, e) => CollapseAllGroups()));
            }
            PopupMenuShowingEventArgs args = new PopupMenuShowingEventArgs(type, menu, hit, point);
            PopupMenuShowing?.Invoke(this, args);
            if (args.Allow && args.Menu != null && args.Menu.Items.Count > 0 && GridControl != null)
            {
                args.Menu.ShowPopup(GridControl, point);
            }
        }

        private void SortBy(GridColumn column, ColumnSortOrder order)
        {
            BeginUpdate();
            foreach (GridColumn other in Columns)
            {
                if (other.GroupIndex < 0)
                {
                    other.SortOrder = ColumnSortOrder.None;
                }
            }
            column.SortIndex = 0;
            column.SortOrder = order;
            EndUpdate();
        }

        internal override void OnMouseDoubleClick(MouseEventArgs e)
        {
            GridHitInfo hit = CalcHitInfo(e.Location);
            DoubleClick?.Invoke(this, DXMouseEventArgs.GetMouseArgs(e));
            if (hit.InGroupRow && hit.HitTest != GridHitTest.RowGroupButton)
            {
                SetGroupExpanded(hit.RowHandle, !GetRowExpanded(hit.RowHandle), false);
            }
        }

        internal override void OnMouseWheel(MouseEventArgs e)
        {
            TopRowIndex = m_topIndex - Math.Sign(e.Delta) * 3;
        }

        internal override void OnKeyDown(KeyEventArgs e)
        {
            KeyDown?.Invoke(this, e);
            if (e.Handled)
            {
                return;
            }
            int index = m_display.IndexOf(FocusedRowHandle);
            int target = index;
            switch (e.KeyCode)
            {
                case Keys.Down:
                    target = index + 1;
                    break;
                case Keys.Up:
                    target = index - 1;
                    break;
                case Keys.PageDown:
                    target = index + VisibleRowCapacity;
                    break;
                case Keys.PageUp:
                    target = index - VisibleRowCapacity;
                    break;
                case Keys.Home:
                    target = 0;
                    break;
                case Keys.End:
                    target = m_display.Count - 1;
                    break;
                case Keys.Right:
                case Keys.Add:
                    if (IsGroupRow(FocusedRowHandle))
                    {
                        ExpandGroupRow(FocusedRowHandle);
                        e.Handled = true;
                    }
                    return;
                case Keys.Left:
                case Keys.Subtract:
                    if (IsGroupRow(FocusedRowHandle))
                    {
                        CollapseGroupRow(FocusedRowHandle);
                        e.Handled = true;
                    }
                    return;
                case Keys.A:
                    if (e.Control && OptionsSelection.MultiSelect)
                    {
                        SelectAll();
                        e.Handled = true;
                    }
                    return;
                case Keys.F2:
                case Keys.Enter:
                    ShowEditor();
                    return;
                case Keys.Space:
                    GridColumn checkColumn = FocusedColumn != null && FocusedColumn.ColumnEdit is BaseRepositoryItemCheckEdit ? FocusedColumn : Columns.FirstOrDefault(c => c.Visible && c.ColumnEdit is BaseRepositoryItemCheckEdit);
                    if (checkColumn != null && IsDataRow(FocusedRowHandle))
                    {
                        RepositoryItem item = GetRowCellRepositoryItem(FocusedRowHandle, checkColumn);
                        if (item is BaseRepositoryItemCheckEdit check && CanEdit(FocusedRowHandle, checkColumn, item))
                        {
                            ToggleCheck(FocusedRowHandle, checkColumn, check);
                            e.Handled = true;
                        }
                    }
                    return;
                default:
                    return;
            }
            if (m_display.Count == 0)
            {
                return;
            }
            target = Math.Max(0, Math.Min(m_display.Count - 1, target));
            int handle = m_display[target];
            if (OptionsSelection.MultiSelect && e.Shift && IsDataRow(m_anchorRow))
            {
                Selected.Clear();
                int from = GetVisibleIndex(m_anchorRow);
                for (int i = Math.Min(from, target); i <= Math.Max(from, target); i++)
                {
                    if (IsDataRow(m_display[i]))
                    {
                        Selected.Add(m_display[i]);
                    }
                }
            }
            else
            {
                Selected.Clear();
                m_anchorRow = handle;
            }
            SetFocusedRow(handle, false);
            RaiseSelectionChanged(CollectionChangeAction.Refresh, handle);
            e.Handled = true;
        }

        internal void RaiseKeyUp(KeyEventArgs e) => KeyUp?.Invoke(this, e);

        internal void RaiseLostFocus() => LostFocus?.Invoke(this, EventArgs.Empty);

        internal override void OnResize()
        {
            UpdateScrollBars();
        }

        #endregion
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>What a point of a grid is over.</summary>
    public enum GridHitTest { None, ColumnPanel, Column, ColumnEdge, Row, RowCell, RowIndicator, RowGroupButton, EmptyRow, GroupPanel, Footer }

    /// <summary>States of a row or cell.</summary>
    [Flags]
    public enum GridRowCellState { Default = 0, Focused = 1, Selected = 2, Hot = 4, Pressed = 8, GridFocused = 16, Dirty = 32 }

    /// <summary>What lies under a point of a grid.</summary>
    public class GridHitInfo
    {
        /// <summary>The view.</summary>
        public GridView View { get; internal set; }
        /// <summary>The point.</summary>
        public Point HitPoint { get; internal set; }
        /// <summary>The row (InvalidRowHandle for none).</summary>
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        /// <summary>The column.</summary>
        public Columns.GridColumn Column { get; internal set; }
        /// <summary>What the point is over.</summary>
        public GridHitTest HitTest { get; internal set; }
        /// <summary>Whether the point is on a row.</summary>
        public bool InRow => RowHandle != GridControl.InvalidRowHandle && (HitTest == GridHitTest.Row || HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator || HitTest == GridHitTest.RowGroupButton);
        /// <summary>Whether the point is on a data cell.</summary>
        public bool InRowCell => HitTest == GridHitTest.RowCell;
        /// <summary>Whether the point is on a data row.</summary>
        public bool InDataRow => InRow && RowHandle >= 0;
        /// <summary>Whether the point is on a group row.</summary>
        public bool InGroupRow => InRow && RowHandle < 0;
        /// <summary>Whether the point is on a column header.</summary>
        public bool InColumn => HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnEdge;
        /// <summary>Whether the point is on the header row.</summary>
        public bool InColumnPanel => HitTest == GridHitTest.ColumnPanel || InColumn;
        /// <summary>Whether the point is on anything.</summary>
        public bool IsValid => HitTest != GridHitTest.None;
    }

    /// <summary>Areas of a grid view.</summary>
    public class GridViewRects
    {
        /// <summary>Width of the indicator.</summary>
        public int IndicatorWidth { get; internal set; }
        /// <summary>The rows area.</summary>
        public Rectangle Rows { get; internal set; }
        /// <summary>The header area.</summary>
        public Rectangle ColumnPanel { get; internal set; }
    }

    /// <summary>Draws the grid elements.</summary>
    public class GridElementsPainter
    {
        /// <summary>Draws group buttons.</summary>
        public ObjectPainter OpenCloseButton { get; } = new OpenCloseButtonPainter();
        /// <summary>Draws headers.</summary>
        public ObjectPainter Column { get; } = new HeaderObjectPainter();
    }

    /// <summary>Draws a grid view.</summary>
    public class GridPainter
    {
        /// <summary>The element painters.</summary>
        public GridElementsPainter ElementsPainter { get; } = new GridElementsPainter();
    }

    /// <summary>The layout of a grid view.</summary>
    public class GridViewInfo
    {
        /// <summary>Creates the layout of a view.</summary>
        public GridViewInfo(GridView view)
        {
            View = view;
            // Only IndicatorWidth is filled in. Rows and ColumnPanel stay Rectangle.Empty in this
            // stub, while DevExpress sets them to the view's rows area and header area.
            ViewRects = new GridViewRects { IndicatorWidth = view.IndicatorWidth };
        }

        /// <summary>The view.</summary>
        public GridView View { get; private set; }
        /// <summary>The areas.</summary>
        public GridViewRects ViewRects { get; private set; }
        /// <summary>The painter.</summary>
        public GridPainter Painter { get; } = new GridPainter();
        /// <summary>Whether group buttons show.</summary>
        public bool ShowGroupButtons => View.OptionsView.ShowGroupExpandCollapseButtons;

        /// <summary>The row info of a row on screen (null when not shown).</summary>
        public GridRowInfo GetGridRowInfo(int rowHandle)
        {
            foreach (KeyValuePair<int, Rectangle> row in View.RowBounds())
            {
                if (row.Key != rowHandle)
                {
                    continue;
                }
                if (View.IsGroupRow(rowHandle))
                {
                    GridGroupRowInfo group = new GridGroupRowInfo(this)
                    {
                        RowHandle = rowHandle,
                        Bounds = row.Value,
                        GroupValueText = View.GetGroupRowDisplayText(rowHandle),
                        GroupExpanded = View.GetRowExpanded(rowHandle),
                        Level = View.GetRowLevel(rowHandle),
                    };
                    int x = row.Value.X + View.IndicatorWidth + group.Level * View.LevelWidth;
                    group.DataBounds = new Rectangle(x, row.Value.Y, row.Value.Right - x, row.Value.Height);
                    group.ButtonBounds = View.OptionsView.ShowGroupExpandCollapseButtons ? new Rectangle(x + 2, row.Value.Y + (row.Value.Height - 12) / 2, 12, 12) : Rectangle.Empty;
                    return group;
                }
                return new GridRowInfo(this) { RowHandle = rowHandle, Bounds = row.Value, DataBounds = row.Value };
            }
            return null;
        }
    }

    /// <summary>A row on screen.</summary>
    public class GridRowInfo : StyleObjectInfoArgs
    {
        /// <summary>Creates the info.</summary>
        public GridRowInfo(GridViewInfo viewInfo)
        {
            ViewInfo = viewInfo;
        }

        /// <summary>The view's layout.</summary>
        public GridViewInfo ViewInfo { get; private set; }
        /// <summary>The row.</summary>
        public int RowHandle { get; set; }
        /// <summary>The data area.</summary>
        public Rectangle DataBounds { get; set; }
        /// <summary>The state.</summary>
        public GridRowCellState RowState { get; set; }
        /// <summary>The level.</summary>
        public int Level { get; set; }
    }

    /// <summary>A group row on screen.</summary>
    public class GridGroupRowInfo : GridRowInfo
    {
        /// <summary>Creates the info.</summary>
        public GridGroupRowInfo(GridViewInfo viewInfo) : base(viewInfo)
        {
        }

        /// <summary>The grouped column.</summary>
        public Columns.GridColumn Column { get; set; }
        /// <summary>The text drawn ("[#image]" marks where an image would go).</summary>
        public string GroupText { get; set; }
        /// <summary>The value's text.</summary>
        public string GroupValueText { get; set; }
        /// <summary>Whether the group is open.</summary>
        public bool GroupExpanded { get; set; }
        /// <summary>Bounds of the open/close button.</summary>
        public Rectangle ButtonBounds { get; set; }
        /// <summary>Appearance of the button.</summary>
        public AppearanceObject AppearanceGroupButton { get; } = new AppearanceObject();
        /// <summary>The text editor info of the group text.</summary>
        public TextEditViewInfo EditorInfo { get; private set; }

        /// <summary>Creates the info that draws the group text in bounds.</summary>
        public void CreateEditorInfo(Rectangle bounds, Color foreColor)
        {
            EditorInfo = new TextEditViewInfo(new RepositoryItemTextEdit()) { Bounds = bounds, EditValue = (GroupText ?? string.Empty).Replace("[#image]", string.Empty), Cache = Cache };
            EditorInfo.Appearance.Assign(Appearance);
            EditorInfo.Appearance.ForeColor = foreColor;
            EditorInfo.Appearance.TextOptions.VAlignment = VertAlignment.Center;
        }

        /// <summary>The painter of the group text.</summary>
        public ObjectPainter CreatePainter() => new TextEditPainter();
    }

    /// <summary>Draws a group row: background, button and text.</summary>
    public class GridGroupRowPainter : ObjectPainter
    {
        /// <inheritdoc />
        public override void DrawObject(ObjectInfoArgs e)
        {
            if (!(e is GridGroupRowInfo info) || e.Graphics == null)
            {
                return;
            }
            info.Appearance.FillRectangle(info.Cache, info.Bounds);
            Rectangle text = info.DataBounds;
            if (!info.ButtonBounds.IsEmpty)
            {
                info.ViewInfo.Painter.ElementsPainter.OpenCloseButton.DrawObject(new OpenCloseButtonInfoArgs(info.Cache, info.ButtonBounds, info.GroupExpanded, info.AppearanceGroupButton, ObjectState.Normal));
                text = new Rectangle(info.ButtonBounds.Right + 4, info.Bounds.Y, Math.Max(0, info.Bounds.Right - info.ButtonBounds.Right - 4), info.Bounds.Height);
            }
            info.Appearance.DrawString(info.Cache, (info.GroupText ?? string.Empty).Replace("[#image]", string.Empty), text);
        }
    }

    /// <summary>A cell on screen.</summary>
    public class GridCellInfo
    {
        /// <summary>Creates the info.</summary>
        public GridCellInfo(BaseEditViewInfo viewInfo, Columns.GridColumn column, int rowHandle, Rectangle bounds, object cellValue)
        {
            ViewInfo = viewInfo;
            Column = column;
            RowHandle = rowHandle;
            Bounds = bounds;
            CellValue = cellValue;
        }

        /// <summary>The editor's view info.</summary>
        public BaseEditViewInfo ViewInfo { get; private set; }
        /// <summary>The column.</summary>
        public Columns.GridColumn Column { get; private set; }
        /// <summary>The row.</summary>
        public int RowHandle { get; private set; }
        /// <summary>The bounds.</summary>
        public Rectangle Bounds { get; private set; }
        /// <summary>The value.</summary>
        public object CellValue { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Menu
{
    /// <summary>A pop-up menu of a grid view.</summary>
    public class GridViewMenu : DXPopupMenu
    {
        /// <summary>Creates a menu of a view.</summary>
        public GridViewMenu(Views.Grid.GridView view)
        {
            View = view;
        }

        /// <summary>The view.</summary>
        public Views.Grid.GridView View { get; private set; }
    }
}

namespace DevExpress.Utils
{
    /// <summary>When a cell editor opens.</summary>
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }
}

namespace DevExpress.Utils.Drawing
{
    using System.Collections.Generic;

    /// <summary>An inner element of a header (a sort or filter glyph).</summary>
    public class DrawElementInfo
    {
        /// <summary>What it is.</summary>
        public string Kind { get; set; }
    }

    /// <summary>The inner elements of a header.</summary>
    public class DrawElementInfoCollection : List<DrawElementInfo>
    {
    }

    /// <summary>What a header draws.</summary>
    public class HeaderObjectInfoArgs : StyleObjectInfoArgs
    {
        /// <summary>The caption.</summary>
        public string Caption { get; set; }
        /// <summary>The inner elements (a sort glyph); clear them to draw none.</summary>
        public DrawElementInfoCollection InnerElements { get; } = new DrawElementInfoCollection();
        /// <summary>The sort order shown.</summary>
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        /// <summary>The column.</summary>
        public object Column { get; set; }
    }

    /// <summary>Draws a header: background, caption and sort glyph.</summary>
    public class HeaderObjectPainter : ObjectPainter
    {
        /// <inheritdoc />
        public override void DrawObject(ObjectInfoArgs e)
        {
            Graphics g = e.Graphics;
            if (g == null || e.Bounds.Width <= 0)
            {
                return;
            }
            Rectangle r = e.Bounds;
            g.FillRectangle(SystemBrushes.Control, r);
            g.DrawLine(SystemPens.ControlDark, r.Right - 1, r.Y + 2, r.Right - 1, r.Bottom - 3);
            g.DrawLine(SystemPens.ControlDark, r.X, r.Bottom - 1, r.Right, r.Bottom - 1);
            if (!(e is HeaderObjectInfoArgs header))
            {
                return;
            }
            Rectangle text = Rectangle.Inflate(r, -4, 0);
            bool glyph = header.SortOrder != DevExpress.Data.ColumnSortOrder.None && header.InnerElements.Count > 0;
            if (glyph)
            {
                text.Width -= 12;
                int x = r.Right - 12;
                int cy = r.Y + r.Height / 2;
                Point[] arrow = header.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending
                    ? new[] { new Point(x, cy + 2), new Point(x + 7, cy + 2), new Point(x + 3, cy - 2) }
                    : new[] { new Point(x, cy - 2), new Point(x + 7, cy - 2), new Point(x + 3, cy + 2) };
                g.FillPolygon(SystemBrushes.ControlDark, arrow);
            }
            // The caption is always drawn in ControlText, so a ForeColor set through HeaderPanel
            // or a column's AppearanceHeader never shows in this stub. DevExpress draws header
            // captions in that colour.
            TextRenderer.DrawText(g, header.Caption ?? string.Empty, header.Appearance.Font, text, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
    }
}
