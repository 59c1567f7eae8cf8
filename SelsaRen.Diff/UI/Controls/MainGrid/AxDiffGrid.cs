/*
 * Wraps a DevExpress grid that shows compared catalog objects in one of two layouts, gvCentered or
 * gvLeftAligned, and whichever is the main view is what the GridView property returns. Fill binds
 * the row list, and the constructor and AttachGridEvents give both views the same editors and
 * handlers so they behave alike. Check states are kept on the row objects or, for bulk operations,
 * on the catalog objects of Commons.CurrentProject. Each change raises CellValueChanged and
 * repaints rows and the tri-state header check box. Grouping, expanded groups, view mode and
 * find-panel text are stored in GuiOptions.Instance and reapplied after each rebind, regrouping or
 * view switch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Helper;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using SqlObjClass = SelsaRen.Common.Scripting.SqlObjClass;
using SelsaRen.Common.UI;

namespace SelsaRen.Diff.UI.Controls.MainGrid
{
    public partial class AxDiffGrid : UserControl
    {
        /// <summary>
        /// Display name of the first compared data source, cached by Fill through GetDatasourceName
        /// and used in the "exist in ... only" group captions.
        /// </summary>
        private string m_dataSource1 = String.Empty;
        /// <summary>
        /// Display name of the second compared data source, filled and used the same way as
        /// m_dataSource1.
        /// </summary>
        private string m_dataSource2 = String.Empty;
        /// <summary>
        /// Exposed through ArrayStructs and Count; Fill binds the grid to the datasource's own row
        /// list, so this list is not changed by Fill.
        /// </summary>
        private readonly BindingList<CatalogObject> r_alStructs = new BindingList<CatalogObject>();

        /// <summary>
        /// One check-box editor is shared by both check columns, so the single EditValueChanged
        /// subscription in AttachGridEvents serves both views, and DrawCheckBox borrows its painter
        /// for the header box.
        /// </summary>
        RepositoryItemCheckEdit m_riCheckEdit = new RepositoryItemCheckEdit(); 
        /// <summary>
        /// Raised after the user picks a grouping from the context menu, with the new GroupView.
        /// </summary>
        internal event UpdateGrouping OnUpdateGrouping;


        /// <summary>
        /// Maps status group values to their sort rank (Different 0, Missing 1, Added 2, Equal 3);
        /// it is filled in OnLoad and read by GvCentered_CustomColumnSort.
        /// </summary>
        private Dictionary<string, int> m_groupOrder = new Dictionary<string, int>();

        /// <summary>
        /// Grouping last chosen through GroupBy; it decides which item of the group-by submenu is
        /// shown as checked.
        /// </summary>
        private GroupView m_groupView;

        internal delegate void UpdateGrouping(GroupView groupView);

        /// <summary>
        /// Remembers whether the find panel is on, so SetView can show or hide it again on the
        /// newly active view.
        /// </summary>
        private bool m_isFindPanelChecked;
        /// <summary>
        /// Find text carried across a view switch: SetView saves it from the old view and
        /// ShowHideFindPanel writes it into the new one.
        /// </summary>
        private string m_findPanelText = String.Empty;

        public bool m_ignoreCellValueChanged = false;

        /// <summary>
        /// Event fired when the grid selection is changed.
        /// </summary>
        public event MethodInvoker SelectionChanged;

        /// <summary>
        /// Event fired when the check state of the objects is changed.
        /// </summary>
        public event MethodInvoker CellValueChanged;

        /// <summary>
        /// Handler signature for actions on one catalog object, used by OnViewDifferences and
        /// OnEditFilter.
        /// </summary>
        public delegate void MainGridAction(CatalogObject obj);
        public event MainGridAction OnViewDifferences;
        public event MainGridAction OnEditFilter;

        /// <summary>
        /// Bounds of the check box last painted in a column header by DrawCheckBox, used by
        /// gridViewMouseDown to hit-test header clicks.
        /// </summary>
        Rectangle m_checkBoxBounds;

        /// <summary>
        /// Creates a new instance of AxDiffGrid.
        /// </summary>
        public AxDiffGrid()
        {
            // Creates both views and all columns; the editor assignments below need those columns
            // to exist first.
            InitializeComponent();

            // Both check columns use the shared m_riCheckEdit.
            gcCenteredChecked.ColumnEdit = m_riCheckEdit;
            gcLeftChecked.ColumnEdit = m_riCheckEdit;

            // Status cells hold the strings "Added", "Missing", "Different" and "Equal"; each item
            // maps one of these values to its 16-pixel row icon, and one editor serves both status
            // columns.
            RepositoryItemImageComboBox riImageComboBox = new RepositoryItemImageComboBox();
            riImageComboBox.SmallImages = ImageHelper.Instance.ImageList16;
            riImageComboBox.Items.Add(new ImageComboBoxItem("Added", "Added", (int)ImageHelper.Png16.ROW_ADDED));
            riImageComboBox.Items.Add(new ImageComboBoxItem("Missing", "Missing", (int)ImageHelper.Png16.ROW_REMOVED));
            riImageComboBox.Items.Add(new ImageComboBoxItem("Different", "Different", (int)ImageHelper.Png16.ROW_DIFFERENT));
            riImageComboBox.Items.Add(new ImageComboBoxItem("Equal", "Equal", (int)ImageHelper.Png16.ROW_EQUAL));
            gcCenteredStatus.ColumnEdit = riImageComboBox;
            gcLeftStatus.ColumnEdit = riImageComboBox;

            RepositoryItemImageComboBox riObjectTypeImageComboBox = new RepositoryItemImageComboBox();
            riObjectTypeImageComboBox.SmallImages = ImageHelper.Instance.ImageList16;

            // The centered view's type list leaves out None, Queue, TableVariable and any class
            // that StructureCatalog.NeedLoadObjectClass rejects.
            foreach (SqlObjClass objClass in Enum.GetValues(typeof(SqlObjClass)))
            {
                if (objClass != SqlObjClass.None && ((long)objClass != (long)SqlObjClass.Queue && (long)objClass != (long)SqlObjClass.TableVariable && StructureCatalog.NeedLoadObjectClass(objClass)))
                {
                    riObjectTypeImageComboBox.Items.Add(new ImageComboBoxItem(SqlHelper.SqlObjClassFullName(objClass), objClass, GridSource.GetTypeIcon(objClass)));
                }
            }

            riObjectTypeImageComboBox.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            gcCenteredObjectType.ColumnEdit = riObjectTypeImageComboBox;
            gcCenteredObjectType.AppearanceCell.Options.UseTextOptions = true;
            gcCenteredObjectType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

            // A second editor is built for the left-aligned view, and this one lists every
            // SqlObjClass value without filtering.
            riObjectTypeImageComboBox = new RepositoryItemImageComboBox();
            riObjectTypeImageComboBox.SmallImages = ImageHelper.Instance.ImageList16;

            foreach (SqlObjClass objClass in Enum.GetValues(typeof(SqlObjClass)))
            {
                riObjectTypeImageComboBox.Items.Add(new ImageComboBoxItem(SqlHelper.SqlObjClassFullName(objClass), objClass, GridSource.GetTypeIcon(objClass)));
            }

            gcLeftObjectType.ColumnEdit = riObjectTypeImageComboBox;

            // MouseDown opens the editor on the first click; GridView_MouseDown relies on this to
            // toggle a check box in one click.
            gvCentered.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            gvLeftAligned.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;

            // Subscribes both views to the shared handlers, and must run after the editors above
            // are in place.
            AttachGridEvents();
        }

        /// <summary>
        /// Hooks the same handler to both views for each event, so either view behaves the same
        /// once it becomes the main view; each view receives two MouseDown handlers,
        /// gridViewMouseDown first and then GridView_MouseDown.
        /// </summary>
        internal void AttachGridEvents()
        {
            // Posts each check-box change at once so the row value and the CellValueChanged path
            // run without waiting for the editor to close.
            m_riCheckEdit.EditValueChanged += RiCheckEdit_EditValueChanged;
            gvCentered.CustomDrawCell += new RowCellCustomDrawEventHandler(gridViewCustomDrawCell);
            gvLeftAligned.CustomDrawCell += new RowCellCustomDrawEventHandler(gridViewCustomDrawCell);
            gvCentered.CustomDrawGroupRow += new RowObjectCustomDrawEventHandler(gridViewCustomDrawGroupRow);
            gvLeftAligned.CustomDrawGroupRow += new RowObjectCustomDrawEventHandler(gridViewCustomDrawGroupRow);
            gvCentered.MouseDown += new MouseEventHandler(gridViewMouseDown);
            gvLeftAligned.MouseDown += new MouseEventHandler(gridViewMouseDown);
            gvCentered.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridViewCellValueChanged);
            gvLeftAligned.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridViewCellValueChanged);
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

        /// <summary>
        /// Removes the view subscriptions made in AttachGridEvents, pairing each view event with
        /// the same handler it was given there.
        /// </summary>
        internal void DetachGridEvents()
        {
            gvCentered.CustomDrawCell -= new RowCellCustomDrawEventHandler(gridViewCustomDrawCell);
            gvLeftAligned.CustomDrawCell -= new RowCellCustomDrawEventHandler(gridViewCustomDrawCell);
            gvCentered.CustomDrawGroupRow -= new RowObjectCustomDrawEventHandler(gridViewCustomDrawGroupRow);
            gvLeftAligned.CustomDrawGroupRow -= new RowObjectCustomDrawEventHandler(gridViewCustomDrawGroupRow);
            gvCentered.MouseDown -= new MouseEventHandler(gridViewMouseDown);
            gvLeftAligned.MouseDown -= new MouseEventHandler(gridViewMouseDown);
            gvCentered.CellValueChanged -= new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridViewCellValueChanged);
            gvLeftAligned.CellValueChanged -= new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridViewCellValueChanged);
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

        private void GvCentered_GroupRowCollapsed(object sender, RowEventArgs e)
        {
            UpdateExpandedState(sender, e.RowHandle, false);
        }

        private void GvCentered_GroupRowExpanded(object sender, RowEventArgs e)
        {
            UpdateExpandedState(sender, e.RowHandle, true);
        }

        /// <summary>
        /// Keeps GuiOptions.Instance.ExpandedGroups in step with the user: expanding adds the
        /// group's value text once, without duplicates, and collapsing removes it, so the other
        /// UpdateExpandedState overload can reopen the same groups after regrouping, a rebind or a
        /// view switch.
        /// </summary>
        private void UpdateExpandedState(object sender, int rowHandle, bool isExpanded)
        {
            GridView gridView = sender as GridView;
            if (gridView == null)
                return;

            // Groups are keyed by the text of their value, such as "Different" or a type name, so
            // a group with the same value in either view counts as the same group.
            string groupRowText = gridView.GetGroupRowValue(rowHandle)?.ToString();

            if (isExpanded)
            {
                if (!GuiOptions.Instance.ExpandedGroups.Contains(groupRowText))
                    GuiOptions.Instance.ExpandedGroups.Add(groupRowText);
            }
            else if (GuiOptions.Instance.ExpandedGroups.Contains(groupRowText))
            {
                GuiOptions.Instance.ExpandedGroups.Remove(groupRowText);
            }
        }

        /// <summary>
        /// Makes one click on a check cell toggle it: the row and column are focused, the editor is
        /// opened, toggled and closed, and the mouse event is marked handled so the grid does not
        /// process the click again.
        /// </summary>
        private void GridView_MouseDown(object sender, MouseEventArgs e)
        {
            GridView gridview = sender as GridView;

            GridHitInfo hitInfo = gridview.CalcHitInfo(e.Location);

            if (hitInfo.InRowCell && hitInfo.Column.RealColumnEdit is RepositoryItemCheckEdit)
            {
                gridview.FocusedColumn = hitInfo.Column;
                gridview.FocusedRowHandle = hitInfo.RowHandle;

                gridview.ShowEditor();

                CheckEdit checkEdit = gridview.ActiveEditor as CheckEdit;
                // The editor may not be a CheckEdit, and then the click is left to the grid.
                if (checkEdit == null) return;

                //Equal rows keep their check state
                if (!IsSelectedObjectEqual(gridview))
                    checkEdit.Toggle();

               // Closing the editor commits the toggled value to the row, which raises the view's
               // CellValueChanged.
               gridview.CloseEditor();

               DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            }
        }

        /// <summary>
        /// Reads HideCheck of the focused row; a missing row counts as not hidden, so the click
        /// still toggles.
        /// </summary>
        private bool IsSelectedObjectEqual(GridView gridview)
        {
            GridRowObject selectedRowObject = gridview.GetRow(gridview.FocusedRowHandle) as GridRowObject;
            return selectedRowObject != null && selectedRowObject.HideCheck;
        }

        /// <summary>
        /// Gets the <see cref="BindingList {CatalogObject}"/> that contains the visible <see cref="CatalogObject"/> in the grid.
        /// </summary>
        public BindingList<CatalogObject> ArrayStructs
        {
            get { return r_alStructs; }
        }

        /// <summary>
        /// Returns the compared object of the focused data row, or null when focus is on a group
        /// row or nowhere, since both have negative handles.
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
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the number of visible objects from the data source.
        /// </summary>
        internal int Count
        {
            // Counts the ArrayStructs list, not the rows bound to the grid.
            get
            {
                return ArrayStructs.Count;
            }
        }

        /// <summary>
        /// Gets the number of checked objects in the active view.
        /// </summary>
        internal int CountChecked
        {
            // Walks every data row of the active view and counts objects that were compared, are
            // checked for synchronization, are not Equal and match the filter; it is called while
            // painting the header, so its cost grows with the row count.
            get
            {
                var count = 0;
                for (int i = 0; i <= GridView.DataRowCount - 1; i++)
                {
                    GridRowObject row = GridView.GetRow(i) as GridRowObject;
                    if (row.Object.Compared && row.Object.CheckedForSynchronize && row.Object.DiffCode != DiffCodes.Equal && row.Object.FilterMatched)
                        count++;
                }
                return count;
            }
        }

        internal int CountObjectsForCheck
        {
            // Counts data rows whose check box is shown (HideCheck false); comparing this with
            // CountChecked gives the header box its state.
            get
            {
                var count = 0;
                for (int i = 0; i <= GridView.DataRowCount - 1; i++)
                {
                    GridRowObject row = GridView.GetRow(i) as GridRowObject;
                    if (row != null && !row.HideCheck)
                        count++;
                }
                return count;
            }
        }

        /// <summary>
        /// Gets the active grid view <see cref="GridView"/>.
        /// </summary>
        internal GridView GridView
        {
            // Follows the main view, so after SetView every member using this property works on
            // the other layout.
            get
            {
                return gridControl.MainView as GridView;
            }
        }

        /// <summary>
        /// The object representing the currently selected object.
        /// </summary>
        internal CatalogObject CurrentCatalogObjectInTheGrid
        {
            // Returns null for group rows, for no focus and for objects that fail the filter, so
            // the context menu offers filter editing only for a visible, filter-matched object.
            get
            {
                if (GridView.FocusedRowHandle >= 0)
                {
                    GridRowObject row = ((GridView) gridControl.MainView).GetRow(GridView.FocusedRowHandle) as GridRowObject;

                    if (row == null)
                        return null;

                    if (row.Object != null && !row.Object.FilterMatched)
                        return null;

                    return row.Object;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Autosize the grid to the size of the longest member.
        /// </summary>
        public void Autosize()
        {
            // Turning off auto width lets BestFitColumns size each column to its content, so the
            // grid may scroll sideways.
            GridView.OptionsView.ColumnAutoWidth = false;
            GridView.BestFitColumns();
        }

      
        /// <summary>
        /// Scale the grid to show all the columns.
        /// </summary>
        public void FitToScreen()
        {
            // With auto width on, BestFitColumns keeps the columns inside the grid's width.
            GridView.OptionsView.ColumnAutoWidth = true;
            GridView.BestFitColumns();
        }

        /// <summary>
        /// Sort the grid by a user-selected column.
        /// </summary>
        public void SortBy()
        {
            SortForm.Show(GridView, this.ParentForm);
        }

        /// <summary>
        /// Routes a check request: when isSelected is true only the selected rows change, otherwise
        /// every object in the project catalog that CheckAllObjects accepts.
        /// </summary>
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

        /// <summary>
        /// Paints a check box with the shared editor's painter into r, where null draws the
        /// indeterminate state; r is stored in m_checkBoxBounds for the later header hit test, and
        /// the GraphicsCache made for the draw is disposed afterwards.
        /// </summary>
        protected void DrawCheckBox(Graphics g, Rectangle r, bool? Checked)
        {
            CheckEditViewInfo info = m_riCheckEdit.CreateViewInfo() as CheckEditViewInfo;
            CheckEditPainter painter = m_riCheckEdit.CreatePainter() as CheckEditPainter;
            info.EditValue = Checked;            
            m_checkBoxBounds = r;
            info.Bounds = r;
            info.CalcViewInfo(g);
            ControlGraphicsInfoArgs args = new ControlGraphicsInfoArgs(info, new GraphicsCache(g), r);
            painter.Draw(args);
            args.Cache.Dispose();
        }

        /// <summary>
        /// Changes between centered and left-aligned grid view.
        /// </summary>
        /// <param name="mode">Grid view setting:
        /// Centered = both data sources are combined in the middle of the grid.
        /// Left-aligned = none of the data displayed in the middle is combined but everything is left-aligned.
        /// </param>
        public void SetView(ViewMode mode)
        {
            // The mode is saved to the options first, and the find text is read while the old view
            // is still the main view.
            GuiOptions.Instance.CurrentViewMode = mode;
            m_findPanelText = GridView.FindFilterText;

            switch (mode)
            {
                case ViewMode.Centered:
                    gridControl.MainView = gvCentered;
                    break;
                case ViewMode.LeftAligned:
                    gridControl.MainView = gvLeftAligned;
                    break;
            }

            // After the swap these steps work on the new view: columns are fitted, the find panel
            // is set again with the saved text, and the remembered expanded groups are reopened.
            UpdateChecked();
            OnViewModeChanged();
            Autosize();
            ShowHideFindPanel(m_isFindPanelChecked);
            UpdateExpandedState(gridControl.MainView as GridView);
        }

        /// <summary>
        /// Group rows have negative handles starting at -1, so the loop steps down from -1 until a
        /// handle is no longer valid and expands each group whose value text was remembered as
        /// expanded.
        /// </summary>
        private void UpdateExpandedState(GridView gridView)
        {
            for (int i = -1; gridView.IsValidRowHandle(i); i--)
            {
                string groupRowText = gridView.GetGroupRowValue(i)?.ToString();
                if (GuiOptions.Instance.ExpandedGroups != null && GuiOptions.Instance.ExpandedGroups.Contains(groupRowText))
                    gridView.ExpandGroupRow(i);
            }
        }

        /// <summary>
        /// Method that checks or unchecks all objects after a specific DiffCode.
        /// 
        /// Parameters:
        /// <param name="check">
        /// Type: bool - True = check objects, False = none is checked.
        /// </param>
        /// <param name="type">
        /// Type: DiffCode -->
        /// Equal = after Equal
        /// Different = after Different
        /// Added = after Added
        /// Missing = after Missing
        /// </param>
        /// </summary>
        public void CheckDifferent(bool check, DiffCodes type)
        {
            // Works on the catalog objects rather than grid rows, so rows hidden by the view's
            // filter are changed too, as long as the collection's CheckFilter accepts them; unlike
            // CheckAllObjects, Equal objects are changed when type is Equal.
            foreach (IStructureCollection col in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
            {
                foreach (CatalogObject obj in col.AsICollection)
                {
                    if (obj.Compared && col.CheckFilter(obj) && obj.DiffCode == type)
                        obj.CheckedForSynchronize = check;
                }
            }

            // Listeners are told first, then RefreshData redraws rows and header from the changed
            // objects.
            CellValueChanged();
            GridView.RefreshData();
        }

        private void OnViewModeChanged()
        {

        }

        private void UpdateChecked()
        {

        }

        /// <summary>
        /// Check or uncheck all objects.
        /// 
        /// Parameters:
        /// True = check all objects
        /// False = uncheck all objects
        /// </summary>
        public void CheckAllObjects(bool check)
        {
            // Checks or unchecks every compared object that passes its collection's CheckFilter,
            // except Equal objects, which keep their state.
            foreach (IStructureCollection col in Commons.CurrentProject.Catalog.CollectionsByObjectClass.Values)
            {
                foreach (CatalogObject obj in col.AsICollection)
                {
                    if (obj.Compared && col.CheckFilter(obj) && obj.DiffCode != DiffCodes.Equal)
                        obj.CheckedForSynchronize = check;                        
                }
            }

            // RefreshRows repaints the rows and the header box, which then shows the new
            // all-checked or none-checked state.
            CellValueChanged();
            RefreshRows();
        }

        /// <summary>
        /// Makes the grid build its views and columns at once, before the control is shown.
        /// </summary>
        public void ForceInitialize()
        {
            gridControl.ForceInitialize();
        }

        internal void ClearFilter()
        {
            // An empty filter string shows every row in both views, including rows whose
            // FilterMatched is false.
            gvCentered.ActiveFilterString = string.Empty;
            gvLeftAligned.ActiveFilterString = string.Empty;
        }

        internal void ApplyFilter()
        {
            // Keeps only rows whose FilterMatched is true; both views are set so a later SetView
            // keeps the same filter.
            gvCentered.ActiveFilterString = "[FilterMatched] = true";
            gvLeftAligned.ActiveFilterString = "[FilterMatched] = true";
        }

        /// <summary>
        /// Setting the source to null first makes the grid drop the old rows before binding the new
        /// list.
        /// </summary>
        internal void Fill(MainGridDatasource datasource)
        {
            gridControl.DataSource = null;
            gridControl.DataSource = datasource.GetRowObjectBindingList();

            // Names are cached here because group-row captions are drawn later without access to
            // the datasource.
            m_dataSource1 = GetDatasourceName(datasource.CP.Database1);
            m_dataSource2 = GetDatasourceName(datasource.CP.Database2);
            Autosize();
            // The new rows come with new group rows, so the remembered expanded groups are
            // reapplied.
            UpdateExpandedState(gridControl.MainView as GridView);
        }

        internal void Clear()
        {
            gridControl.DataSource = null;
        }

        /// <summary>
        /// Builds the caption for a data source by its type, for example a database on server "srv"
        /// named "db1" gives "srv.db1"; a type not listed yields an empty string.
        /// </summary>
        private static string GetDatasourceName(DatabaseMetadataCatalog catalog)
        {
            var serverName = String.Empty;

            switch (catalog.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.Backup:
                    serverName = catalog.DatabaseInfo.DatasourceDisplayName;
                    break;
                case DiffDataSourceType.Database:
                    serverName = ((SelsaRen.Common.Db.IDatabaseInfo)catalog.DatabaseInfo).ServerName + "." + ((SelsaRen.Common.Db.IDatabaseInfo)catalog.DatabaseInfo).DatabaseName;
                    break;
                case DiffDataSourceType.Snapshot:
                    serverName = ((SelsaRen.Common.Db.IDatabaseInfo)catalog.DatabaseInfo).SnapshotFilename;
                    break;
                case DiffDataSourceType.SourceControl:
                    serverName = catalog.DatabaseInfo.DatasourceDisplayName;
                    break;
                case DiffDataSourceType.ScriptFolder:
                    serverName = ((IScriptFolderDatasource)catalog.DatabaseInfo).LocalScriptPath;
                    break;
                default:
                    break;
            }
            return serverName;
        }

        /// <summary>
        /// Expand all groups.
        /// </summary>
        internal void Expand()
        {
            (gridControl.MainView as GridView).ExpandAllGroups();
        }

        /// <summary>
        /// Collapse all groups.
        /// </summary>
        internal void Collapse()
        {
            (gridControl.MainView as GridView).CollapseAllGroups();
        }

        /// <summary>
        /// Marks every selected row checked through CheckUncheckSelectedRows.
        /// </summary>
        public void CheckSelectedRows()
        {
            CheckUncheckSelectedRows(true);
        }

        /// <summary>
        /// Marks every selected row unchecked through CheckUncheckSelectedRows.
        /// </summary>
        public void UncheckSelectedRows()
        {
            CheckUncheckSelectedRows(false);
        }

        /// <summary>
        /// Changes only the rows selected in the active view; handles that yield no GridRowObject
        /// are skipped.
        /// </summary>
        private void CheckUncheckSelectedRows(bool check)
        {
            foreach (int rowHandle in GridView.GetSelectedRows())
            {
                GridRowObject row = GridView.GetRow(rowHandle) as GridRowObject;
                if (row == null)
                    continue;
                row.Checked = check;
            }

            CellValueChanged();
            RefreshRows();
        }

        /// <summary>
        /// Stores the choice so the context menu can show it as checked, then regroups both views.
        /// </summary>
        internal void GroupBy(GroupView newGroupView)
        {
            m_groupView = newGroupView;
            GroupBy(newGroupView, false);
        }

        /// <summary>
        /// Forwards focus changes of either view to SelectionChanged subscribers.
        /// </summary>
        private void OnSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged();
        }

        /// <summary>
        /// Select all objects in the grid.
        /// </summary>
        public void SelectAll()
        {
            // Selects every row in the active view only.
            GridView.SelectAll();
        }

        /// <summary>
        /// Groups the rows by difference type or object type.
        /// </summary>
        private void GroupBy(GroupView newGroupView, bool forceGrouping)
        {
            // Each grouped column in both views is ungrouped first, so only one grouping is ever
            // active; NoGrouping falls through the switch and leaves both views flat.
            GuiOptions.Instance.CurrentGroupView = newGroupView;

            foreach (GridColumn column in gvCentered.GroupedColumns)
            {
                column.UnGroup();
            }

            foreach (GridColumn column in gvLeftAligned.GroupedColumns)
            {
                column.UnGroup();
            }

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
            // Regrouping creates new group rows, so the remembered expanded groups are reopened in
            // both views.
            UpdateExpandedState(gvCentered);
            UpdateExpandedState(gvLeftAligned);
        }

        // Opens the difference window for the focused object.
        private void ShowDifferenceViewer(object sender, EventArgs e)
        {
            // With no subscriber nothing happens, not even a row lookup.
            if (OnViewDifferences == null)
                return;

            GridRowObject row = GridView.GetRow(GridView.FocusedRowHandle) as GridRowObject;
            if (row == null || row.Object == null)
                return;

            CatalogObject selectedDatabaseObject = row.Object;
            if (selectedDatabaseObject == null)
                return;

            OnViewDifferences(selectedDatabaseObject);
        }

        /// <summary>
        /// Passes the focused row's object to OnEditFilter, if anything is subscribed.
        /// </summary>
        private void EditFilter(object sender, EventArgs e)
        {
            GridRowObject row = GridView.GetRow(GridView.FocusedRowHandle) as GridRowObject;
            if (row == null || row.Object == null)
                return;

            CatalogObject selectedDatabaseObject = row.Object;
            if (selectedDatabaseObject != null && OnEditFilter != null)
                OnEditFilter(selectedDatabaseObject);
        }

        /// <summary>
        /// Builds the context menu for the focused row: refresh, synchronize and edit-project items
        /// always appear, the script items only for objects present on that side, then grouping and
        /// expand or collapse submenus, and last a filter item whose text depends on the object
        /// class.
        /// </summary>
        private List<DXMenuItem> PrepareDatabasesGridMenuItems(GridView gridView)
        {
            DXSubMenuItem expandCollapseMenu = new DXSubMenuItem(GuiStrings.ExpandCollapse);
            expandCollapseMenu.Items.Add(new DXMenuItem(GuiStrings.ExpandTree, btnExpand_Click, ImageHelper.Instance[ImageHelper.Png16.EXPAND_ALL]));
            expandCollapseMenu.Items.Add(new DXMenuItem(GuiStrings.CollapseTree, btnCollapse_Click, ImageHelper.Instance[ImageHelper.Png16.COLLAPSE_ALL]));

            var checkUncheckMenu = new DXSubMenuItem(GuiStrings.CheckUncheck);
            checkUncheckMenu.Items.Add(new DXMenuItem(GuiStrings.CheckAll, btnCheckAll_Click, ImageHelper.Instance[ImageHelper.Png16.CHECK_ALL]));
            checkUncheckMenu.Items.Add(new DXMenuItem(GuiStrings.UncheckAll, btnUncheckAll_Click, ImageHelper.Instance[ImageHelper.Png16.UNCHECK_ALL]));
            checkUncheckMenu.Items.Add(new DXMenuItem(GuiStrings.CheckSelected, btnCheckSelected_Click, ImageHelper.Instance[ImageHelper.Png16.CHECK_SELECTED]) { BeginGroup = true});
            checkUncheckMenu.Items.Add(new DXMenuItem(GuiStrings.UncheckSelected, btnUncheckSelected_Click, ImageHelper.Instance[ImageHelper.Png16.UNCHECK_SELECTED]));

            var menuItem = new List<DXMenuItem>()
                               {
                                   new DXMenuItem(GuiStrings.RunRefresh, btnRefresh_Click, ImageHelper.Instance[ImageHelper.Png16.REFRESH]){Shortcut = Shortcut.F5},
                                   new DXMenuItem(GuiStrings.SynchronizeChecked, btnSync_Click, ImageHelper.Instance[ImageHelper.Png16.RUN]),
                                   new DXMenuItem(GuiStrings.FileEditProject, btnEditProject_Click, ImageHelper.Instance[ImageHelper.Png16.EDIT_PROJECT])
                                   {
                                        BeginGroup = true, 
                                        Shortcut = Shortcut.CtrlE
                                   },
                               };

            // Only a data row (handle 0 or more) gets the script items and the external viewer
            // item.
            if (gridView.FocusedRowHandle >= 0)
            {
                GridRowObject row = gridView.GetRow(gridView.FocusedRowHandle) as GridRowObject;
                if (row != null)
                {
                    if (row.Object.InMaster)
                        menuItem.Add(new DXMenuItem(GuiStrings.ScriptMaster, btnScriptMaster_Click, ImageHelper.Instance[ImageHelper.Png16.SCRIPT_MASTER]));

                    if (row.Object.InTarget)
                    {
                        if(row.Object.InMaster)
                            menuItem.Add(new DXMenuItem(GuiStrings.ScriptTarget, btnScriptTarget_Click, ImageHelper.Instance[ImageHelper.Png16.SCRIPT_TARGET]));
                        else
                            menuItem.Add(new DXMenuItem(GuiStrings.ScriptTarget, btnScriptTarget_Click, ImageHelper.Instance[ImageHelper.Png16.SCRIPT_TARGET]));
                    }

                    if(GuiOptions.Instance.ShowExternalViewerInContextMenu)
                        menuItem.Add(new DXMenuItem("External difference viewer", ShowDifferenceViewer));
                }
            }

            // Select All and the check submenu are added only for the two views this control owns.
            if (gridView == gvCentered || gridView == gvLeftAligned)
            {
                menuItem.Add(new DXMenuItem(GuiStrings.SelectAll, btnSelectAll_Click, ImageHelper.Instance[ImageHelper.Png16.SELECT_ALL])
                {
                    BeginGroup = true
                });
                menuItem.Add(checkUncheckMenu);
            }

            var groupByMenu = new DXSubMenuItem(GuiStrings.MultiColumnGroup)
                                  {
                                      BeginGroup = true, 
                                      Image = IconsExtensions.Small(Icons.UserGroupColumn)
                                  };
            // Each grouping item is checked when it matches m_groupView and runs GroupBy(object,
            // EventArgs) when clicked.
            groupByMenu.Items.Add(new DXMenuCheckItem(GuiStrings.GroupByDifferenceType, m_groupView == GroupView.ByDifferenceType, IconsExtensions.Small(Icons.DatabaseDifferences), GroupBy));
            groupByMenu.Items.Add(new DXMenuCheckItem(GuiStrings.GroupByObjectType, m_groupView == GroupView.ByObjectType, IconsExtensions.Small(Icons.DatabaseObjects), GroupBy));
            groupByMenu.Items.Add(new DXMenuCheckItem(GuiStrings.NoGrouping, m_groupView == GroupView.NoGrouping, IconsExtensions.Small(Icons.DatabasesRoot), GroupBy));

            menuItem.Add(groupByMenu);

            menuItem.Add(expandCollapseMenu);
            // No filter item is added when there is no filter-matched focused object.
            if (CurrentCatalogObjectInTheGrid == null)
                return menuItem;

            // Assemblies and database extended properties get their own captions; every other
            // class uses the EditFilterFor format with the class's full name.
            if ((long)CurrentCatalogObjectInTheGrid.ObjectClass == (long)SqlObjClass.Assembly)
                menuItem.Add(new DXMenuItem(GuiStrings.EditFilterForAssemblies, EditFilter, ImageHelper.Instance[ImageHelper.Png16.FILTER_EDIT]) { BeginGroup = true });
            else if ((long)CurrentCatalogObjectInTheGrid.ObjectClass == (long)SqlObjClass.DatabaseExtendedProperties)
                menuItem.Add(new DXMenuItem("Edit filter for Database extended properties", EditFilter, ImageHelper.Instance[ImageHelper.Png16.FILTER_EDIT]) { BeginGroup = true });
            else
                menuItem.Add(new DXMenuItem(string.Format(GuiStrings.EditFilterFor,
                    SqlHelper.SqlObjClassFullName(CurrentCatalogObjectInTheGrid.ObjectClass)), EditFilter,
                    ImageHelper.Instance[ImageHelper.Png16.FILTER_EDIT])
                { BeginGroup = true });
            
            return menuItem;
        }

        /// <summary>
        /// Works out the chosen grouping from the clicked item's caption; a caption matching none
        /// of the three keeps the previous grouping, which is then applied again and reported
        /// through OnUpdateGrouping.
        /// </summary>
        private void GroupBy(object sender, EventArgs e)
        {
            DXMenuCheckItem currentItem = sender as DXMenuCheckItem;
            if (currentItem == null)
                return;

            if (currentItem.Caption == GuiStrings.GroupByDifferenceType)
                m_groupView = GroupView.ByDifferenceType;
            else if (currentItem.Caption == GuiStrings.GroupByObjectType)
                m_groupView = GroupView.ByObjectType;
            else if (currentItem.Caption == GuiStrings.NoGrouping)
                m_groupView = GroupView.NoGrouping;

            GroupBy(m_groupView);
            OnUpdateGrouping?.Invoke(m_groupView);
        }

        /// <summary>
        /// Repaints each data row, with handles counted up from 0 until one is invalid, then
        /// invalidates all column headers so the tri-state check box is drawn again.
        /// </summary>
        private void RefreshRows()
        {
            for (int i = 0; GridView.IsValidRowHandle(i); i++)
                GridView.RefreshRow(i);

            GridView.InvalidateColumnHeader(null);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // At design time nothing is set up, so the designer surface gets no grouping and no
            // sort table.
            if (DesignMode)
                return;

            // Sets the order of the status groups; values missing here fall back to the grid's own
            // sorting.
            m_groupOrder.Add("Different", 0);
            m_groupOrder.Add("Missing", 1);
            m_groupOrder.Add("Added", 2);
            m_groupOrder.Add("Equal", 3);

            OnViewModeChanged();
            // Starts with grouping by difference type.
            GroupBy(GroupView.ByDifferenceType);
        }

        /// <summary>
        /// Runs for the two status columns, which are set to custom sort: when both values are
        /// known keys their ranks are compared, for example "Added" against "Different" gives 2
        /// compared with 0, a positive result, so Different sorts first.
        /// </summary>
        private void GvCentered_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {

            string valueXText = e.Value1.ToString();
            string valueXYText = e.Value2.ToString();

            if(m_groupOrder.ContainsKey(valueXText) && m_groupOrder.ContainsKey(valueXYText))
            {
                e.Result = m_groupOrder[valueXText].CompareTo(m_groupOrder[valueXYText]);
                e.Handled = true;
            }        
        }



        /// <summary>
        /// Replaces the check column's header with a tri-state box: all checkable rows checked
        /// draws checked, some checked draws indeterminate (null), none draws unchecked; with 3 of
        /// 5 checked it shows indeterminate, and with 0 of 0 it shows checked.
        /// </summary>
        private void GvCentered_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column != null && e.Column.FieldName == gcCenteredChecked.FieldName)
            {
                // Clearing the inner elements lets the header background be drawn without its
                // caption before the box is painted over it.
                e.Info.InnerElements.Clear();
                e.Painter.DrawObject(e.Info);
                bool? check = true;
                if (CountChecked == CountObjectsForCheck)
                {
                    check = true;
                }
                else if (CountChecked > 0)
                {
                    check = null;
                }
                else
                {
                    check = false;
                }

                DrawCheckBox(e.Graphics, e.Bounds, check);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Pushes each toggle from the open editor to the row immediately.
        /// </summary>
        private void RiCheckEdit_EditValueChanged(object sender, EventArgs e)
        {
            gridControl.MainView.PostEditor();
        }

        /// <summary>
        /// Reacts only to the check column, since both views name it "Checked"; it notifies
        /// listeners and repaints rows and the header box.
        /// </summary>
        private void gridViewCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.Column != null && e.Column.FieldName == gcCenteredChecked.FieldName && CellValueChanged != null)
            {
                CellValueChanged();
                RefreshRows();
            }
        }

        /// <summary>
        /// Handles two cases: a click on the check cell of a row with a hidden check only focuses
        /// that row and marks the event handled, and a click on the check column's header toggles
        /// all objects when it falls inside the painted box.
        /// </summary>
        private void gridViewMouseDown(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;
            GridHitInfo info = view.CalcHitInfo(e.Location);
            if (info.Column != null && info.Column.FieldName == gcCenteredChecked.FieldName && info.RowHandle >= 0)
            {
                GridRowObject row = view.GetRow(info.RowHandle) as GridRowObject;
                if (row != null && row.HideCheck)
                {
                    view.FocusedRowHandle = info.RowHandle;
                    DevExpress.Utils.DXMouseEventArgs ea = DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e);
                    ea.Handled = true;
                }
            }

            if (info.InColumn)
            {
                if (info.Column == gcCenteredChecked || info.Column == gcLeftChecked)
                {
                    // The header point is shifted right by the indicator width before being tested
                    // against the stored box bounds.
                    int rowWidth = ((GridViewInfo)view.GetViewInfo()).ViewRects.IndicatorWidth;

                    if (m_checkBoxBounds.Contains(new Point(e.Location.X + rowWidth, e.Location.Y)))
                    {
                        // When every checkable row is checked, the click unchecks all; in any
                        // other state it checks all.
                        if (CountChecked == CountObjectsForCheck)
                        {
                            SetCheckState(false, false);
                            return;
                        }
                        SetCheckState(true, false);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the group captions; status groups get sentences with a count, for example one
        /// Different row gives "[#image]1 object is different" and three give "[#image]3 objects
        /// are different".
        /// </summary>
        private void gridViewCustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            GridView gridView = sender as GridView;

            if (gridView == null)
                return;

            GridGroupRowInfo info = e.Info as GridGroupRowInfo;
            if (info == null)
                return;

            // Both status columns have the field name "Status", so this branch serves both views.
            if (info.Column.FieldName == gcLeftStatus.FieldName)
            {
                object groupRowValue = gridView.GetGroupRowValue(info.RowHandle);
                int count = gridView.GetChildRowCount(info.RowHandle);

                // Missing objects are placed in the first source and Added ones in the second when
                // the project runs master to target, and the other way round otherwise.
                if (groupRowValue.Equals("Different"))
                    info.GroupText = String.Format("[#image]{0} object{1} {2} different", 
                                                        count,
                                                        (count > 1 ? "s" : ""),
                                                        (count > 1 ? "are" : "is"));
                else if (groupRowValue.Equals("Missing"))
                    info.GroupText = String.Format("[#image]{0} object{1} that exist{2} in {3} only",
                                                        count,
                                                        (count > 1 ? "s" : ""),
                                                        (count > 1 ? "" : "s"),
                                                        (Commons.CurrentProject.Master2Target ? m_dataSource1 : m_dataSource2));
                else if (groupRowValue.Equals("Added"))
                    info.GroupText = String.Format("[#image]{0} object{1} that exist{2} in {3} only",
                                                        count,
                                                        (count > 1 ? "s" : ""),
                                                        (count > 1 ? "" : "s"),
                                                        (Commons.CurrentProject.Master2Target ? m_dataSource2 : m_dataSource1));
                else if (groupRowValue.Equals("Equal"))
                    info.GroupText = String.Format("[#image]{0} object{1} {2} equal",
                                                        count,
                                                        (count > 1 ? "s" : ""),
                                                        (count > 1 ? "are" : "is"));
            }
            else
                info.GroupText = String.Format("[#image]{0} {1}(s)", gridView.GetChildRowCount(info.RowHandle), info.GroupValueText);
        }

        /// <summary>
        /// Adds the row's type icon or status icon to text cells of the object-type and status
        /// columns; cells whose view info is not a text editor, such as the check column, go to the
        /// second branch.
        /// </summary>
        private void gridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            TextEditViewInfo cellInfo = (e.Cell as GridCellInfo).ViewInfo as TextEditViewInfo;
            GridView gridView = sender as GridView;

            if (cellInfo != null && gridView != null)
            {
                if (e.Column == gcCenteredObjectType || e.Column == gcLeftObjectType)
                {
                    GridRowObject row = gridView.GetRow(e.RowHandle) as GridRowObject;
                    if (row != null)
                        cellInfo.ContextImage = row.ObjectTypeImage;
                }
                else if (e.Column == gcCenteredStatus || e.Column == gcLeftStatus)
                {
                    GridRowObject row = gridView.GetRow(e.RowHandle) as GridRowObject;
                    if (row != null)
                        cellInfo.ContextImage = row.StatusImage;
                }
            }
            else if (e.Column == gcCenteredChecked || e.Column == gcLeftChecked)
            {
                // A row with HideCheck gets no check box: marking the event handled stops the
                // default painting of the cell.
                GridRowObject cellRow = gridView.GetRow(e.RowHandle) as GridRowObject;
                if (cellRow != null && cellRow.HideCheck)
                    e.Handled = true;
            }
        }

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
            // Each menu handler below forwards to a MainForm.Instance action that acts on the
            // current project or the focused row.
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
            MainForm.Instance.DoProcScript(ConnectionIndex.Master);
        }

        private void btnScriptTarget_Click(object sender, EventArgs e)
        {
            MainForm.Instance.DoProcScript(ConnectionIndex.Target);
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        private void gvCentered_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            OnSelectionChanged();
        }

        private void gvLeftAligned_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            OnSelectionChanged();
        }

        private void btnGroup_Click(object sender, EventArgs e)
        {
        }

        private void gridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            PrepareRightClickMenu(sender, e);
        }

        /// <summary>
        /// No menu is built for an empty view or for clicks outside a row; the clicked row is
        /// focused first so the menu items act on it.
        /// </summary>
        private void PrepareRightClickMenu(object sender, PopupMenuShowingEventArgs e)
        {
            GridView gridView = sender as GridView;
            if (gridView == null)
                return;

            if (gridView.RowCount == 0)
                return;

            if (e.HitInfo.InRow)
            {
                gridView.FocusedRowHandle = e.HitInfo.RowHandle;

                PrepareDatabasesGridMenuItems(gridView).ForEach(x =>
                                                                    {
                                                                        e.Menu.Items.Add(x);
                                                                    });
            }
        }

        /// <summary>
        /// Only a double click on a data row, not a group row, opens the difference viewer for the
        /// focused row.
        /// </summary>
        private void gexMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            GridHitInfo info = GridView.CalcHitInfo(e.Location);
            if (info.InRow && !info.InGroupRow)
                ShowDifferenceViewer(null, null);
        }

        #region Public Methods

        /// <summary>
        /// Showing the panel keeps the saved find text, while hiding it clears that text, so the
        /// filter it applied is also removed.
        /// </summary>
        internal void ShowHideFindPanel(bool isChecked)
        {
            if (isChecked)
            {
                GridView.ShowFindPanel();
            }
            else
            {
                GridView.HideFindPanel();
                m_findPanelText = string.Empty;
            }

            // AlwaysVisible keeps the panel open while the user works, and the saved flag lets
            // SetView reapply it to the other view.
            GridView.OptionsFind.AlwaysVisible = isChecked;
            m_isFindPanelChecked = isChecked;
            GridView.FindFilterText = m_findPanelText;
        }

        #endregion

        

        /// <summary>
        /// Chosen by SetView to decide which of the two views is the grid's main view.
        /// </summary>
        public enum ViewMode
        {
            /// <summary>
            /// Centered = both data sources are combined in the middle of the grid.
            /// </summary>
            Centered = 0,

            /// <summary>
            /// LeftAligned = none of the data displayed in the middle is combined but everything is left-aligned.
            /// </summary>
            LeftAligned = 1,
        }

        /// <summary>
        /// Chosen by GroupBy to decide which column, if any, groups both views.
        /// </summary>
        public enum GroupView
        {
            /// <summary>
            /// Group objects by their difference type (Missing, Different, Added or Equal).
            /// </summary>
            ByDifferenceType = 0,

            /// <summary>
            /// Group objects by their object type (Table, View, Stored Procedure, etc.)
            /// </summary>
            ByObjectType = 1,

            /// <summary>
            /// Show difference objects without grouping them.
            /// </summary>
            NoGrouping = 2  ,
        }
    }
}
