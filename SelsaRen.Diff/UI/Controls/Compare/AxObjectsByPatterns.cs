/*
 * Lists the objects of one compared object type in a grid and lets the user tick which of them
 * take part in the comparison. Dict supplies the objects: ReloadLight reloads it, can reapply a
 * saved XML selection, and then ApplyDict copies its items into alObjects and binds an array of
 * them to the grid. Ticks are written straight to each row object's CheckedForComparison, and cell
 * clicks, the header check box and the context menu all raise CheckedObjectsChanged afterwards.
 * Apply loads the control when needed, then GridToCore clears the check on objects whose
 * FilterMatched is false. Setting Dict resets Loaded, and resetting Loaded also resets
 * CheckRefreshed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.UI.Forms;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.UI.Extensions;
using SelsaRen.Common.Scripting;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

namespace SelsaRen.Diff.UI.Controls.Compare
{
    /// <summary>
    /// Database objects by patterns user control class
    /// </summary>
    internal class AxObjectsByPatterns : AxDiffUserControl
    {
        #region Constants

        /// <summary>
        /// Same text as NameColumn's FieldName, so gridView1.Columns[COLUMN_NAME] finds that
        /// column; it is also passed to the grid helper when checks are saved.
        /// </summary>
        internal const string COLUMN_NAME = "Name";
        /// <summary>
        /// Same text as the Schema column's FieldName; passed with COLUMN_NAME to ghl.SaveChecked.
        /// </summary>
        internal const string COLUMN_OWNER = "Schema";
        internal const string COLUMN_CHECKED = "Checked";
        /// <summary>
        /// Name of the attribute read from the per-type options element in LoadPatterns.
        /// </summary>
        private const string knPatternData = "PatternData";
        /// <summary>
        /// Data-source row indexes kept visible by the show-checked and show-unchecked buttons. A
        /// null or empty list lets the grid filter rows as usual; a non-empty list decides each
        /// row's visibility in gridView1_CustomRowFilter.
        /// </summary>
        private List<int> m_filteredRows;
        #endregion

        #region Fields

        /// <summary>
        /// Grid helper used by DoApplyFilter to save check marks by name and schema; it may be
        /// null, and DoApplyFilter then skips that step.
        /// </summary>
        protected DiffGridHelper ghl;
        private bool loaded;
        private bool checkRefreshed;
        /// <summary>
        /// Backing field for Dict. Members such as Apply, RefreshChecks and RefreshGrids read
        /// dict.CompareAll without a null check, so they need Dict to be set first.
        /// </summary>
        protected IMatchedObjectsCollection dict;
        private SqlObjClass sqlObjClass;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when checked objects have changed
        /// </summary>
        [Category("SelsaRen")]
        public event EventHandler CheckedObjectsChanged;

        /// <summary>
        /// Called when checked objects changed
        /// </summary>
        private void NotifyCheckedObjectsChanged()
        {
            // Raised with null event data, so handlers must not rely on the EventArgs argument.
            if (this.CheckedObjectsChanged != null) this.CheckedObjectsChanged(this, null);
        }

        #endregion
        /// <summary>
        /// Rectangle where DrawCheckBox last painted the header check box; gridView1_MouseDown
        /// hit-tests clicks against it, so it stays empty until the header has been drawn once.
        /// </summary>
        private Rectangle checkBoxBounds;
        /// <summary>
        /// Items for the current context menu, rebuilt each time the menu opens.
        /// </summary>
        private DXMenuItem[] menuItems;

        #region Properties

        /// <summary>
        /// Gets current grid control
        /// </summary>
        protected GridControl CurrentGrid { get { return gridData; } }

        /// <summary>
        /// Loaded state of the user control
        /// </summary>
        [Category("SelsaRen")]
        public bool Loaded
        {
            get { return loaded; }
            set
            {
                // The field is stored before the collection is told, so the collection sees the
                // new state while this control already reports it.
                loaded = value;
                // Only an unload is passed to the collection; setting Loaded to true leaves the
                // collection's own state alone.
                if (Dict != null && !loaded)
                {
                    IStructureCollection sc = Dict as IStructureCollection;
                    if (sc != null) sc.SetLoaded(value);
                }
                // After an unload the grid is rebound later, so the next RefreshChecks call must
                // run again.
                if (!value) CheckRefreshed = false;
            }
        }

        /// <summary>
        /// Gets a value indicating if control needs to be loaded
        /// </summary>
        [Category("SelsaRen")]
        public bool NeedLoad { get { return !Loaded && dict != null && !dict.CompareAll; } }

        /// <summary>
        /// Gets or sets a value indicating if control's check data have been refreshed
        /// </summary>
        [Category("SelsaRen")]
        public bool CheckRefreshed { get { return checkRefreshed; } set { checkRefreshed = value; } }

        /// <summary>
        /// Gets user control's help message
        /// </summary>
        [Category("SelsaRen")]
        public string HelpText { get { return string.Format(CultureInfo.InvariantCulture, SelsaRen.Diff.Properties.ControlStrings.ChooseToCompare, dict == null ? string.Empty : dict.Caption); } }

        /// <summary>
        /// Gets user control's tool tip
        /// </summary>
        [Category("SelsaRen")]
        public string ToolTipText { get { return string.Format(CultureInfo.InvariantCulture, SelsaRen.Diff.Properties.ControlStrings.AllowsForASubsetOf, dict == null ? string.Empty : dict.Caption); } }

        /// <summary>
        /// Gets or sets MatchedObjectsCollection object
        /// </summary>
        public IMatchedObjectsCollection Dict
        {
            // Returns the collection whose objects fill the grid; it may be null until a caller
            // sets it.
            get { return dict; }
            set
            {
                // A new collection always starts unloaded, so ReloadLight will reload it and
                // rebind the grid.
                dict = value;
                Loaded = false;
            }
        }

        /// <summary>
        /// Gets or sets object type
        /// </summary>
        internal SqlObjClass ObjectType
        {
            // ObjectType names the XML element that GetOptionsElement finds or creates.
            get { return this.sqlObjClass; }
            set { this.sqlObjClass = value; }
        }

        /// <summary>
        /// Gets or sets LayoutControlGroup Padding
        /// </summary>
        /// <value>The padding.</value>
        public DevExpress.XtraLayout.Utils.Padding LayoutGroupPadding
        {
            // Exposes the root layout group's padding so a host can line this control up with its
            // neighbours.
            get { return this.layoutControlGroup1.Padding; }
            set { this.layoutControlGroup1.Padding = value; }
        }

        /// <summary>
        /// Gets components container for user drawing
        /// </summary>
        public System.ComponentModel.IContainer Components
        {
            // Exposes the designer container so that owner-drawn helpers can register components
            // and have them disposed with this control.
            get { return components; }
        }

        #endregion

        #region Private & protected methods

        /// <summary>
        /// Gets options XML element
        /// </summary>
        /// <param name="xe">An <see cref="XmlElement"/> object</param>
        /// <returns><see cref="XmlElement"/> object</returns>
        private XmlElement GetOptionsElement(XmlElement xe)
        {
            // One child element per object type: the element name is the text of ObjectType, so
            // each type keeps its options apart under the same parent.
            string sn = ObjectType.ToString();

            // Looks the child up by name; if it is missing it is created and appended, so callers
            // always get an element.
            XmlElement result = xe[sn];
            if (result == null)
            {
                result = xe.OwnerDocument.CreateElement(sn);
                xe.AppendChild(result);
            }
            return result;
        }

        /// <summary>
        /// Saves patterns options to the specified XML element.
        /// </summary>
        /// <param name="xe">An <see cref="XmlElement"/> object</param>
        private void SavePatterns(XmlElement xe)
        {
            // Designer instances have no real options to write.
            if (DesignMode) return;

            XmlElement root = GetOptionsElement(xe);
            // Clears every attribute on this type's element, leaving it empty.
            root.Attributes.RemoveAll();
        }

        /// <summary>
        /// Loads patterns options from the specified XML element.
        /// </summary>
        /// <param name="xe">An <see cref="XmlElement"/> object</param>
        private void LoadPatterns(XmlElement xe)
        {
            // In design mode nothing is read.
            if (DesignMode) return;

            // A null element is allowed; no lookup is made and no element is created in that case.
            XmlAttribute xa = xe == null ? null : GetOptionsElement(xe).Attributes[knPatternData];
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance the <see cref="AxObjectsByPatterns"/> class
        /// </summary>
        public AxObjectsByPatterns()
        {
            // The designer code must run first, because the steps below use the buttons and the
            // grid view it creates.
            this.InitializeComponent();
            SetIcons();
            InitializeTooltips();
            // Grid events are wired here rather than in the designer code: header painting, mouse
            // clicks for check toggling, the custom row filter and the context menu.
            this.gridView1.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.GridView1_CustomDrawColumnHeader);
            this.gridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseDown);
            this.gridView1.CustomRowFilter += new RowFilterEventHandler(gridView1_CustomRowFilter);
            this.gridView1.PopupMenuShowing += new PopupMenuShowingEventHandler(SqlObjectComponent_PopupMenuShowing);

        }
        private void SetIcons()
        {
            // Button images are set in code from the shared icon set; the filter text box shows
            // its icon in its context image slot.
            this.tbFilterText.Properties.ContextImageOptions.Image = Icons.FilterSmall.Small();
            this.btnShowChecked.ImageOptions.Image = Icons.CheckMoreSmall.Small(Overlays.Check, OverlayDock.BottomRight);
            this.btnShowUnchecked.ImageOptions.Image = Icons.CheckNoneSmall.Small();
            this.btnFind.ImageOptions.Image = Icons.FindSearch.Button();
            this.btnAutosize.ImageOptions.Image = Icons.FitColumns.Button();
            this.btnFitToWindow.ImageOptions.Image = Icons.FitToWindow.Button();
            this.btnEditFilter.ImageOptions.Image = Icons.FilterOption.Button();
            this.btnRemove.ImageOptions.Image = Icons.FilterEraser.Button(); ;
            this.btnRefresh.ImageOptions.Image = Icons.RefreshThin.Button();
        }
        private void InitializeTooltips()
        {
            // Rich tooltips come from the localized GUI strings.
            this.btnShowChecked.SuperTip = Utils.CreateSuperTooltip(SelsaRen.Diff.Properties.GuiStrings.ShowOnlyCheckedObjects);
            this.btnShowUnchecked.SuperTip = Utils.CreateSuperTooltip(SelsaRen.Diff.Properties.GuiStrings.ShowOnlyUncheckedObjects);
            this.btnFind.SuperTip = Utils.CreateSuperTooltip(SelsaRen.Diff.Properties.GuiStrings.ShowFilterRow);
            this.btnAutosize.SuperTip = Utils.CreateSuperTooltip(SelsaRen.Diff.Properties.GuiStrings.AutosizeColumns);
            this.btnFitToWindow.SuperTip = Utils.CreateSuperTooltip(SelsaRen.Diff.Properties.GuiStrings.FitColumns);
            this.btnEditFilter.SuperTip = Utils.CreateSuperTooltip(SelsaRen.Diff.Properties.GuiStrings.EditFilter);
            this.btnRemove.SuperTip = Utils.CreateSuperTooltip(SelsaRen.Diff.Properties.GuiStrings.RemoveFilter);
            this.btnRefresh.SuperTip = Utils.CreateSuperTooltip(SelsaRen.Diff.Properties.GuiStrings.RefreshObjects);

        }

        /// <summary>
        /// Runs for every data-source row while the grid filters. Setting Handled makes the
        /// membership test replace the grid's own filter decision for that row.
        /// </summary>
        void gridView1_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            if (m_filteredRows != null && m_filteredRows.Count > 0)
            {
                e.Visible = m_filteredRows.Contains(e.ListSourceRow);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Add new menu items selectall checkselected ...
        /// </summary>
        void SqlObjectComponent_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // No menu means the grid is not showing one here, so nothing is added.
            if (e.Menu == null)
            {
                return;
            }

            // Create objects
            if (gridView1.GetSelectedRows().Length > 1)
            {

                // With several rows selected the menu also offers checking and unchecking just the
                // selection; BeginGroup draws a separator before each group.
                menuItems = new DXMenuItem[] 
                {
                    //Select all
                    new DXMenuItem(SelsaRen.Diff.Properties.GuiStrings.SelectAll, new EventHandler(SelectAll), ImageHelper.Instance[ImageHelper.Png16.SELECT_ALL]),

                    // Check / Uncheck selected
                    new DXMenuItem(SelsaRen.Diff.Properties.GuiStrings.CheckSelected, new EventHandler(CheckSelected), ImageHelper.Instance[ImageHelper.Png16.CHECK_SELECTED])
                        {BeginGroup = true},
                    new DXMenuItem(SelsaRen.Diff.Properties.GuiStrings.UncheckSelected, new EventHandler(UncheckSelected), ImageHelper.Instance[ImageHelper.Png16.UNCHECK_SELECTED]),
                    
                    // Check / Uncheck all
                    new DXMenuItem(SelsaRen.Diff.Properties.GuiStrings.CheckAll, new EventHandler(CheckAll), ImageHelper.Instance[ImageHelper.Png16.CHECK_ALL])
                        {BeginGroup = true},
                    new DXMenuItem(SelsaRen.Diff.Properties.GuiStrings.UncheckAll, new EventHandler(UncheckAll), ImageHelper.Instance[ImageHelper.Png16.UNCHECK_ALL])
                };
            }
            else
            {
                // With one row or none selected, only select-all and the check-all and uncheck-all
                // items are offered.
                menuItems = new DXMenuItem[] 
                {
                    //Select all
                    new DXMenuItem(SelsaRen.Diff.Properties.GuiStrings.SelectAll, new EventHandler(SelectAll), ImageHelper.Instance[ImageHelper.Png16.SELECT_ALL]),
                    
                    // Check / Uncheck all
                    new DXMenuItem(SelsaRen.Diff.Properties.GuiStrings.CheckAll, new EventHandler(CheckAll), ImageHelper.Instance[ImageHelper.Png16.CHECK_ALL])
                        {BeginGroup = true},
                    new DXMenuItem(SelsaRen.Diff.Properties.GuiStrings.UncheckAll, new EventHandler(UncheckAll), ImageHelper.Instance[ImageHelper.Png16.UNCHECK_ALL])
                };

            }
            // The items are added to the grid's own menu, after the entries it already holds.
            foreach (DXMenuItem menuItem in menuItems)
            {
                e.Menu.Items.Add(menuItem);
            }

        }

        /// <summary>
        /// Select all menu item click
        /// </summary>
        public void SelectAll(object sender, EventArgs e)
        {
            // Selects every row in the main view; check marks do not change.
            GridView view = this.CurrentGrid.MainView as GridView;
            view.SelectAll();
        }

        /// <summary>
        ///CHeck menu item click
        /// </summary>
        /// 
        public void CheckSelected(object sender, EventArgs e)
        {
            // Checks only the selected rows, then tells listeners.
            this.SetCheckState(true, true);
            NotifyCheckedObjectsChanged();
        }

        /// <summary>
        /// Uncheck menu item click
        /// </summary>
        public void UncheckSelected(object sender, EventArgs e)
        {
            // Unchecks only the selected rows, then tells listeners.
            this.SetCheckState(false, true);
            NotifyCheckedObjectsChanged();
        }

        /// <summary>
        /// Check all menu item click
        /// </summary>
        public void CheckAll(object sender, EventArgs e)
        {
            // Checks every row the view currently shows, then tells listeners.
            this.SetCheckState(true, false);
            NotifyCheckedObjectsChanged();
        }

        /// <summary>
        /// Uncheck all menu item click
        /// </summary>
        public void UncheckAll(object sender, EventArgs e)
        {
            // Unchecks every row the view currently shows, then tells listeners.
            this.SetCheckState(false, false);
            NotifyCheckedObjectsChanged();
        }

        /// <summary>
        /// Override to implement a new custom drawing
        /// </summary>
        private void GridView1_CustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
        {
            // Only the Checked column header is custom-drawn, and only once a collection is bound,
            // because the state comes from Dict.
            if (this.Checked != null && this.Dict != null && e.Column != null && e.Column == this.Checked)
            {
                // Removing the inner elements keeps the standard caption and glyphs out, so
                // DrawObject paints only the header background.
                e.Info.InnerElements.Clear();
                e.Painter.DrawObject(e.Info);

                bool? checkedRows ;

                // Three states: all rows checked gives true, some gives null and none gives false.
                // For example, with 10 rows in the view, 10 checked gives true, 3 gives null and 0
                // gives false.
                if (this.Dict.CountCheckedForComparison ==this.gridView1.DataRowCount)
                    checkedRows = true;
                else if (this.Dict.CountCheckedForComparison > 0)
                    checkedRows = null;
                else 
                    checkedRows = false;

                this.DrawCheckBox(e.Graphics, e.Bounds, checkedRows);
                // Handled stops the grid from painting the default header over the check box.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Draws custom column header checkbox
        /// </summary>
        protected void DrawCheckBox(Graphics g, Rectangle r, bool? Checked)
        {
            // Uses the same repository item as the cells, so the header box looks like a cell box.
            CheckEditViewInfo info = this.riChkChecked.CreateViewInfo() as CheckEditViewInfo;
            CheckEditPainter painter = this.riChkChecked.CreatePainter() as CheckEditPainter;
            info.EditValue = Checked;

            // Remembers where the box was drawn so that a later header click can be tested against
            // it.
            checkBoxBounds = r;

            info.Bounds = r;
            info.CalcViewInfo(g);
            // The GraphicsCache is created only for this draw and is disposed right after
            // painting.
            ControlGraphicsInfoArgs args = new ControlGraphicsInfoArgs(info, new GraphicsCache(g), r);

            painter.Draw(args);

            args.Cache.Dispose();
        }

        /// <summary>
        /// Handles the MouseDown event of the gridView1 control to capture clicking on header checkbox . 
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e"> A <see cref="System.Windows.Forms.MouseEventArgs"/>  that contains the event data.</param>
        private void gridView1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // One hit test decides whether the click landed on a cell or on a column header.
            GridHitInfo hitInfo = gridView1.CalcHitInfo(e.Location);

            //if clicked on checkbox at row cell.
            if (hitInfo.InRowCell)
            {
                // Only cells that use a check editor are toggled here, so a single click flips the
                // value without first opening the editor.
                if (hitInfo.Column.RealColumnEdit is RepositoryItemCheckEdit)
                {
                    // Focus moves to the clicked cell first, so UpdateCurrentRow below commits
                    // that row.
                    gridView1.FocusedColumn = hitInfo.Column;
                    gridView1.FocusedRowHandle = hitInfo.RowHandle;
                    CatalogObject co  = gridView1.GetRow(hitInfo.RowHandle) as CatalogObject;
                    // A row that is not a CatalogObject is left alone, and the click then goes on
                    // to the grid as usual.
                    if (co == null)
                    {
                        return;
                    }
                    co.CheckedForComparison = !co.CheckedForComparison;
                    gridView1.UpdateCurrentRow();
                    NotifyCheckedObjectsChanged();
                    // Marking the mouse event handled keeps the grid from processing the same
                    // click again.
                    DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }

                //if clicked on header checkbox.
            else if (hitInfo.InColumn)
            {
                // A header click does something only on the Checked column and only when Dict is
                // set, matching the drawing rule.
                if (hitInfo.Column != null && this.Checked != null && this.Dict != null && hitInfo.Column == this.Checked)
                {
                    // The click X is shifted by the indicator width before it is tested against
                    // the box bounds saved at draw time; clicks outside the box return without any
                    // change.
                    int x = ((GridViewInfo)gridView1.GetViewInfo()).ViewRects.IndicatorWidth;
                    if (!checkBoxBounds.Contains(new Point(e.Location.X + x, e.Location.Y)))
                        return;

                    // If every row is checked, the click unchecks all; otherwise it checks all.
                    // For example, 3 of 10 checked becomes 10 of 10, and 10 of 10 becomes 0.
                    if (this.Dict.CountCheckedForComparison == gridView1.DataRowCount)
                        this.SetCheckState(false, false);
                    else
                        this.SetCheckState(true, false);
                    NotifyCheckedObjectsChanged();
                }
            }
        }

        /// <summary>
        /// Sets rows check state
        /// </summary>
        /// <param name="checkValue">If set to <c>true</c> checkValue.</param>
        /// <param name="isSelected">If set to <c>true</c> isSelected.</param>
        protected void SetCheckState(bool checkValue, bool isSelected)
        {
            // isSelected picks the scope: the selected rows only, or every row handle the view
            // currently shows.
            if (isSelected) // Selected or all rows
            {
                GridView view = this.CurrentGrid.MainView as GridView;
                // An empty selection changes nothing.
                int[] rows = view.GetSelectedRows();
                if (rows.Length > 0)
                {
                    foreach (int i in rows)
                    {
                        object row = view.GetRow(i);
                        CatalogObject co = (CatalogObject)row;
                        // Both the object's flag and the first grid column, the Checked column,
                        // are set, so the model and the shown cell agree.
                        co.CheckedForComparison = checkValue;
                        view.SetRowCellValue(i, view.Columns[0], checkValue);
                    }
                }
            }
            else // All rows
            {
                GridView view = this.CurrentGrid.MainView as GridView;
                // Only rows that the view shows are changed, so rows hidden by a filter keep their
                // state.
                for (int i = 0; i < view.RowCount; i++)
                {
                    object row = view.GetRow(i);
                    CatalogObject co = (CatalogObject)row;
                    co.CheckedForComparison = checkValue;
                    view.SetRowCellValue(i, view.Columns[0], checkValue);
                }
            }
        }
        #endregion

        #region Base user control methods

        /// <summary>
        /// <see cref="SetCaptions" />
        /// </summary>
        protected override void ApplyUILanguage()
        {
            // Nothing extra is applied beyond the base control's language handling.
            base.ApplyUILanguage();
        }

        /// <summary>
        /// <see cref="AxDiffUserControl.AdjustCaptions" />
        /// </summary>
        public virtual void AdjustCaptions()
        {
        }

        #endregion

        #region DiffUserControl members
        /// <summary>
        /// <see cref="AxDiffUserControl.SetCaptions" />
        /// </summary>
        public virtual void SetCaptions()
        {
        }

        /// <summary>
        /// <see cref="AxDiffUserControl.LoadDefaultOptions" />
        /// </summary>
        public void LoadDefaultOptions()
        {
        }

        /// <summary>
        /// <see cref="AxDiffUserControl.LoadLayouts" />
        /// </summary>
        public virtual void LoadLayouts()
        {
            // Loading layouts only reapplies captions here.
            SetCaptions();
        }


        /// <summary>
        /// <see cref="AxDiffUserControl.SaveLayouts" />
        /// </summary>
        public virtual void SaveLayouts()
        {
        }

        /// <summary>
        /// <see cref="AxDiffUserControl.LoadOptions" />
        /// </summary>
        public virtual void LoadOptions(XmlElement xe)
        {
            // In design mode options are neither read nor applied.
            if (DesignMode) return;

            // Patterns are read before layouts are loaded.
            LoadPatterns(xe);
            LoadLayouts();
         }

        /// <summary>
        /// <see cref="AxDiffUserControl.SaveOptions" />
        /// </summary>
        public void SaveOptions(XmlElement xe)
        {
            // Designer instances do not write options.
            if (DesignMode) return;

            SavePatterns(xe);
            SaveLayouts();
        }
        #endregion

        #region Core methods

        /// <summary>
        /// Writes everything from the grid into the core
        /// </summary>
        /// <param name="gr">A <see cref="GridControl"/> object</param>
        internal void GridToCore(GridControl gr)
        {
            // Runs only for subset comparison and only when the grid is bound to an Array, which
            // GetDictArray returns by default.
            if (!dict.CompareAll && gr.DataSource != null)
            {
                // get the changes from the grid and make them back in the logical descendants
                Array col = gr.DataSource as Array;
                if (col != null)
                {
                    foreach (IMatchedObject lss in col)
                    {
                        // An object stays checked only if it was checked and matched the filter.
                        // For example, checked true with FilterMatched false becomes false, and
                        // unchecked objects stay unchecked either way.
                        lss.CheckedForComparison = lss.CheckedForComparison && lss.FilterMatched;
                    }
                }
            }
        }
        #endregion

        #region Layouts

        private void EditFilter()
        {
            // The filter editor works on the view's data and starts from the last accepted
            // expression, with the collection caption as its title.
            using (FilterEditorForm fef = new FilterEditorForm(gridView1.DataSource, m_filterExpression, Dict.Caption))
            {
                if (fef.ShowDialog(this) == DialogResult.OK)
                {
                    // Only an accepted dialog changes anything: the expression is kept for the
                    // next edit and shown in the filter box, which the designer disables for
                    // typing.
                    m_filterExpression = fef.FilterString;
                    tbFilterText.Text = fef.FilterString;

                    // The accepted filter string is set as the Name column's filter before the
                    // editor applies it.
                    gridView1.Columns[COLUMN_NAME].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(fef.FilterString);
                    fef.Apply();
                }
            }
        }

        /// <summary>
        /// Last accepted filter expression; it starts empty and is cleared again by the remove
        /// button.
        /// </summary>
        private string m_filterExpression = string.Empty;

        #endregion
        #region Routines

        /// <summary>
        /// Writes checked items into the specified selection
        /// </summary>
        /// <param name="checkedAsXml">Checked items list, XML takes the form "&lt;t o='owner'&gt;&lt;t&gt;Table1&lt;/t&gt;&lt;t&gt;Table2&lt;/t&gt;...&lt;/t&gt;..."</param>
        public void Apply(string checkedAsXml)
        {
            // With CompareAll set, nothing is loaded or written back.
            if (!dict.CompareAll)
            {
                // An unloaded control is reloaded with the given selection and its grid refreshed
                // before the grid is written back.
                if (!Loaded)
                {
                    ReloadLight(checkedAsXml);
                    RefreshGrids();
                }

                // Runs even when the control was already loaded, so filter results always reach
                // the objects.
                GridToCore(CurrentGrid);
            }
        }

        /// <summary>
        /// Refreshes control's check data
        /// </summary>
        public void RefreshChecks()
        {
            // Refreshes at most once until CheckRefreshed is reset, which RefreshGrids and an
            // unload both do.
            if (!dict.CompareAll && !CheckRefreshed)
            {
                CurrentGrid.Refresh();

                CheckRefreshed = true;
            }
        }

        /// <summary>
        /// Refreshes control grids
        /// </summary>
        public virtual void RefreshGrids()
        {

            // Filtering and check resets apply only to subset comparison; the grid is repainted in
            // every case.
            if (!dict.CompareAll) //if params are selected for comparison
            {
                DoApplyFilter();

                // The rebind in DoApplyFilter makes the earlier check refresh stale, so the flag
                // is cleared.
                CheckRefreshed = false;
            }

            this.gridData.Refresh();
            gridView1.RefreshData();

            this.CurrentGrid.Refresh();
        }

        /// <summary>
        /// Gets the type of the catalog object; to be implemented in descending classes
        /// </summary>
        /// <returns><c>null</c> here</returns>
        protected virtual Type GetCatalogObjectType()
        {
            return null;
        }

        /// <summary>
        /// Applies the MatchedObjectsCollection data to the grid's underlying data source and refreshes check data
        /// </summary>
        public void ApplyDict()
        {
            // The grid is detached before alObjects is cleared, so it never shows a half-built
            // list.
            CurrentGrid.DataSource = null;
            alObjects.Clear();

            // With no collection the grid is left unbound and the list stays empty.
            if (dict == null) return;

            // Each item of the collection is enumerated as a ComparedObject.
            foreach (ComparedObject co in dict)
            {
                alObjects.Add(co);
            }

            // The array comes from the overridable GetDictArray, so a derived control can bind a
            // different shape; columns are then fitted to the new data.
            CurrentGrid.DataSource = GetDictArray();
            this.gridView1.BestFitColumns();

            // Ends with a check refresh, which is skipped when CompareAll is set or checks were
            // already refreshed.
            RefreshChecks();
        }

        /// <summary>
        /// Gets dictionary object
        /// </summary>
        /// <returns>An <see cref="Array"/> object</returns>
        protected virtual System.Array GetDictArray()
        {
            // Returns a new array built from alObjects on each call.
            return alObjects.ToArray();
        }

        /// <summary>
        /// Reloads MatchedObjectsCollection from database; optionally checks previously checked items
        /// </summary>
        /// <param name="checkedAsXmlFromCurrentProject">Previously checked items list, XML takes the form "&lt;t o='owner'&gt;&lt;t&gt;Table1&lt;/t&gt;&lt;t&gt;Table2&lt;/t&gt;...&lt;/t&gt;..."</param>
        /// <returns><c>true</c> on success; <c>false</c> otherwise.</returns>
        public bool ReloadLight(string checkedAsXmlFromCurrentProject)
        {
            // An already loaded control is not reloaded, and success is reported.
            if (Loaded) return true;

            try
            {
                // A false result from Reload leaves Loaded false, so a later call tries again.
                if (!dict.Reload()) return false;
            }
            catch (NotEnoughRightsException ne)
            {
                MetroMessage.Exception(this, ne);
                return false;
            }
            catch (ReloadingErrorException reloadEx) // that is when some import table doesn't exist
            {
                MetroMessage.Exception(this, reloadEx);
                return false;
            }

            // Set before the selection is applied and the grid bound, so a failure above never
            // marks the control as loaded.
            Loaded = true;
            if (!string.IsNullOrEmpty(checkedAsXmlFromCurrentProject))
            {
                // UpdateSelection may change CompareAll, so its value is saved here and restored
                // afterwards.
                bool isCmpAll = dict.CompareAll;
                dict.UpdateSelection(checkedAsXmlFromCurrentProject, AxDiffUserControl.TempProject.Options.IgnoreNewObjects, 0);
                dict.CompareAll = isCmpAll;
            }

            // Binds the reloaded objects; this happens whether or not a selection was given.
            ApplyDict();

            return true;
        }

        /// <summary>
        /// Items copied from Dict by ApplyDict; GetDictArray and DoApplyFilter read them.
        /// </summary>
        protected List<ComparedObject> alObjects = new List<ComparedObject>();

        private void DoApplyFilter()
        {
            // Every item is first marked as matching, so GridToCore keeps all existing checks.
            foreach (IMatchedObject item in alObjects)
            {
                item.FilterMatched = true;
            }
            // Check marks are saved through the helper, keyed by name and schema, before the grid
            // is rebound.
            if (ghl != null)
                ghl.SaveChecked(COLUMN_NAME, COLUMN_OWNER);
            // Setting the data source to null and back forces the grid to rebuild its rows from a
            // fresh array.
            CurrentGrid.DataSource = null;
            CurrentGrid.DataSource = GetDictArray();
            this.gridView1.BestFitColumns();
            // Listeners are told because the rebinding may change which objects count as checked.
            NotifyCheckedObjectsChanged();
        }

        /// <summary>
        /// Event handler for any change in grid's row count
        /// </summary>
        protected void gex_RowCountChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Grid-helper hook: any filter apply reruns DoApplyFilter, and the cancel argument is left
        /// unchanged.
        /// </summary>
        protected void gex_ApplyingFilter(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DoApplyFilter();
        }

        private void btnEditFilter_Click(object sender, EventArgs e)
        {
            EditFilter();
        }


        #endregion

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Clears the shown text, the stored expression and the view's active filter, so the
            // next edit starts empty.
            tbFilterText.Text = string.Empty;
            m_filterExpression = string.Empty;
            gridView1.ActiveFilterString = string.Empty;
        }

        private void btnFind_CheckedChanged(object sender, EventArgs e)
        {
            // The toggle button keeps the grid's find panel shown for as long as it is pressed.
            this.gridView1.OptionsFind.AlwaysVisible = btnFind.Checked;
        }
        private void AutoSizeColumns()
        {
            // Auto width is turned off first so that the best-fit widths are kept rather than
            // squeezed to the view width.
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.BestFitColumns();
        }

        private void btnAutosize_Click(object sender, EventArgs e)
        {
            AutoSizeColumns();
        }

        private void btnFitToWindow_Click(object sender, EventArgs e)
        {
            // Auto width is turned on so the columns stretch to fill the view after being fitted.
            this.gridView1.OptionsView.ColumnAutoWidth = true;
            this.gridView1.BestFitColumns();
        }

        private void btnShowChecked_CheckedChanged(object sender, EventArgs e)
        {
            if (btnShowChecked.Checked)
            {
                // The two show buttons exclude each other. Unpressing the other button runs its
                // handler, which clears m_filteredRows, and this runs before the new list is
                // built, so the new list is not overwritten.
                if (btnShowUnchecked.Checked)
                    btnShowUnchecked.Checked = false;
                // Walks the rows the view shows now, so rows already hidden by another filter stay
                // out of the list.
                m_filteredRows = new List<int>();
                for (int i = 0; i < this.gridView1.RowCount; i++)
                {
                    // Column 0 is the Checked column, whose boxed bool prints as "True" or
                    // "False".
                    object isChecked = this.gridView1.GetRowCellValue(i, this.gridView1.Columns[0]);
                    if (isChecked.ToString() == "True")
                    {
                        // Data-source indexes are stored because gridView1_CustomRowFilter
                        // receives data-source rows, not row handles.
                        m_filteredRows.Add(gridView1.GetDataSourceRowIndex(i));
                    }
                }
                 
                // Refreshing reruns the row filter; an empty list leaves the current rows as they
                // are.
                if (m_filteredRows.Count > 0)
                 gridView1.RefreshData();
            }
            else
            {
                // Dropping the list hands filtering back to the grid, and reloading the data
                // source shows every row again.
                this.m_filteredRows = null;
                gridData.RefreshDataSource();
            }
        }

        private void btnShowUnchecked_CheckedChanged(object sender, EventArgs e)
        {
            if (btnShowUnchecked.Checked)
            {
                if (btnShowChecked.Checked)
                    btnShowChecked.Checked = false;
                // Same flow as the show-checked button, but it keeps rows whose check value prints
                // as "False".
                m_filteredRows = new List<int>();
                for (int i = 0; i < gridView1.RowCount; i++)
                {
                    object isChecked = this.gridView1.GetRowCellValue(i, this.gridView1.Columns[0]);
                    if (isChecked.ToString() == "False")
                    {
                        m_filteredRows.Add(gridView1.GetDataSourceRowIndex(i));
                    }
                }

                // Rerunning the filter applies the new list; an empty list changes nothing.
                if (m_filteredRows.Count > 0)
                    gridView1.RefreshData();
            }
            else
            {
                // Releasing the button removes the row list and rebinds, so hidden rows come back.
                this.m_filteredRows = null;
                gridData.RefreshDataSource();
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Container for components created with this control; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Data.DataSet dataSet;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataTable tblObjects;
        private System.Data.DataColumn dataColumn2;
        private DevExpress.XtraEditors.TextEdit tbFilterText;
        private DevExpress.XtraEditors.TextEdit editBox1;
        private DevExpress.XtraEditors.SimpleButton btnEditFilter;
        private DevExpress.XtraEditors.SimpleButton btnRefresh;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private DevExpress.XtraEditors.CheckButton btnShowChecked;
        private DevExpress.XtraEditors.CheckButton btnShowUnchecked;
        private DevExpress.XtraEditors.SimpleButton btnAutosize;
        private DevExpress.XtraEditors.SimpleButton btnFitToWindow;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.GridControl gridData;
        /// <summary>
        /// Check column bound to CheckedForComparison; its header is owner-drawn as a three-state
        /// box and its clicks are handled in gridView1_MouseDown.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn Checked;
        private DevExpress.XtraGrid.Columns.GridColumn Schema;
        private DevExpress.XtraGrid.Columns.GridColumn NameColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riChkChecked;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riTxtSourceName;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCmbComparisonKey;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riBtnFilter;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCmbColumns;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riTxtTargetName;
        private DevExpress.XtraEditors.CheckButton btnFind;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not from a finalizer, before
            // the base control disposes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataSet = new System.Data.DataSet();
            this.tblObjects = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.gridData = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.Checked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riChkChecked = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.NameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riTxtSourceName = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.Schema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riCmbComparisonKey = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riBtnFilter = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riCmbColumns = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riTxtTargetName = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.btnFitToWindow = new DevExpress.XtraEditors.SimpleButton();
            this.btnAutosize = new DevExpress.XtraEditors.SimpleButton();
            this.btnFind = new DevExpress.XtraEditors.CheckButton();
            this.btnShowUnchecked = new DevExpress.XtraEditors.CheckButton();
            this.btnShowChecked = new DevExpress.XtraEditors.CheckButton();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnEditFilter = new DevExpress.XtraEditors.SimpleButton();
            this.tbFilterText = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.editBox1 = new DevExpress.XtraEditors.TextEdit();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riChkChecked)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtSourceName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCmbComparisonKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCmbColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtTargetName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbFilterText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataSet
            // 
            this.dataSet.DataSetName = "dataSet";
            this.dataSet.Locale = new System.Globalization.CultureInfo("ru-RU");
            this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
            this.tblObjects});
            // 
            // tblObjects
            // 
            this.tblObjects.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.tblObjects.TableName = "tblObjects";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "dcolTables";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "dcolOwner";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnRefresh.Location = new System.Drawing.Point(628, 44);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.btnRefresh.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnRefresh.Size = new System.Drawing.Size(24, 22);
            this.btnRefresh.StyleController = this.layoutControl1;
            this.btnRefresh.TabIndex = 3;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.layoutControl1.Controls.Add(this.gridData);
            this.layoutControl1.Controls.Add(this.btnFitToWindow);
            this.layoutControl1.Controls.Add(this.btnAutosize);
            this.layoutControl1.Controls.Add(this.btnFind);
            this.layoutControl1.Controls.Add(this.btnRefresh);
            this.layoutControl1.Controls.Add(this.btnShowUnchecked);
            this.layoutControl1.Controls.Add(this.btnShowChecked);
            this.layoutControl1.Controls.Add(this.btnRemove);
            this.layoutControl1.Controls.Add(this.btnEditFilter);
            this.layoutControl1.Controls.Add(this.tbFilterText);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(711, 75, 450, 400);
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(664, 368);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // gridData
            // 
            this.gridData.Location = new System.Drawing.Point(12, 76);
            this.gridData.MainView = this.gridView1;
            this.gridData.Name = "gridData";
            this.gridData.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riChkChecked,
            this.riTxtSourceName,
            this.riCmbComparisonKey,
            this.riBtnFilter,
            this.riCmbColumns,
            this.riTxtTargetName});
            this.gridData.Size = new System.Drawing.Size(640, 280);
            this.gridData.TabIndex = 48;
            this.gridData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.Checked,
            this.NameColumn,
            this.Schema});
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.GridControl = this.gridData;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            // 
            // Checked
            // 
            this.Checked.ColumnEdit = this.riChkChecked;
            this.Checked.FieldName = "CheckedForComparison";
            this.Checked.Name = "Checked";
            this.Checked.OptionsColumn.AllowSize = false;
            this.Checked.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.Checked.OptionsColumn.FixedWidth = true;
            this.Checked.OptionsColumn.ShowCaption = false;
            this.Checked.Visible = true;
            this.Checked.VisibleIndex = 0;
            this.Checked.Width = 30;
            // 
            // riChkChecked
            // 
            this.riChkChecked.AutoHeight = false;
            this.riChkChecked.AutoWidth = true;
            this.riChkChecked.Name = "riChkChecked";
            // 
            // NameColumn
            // 
            this.NameColumn.Caption = "Name";
            this.NameColumn.ColumnEdit = this.riTxtSourceName;
            this.NameColumn.FieldName = "Name";
            this.NameColumn.Name = "NameColumn";
            this.NameColumn.OptionsColumn.AllowEdit = false;
            this.NameColumn.Tag = "Name";
            this.NameColumn.Visible = true;
            this.NameColumn.VisibleIndex = 1;
            this.NameColumn.Width = 88;
            // 
            // riTxtSourceName
            // 
            this.riTxtSourceName.AutoHeight = false;
            this.riTxtSourceName.Name = "riTxtSourceName";
            // 
            // Schema
            // 
            this.Schema.Caption = "Schema";
            this.Schema.FieldName = "Schema";
            this.Schema.Name = "Schema";
            this.Schema.OptionsColumn.AllowEdit = false;
            this.Schema.Visible = true;
            this.Schema.VisibleIndex = 2;
            this.Schema.Width = 63;
            // 
            // riCmbComparisonKey
            // 
            this.riCmbComparisonKey.AutoHeight = false;
            this.riCmbComparisonKey.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riCmbComparisonKey.Name = "riCmbComparisonKey";
            this.riCmbComparisonKey.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.riCmbComparisonKey.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // riBtnFilter
            // 
            this.riBtnFilter.AutoHeight = false;
            this.riBtnFilter.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnFilter.Name = "riBtnFilter";
            this.riBtnFilter.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // riCmbColumns
            // 
            this.riCmbColumns.AutoHeight = false;
            this.riCmbColumns.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riCmbColumns.Name = "riCmbColumns";
            this.riCmbColumns.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // riTxtTargetName
            // 
            this.riTxtTargetName.AutoHeight = false;
            this.riTxtTargetName.Name = "riTxtTargetName";
            // 
            // btnFitToWindow
            // 
            this.btnFitToWindow.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnFitToWindow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFitToWindow.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnFitToWindow.Location = new System.Drawing.Point(594, 44);
            this.btnFitToWindow.Name = "btnFitToWindow";
            this.btnFitToWindow.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.btnFitToWindow.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnFitToWindow.Size = new System.Drawing.Size(24, 22);
            this.btnFitToWindow.StyleController = this.layoutControl1;
            this.btnFitToWindow.TabIndex = 47;
            this.btnFitToWindow.ToolTip = "Fit columns to the window";
            this.btnFitToWindow.Click += new System.EventHandler(this.btnFitToWindow_Click);
            // 
            // btnAutosize
            // 
            this.btnAutosize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnAutosize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAutosize.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnAutosize.Location = new System.Drawing.Point(560, 44);
            this.btnAutosize.Name = "btnAutosize";
            this.btnAutosize.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.btnAutosize.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnAutosize.Size = new System.Drawing.Size(24, 22);
            this.btnAutosize.StyleController = this.layoutControl1;
            this.btnAutosize.TabIndex = 47;
            this.btnAutosize.ToolTip = "Auto size columns in the object list";
            this.btnAutosize.Click += new System.EventHandler(this.btnAutosize_Click);
            // 
            // btnFind
            // 
            this.btnFind.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnFind.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFind.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnFind.Location = new System.Drawing.Point(80, 44);
            this.btnFind.Name = "btnFind";
            this.btnFind.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.btnFind.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnFind.Size = new System.Drawing.Size(24, 22);
            this.btnFind.StyleController = this.layoutControl1;
            this.btnFind.TabIndex = 49;
            this.btnFind.ToolTip = "Show filter row";
            this.btnFind.CheckedChanged += new System.EventHandler(this.btnFind_CheckedChanged);
            // 
            // btnShowUnchecked
            // 
            this.btnShowUnchecked.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnShowUnchecked.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnShowUnchecked.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnShowUnchecked.Location = new System.Drawing.Point(46, 44);
            this.btnShowUnchecked.Name = "btnShowUnchecked";
            this.btnShowUnchecked.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.btnShowUnchecked.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnShowUnchecked.Size = new System.Drawing.Size(24, 22);
            this.btnShowUnchecked.StyleController = this.layoutControl1;
            this.btnShowUnchecked.TabIndex = 46;
            this.btnShowUnchecked.ToolTip = "Show only unchecked objects";
            this.btnShowUnchecked.CheckedChanged += new System.EventHandler(this.btnShowUnchecked_CheckedChanged);
            // 
            // btnShowChecked
            // 
            this.btnShowChecked.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnShowChecked.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnShowChecked.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnShowChecked.Location = new System.Drawing.Point(12, 44);
            this.btnShowChecked.Name = "btnShowChecked";
            this.btnShowChecked.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.btnShowChecked.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnShowChecked.Size = new System.Drawing.Size(24, 22);
            this.btnShowChecked.StyleController = this.layoutControl1;
            this.btnShowChecked.TabIndex = 45;
            this.btnShowChecked.ToolTip = "Show only checked objects";
            this.btnShowChecked.CheckedChanged += new System.EventHandler(this.btnShowChecked_CheckedChanged);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnRemove.Location = new System.Drawing.Point(628, 12);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.btnRemove.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnRemove.Size = new System.Drawing.Size(24, 20);
            this.btnRemove.StyleController = this.layoutControl1;
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnEditFilter
            // 
            this.btnEditFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditFilter.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnEditFilter.Location = new System.Drawing.Point(594, 12);
            this.btnEditFilter.Name = "btnEditFilter";
            this.btnEditFilter.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.btnEditFilter.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnEditFilter.Size = new System.Drawing.Size(24, 22);
            this.btnEditFilter.StyleController = this.layoutControl1;
            this.btnEditFilter.TabIndex = 3;
            this.btnEditFilter.Click += new System.EventHandler(this.btnEditFilter_Click);
            // 
            // tbFilterText
            // 
            this.tbFilterText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFilterText.Enabled = false;
            this.tbFilterText.Location = new System.Drawing.Point(12, 12);
            this.tbFilterText.Name = "tbFilterText";
            this.tbFilterText.Size = new System.Drawing.Size(572, 20);
            this.tbFilterText.StyleController = this.layoutControl1;
            this.tbFilterText.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem2,
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.emptySpaceItem5,
            this.layoutControlItem4});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(664, 368);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(96, 32);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(452, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.tbFilterText;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(576, 26);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnEditFilter;
            this.layoutControlItem2.Location = new System.Drawing.Point(576, 0);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(34, 26);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(34, 26);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(34, 26);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.Spacing = new DevExpress.XtraLayout.Utils.Padding(6, 0, 0, 0);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.btnRemove;
            this.layoutControlItem3.Location = new System.Drawing.Point(610, 0);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(34, 24);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(34, 24);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(34, 26);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.Spacing = new DevExpress.XtraLayout.Utils.Padding(6, 0, 0, 0);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.btnShowChecked;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 32);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(28, 26);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(28, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(28, 26);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.btnShowUnchecked;
            this.layoutControlItem6.Location = new System.Drawing.Point(28, 32);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(34, 26);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(34, 26);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(34, 26);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.Spacing = new DevExpress.XtraLayout.Utils.Padding(6, 0, 0, 0);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.btnFind;
            this.layoutControlItem7.Location = new System.Drawing.Point(62, 32);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(34, 26);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(34, 26);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 2, 2, 2);
            this.layoutControlItem7.Size = new System.Drawing.Size(34, 26);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.btnAutosize;
            this.layoutControlItem8.Location = new System.Drawing.Point(548, 32);
            this.layoutControlItem8.MaxSize = new System.Drawing.Size(34, 26);
            this.layoutControlItem8.MinSize = new System.Drawing.Size(34, 26);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(34, 26);
            this.layoutControlItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem8.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 6, 0, 0);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.btnFitToWindow;
            this.layoutControlItem9.Location = new System.Drawing.Point(582, 32);
            this.layoutControlItem9.MaxSize = new System.Drawing.Size(34, 26);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(34, 26);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(34, 26);
            this.layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 6, 0, 0);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.gridData;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 58);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 8, 2);
            this.layoutControlItem10.Size = new System.Drawing.Size(644, 290);
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 26);
            this.emptySpaceItem5.MaxSize = new System.Drawing.Size(0, 6);
            this.emptySpaceItem5.MinSize = new System.Drawing.Size(10, 6);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(644, 6);
            this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.btnRefresh;
            this.layoutControlItem4.Location = new System.Drawing.Point(616, 32);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(28, 24);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(28, 24);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 0);
            this.layoutControlItem4.Size = new System.Drawing.Size(28, 26);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // editBox1
            // 
            this.editBox1.Location = new System.Drawing.Point(45, 11);
            this.editBox1.Name = "editBox1";
            this.editBox1.Size = new System.Drawing.Size(155, 20);
            this.editBox1.TabIndex = 41;
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.DefaultGlyphSize = new System.Drawing.Size(16, 16);
            this.barAndDockingController1.PropertiesBar.DefaultLargeGlyphSize = new System.Drawing.Size(32, 32);
            this.barAndDockingController1.PropertiesBar.ScaleIcons = false;
            // 
            // AxObjectsByPatterns
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.Name = "AxObjectsByPatterns";
            this.Size = new System.Drawing.Size(664, 368);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riChkChecked)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtSourceName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCmbComparisonKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCmbColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTxtTargetName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbFilterText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
