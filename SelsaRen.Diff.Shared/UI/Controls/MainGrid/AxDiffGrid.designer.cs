using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Diff.Shared.UI.Options;

using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;

using GuiMsg = SelsaRen.Diff.Shared.Properties.GuiStrings;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.UI.Controls.MainGrid
{
public class AxDiffGrid : UserControl
{
    #region Constructors and Members

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public AxDiffGrid()
    {
        InitializeComponent();
        this.gcCenteredChecked.ColumnEdit = m_riCheckEdit;
        this.gcLeftChecked.ColumnEdit =  m_riCheckEdit;
        RepositoryItemImageComboBox repositoryItemImageComboBox = new RepositoryItemImageComboBox();
        repositoryItemImageComboBox.SmallImages = ImageHelper.Instance.ImageList16;
        repositoryItemImageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Added", "Added", 95));
        repositoryItemImageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Missing", "Missing", 96));
        repositoryItemImageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Different","Different", 26));
        repositoryItemImageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Equal", "Equal", 23));
        this.gcCenteredStatus.ColumnEdit = repositoryItemImageComboBox;
        this.gcLeftStatus.ColumnEdit = repositoryItemImageComboBox;

        this.ApplyDatasourceForObjectTypeColumn();
        this.gvCentered.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDown;
        this.gvLeftAligned.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDown;

        this.AttachGridEvents();
    }

    /// <summary>
    /// Fill combo boxes for object type columns at both sides.
    /// </summary>
    protected virtual void ApplyDatasourceForObjectTypeColumn()
    {
        //Create the repository for ObjectType column
        RepositoryItemImageComboBox repositoryItemImageComboBox = new RepositoryItemImageComboBox();
        repositoryItemImageComboBox.SmallImages = ImageHelper.Instance.ImageList16;

        //fill the combobox items with the objects names taken from the common method SqlObjClassFullName for SqlObjClass
        foreach (SqlObjClass type in Enum.GetValues(typeof(SqlObjClass)))
        {
            if (type == SqlObjClass.Unknown ||
                type == SqlObjClass.Column ||
                type == SqlObjClass.CoreMeta ||
                !StructureCatalog.NeedLoadObjectClass(type))
                continue;

            string sSqlObjClassFullName = SqlHelper.SqlObjClassFullName(type);
            repositoryItemImageComboBox.Items.Add(
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(sSqlObjClassFullName, sSqlObjClassFullName,
                    GridSource.GetTypeIcon(type)));
        }

        repositoryItemImageComboBox.GlyphAlignment = HorzAlignment.Far;
        this.CenteredObjectTypeColumn.ColumnEdit = repositoryItemImageComboBox;
        this.CenteredObjectTypeColumn.AppearanceCell.Options.UseTextOptions = true;
        this.CenteredObjectTypeColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

        repositoryItemImageComboBox = new RepositoryItemImageComboBox();
        repositoryItemImageComboBox.SmallImages = ImageHelper.Instance.ImageList16;

        //fill the combobox items with the objects names taken from the common method SqlObjClassFullName for SqlObjClass
        foreach (SqlObjClass type in Enum.GetValues(typeof(SqlObjClass)))
        {
            string sSqlObjClassFullName = SqlHelper.SqlObjClassFullName(type);
            repositoryItemImageComboBox.Items.Add(
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(sSqlObjClassFullName, sSqlObjClassFullName,
                    GridSource.GetTypeIcon(type)));
        }

        this.LeftObjectTypeColumn.ColumnEdit = repositoryItemImageComboBox;
    }

    internal void AttachGridEvents()
    {
        m_riCheckEdit.EditValueChanged += new EventHandler(RiCheckEdit_EditValueChanged);
        gvCentered.CustomDrawCell += new RowCellCustomDrawEventHandler(gridViewCustomDrawCell);
        gvLeftAligned.CustomDrawCell += new RowCellCustomDrawEventHandler(gridViewCustomDrawCell);
        gvCentered.CustomDrawGroupRow += new RowObjectCustomDrawEventHandler(gridViewCustomDrawGroupRow);
        gvLeftAligned.CustomDrawGroupRow += new RowObjectCustomDrawEventHandler(gridViewCustomDrawGroupRow);
        gvCentered.MouseDown += new MouseEventHandler(gridViewMouseDown);
        gvLeftAligned.MouseDown += new MouseEventHandler(gridViewMouseDown);

        gvCentered.CellValueChanged += new CellValueChangedEventHandler(gridViewCellValueChanged);
        gvLeftAligned.CellValueChanged += new CellValueChangedEventHandler(gridViewCellValueChanged);

        gvCentered.CustomDrawColumnHeader += GvCentered_CustomDrawColumnHeader;
        gvLeftAligned.CustomDrawColumnHeader += GvCentered_CustomDrawColumnHeader;
        gvCentered.CustomColumnSort += GvCentered_CustomColumnSort;
        gvLeftAligned.CustomColumnSort += GvCentered_CustomColumnSort;

        gvCentered.MouseDown += GridView_MouseDown;
        gvLeftAligned.MouseDown += GridView_MouseDown;

        gvCentered.GroupRowExpanded += GvCentered_GroupRowExpanded;
        gvLeftAligned.GroupRowExpanded += GvCentered_GroupRowExpanded;
        gvCentered.GroupRowCollapsed += GvCentered_GroupRowCollapsed;
        gvLeftAligned.GroupRowCollapsed += GvCentered_GroupRowCollapsed;
    }

    internal void DetachGridEvents()
    {
        gvCentered.CustomDrawCell -= new RowCellCustomDrawEventHandler(gridViewCustomDrawCell);
        gvLeftAligned.CustomDrawCell -= new RowCellCustomDrawEventHandler(gridViewCustomDrawCell);
        gvCentered.CustomDrawGroupRow -= new RowObjectCustomDrawEventHandler(gridViewCustomDrawGroupRow);
        gvLeftAligned.CustomDrawGroupRow -= new RowObjectCustomDrawEventHandler(gridViewCustomDrawGroupRow);
        gvCentered.MouseDown -= new MouseEventHandler(gridViewMouseDown);
        gvLeftAligned.MouseDown -= new MouseEventHandler(gridViewMouseDown);

        gvCentered.CellValueChanged -= new CellValueChangedEventHandler(gridViewCellValueChanged);
        gvLeftAligned.CellValueChanged -= new CellValueChangedEventHandler(gridViewCellValueChanged);

        gvCentered.CustomDrawColumnHeader -= GvCentered_CustomDrawColumnHeader;
        gvLeftAligned.CustomDrawColumnHeader -= GvCentered_CustomDrawColumnHeader;
        gvCentered.CustomColumnSort -= GvCentered_CustomColumnSort;
        gvLeftAligned.CustomColumnSort -= GvCentered_CustomColumnSort;

        gvCentered.MouseDown -= GridView_MouseDown;
        gvLeftAligned.MouseDown -= GridView_MouseDown;

        gvCentered.GroupRowExpanded -= GvCentered_GroupRowExpanded;
        gvLeftAligned.GroupRowExpanded -= GvCentered_GroupRowExpanded;
        gvCentered.GroupRowCollapsed -= GvCentered_GroupRowCollapsed;
        gvLeftAligned.GroupRowCollapsed -= GvCentered_GroupRowCollapsed;
    }

    #endregion Constructors

    #region Delegates and Events

    private void GvCentered_GroupRowCollapsed(object sender, RowEventArgs e)
    {
        UpdateExpandedState(sender, e.RowHandle, false);
    }

    private void GvCentered_GroupRowExpanded(object sender, RowEventArgs e)
    {
        UpdateExpandedState(sender, e.RowHandle, true);
    }

    private void UpdateExpandedState(object sender, int rowHandle, bool isExpanded)
    {
        GridView gridView = sender as GridView;

        if (gridView == null) return;

        string groupName = gridView.GetGroupRowValue(rowHandle)?.ToString();

        if (isExpanded)
        {
            if (!GuiOptions.Instance.ExpandedGroups.Contains(groupName))
            {
                GuiOptions.Instance.ExpandedGroups.Add(groupName);
            }
        }
        else
        {
            if (GuiOptions.Instance.ExpandedGroups.Contains(groupName))
            {
                GuiOptions.Instance.ExpandedGroups.Remove(groupName);
            }
        }
    }

    protected void RemoveSchemaColumns()
    {
        if (this.gvCentered.Columns.Contains(this.gcCenteredSourceSchema))
            this.gvCentered.Columns.Remove(this.gcCenteredSourceSchema);
        if (this.gvCentered.Columns.Contains(this.gcCenteredDestinationSchema))
            this.gvCentered.Columns.Remove(this.gcCenteredDestinationSchema);
        GridView.RefreshData();
    }

    /// <summary>
    /// Catching mouse events on check column
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Parameters.</param>
    private void GridView_MouseDown(object sender, MouseEventArgs e)
    {
        GridView gridView = sender as GridView;

        GridHitInfo gridHitInfo = gridView.CalcHitInfo(e.Location);

        if (gridHitInfo.InRowCell && gridHitInfo.Column.RealColumnEdit is RepositoryItemCheckEdit)
        {
            gridView.FocusedColumn = gridHitInfo.Column;
            gridView.FocusedRowHandle = gridHitInfo.RowHandle;

            gridView.ShowEditor();
            CheckEdit checkEdit = gridView.ActiveEditor as CheckEdit;
            if (checkEdit == null)
                return;

            if (!IsSelectedObjectEqual(gridView))
                checkEdit.Toggle();
            gridView.CloseEditor();
            DXMouseEventArgs.GetMouseArgs(e).Handled = true;
        }
    }

    private bool IsSelectedObjectEqual(GridView gridview)
    {
        GridRowObjectBase gridRowObject =
            gridview.GetRow(gridview.FocusedRowHandle) as GridRowObjectBase;
        return gridRowObject != null && gridRowObject.HideCheck;
    }
   

    /// <summary>
    /// SelectionChanged
    /// </summary>
    public event MethodInvoker SelectionChanged;
    /// <summary>
    /// CellValueChanged
    /// </summary>
    public event MethodInvoker CellValueChanged;
    /// <summary>
    /// OnViewDifferences
    /// </summary>
    public event MainGridAction OnViewDifferences;
    public event MainGridAction OnEditFilter;

    /// <summary>
    /// Enum for different grouping ways.
    /// </summary>
    public enum GroupView
    {
        /// <summary>
        /// Groupping ByDifferenceType.
        /// </summary>
        ByDifferenceType,
        /// <summary>
        /// Groupping ByObjectType.
        /// </summary>
        ByObjectType,
        NoGrouping,
    }

    /// <summary>
    /// Mode for grid - center or left.
    /// </summary>
    public enum ViewMode
    {
        /// <summary>
        /// Centered view.
        /// </summary>
        Centered,
        /// <summary>
        /// LeftAligned view.
        /// </summary>
        LeftAligned
    }

    internal delegate void UpdateGrouping(GroupView groupView);

    internal event UpdateGrouping OnUpdateGrouping;

    #endregion Events

    #region Variables

    #region Privates

    private string m_dataSource1 = string.Empty;
    private string m_dataSource2 = string.Empty;
    private string m_findPanelText = String.Empty;

    Dictionary<string, Rectangle> m_groupCheckboxes = new Dictionary<string, Rectangle>();

    private readonly BindingList<CatalogObject> r_alStructs = new BindingList<CatalogObject>();

    public bool m_ignoreCellValueChanged;

    /// <summary>
    /// Gets current selected group view mode.
    /// </summary>
    private GroupView m_groupView;

    /// <summary>
    /// Check edit object.
    /// </summary>
    RepositoryItemCheckEdit m_riCheckEdit = new RepositoryItemCheckEdit();
    bool m_isFindPanelChecked;

    #endregion Privates

    #endregion Variables

    #region Methods

    #region Publics

    #region Properties

    public BindingList<CatalogObject> ArrayStructs { get { return r_alStructs; } }

    private List<GridRowObject> AllRows
    {
        get
        {
            List<GridRowObject> rows = new List<GridRowObject>();

            for (int i = 0; i <= GridView.DataRowCount - 1; i++)
            {
                GridRowObject row;

                if ((row = GridView.GetRow(i) as GridRowObject) != null)
                    rows.Add(row);
            }

            return rows;
        }
    }

    Rectangle m_checkBoxBounds;


    /// <summary>
    /// Gets current selected object in the grid.
    /// </summary>
    internal ComparedObject SelectedComparedObject
    {
        get
        {
            if (GridView.FocusedRowHandle >= 0)
            {
                GridRowObject row = GridView.GetRow(GridView.FocusedRowHandle) as GridRowObject;
                return row.Object;
            }
            else
                return null;
        }
    }

    protected GridColumn CenteredObjectTypeColumn { get { return this.gcCenteredObjectType; } }
    protected GridColumn LeftObjectTypeColumn { get { return this.gcLeftObjectType; } }


    internal int Count { get { return this.ArrayStructs.Count; } }

    public virtual int CountChecked
    {
        get
        {
            int _countChecked = 0;
            if (GridView.DataSource != null)
                if (GridView.DataSource is BindingList<GridRowObjectBase>)
                    foreach (GridRowObject row in GridView.DataSource as BindingList<GridRowObjectBase>)
                        if (row.Object.Compared && row.Object.CheckedForSynchronize &&
                            row.Object.DiffCode != DiffCodes.Equal && row.Object.FilterMatched)
                            _countChecked++;
            return _countChecked;
        }
    }

    internal int CountObjectsForCheck
    {
        get
        {
            int count = 0;
            if (GridView.DataSource != null)
                if (GridView.DataSource is BindingList<GridRowObjectBase>)
                    foreach (GridRowObject row in GridView.DataSource as BindingList<GridRowObjectBase>)
                        if (row != null)
                            if (!row.HideCheck)
                                count++;

            return count;
        }
    }

    public GridView GridView { get { return this.gridControl.MainView as GridView; } }

    internal CatalogObject CurrentCatalogObjectInTheGrid
    {
        get
        {
            if (GridView.FocusedRowHandle >= 0)
            {
                GridRowObject row = this.gridControl.MainView.GetRow(GridView.FocusedRowHandle)
                    as GridRowObject;
                if (row == null)
                    return null;
                if (row.Object != null && !row.Object.FilterMatched)
                    return null;

                return row.Object;
            }
            else
                return null;
        }
    }

    #endregion Properties

    #region Methods

    public void Autosize()
    {
        GridView.OptionsView.ColumnAutoWidth = false;
        GridView.BestFitColumns();
    }

    public void FitToScreen()
    {
        GridView.OptionsView.ColumnAutoWidth = true;
        GridView.BestFitColumns();
    }

    public void SortBy()
    {
        SortForm.Show(GridView, ParentForm);
    }

    protected void SetCheckState(bool checkValue, bool isSelected)
    {
        if (isSelected)
        {
            if (checkValue)
                CheckSelectedRows();
            else
                UncheckSelectedRows();
        }
        else
            CheckAllObjects(checkValue);
    }

    protected void DrawCheckBox(Graphics g, System.Drawing.Rectangle r, bool? Checked, bool isCheckAll)
    {
        CheckEditViewInfo info =
            m_riCheckEdit.CreateViewInfo() as CheckEditViewInfo;
        CheckEditPainter painter = m_riCheckEdit.CreatePainter() as
            CheckEditPainter;
        info.EditValue = Checked;

        if (isCheckAll)
        {
            m_checkBoxBounds = r;
        }
        info.Bounds = r;
        info.CalcViewInfo(g);
        ControlGraphicsInfoArgs args = new ControlGraphicsInfoArgs(info, new
            GraphicsCache(g), r);
        painter.Draw(args);
        args.Cache.Dispose();
    }

    /// <summary>
    /// Sets the current view mode.
    /// </summary>
    /// <param name="mode">View mode.</param>
    public void SetView(ViewMode mode)
    {
        GuiOptions.Instance.CurrentViewMode = mode;

        m_findPanelText = GridView.FindFilterText;

        switch (mode)
        {
            case ViewMode.Centered:
                this.gridControl.MainView = this.gvCentered;
                break;
            case ViewMode.LeftAligned:
                this.gridControl.MainView = this.gvLeftAligned;
                break;
        }

        UpdateChecked();
        OnViewModeChanged();
        Autosize();

        ShowHideFindPanel(m_isFindPanelChecked);

        UpdateExpandedState(this.gridControl.MainView as GridView);
    }

    private void UpdateExpandedState(GridView gridView)
    {
        for (int rHandle = -1; gridView.IsValidRowHandle(rHandle); rHandle--)
        {
            string groupValue = gridView.GetGroupRowValue(rHandle)?.ToString();

            if (GuiOptions.Instance.ExpandedGroups != null)
            {
                if (GuiOptions.Instance.ExpandedGroups.Contains(groupValue))
                {
                    gridView.ExpandGroupRow(rHandle);
                }
            }
        }
    }

    /// <summary>
    /// Checks all different objects.
    /// </summary>
    /// <param name="check">Check object.</param>
    public void CheckDifferent(bool check)
    {
        DoCheckDifferentObjects(check);
        CellValueChanged();
        RefreshRows();
    }

    /// <summary>
    /// Do check different object.
    /// </summary>
    /// <param name="check">If chekc==true check all objects, else - uncheck all objects.</param>
    public virtual void DoCheckDifferentObjects(bool check)
    {
        foreach (IStructureCollection c in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
            foreach (CatalogObject o in c.AsICollection)
                if (o.Compared && c.CheckFilter(o) && o.DiffCode == DiffCodes.NotEqual)
                    o.CheckedForSynchronize = check;
    }

    /// <summary>
    /// Checks all additional object.
    /// </summary>
    /// <param name="check">Check object.</param>
    public void CheckAdditional(bool check)
    {
        DoCheckAdditionalObjects(check);
        CellValueChanged();
        RefreshRows();
    }

    /// <summary>
    /// Do check.
    /// </summary>
    /// <param name="check">If chekc==true check all objects, else - uncheck all objects.</param>
    public virtual void DoCheckAdditionalObjects(bool check)
    {
        foreach (IStructureCollection c in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
            foreach (CatalogObject o in c.AsICollection)
                if (o.Compared && c.CheckFilter(o) && o.DiffCode == DiffCodes.InTargetOnly)
                    o.CheckedForSynchronize = check;
    }

    /// <summary>
    /// Checks all missing object.
    /// </summary>
    /// <param name="check">Check object.</param>
    public void CheckMissing(bool check)
    {
        DoCheckMissingObjects(check);
        CellValueChanged();
        RefreshRows();
    }

    /// <summary>
    /// Do check missing object.
    /// </summary>
    /// <param name="check">If chekc==true check all objects, else - uncheck all objects.</param>
    public virtual void DoCheckMissingObjects(bool check)
    {
        foreach (IStructureCollection collection in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
            foreach (CatalogObject cObject in collection.AsICollection)
                if (cObject.Compared && collection.CheckFilter(cObject) && cObject.DiffCode == DiffCodes.InMasterOnly)
                    cObject.CheckedForSynchronize = check;
    }

    private void OnViewModeChanged()
    {
    }

    private void UpdateChecked()
    {
    }

    /// <summary>
    /// Verifyies all objects in the grid view.
    /// </summary>
    /// <param name="check">Do verify.</param>
    public void CheckAllObjects(bool check)
    {
        DoCheckAllObjects(check);
        CellValueChanged();
        RefreshRows();
    }

    public void ForceInitialize()
    {
        this.gridControl.ForceInitialize();
    }

    public virtual void DoCheckAllObjects(bool check)
    {
        foreach (IStructureCollection c in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
            foreach (CatalogObject o in c.AsICollection)
                if (o.Compared && c.CheckFilter(o) && o.DiffCode != DiffCodes.Equal)
                    o.CheckedForSynchronize = check;
    }

    /// <summary>
    /// Cleares the filter.
    /// </summary>
    public void ClearFilter()
    {
        this.gvCentered.ActiveFilterString = string.Empty;
        this.gvLeftAligned.ActiveFilterString = string.Empty;
    }

    /// <summary>
    /// Applies the filter.
    /// </summary>
    public void ApplyFilter()
    {
        this.gvCentered.ActiveFilterString = "[FilterMatched] = true";
        this.gvLeftAligned.ActiveFilterString = "[FilterMatched] = true";
    }

    #region Grid

    /// <summary>
    /// Fills the grids with data.
    /// </summary>
    /// <param name="datasource">Datasource with data for fill the grid.</param>
    internal void Fill(MainGridDatasource datasource)
    {
        this.gridControl.DataSource = null;
        this.gridControl.DataSource = datasource.GetRowObjectBindingList();

        m_dataSource1 = datasource.GetDatasourceName(true);
        m_dataSource2 = datasource.GetDatasourceName(false);
            
        Autosize();

        UpdateExpandedState(this.gridControl.MainView as GridView);
    }

    /// <summary>
    /// Clears the grids.
    /// </summary>
    public void Clear()
    {
        this.gridControl.DataSource = null;
    }

    /// <summary>
    /// Expands the tree to the end node 
    /// </summary>
    internal void Expand()
    {
         (this.gridControl.MainView as GridView).ExpandAllGroups();
   }

    /// <summary>
    /// Collapses the tree.
    /// </summary>
    internal void Collapse()
    {
        (this.gridControl.MainView as GridView).CollapseAllGroups();
    }

    /// <summary>
    /// Checks selected rows.
    /// </summary>
    public void CheckSelectedRows()
    {
        CheckUncheckSelectedRows(true);
    }

    /// <summary>
    /// Unchecks selected rows.
    /// </summary>
    public void UncheckSelectedRows()
    {
        CheckUncheckSelectedRows(false);
    }

    /// <summary>
    /// Check or uncheck selected rows.
    /// </summary>
    /// <param name="check">Value which indicates whether rows should be checkek or unchecked.</param>
    private void CheckUncheckSelectedRows(bool check)
    {
        int[] arrayRows = GridView.GetSelectedRows();

        foreach (int row in arrayRows)
        {
            GridRowObjectBase gridRowObject =
                GridView.GetRow(row) as GridRowObjectBase;

            if (gridRowObject != null)
                gridRowObject.Checked = check;
        }
        
        CellValueChanged();
        RefreshRows();
    }

    /// <summary>
    /// Groups the grids by defined view.
    /// </summary>
    /// <param name="newGroupView">Specifies grouping.</param>
    internal void GroupBy(GroupView newGroupView)
    {
        Telemetry.Instance.FeatureChange(strings.TelemetryCategoryMainForm,
            "Grouping",
            m_groupView.ToString(),
            newGroupView.ToString());
        this.m_groupView = newGroupView;
        GroupBy(newGroupView, false);
    }

    private void RefreshRows()
    {
        for (int l = 0; GridView.IsValidRowHandle(l); l++)
            GridView.RefreshRow(l);

        for (int l = -1; GridView.IsValidRowHandle(l); l--)
            GridView.RefreshRow(l);

        GridView.InvalidateColumnHeader(null);
    }

    /// <summary>
    /// Raises SelectionChanged event.
    /// </summary>
    private void OnSelectionChanged()
    {
        if (this.SelectionChanged != null)
            this.SelectionChanged();
    }

    /// <summary>
    /// Selects all rows in the grid.
    /// </summary>
    public void SelectAll()
    {
        GridView.SelectAll();
    }

    #endregion

    #endregion Methods

    #endregion Publics

    #region Masters & Privates

    #region Methods

    /// <summary>
    /// Groups grid with certain mode.
    /// </summary>
    /// <param name="newGroupView">Specifies mode.</param>
    /// <param name="forceGrouping">Force grouping flag.</param>
    private void GroupBy(GroupView newGroupView, bool forceGrouping)
    {
        GuiOptions.Instance.CurrentGroupView = newGroupView;
        foreach (GridColumn column in gvCentered.GroupedColumns)
            column.UnGroup();

        foreach (GridColumn column in gvLeftAligned.GroupedColumns)
            column.UnGroup();
        switch (newGroupView)
        {
            case GroupView.ByDifferenceType:
                gcCenteredStatus.Group();
                gcLeftStatus.Group();
                break;
            case GroupView.ByObjectType:
                gcCenteredObjectType.Group();
                gcLeftObjectType.Group();
                break;
        }

        UpdateExpandedState(gvCentered);
        UpdateExpandedState(gvLeftAligned);
    }

    protected virtual void ShowDifferenceViewer(object sender, EventArgs e)
    {
        if (this.OnViewDifferences != null)
        {
            GridRowObject gridRowObject =
                GridView.GetRow(this.GridView.FocusedRowHandle) as GridRowObject;
                
            if (gridRowObject != null && gridRowObject.Object != null)
            {
                CatalogObject co = gridRowObject.Object;

                if (co != null)
                    this.OnViewDifferences(co);
            }
        }
    }

    private void EditFilter(object sender, EventArgs e)
    {
        GridRowObject gridRowObject =
            GridView.GetRow(this.GridView.FocusedRowHandle) as GridRowObject;

        if (gridRowObject != null && gridRowObject.Object != null)
        {
            CatalogObject co = gridRowObject.Object;

            if (co != null && this.OnEditFilter != null)
                this.OnEditFilter(co);
        }
    }

    /// <summary>
    /// Prepare popup menu listing specifying actions that could be performed in Databases grid.
    /// </summary>
    private List<DXMenuItem> PrepareDatabasesGridMenuItems(GridView gridView)
    {
        DXSubMenuItem popupMenuItemExpand = new DXSubMenuItem(GuiMsg.ExpandCollapse);
        popupMenuItemExpand.Items.Add(new DXMenuItem(GuiMsg.ExpandTree, btnExpand_Click, ImageHelper.Instance[ImageHelper.Png16.EXPAND_ALL]));
        popupMenuItemExpand.Items.Add(new DXMenuItem(GuiMsg.CollapseTree, btnCollapse_Click, ImageHelper.Instance[ImageHelper.Png16.COLLAPSE_ALL]));

        DXSubMenuItem menuItemCheckUncheckAll = new DXSubMenuItem(GuiMsg.CheckUncheck);
        menuItemCheckUncheckAll.Items.Add(new DXMenuItem(GuiMsg.CheckAll, btnCheckAll_Click, ImageHelper.Instance[ImageHelper.Png16.CHECK_ALL]));
        menuItemCheckUncheckAll.Items.Add(new DXMenuItem(GuiMsg.UncheckAll, btnUncheckAll_Click, ImageHelper.Instance[ImageHelper.Png16.UNCHECK_ALL]));
        menuItemCheckUncheckAll.Items.Add(new DXMenuItem(GuiMsg.CheckSelected, btnCheckSelected_Click, ImageHelper.Instance[ImageHelper.Png16.CHECK_SELECTED]){BeginGroup = true});
        menuItemCheckUncheckAll.Items.Add(new DXMenuItem(GuiMsg.UncheckSelected, btnUncheckSelected_Click, ImageHelper.Instance[ImageHelper.Png16.UNCHECK_SELECTED]));

        List<DXMenuItem> menuItems = new List<DXMenuItem>()
        {
            new DXMenuItem(GuiMsg.RunRefresh, btnRefresh_Click, ImageHelper.Instance[ImageHelper.Png16.REFRESH]) { Shortcut = Shortcut.F5 },
            new DXMenuItem(GuiMsg.SynchronizeChecked, btnSync_Click,ImageHelper.Instance[ImageHelper.Png16.RUN]),
            new DXMenuItem(GuiMsg.FileEditProject, btnEditProject_Click, ImageHelper.Instance[ImageHelper.Png16.EDIT_PROJECT]){BeginGroup = true, Shortcut = Shortcut.CtrlE},
        };

        if (gridView.FocusedRowHandle >= 0)
        {
            // catalog object can be undefined in rowObject occasionaly e.g. if filter is applied
            GridRowObjectBase row = gridView.GetRow(gridView.FocusedRowHandle) as GridRowObjectBase;

            if (row != null)
            {
                if (row.InMaster)
                {
                    menuItems.Add(new DXMenuItem(GuiMsg.ScriptMaster, btnScriptMaster_Click, ImageHelper.Instance[ImageHelper.Png16.SCRIPT_MASTER]));
                }

                if (row.InTarget)
                {
                    if (row.InMaster)
                    {
                        menuItems.Add(new DXMenuItem(GuiMsg.ScriptTarget, btnScriptTarget_Click, ImageHelper.Instance[ImageHelper.Png16.SCRIPT_TARGET]));
                    }
                    else
                    {
                        menuItems.Add(new DXMenuItem(GuiMsg.ScriptTarget, btnScriptTarget_Click, ImageHelper.Instance[ImageHelper.Png16.SCRIPT_TARGET]));
                    }
                }

                if (GuiOptions.Instance.ShowExternalViewerInContextMenu)
                    menuItems.Add(new DXMenuItem("External difference viewer", ShowDifferenceViewer));
            }
        }

        if (gridView == gvCentered || gridView == gvLeftAligned)
        {
            menuItems.Add(new DXMenuItem(GuiMsg.SelectAll, btnSelectAll_Click,ImageHelper.Instance[ImageHelper.Png16.SELECT_ALL]) { BeginGroup = true });
            menuItems.Add(menuItemCheckUncheckAll);
        }

        DXSubMenuItem groupByMenu = new DXSubMenuItem(GuiMsg.MultiColumnGroup)
        {
            BeginGroup = true,
            Image = Icons.Group.Small()
        };
        groupByMenu.Items.Add(new DXMenuCheckItem(GuiMsg.GroupByDifferenceType, m_groupView == GroupView.ByDifferenceType,
            Icons.DifferenceType.Small(), GroupBy));
        groupByMenu.Items.Add(new DXMenuCheckItem(GuiMsg.GroupByObjectType, m_groupView == GroupView.ByObjectType,
            Icons.ObjectType.Small(), GroupBy));
        groupByMenu.Items.Add(new DXMenuCheckItem(GuiMsg.NoGrouping, m_groupView == GroupView.NoGrouping,
            Icons.NoGroupping.Small(), GroupBy));

        menuItems.Add(groupByMenu);

        menuItems.Add(popupMenuItemExpand);

        AddCustomMenuItem(menuItems);
        return menuItems;
    }

    protected virtual void AddCustomMenuItem(List<DXMenuItem> itemsList)
    {
        if (CurrentCatalogObjectInTheGrid == null)
            return;

        if (CurrentCatalogObjectInTheGrid.ObjectClass == SqlObjClass.Assembly)
        {
            itemsList.Add(new DXMenuItem(GuiMsg.EditFilterForAssemblies, EditFilter,
                ImageHelper.Instance[ImageHelper.Png16.FILTER_EDIT]) { BeginGroup = true });
            return;
        }

        if (CurrentCatalogObjectInTheGrid.ObjectClass == SqlObjClass.Database_ExtendedProperty)
        {
            itemsList.Add(new DXMenuItem("Edit filter for Database extended properties", 
                EditFilter,
                ImageHelper.Instance[ImageHelper.Png16.FILTER_EDIT]) { BeginGroup = true });
            return;
        }

        itemsList.Add(new DXMenuItem(
                    String.Format(GuiMsg.EditFilterFor,
                        SqlHelper.SqlObjClassFullName(CurrentCatalogObjectInTheGrid.ObjectClass)),
                    EditFilter,
                    ImageHelper.Instance[ImageHelper.Png16.FILTER_EDIT]) { BeginGroup = true });
    }

    /// <summary>
    /// Applies selected item view.
    /// </summary>
    /// <param name="sender">Current instance.</param>
    /// <param name="e">Event arguments.</param>
    private void GroupBy(object sender, EventArgs e)
    {
        var item = sender as DXMenuCheckItem;
        if (item == null)
            return;

        if (item.Caption == GuiMsg.GroupByDifferenceType)
            m_groupView = GroupView.ByDifferenceType;
        else if (item.Caption == GuiMsg.GroupByObjectType)
            m_groupView = GroupView.ByObjectType;
        else if (item.Caption == GuiMsg.NoGrouping)
            m_groupView = GroupView.NoGrouping;

        GroupBy(m_groupView);
        OnUpdateGrouping?.Invoke(m_groupView);
    }

    #endregion Methods

    private Dictionary<string, int> m_groupOrder = new Dictionary<string, int>();
    #region Events

    /// <summary>
    /// Raises when certain form is loaded. Fires OnViewMode changed event.
    /// </summary>
    /// <param name="e">Event arguments.</param>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        if (DesignMode)
            return;

        m_groupOrder.Add("Different", 0);
        m_groupOrder.Add("Missing", 1);
        m_groupOrder.Add("Added", 2);
        m_groupOrder.Add("Equal", 3);

        OnViewModeChanged();

        GroupBy(GroupView.ByDifferenceType);
    }

    private void GvCentered_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
    {
        if (m_groupOrder.ContainsKey(e.Value1.ToString()) && m_groupOrder.ContainsKey(e.Value2.ToString()))
        {
            e.Result = m_groupOrder[e.Value1.ToString()].CompareTo(m_groupOrder[e.Value2.ToString()]);
            e.Handled = true;
        }
    }

    private void GvCentered_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
    {
        if (e.Column?.FieldName == gcCenteredChecked.FieldName)
        {
            e.Info.InnerElements.Clear();
            e.Painter.DrawObject(e.Info);
            bool? state = true;
            if(CountChecked == CountObjectsForCheck)
            {
                state = true;
            }
            else if (CountChecked > 0)
            {
                state = null;
            }
            else
            {
                state = false;
            }
            DrawCheckBox(e.Graphics, e.Bounds, state, true);
            e.Handled = true;
        }
    }

    private void RiCheckEdit_EditValueChanged(object sender, EventArgs e)
    {
        gridControl.MainView.PostEditor();
    }
    
    private void gridViewCellValueChanged(object sender, CellValueChangedEventArgs e)
    {
        if (e.Column?.FieldName == gcCenteredChecked.FieldName)
        {
            if (this.CellValueChanged != null)
            {
                CellValueChanged();
                RefreshRows();
            }
        }
    }

    private void gridViewMouseDown(object sender, MouseEventArgs e)
    {
        GridView gridView = sender as GridView;

        GridHitInfo info = gridView.CalcHitInfo(e.Location);
        
        if (info.Column?.FieldName == gcCenteredChecked.FieldName && info.RowHandle >= 0)
        {
            GridRowObjectBase gridRowObject =
            gridView.GetRow(info.RowHandle) as GridRowObjectBase;
            if (gridRowObject != null && gridRowObject.HideCheck)
            {
                gridView.FocusedRowHandle = info.RowHandle;
                DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            }
        }

        if (info.InColumn)
        {
            if (info.Column == gcCenteredChecked || info.Column == gcLeftChecked)
            {
                int indicatorWidth= ((GridViewInfo)gridView.GetViewInfo()).ViewRects.IndicatorWidth;
                if (m_checkBoxBounds.Contains(new System.Drawing.Point(e.Location.X+indicatorWidth, e.Location.Y)))
                {
                    if (CountChecked == CountObjectsForCheck)
                    {
                        this.SetCheckState(false, false);
                    } else
                    {
                        this.SetCheckState(true, false);
                    }
                }
            }
        }

        if (info.InRow && gridView.IsGroupRow(info.RowHandle) &&
            e.Button == MouseButtons.Left && info.HitTest != GridHitTest.RowGroupButton)
        {
            GridViewInfo gridViewInfo = gridView.GetViewInfo() as GridViewInfo;
            GridGroupRowInfo gri = gridViewInfo?.GetGridRowInfo(info.RowHandle) as GridGroupRowInfo;
            string groupKey = gri.GroupValueText;
            if (m_groupCheckboxes.Keys.Contains(groupKey))
            {
                if (m_groupCheckboxes[groupKey].Contains(e.Location))
                {
                    switch (GuiOptions.Instance.CurrentGroupView)
                    {
                        case GroupView.ByDifferenceType:                            

                            bool newCheck = !(GetCheckStateByStatus(groupKey) == true);

                            switch (groupKey)
                            {
                                case "Different":
                                    CheckDifferent(newCheck);
                                    break;
                                case "Missing":
                                    CheckMissing(newCheck);
                                    break;
                                case "Added":
                                    CheckAdditional(newCheck);
                                    break;
                            }

                            gridView.InvalidateRow(info.RowHandle);

                            return;
                        default:
                            SqlObjClass type = SqlHelper.SqlObjClassFromString(groupKey);
                            bool newCheckByObjType = !(GetCheckStateByObjType(type) == true);
                            CheckObjectsByObjType(newCheckByObjType, type);
                            gridView.InvalidateRow(info.RowHandle);
                            return;
                    }
                }
            }
        }
    }

    public void CheckObjectsByObjType(bool check, SqlObjClass type)
    {
        foreach (IStructureCollection c in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
        {
            foreach (CatalogObject o in c.AsICollection)
                if (o.Compared && o.DiffCode != DiffCodes.Equal && c.CheckFilter(o) && o.ObjectClass == type)
                    o.CheckedForSynchronize = check;
        }
        CellValueChanged();
        RefreshRows();
    }

    private bool? GetCheckStateByStatus(string status)
    {
        int totalByStatus = this.AllRows.Where(x => x.Status.Equals(status)).Count();
        int checkedByStatus = this.AllRows.Where(x => x.Status.Equals(status) && x.Checked).Count();

        if (totalByStatus == checkedByStatus) return true;
        if (checkedByStatus == 0) return false;

        return null;
    }
    
    private bool? GetCheckStateByObjType(SqlObjClass type)
    {
        int totalInType = this.AllRows.Where(x => x.ObjectType.Equals(SqlHelper.SqlObjClassFullName(type)) && x.Status != "Equal").Count();
        int checkedInType = this.AllRows.Where(x => x.ObjectType.Equals(SqlHelper.SqlObjClassFullName(type)) && x.Checked && x.Status != "Equal").Count();

        if (totalInType == checkedInType) return true;
        if (checkedInType == 0) return false;

        return null;
    }

    private void DrawGroupRow(RowObjectCustomDrawEventArgs e, bool? ch)
    {
        e.Appearance.FillRectangle(e.Cache, e.Bounds);
        GridGroupRowInfo info = e.Info as GridGroupRowInfo;
        Rectangle r = info.DataBounds;
        bool hasFocus = info != null && (info.RowState & GridRowCellState.Focused) == GridRowCellState.Focused 
            && info.ViewInfo.View.FocusRectStyle != DrawFocusRectStyle.None;
        if (hasFocus) e.Cache.Paint.DrawFocusRectangle(e.Graphics, r, info.Appearance.ForeColor, info.Appearance.BackColor);
        r = this.GetGroupClientBounds(e.Info);
        if (!info.ButtonBounds.IsEmpty)
        {
            info.ViewInfo.Painter.ElementsPainter.OpenCloseButton.DrawObject(
                new OpenCloseButtonInfoArgs(e.Cache, info.ButtonBounds, info.GroupExpanded, info.AppearanceGroupButton,
                    ObjectState.Normal));
            r.X = info.ButtonBounds.Right + 5;
            r.Width = info.Bounds.Right - r.X;
        }
        Rectangle rectCheck = info.ButtonBounds;
        rectCheck.X = info.ButtonBounds.Right + 5;
        string key = info.GroupValueText;
        if(!m_groupCheckboxes.Keys.Contains(key))
        {
            m_groupCheckboxes.Add(key, rectCheck);
        }
        else
        {
            m_groupCheckboxes[key] = rectCheck;
        }
        DrawCheckBox(e.Graphics, rectCheck, ch, false);
        info.CreateEditorInfo(r, info.Appearance.GetForeColor());
        Rectangle rectEditor = info.EditorInfo.Bounds;
        rectEditor.X = rectCheck.Right + 5;
        info.EditorInfo.Bounds = rectEditor;
        ObjectPainter.DrawObject(e.Cache, info.CreatePainter(), info.EditorInfo);
        e.Handled = true;
    }

    public virtual Rectangle GetGroupClientBounds(ObjectInfoArgs e)
    {
        GridGroupRowInfo info = e as GridGroupRowInfo;
        Rectangle bounds = Rectangle.Inflate(info.DataBounds, -1, -1);
        if (info.ViewInfo.ShowGroupButtons) return bounds;
        bounds.X += 2;
        bounds.Width -= 2;
        return bounds;
    }

    private void gridViewCustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
    {
        GridView gridView = sender as GridView;
        GridGroupRowInfo gri = e.Info as GridGroupRowInfo;

        if (gridView == null || gri == null)
            return;

        // difference view
        if (gri.Column.FieldName == gcLeftStatus.FieldName)
        {
            object groupValue = gridView.GetGroupRowValue(gri.RowHandle);

            int itemsCount = gridView.GetChildRowCount(gri.RowHandle);

            if (groupValue.Equals("Different"))
            {
                gri.GroupText = string.Format("[#image]{0} object{1} {2} different",
                    itemsCount, (itemsCount > 1) ? "s" : "", (itemsCount > 1) ? "are" : "is");
                DrawGroupRow(e, GetCheckStateByStatus("Different"));
            }
            else if (groupValue.Equals("Missing"))
            {
                gri.GroupText = string.Format("[#image]{0} object{1} that exist{2} in {3} only",
                    itemsCount, (itemsCount > 1) ? "s" : "", (itemsCount > 1) ? "" : "s",
                    Commons.CurrentProject.Master2Target ? m_dataSource1 : m_dataSource2);
                DrawGroupRow(e, GetCheckStateByStatus("Missing"));
            }
            else if (groupValue.Equals("Added"))
            {
                gri.GroupText = string.Format("[#image]{0} object{1} that exist{2} in {3} only",
                    itemsCount, (itemsCount > 1) ? "s" : "", (itemsCount > 1) ? "" : "s",
                    Commons.CurrentProject.Master2Target ? m_dataSource2 : m_dataSource1);                
                DrawGroupRow(e, GetCheckStateByStatus("Added"));
            }
            else if (groupValue.Equals("Equal"))
            {
                gri.GroupText = string.Format("[#image]{0} object{1} {2} equal",
                    itemsCount, (itemsCount > 1) ? "s" : "", (itemsCount > 1) ? "are" : "is");
            }
            return;
        }

        // ObjectType view
        if (gri.Column.FieldName == gcLeftObjectType.FieldName)
        {
            foreach (SqlObjClass type in Enum.GetValues(typeof(SqlObjClass)))
            {
                object groupValue = gridView.GetGroupRowValue(gri.RowHandle);


                var condition =
                        this.AllRows.Where(x => x.ObjectType == SqlHelper.SqlObjClassFullName(type) && x.Status != "Equal")
                            .Count() > 0;

                var itemsCount = gridView.GetChildRowCount(gri.RowHandle);
                
                if (groupValue.Equals(SqlHelper.SqlObjClassFullName(type)) && condition)
                {
                    gri.GroupText = string.Format("[#image]{0} {1}{2}",
                        itemsCount,
                        gri.GroupValueText,
                        (itemsCount > 1) ? "s" : "");

                    DrawGroupRow(e, GetCheckStateByObjType(type));
                }
                else
                    gri.GroupText = string.Format("[#image]{0} {1}{2}",
                        itemsCount,
                        gri.GroupValueText,
                        (itemsCount > 1) ? "s" : "");

            }

            return;
        }

        // for all view that doesn't have customdraw
        gri.GroupText = string.Format("[#image]{0} {1}(s)",
            gridView.GetChildRowCount(gri.RowHandle), gri.GroupValueText);
    }

    private void gridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
        TextEditViewInfo textArgs = (e.Cell as GridCellInfo).ViewInfo as TextEditViewInfo;
        GridView gridView = sender as GridView;

        if (textArgs != null && gridView != null)
        {
            if (e.Column == gcCenteredObjectType || e.Column == gcLeftObjectType)
            {
                GridRowObjectBase row = gridView.GetRow(e.RowHandle) as GridRowObjectBase;
                if (row != null)
                    textArgs.ContextImage = row.ObjectTypeImage;
            }
            else if (e.Column == gcCenteredStatus || e.Column == gcLeftStatus)
            {
                GridRowObjectBase row = gridView.GetRow(e.RowHandle) as GridRowObjectBase;
                if (row != null)
                    textArgs.ContextImage = row.StatusImage;
            }

            return;
        }

        if (e.Column == gcCenteredChecked || e.Column == gcLeftChecked)
        {
            GridRowObjectBase row = gridView.GetRow(e.RowHandle) as GridRowObjectBase;
            if (row != null && row.HideCheck)
            {
                e.Handled = true;
            }
        }
    }

    #region Grid Events
    
    #region Button Click Events

    private void btnExpand_Click(object sender, EventArgs e)
    {
        Expand();
    }

    private void btnCollapse_Click(object sender, EventArgs e)
    {
        Collapse();
    }

    private void btnCheckAll_Click(object sender, EventArgs e)
    {
        CheckAllObjects(true);
    }

    private void btnUncheckAll_Click(object sender, EventArgs e)
    {
        CheckAllObjects(false);
    }

    private void btnCheckSelected_Click(object sender, EventArgs e)
    {
        CheckSelectedRows();
    }

    private void btnUncheckSelected_Click(object sender, EventArgs e)
    {
        UncheckSelectedRows();
    }

    private void btnRefresh_Click(object sender, EventArgs e)
    {
        MainForm.Instance.DoRefresh(false);
    }

    private void btnSync_Click(object sender, EventArgs e)
    {
        MainForm.Instance.DoSynchronizeStart();
    }

    private void btnEditProject_Click(object sender, EventArgs e)
    {
        MainForm.Instance.DoProjectEdit();
    }

    private void btnScriptMaster_Click(object sender, EventArgs e)
    {
        MainForm.Instance.DoProcScript(true);
    }

    private void btnScriptTarget_Click(object sender, EventArgs e)
    {
        MainForm.Instance.DoProcScript(false);
    }

    private void btnSelectAll_Click(object sender, EventArgs e)
    {
        SelectAll();
    }

    #endregion Button Click Events

    private void gridView_FocusedRowObjectChanged(object sender,
        FocusedRowObjectChangedEventArgs e)
    {
        OnSelectionChanged();
    }

    /// <summary>
    /// Raises before a popup menu is shown in a grid container.Used to prevent the menu from being shown and to introduce any required changes to its content.
    /// Occurs before a popup menu is shown in a grid container.Used to prevent the menu from being shown and to introduce any required changes to its content.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Menu showing event arguments.</param>
    private void gridView_PopupMenuShowing(object sender,
        PopupMenuShowingEventArgs e)
    {
        PrepareRightClickMenu(sender, e);
    }

    /// <summary>
    /// Prepares right click menu.
    /// </summary>
    /// <param name="sender">Current instance.</param>
    /// <param name="e">Event arguments.</param>
    private void PrepareRightClickMenu(object sender,
        PopupMenuShowingEventArgs e)
    {
        GridView gridView = sender as GridView;

        if (gridView == null)
            return;

        if (gridView.RowCount == 0)
            return;

        if (e.HitInfo.InRow)
        {
            gridView.FocusedRowHandle = e.HitInfo.RowHandle;
            if (e.Menu != null)
            {
                
                PrepareDatabasesGridMenuItems(gridView).ForEach(x => { (e.Menu as DXSubMenuItem).Items.Add(x); });
            }
            else
            {
                e.Menu = new GridViewMenu(gridView);
                PrepareDatabasesGridMenuItems(gridView).ForEach(x => { (e.Menu as DXSubMenuItem).Items.Add(x); });
            }
        }
    }

    /// <summary>
    /// Mouse double click grid event.
    /// </summary>
    /// <param name="sender">Current instance</param>
    /// <param name="e">MouseEventArgs.</param>
    private void gexMain_MouseDoubleClick(object sender, MouseEventArgs e)
    {
       if (e.Button != MouseButtons.Left)
            return;

        GridHitInfo hittest = GridView.CalcHitInfo(e.Location);

        if (hittest.InRow && !hittest.InGroupRow)
        {
            ShowDifferenceViewer(null, null);
        }
    }


    public void ShowHideFindPanel(bool isChecked)
    {
        if (isChecked)
        {
            GridView.ShowFindPanel();
            Telemetry.Instance.FeatureChange(strings.TelemetryCategoryMainForm,
                "Find_panel",
                "Hidden",
                "Shown");
        }
        else
        {
            GridView.HideFindPanel();
            m_findPanelText = String.Empty;
            Telemetry.Instance.FeatureChange(strings.TelemetryCategoryMainForm,
                "Find_panel",
                "Shown",
                "Hidden");
        }


        GridView.OptionsFind.AlwaysVisible = isChecked;
        m_isFindPanelChecked = isChecked;
        GridView.FindFilterText = m_findPanelText;
    }
    #endregion

    #endregion Events

    #endregion Masters & Privates
    #endregion Methods
    #endregion

    #region UI Methods

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();

        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gvCentered = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCenteredObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredSourceSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredSourceObject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredStatusImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredDestinationObject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredDestinationSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCenteredFilterMatched = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gvLeftAligned = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcLeftChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLeftCheckedCheckStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLeftObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLeftSourceObject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLeftDestinationName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLeftSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLeftStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLeftFilterMatched = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCentered)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLeftAligned)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gridControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.MainView = this.gvCentered;
            this.gridControl.Margin = new System.Windows.Forms.Padding(2);
            this.gridControl.Name = "gridControl";
            this.gridControl.Size = new System.Drawing.Size(943, 284);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCentered,
            this.gvLeftAligned});
            this.gridControl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gexMain_MouseDoubleClick);
            // 
            // gvCentered
            // 
            this.gvCentered.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCenteredObjectType,
            this.gcCenteredSourceSchema,
            this.gcCenteredSourceObject,
            this.gcCenteredChecked,
            this.gcCenteredStatusImage,
            this.gcCenteredDestinationObject,
            this.gcCenteredDestinationSchema,
            this.gcCenteredStatus,
            this.gcCenteredFilterMatched});
            this.gvCentered.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvCentered.GridControl = this.gridControl;
            this.gvCentered.GroupFormat = " [#image]{1}";
            this.gvCentered.Name = "gvCentered";
            this.gvCentered.OptionsBehavior.AutoExpandAllGroups = true;
            this.gvCentered.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvCentered.OptionsLayout.Columns.StoreLayout = true;
            this.gvCentered.OptionsMenu.EnableGroupRowMenu = true;
            this.gvCentered.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            this.gvCentered.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvCentered.OptionsSelection.MultiSelect = true;
            this.gvCentered.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
            this.gvCentered.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            this.gvCentered.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvCentered.OptionsView.ShowGroupPanel = false;
            this.gvCentered.OptionsView.ShowIndicator = false;
            this.gvCentered.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView_PopupMenuShowing);
            this.gvCentered.FocusedRowObjectChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler(this.gridView_FocusedRowObjectChanged);
            // 
            // gcCenteredObjectType
            // 
            this.gcCenteredObjectType.AppearanceCell.Options.UseTextOptions = true;
            this.gcCenteredObjectType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gcCenteredObjectType.Caption = "Object type";
            this.gcCenteredObjectType.FieldName = "ObjectType";
            this.gcCenteredObjectType.ImageOptions.Alignment = System.Drawing.StringAlignment.Far;
            this.gcCenteredObjectType.Name = "gcCenteredObjectType";
            this.gcCenteredObjectType.OptionsColumn.AllowEdit = false;
            this.gcCenteredObjectType.Visible = true;
            this.gcCenteredObjectType.VisibleIndex = 0;
            this.gcCenteredObjectType.Width = 288;
            // 
            // gcCenteredSourceSchema
            // 
            this.gcCenteredSourceSchema.AppearanceCell.Options.UseTextOptions = true;
            this.gcCenteredSourceSchema.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gcCenteredSourceSchema.Caption = "Source schema";
            this.gcCenteredSourceSchema.FieldName = "SourceSchema";
            this.gcCenteredSourceSchema.Name = "gcCenteredSourceSchema";
            this.gcCenteredSourceSchema.OptionsColumn.AllowEdit = false;
            this.gcCenteredSourceSchema.Visible = true;
            this.gcCenteredSourceSchema.VisibleIndex = 1;
            this.gcCenteredSourceSchema.Width = 107;
            // 
            // gcCenteredSourceObject
            // 
            this.gcCenteredSourceObject.AppearanceCell.Options.UseTextOptions = true;
            this.gcCenteredSourceObject.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gcCenteredSourceObject.Caption = "Source object";
            this.gcCenteredSourceObject.FieldName = "SourceObject";
            this.gcCenteredSourceObject.Name = "gcCenteredSourceObject";
            this.gcCenteredSourceObject.OptionsColumn.AllowEdit = false;
            this.gcCenteredSourceObject.Visible = true;
            this.gcCenteredSourceObject.VisibleIndex = 2;
            this.gcCenteredSourceObject.Width = 107;
            // 
            // gcCenteredChecked
            // 
            this.gcCenteredChecked.Caption = " ";
            this.gcCenteredChecked.FieldName = "Checked";
            this.gcCenteredChecked.Name = "gcCenteredChecked";
            this.gcCenteredChecked.OptionsColumn.AllowSize = false;
            this.gcCenteredChecked.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcCenteredChecked.OptionsColumn.FixedWidth = true;
            this.gcCenteredChecked.OptionsColumn.ShowCaption = false;
            this.gcCenteredChecked.OptionsFilter.AllowFilter = false;
            this.gcCenteredChecked.Visible = true;
            this.gcCenteredChecked.VisibleIndex = 3;
            this.gcCenteredChecked.Width = 40;
            // 
            // gcCenteredStatusImage
            // 
            this.gcCenteredStatusImage.Caption = " ";
            this.gcCenteredStatusImage.FieldName = "ActionTypeImage";
            this.gcCenteredStatusImage.Name = "gcCenteredStatusImage";
            this.gcCenteredStatusImage.OptionsColumn.AllowEdit = false;
            this.gcCenteredStatusImage.OptionsColumn.AllowFocus = false;
            this.gcCenteredStatusImage.OptionsColumn.AllowSize = false;
            this.gcCenteredStatusImage.OptionsColumn.FixedWidth = true;
            this.gcCenteredStatusImage.OptionsColumn.ReadOnly = true;
            this.gcCenteredStatusImage.OptionsColumn.ShowCaption = false;
            this.gcCenteredStatusImage.OptionsColumn.TabStop = false;
            this.gcCenteredStatusImage.OptionsFilter.AllowFilter = false;
            this.gcCenteredStatusImage.Visible = true;
            this.gcCenteredStatusImage.VisibleIndex = 4;
            this.gcCenteredStatusImage.Width = 30;
            // 
            // gcCenteredDestinationObject
            // 
            this.gcCenteredDestinationObject.Caption = "Destination object";
            this.gcCenteredDestinationObject.FieldName = "DestinationObject";
            this.gcCenteredDestinationObject.Name = "gcCenteredDestinationObject";
            this.gcCenteredDestinationObject.OptionsColumn.AllowEdit = false;
            this.gcCenteredDestinationObject.Visible = true;
            this.gcCenteredDestinationObject.VisibleIndex = 5;
            this.gcCenteredDestinationObject.Width = 121;
            // 
            // gcCenteredDestinationSchema
            // 
            this.gcCenteredDestinationSchema.Caption = "Destination schema";
            this.gcCenteredDestinationSchema.FieldName = "DestinationSchema";
            this.gcCenteredDestinationSchema.Name = "gcCenteredDestinationSchema";
            this.gcCenteredDestinationSchema.OptionsColumn.AllowEdit = false;
            this.gcCenteredDestinationSchema.Visible = true;
            this.gcCenteredDestinationSchema.VisibleIndex = 6;
            this.gcCenteredDestinationSchema.Width = 121;
            // 
            // gcCenteredStatus
            // 
            this.gcCenteredStatus.Caption = "Status";
            this.gcCenteredStatus.FieldName = "Status";
            this.gcCenteredStatus.Name = "gcCenteredStatus";
            this.gcCenteredStatus.OptionsColumn.AllowEdit = false;
            this.gcCenteredStatus.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.gcCenteredStatus.Visible = true;
            this.gcCenteredStatus.VisibleIndex = 7;
            this.gcCenteredStatus.Width = 127;
            // 
            // gcCenteredFilterMatched
            // 
            this.gcCenteredFilterMatched.Caption = "FilterMatched";
            this.gcCenteredFilterMatched.FieldName = "FilterMatched";
            this.gcCenteredFilterMatched.Name = "gcCenteredFilterMatched";
            this.gcCenteredFilterMatched.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gvLeftAligned
            // 
            this.gvLeftAligned.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcLeftChecked,
            this.gcLeftCheckedCheckStatus,
            this.gcLeftObjectType,
            this.gcLeftSourceObject,
            this.gcLeftDestinationName,
            this.gcLeftSchema,
            this.gcLeftStatus,
            this.gcLeftFilterMatched});
            this.gvLeftAligned.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvLeftAligned.GridControl = this.gridControl;
            this.gvLeftAligned.GroupFormat = "[#image]{1}";
            this.gvLeftAligned.Name = "gvLeftAligned";
            this.gvLeftAligned.OptionsBehavior.AutoExpandAllGroups = true;
            this.gvLeftAligned.OptionsLayout.Columns.StoreLayout = true;
            this.gvLeftAligned.OptionsMenu.EnableGroupRowMenu = true;
            this.gvLeftAligned.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvLeftAligned.OptionsSelection.MultiSelect = true;
            this.gvLeftAligned.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvLeftAligned.OptionsView.ShowGroupPanel = false;
            this.gvLeftAligned.OptionsView.ShowIndicator = false;
            this.gvLeftAligned.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView_PopupMenuShowing);
            this.gvLeftAligned.FocusedRowObjectChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler(this.gridView_FocusedRowObjectChanged);
            // 
            // gcLeftChecked
            // 
            this.gcLeftChecked.FieldName = "Checked";
            this.gcLeftChecked.Name = "gcLeftChecked";
            this.gcLeftChecked.OptionsColumn.AllowMove = false;
            this.gcLeftChecked.OptionsColumn.AllowSize = false;
            this.gcLeftChecked.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcLeftChecked.OptionsColumn.FixedWidth = true;
            this.gcLeftChecked.OptionsColumn.ShowCaption = false;
            this.gcLeftChecked.Visible = true;
            this.gcLeftChecked.VisibleIndex = 0;
            this.gcLeftChecked.Width = 40;
            // 
            // gcLeftCheckedCheckStatus
            // 
            this.gcLeftCheckedCheckStatus.Caption = " ";
            this.gcLeftCheckedCheckStatus.FieldName = "ActionTypeImage";
            this.gcLeftCheckedCheckStatus.Name = "gcLeftCheckedCheckStatus";
            this.gcLeftCheckedCheckStatus.OptionsColumn.AllowEdit = false;
            this.gcLeftCheckedCheckStatus.OptionsColumn.AllowFocus = false;
            this.gcLeftCheckedCheckStatus.OptionsColumn.AllowMove = false;
            this.gcLeftCheckedCheckStatus.OptionsColumn.AllowSize = false;
            this.gcLeftCheckedCheckStatus.OptionsColumn.FixedWidth = true;
            this.gcLeftCheckedCheckStatus.OptionsColumn.ShowCaption = false;
            this.gcLeftCheckedCheckStatus.OptionsColumn.TabStop = false;
            this.gcLeftCheckedCheckStatus.Visible = true;
            this.gcLeftCheckedCheckStatus.VisibleIndex = 1;
            this.gcLeftCheckedCheckStatus.Width = 30;
            // 
            // gcLeftObjectType
            // 
            this.gcLeftObjectType.Caption = "Object type";
            this.gcLeftObjectType.FieldName = "ObjectType";
            this.gcLeftObjectType.Name = "gcLeftObjectType";
            this.gcLeftObjectType.OptionsColumn.AllowEdit = false;
            this.gcLeftObjectType.OptionsColumn.AllowMove = false;
            this.gcLeftObjectType.Visible = true;
            this.gcLeftObjectType.VisibleIndex = 2;
            this.gcLeftObjectType.Width = 150;
            // 
            // gcLeftSourceObject
            // 
            this.gcLeftSourceObject.Caption = "Source object";
            this.gcLeftSourceObject.FieldName = "SourceObject";
            this.gcLeftSourceObject.Name = "gcLeftSourceObject";
            this.gcLeftSourceObject.OptionsColumn.AllowEdit = false;
            this.gcLeftSourceObject.OptionsColumn.AllowMove = false;
            this.gcLeftSourceObject.Visible = true;
            this.gcLeftSourceObject.VisibleIndex = 3;
            this.gcLeftSourceObject.Width = 150;
            // 
            // gcLeftDestinationName
            // 
            this.gcLeftDestinationName.Caption = "Destination name";
            this.gcLeftDestinationName.FieldName = "DestinationObject";
            this.gcLeftDestinationName.Name = "gcLeftDestinationName";
            this.gcLeftDestinationName.OptionsColumn.AllowEdit = false;
            this.gcLeftDestinationName.OptionsColumn.AllowMove = false;
            this.gcLeftDestinationName.Visible = true;
            this.gcLeftDestinationName.VisibleIndex = 4;
            this.gcLeftDestinationName.Width = 150;
            // 
            // gcLeftSchema
            // 
            this.gcLeftSchema.Caption = "Schema";
            this.gcLeftSchema.FieldName = "Schema";
            this.gcLeftSchema.Name = "gcLeftSchema";
            this.gcLeftSchema.OptionsColumn.AllowEdit = false;
            this.gcLeftSchema.OptionsColumn.AllowMove = false;
            this.gcLeftSchema.Visible = true;
            this.gcLeftSchema.VisibleIndex = 5;
            this.gcLeftSchema.Width = 150;
            // 
            // gcLeftStatus
            // 
            this.gcLeftStatus.Caption = "Status";
            this.gcLeftStatus.FieldName = "Status";
            this.gcLeftStatus.Name = "gcLeftStatus";
            this.gcLeftStatus.OptionsColumn.AllowEdit = false;
            this.gcLeftStatus.OptionsColumn.AllowMove = false;
            this.gcLeftStatus.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.gcLeftStatus.Visible = true;
            this.gcLeftStatus.VisibleIndex = 6;
            this.gcLeftStatus.Width = 150;
            // 
            // gcLeftFilterMatched
            // 
            this.gcLeftFilterMatched.Caption = "FilterMatched";
            this.gcLeftFilterMatched.FieldName = "FilterMatched";
            this.gcLeftFilterMatched.Name = "gcLeftFilterMatched";
            this.gcLeftFilterMatched.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // AxDiffGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.gridControl);
            this.Name = "AxDiffGrid";
            this.Size = new System.Drawing.Size(943, 284);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCentered)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLeftAligned)).EndInit();
            this.ResumeLayout(false);

    }
    #endregion
    /// <summary>
    /// Action performed on a catalog object.
    /// </summary>
    public delegate void MainGridAction(CatalogObject obj);

    /// <summary>
    /// Container for basic grid controls -> GridView.
    /// </summary>
    private GridControl gridControl;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    /// <summary>
    /// Grid view with centered layout.
    /// </summary>
    private GridView gvCentered;
    private GridColumn gcCenteredObjectType;
    private GridColumn gcCenteredSourceSchema;
    private GridColumn gcCenteredSourceObject;
    private GridColumn gcCenteredChecked;
    private GridColumn gcCenteredDestinationObject;
    private GridColumn gcCenteredDestinationSchema;
    private GridColumn gcCenteredStatus;
    private GridView gvLeftAligned;
    private GridColumn gcLeftChecked;
    private GridColumn gcLeftObjectType;
    private GridColumn gcLeftSourceObject;
    private GridColumn gcLeftDestinationName;
    private GridColumn gcLeftSchema;
    private GridColumn gcLeftStatus;
    private GridColumn gcCenteredFilterMatched;
    private GridColumn gcLeftFilterMatched;
    private GridColumn gcCenteredStatusImage;
    private GridColumn gcLeftCheckedCheckStatus;

    #endregion
}
}
