/*
 * Shows the objects of a matched-objects collection in a DevExpress grid and lets the user tick
 * which of them take part in a comparison. Setting Dict clears Loaded. Apply or ReloadLight then
 * reloads the collection, applies a saved XML selection, copies its items into allObjects and
 * binds an array of them to the grid. Ticks change through cell clicks, the painted header box and
 * the context menu, each of which raises CheckedObjectsChanged, and GridToCore writes the filter
 * result back into the objects. Dict must be set before Apply, RefreshChecks, RefreshGrids or
 * GridToCore, because they read it without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Globalization = System.Globalization;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
	/// <summary>
	/// Base selection panel: virtual members such as GetDictArray, DoApplyFilter, GridToCore and
	/// the caption and layout hooks let derived panels change binding and filtering while the tick
	/// handling here stays shared.
	/// </summary>
	public class AxObjectsByPatterns : AxDiffUserControl
	{
		#region Constants
		/// <summary>
		/// Grid column keys. COLUMN_NAME and COLUMN_OWNER are passed to the grid helper when ticks
		/// are saved, and COLUMN_NAME is also used to find the Name column.
		/// </summary>
		internal const string COLUMN_CHECKED = "Checked";
		protected const string COLUMN_NAME = "Name";
		protected const string COLUMN_OWNER = "Schema";
		#endregion

		#region Data members
		/// <summary>
		/// Where the header tick box was last painted. It stays empty until the Checked header is
		/// drawn once, so header clicks before that hit nothing.
		/// </summary>
		protected Rectangle checkBoxBounds;
		/// <summary>
		/// The collection being shown. It is the source of truth for CheckedForComparison counts
		/// and for CompareAll.
		/// </summary>
		private IMatchedObjectsCollection dict = null;

		/// <summary>
		/// Optional helper, left null here. When set, DoApplyFilter asks it to save ticks before
		/// rebinding.
		/// </summary>
		protected DiffGridHelper ghl = null;

		/// <summary>
		/// Backing field for Loaded. Write through the property so the collection and
		/// CheckRefreshed stay in step.
		/// </summary>
		protected bool loaded;

		/// <summary>
		/// Filter expression from the filter dialog. It is passed back into the dialog the next
		/// time it opens.
		/// </summary>
		protected string m_filterExpression = string.Empty;
		/// <summary>
		/// Attribute name read from the options element in LoadPatterns.
		/// </summary>
		private const string knPatternData = "PatternData";
		/// <summary>
		/// Set once RefreshChecks has refreshed the grid. It is cleared again by Loaded = false and
		/// by RefreshGrids.
		/// </summary>
		private bool checkRefreshed = false;
		/// <summary>
		/// Local copy of the collection's items. GetDictArray builds the bound array from it, and
		/// DoApplyFilter resets their FilterMatched flags.
		/// </summary>
		private List<ComparedObject> allObjects = new List<ComparedObject>();
		/// <summary>
		/// Data source indexes kept visible by the show-ticked and show-unticked buttons. Null or
		/// empty means the custom row filter is off.
		/// </summary>
		private List<int> m_filteredRows = null;

		/// <summary>
		/// Items for the latest context menu, rebuilt each time the menu opens.
		/// </summary>
		private DXMenuItem[] menuItems;
		private SqlObjClass sqlObjClass;
		private System.Data.DataSet dataSet;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataTable tblObjects;
		private System.Data.DataColumn dataColumn2;
		protected DevExpress.XtraEditors.TextEdit tbFilterText;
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
		protected DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		protected DevExpress.XtraGrid.GridControl gridData;
		protected DevExpress.XtraGrid.Columns.GridColumn Checked;
		private DevExpress.XtraGrid.Columns.GridColumn Schema;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riChkChecked;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riTxtSourceName;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCmbComparisonKey;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riBtnFilter;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCmbColumns;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riTxtTargetName;
		private CheckButton btnFind;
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
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraGrid.Columns.GridColumn NameColumn;
		#endregion

		#region Object Model
		/// <summary>
		/// InitializeComponent has to run first, because the icon, tooltip and event setup all
		/// touch controls it creates.
		/// </summary>
		public AxObjectsByPatterns()
		{
			InitializeComponent();
			SetIcons();
			InitializeTooltips();
			InitEvents();
		}

		/// <summary>
		/// Raised with null event args after ticks change or the grid is rebound, so handlers must
		/// not read e.
		/// </summary>
		[Category("SelsaRen")]
		public event EventHandler CheckedObjectsChanged;

		[Category("SelsaRen")]
		public bool CheckRefreshed
		{
			get { return checkRefreshed; }
			set { checkRefreshed = value; }
		}

        /// <summary>
        /// The designer container. Dispose releases it, together with the docking controller
        /// created with it.
        /// </summary>
        public System.ComponentModel.IContainer Components
        {
            get { return components; }
        }

        public IMatchedObjectsCollection Dict
		{
			get { return dict; }
			set
			{
				// A new dictionary always marks the panel as not loaded, so it reloads on the next
				// Apply.
				dict = value;
				Loaded = false;
			}
		}

		/// <summary>
		/// Fills the collection's caption into a localized prompt. With no Dict, an empty string is
		/// used instead.
		/// </summary>
		[Category("SelsaRen")]
		public string HelpText
		{
			get
			{
				return string.Format(Globalization.CultureInfo.InvariantCulture,
					ControlStrings.ChooseToCompare,
					dict == null ? string.Empty : dict.Caption);
			}
		}

		public DevExpress.XtraLayout.Utils.Padding LayoutGroupPadding
		{
			get { return layoutControlGroup1.Padding; }
			set { layoutControlGroup1.Padding = value; }
		}

		[Category("SelsaRen")]
		public virtual bool Loaded
		{
			get { return loaded; }
			set
			{
				loaded = value;
				// When Loaded is cleared, a structure collection is told as well, and the grid
				// tick refresh is forced again. Setting Loaded to true changes only the local
				// flag.
				if (Dict != null && !loaded)
				{
					IStructureCollection struct_ = Dict as IStructureCollection;
					if (struct_ != null)
					{
						// value is always false here, given the enclosing check.
						struct_.SetLoaded(value);
					}
				}
				if (!value)
				{
					CheckRefreshed = false;
				}
			}
		}

		[Category("SelsaRen")]
		public bool NeedLoad
		{
			// A load is needed only when a dictionary is set, it does not compare everything, and
			// it is not loaded yet.
			get { return !Loaded && (dict != null && !dict.CompareAll); }
		}

		/// <summary>
		/// Same pattern as HelpText, using a different resource string.
		/// </summary>
		[Category("SelsaRen")]
		public string ToolTipText
		{
			get
			{
				return string.Format(Globalization.CultureInfo.InvariantCulture,
					ControlStrings.AllowsForASubsetOf, dict == null ? string.Empty : dict.Caption);
			}
		}

		/// <summary>
		/// GetOptionsElement uses its ToString as the XML element name, so it must be set before
		/// options are loaded or saved.
		/// </summary>
		internal SqlObjClass ObjectType
		{
			get { return sqlObjClass; }
			set { sqlObjClass = value; }
		}

		/// <summary>
		/// Every rebind and refresh goes through this property.
		/// </summary>
		protected DevExpress.XtraGrid.GridControl CurrentGrid
		{
			get { return gridData; }
		}

		/// <summary>
		/// Removes the Schema column from the view, so later code should not assume three columns.
		/// </summary>
		protected void RemoveSchemaColumn()
		{
			gridView1.Columns.Remove(Schema);
		}

		#region AxObjectsByPatterns Members

		/// <summary>
		/// Empty hook for derived panels.
		/// </summary>
		public virtual void AdjustCaptions() { }

		public virtual void Apply(string checkedAsXml)
		{
			// Dict must be set here. When CompareAll is true, the per-object ticks are left
			// untouched.
			if (!dict.CompareAll)
			{
				if (!Loaded)
				{
					ReloadLight(checkedAsXml);
					RefreshGrids();
				}
				// This runs even when the panel was already loaded, so each Apply clears ticks on
				// objects that no longer match the filter.
				GridToCore(CurrentGrid);
			}
		}

		public virtual void ApplyDict()
		{
			// The grid is unbound and the list is cleared before Dict is checked, so a null Dict
			// leaves an empty grid.
			CurrentGrid.DataSource = null;
			allObjects.Clear();
			if (dict == null)
				return;

			foreach (ComparedObject co in dict)
			{
				allObjects.Add(co);
			}
			// GetDictArray returns a new array. The grid therefore binds to a snapshot, and items
			// added to the collection later appear only after another ApplyDict.
			CurrentGrid.DataSource = GetDictArray();
			gridView1.BestFitColumns();
			RefreshChecks();
		}

		/// <summary>
		/// Affects only rows the grid currently shows, through SetCheckState, and then notifies
		/// listeners.
		/// </summary>
		public void CheckAll(object sender, EventArgs e)
		{
			SetCheckState(true, false);
			NotifyCheckedObjectsChanged();
		}

		/// <summary>
		/// Affects only the selected rows. With no selection nothing changes, but the event is
		/// still raised.
		/// </summary>
		public void CheckSelected(object sender, System.EventArgs e)
		{
			SetCheckState(true, true);
			NotifyCheckedObjectsChanged();
		}

		/// <summary>
		/// Empty; it sets no defaults.
		/// </summary>
		public void LoadDefaultOptions() { }

		/// <summary>
		/// Only reapplies captions through the SetCaptions hook.
		/// </summary>
		public virtual void LoadLayouts()
		{
			SetCaptions();
		}

		/// <summary>
		/// Skipped in the designer. Patterns are read before layouts.
		/// </summary>
		public virtual void LoadOptions(XmlElement xe)
		{
			if (this.DesignMode)
				return;
			LoadPatterns(xe);
			LoadLayouts();
		}

		public virtual void RefreshChecks()
		{
			// Dict must be set here. CheckRefreshed makes the grid refresh only once until Loaded
			// or RefreshGrids resets it.
			if (!dict.CompareAll && !CheckRefreshed)
			{
				CurrentGrid.Refresh();
				CheckRefreshed = true;
			}
		}

		/// <summary>
		/// In compare-all mode no rebind happens, only the three repaint and refresh calls.
		/// gridData and CurrentGrid are the same control, so it is refreshed twice.
		/// </summary>
		public virtual void RefreshGrids()
		{
			if (!dict.CompareAll)
			{
				DoApplyFilter();
				CheckRefreshed = false;
			}
			gridData.Refresh();
			gridView1.RefreshData();
			CurrentGrid.Refresh();
		}

		/// <summary>
		/// Returns true if the panel is loaded, or becomes loaded here, and false if the reload
		/// fails or is refused.
		/// </summary>
		public virtual bool ReloadLight(string checkedAsXmlFromCurrentProject)
		{
			if (Loaded)
				return true;
			try
			{
				// A false result or a rights or reload error leaves Loaded false, so a later call
				// tries again. Errors are shown to the user rather than thrown.
				if (!dict.Reload())
					return false;
			}
			catch (NotEnoughRightsException ex)
			{
				MetroMessage.Exception(this, ex);
				return false;
			}
			catch (ReloadingErrorException ex)
			{
				MetroMessage.Exception(this, ex);
				return false;
			}
			// Loaded is set before ApplyDict, so RefreshChecks and later calls do not reload.
			Loaded = true;
			if (!String.IsNullOrEmpty(checkedAsXmlFromCurrentProject))
			{
				// UpdateSelection may change CompareAll, so the old value is restored after
				// applying the saved selection.
				bool oldCompareAll = dict.CompareAll;
				dict.UpdateSelection(checkedAsXmlFromCurrentProject, TempProject.Options.IgnoreNewObjects, 0L);
				dict.CompareAll = oldCompareAll;
			}
			ApplyDict();
			return true;
		}

		public virtual void SaveLayouts() { }

		/// <summary>
		/// Skipped in the designer. Patterns are written before layouts, matching LoadOptions.
		/// </summary>
		public void SaveOptions(XmlElement xe)
		{
			if (this.DesignMode)
				return;
			SavePatterns(xe);
			SaveLayouts();
		}

		/// <summary>
		/// The view allows multi-select, so this selects every visible row. It does not change
		/// ticks.
		/// </summary>
		public void SelectAll(object sender, System.EventArgs e)
		{
			GridView gv1 = CurrentGrid.MainView as GridView;
			gv1.SelectAll();
		}

		public virtual void SetCaptions() { }

		/// <summary>
		/// Unticks only the rows that are visible.
		/// </summary>
		public void UncheckAll(object sender, System.EventArgs e)
		{
			SetCheckState(false, false);
			NotifyCheckedObjectsChanged();
		}

		/// <summary>
		/// Unticks only the selected rows, then notifies listeners.
		/// </summary>
		public void UncheckSelected(object sender, System.EventArgs e)
		{
			SetCheckState(false, true);
			NotifyCheckedObjectsChanged();
		}

		#endregion
		#endregion

		#region Methods
		/// <summary>
		/// Adds nothing to the base behaviour, but derived panels can override it.
		/// </summary>
		protected override void ApplyUILanguage()
		{
			base.ApplyUILanguage();
		}

		protected virtual void DoApplyFilter()
		{
			// Every object is reset to match before rebinding. Ticks are saved first so the helper
			// can restore them after the rebind.
			foreach (ComparedObject co in allObjects)
			{
				co.FilterMatched = true;
			}
			if (ghl != null)
				ghl.SaveChecked(COLUMN_NAME, COLUMN_OWNER);
			// Setting the source to null first makes the grid rebind even though the new array
			// holds the same objects.
			CurrentGrid.DataSource = null;
			CurrentGrid.DataSource = GetDictArray();
			gridView1.BestFitColumns();
			// The event is raised on every rebind, even when no tick changed.
			NotifyCheckedObjectsChanged();
		}

		/// <summary>
		/// The Checked argument, null included, becomes the edit value of a check editor built from
		/// riChkChecked, so the header box looks like the cell boxes.
		/// </summary>
		protected void DrawCheckBox(System.Drawing.Graphics g, System.Drawing.Rectangle r, System.Nullable<bool> Checked)
		{
			CheckEditViewInfo info = riChkChecked.CreateViewInfo() as CheckEditViewInfo;
			CheckEditPainter painter = riChkChecked.CreatePainter() as CheckEditPainter;

			info.EditValue = Checked;
			// These bounds are kept so gridView1_MouseDown can tell whether a header click hit the
			// painted box.
			checkBoxBounds = r;
			info.Bounds = r;
			info.CalcViewInfo(g);
			ControlGraphicsInfoArgs args = new ControlGraphicsInfoArgs(info, new GraphicsCache(g), r);
			painter.Draw(args);
			// The GraphicsCache is created for this one draw and is disposed here, after painting.
			args.Cache.Dispose();
		}

		/// <summary>
		/// Opens the filter dialog over the grid's current data source. If it is cancelled, the
		/// stored expression, the text box and the column filter all stay as they were.
		/// </summary>
		protected virtual void EditFilter()
		{
			using (FilterEditorForm fed = new FilterEditorForm(gridView1.DataSource, m_filterExpression,
				dict.Caption, dict.ObjectClass))
			{
				if (fed.ShowDialog(this) == DialogResult.OK)
				{
					m_filterExpression = fed.FilterString;
					tbFilterText.Text = fed.FilterString;
					// The dialog's filter string is applied to the Name column and also kept in
					// the read-only text box.
					gridView1.Columns[COLUMN_NAME].FilterInfo = new ColumnFilterInfo(fed.FilterString);
					fed.Apply();
				}
			}
		}

		/// <summary>
		/// Returns null in this base class.
		/// </summary>
		protected virtual Type GetCatalogObjectType()
		{
			return null;
		}

		/// <summary>
		/// Each call copies allObjects into a new array, so rebinding never hands the grid the list
		/// itself.
		/// </summary>
		protected virtual Array GetDictArray()
		{
			return allObjects.ToArray();
		}

		protected virtual XmlElement GetOptionsElement(XmlElement xe)
		{
			// Options are kept under a child element named after the object type, which is created
			// when it is missing.
			string s = ObjectType.ToString();
			XmlElement xeChild = xe[s];
			if (xeChild == null)
			{
				xeChild = xe.OwnerDocument.CreateElement(s);
				xe.AppendChild(xeChild);
			}
			return xeChild;
		}

		/// <summary>
		/// Rebinds through DoApplyFilter and leaves the event uncancelled.
		/// </summary>
		protected void gex_ApplyingFilter(object sender, System.ComponentModel.CancelEventArgs e)
		{
			DoApplyFilter();
		}

		/// <summary>
		/// Empty handler.
		/// </summary>
		protected void gex_RowCountChanged(object sender, EventArgs e)
		{
		}

		protected virtual void GridToCore(DevExpress.XtraGrid.GridControl gr)
		{
			// This has no effect when everything is compared or when no array is bound.
			if (!dict.CompareAll && gr.DataSource != null)
			{
				// A data source that is not an array is skipped.
				Array IMOs = gr.DataSource as Array;
				if (IMOs != null)
				{
					foreach (IMatchedObject imo in IMOs)
					{
						// An object stays ticked only while it still matches the filter. This step
						// can only clear ticks and never sets one.
						imo.CheckedForComparison = imo.CheckedForComparison && imo.FilterMatched;
					}
				}
			}
		}

		protected void GridView1_CustomRowFilter(object sender, RowFilterEventArgs e)
		{
			// A null or empty list leaves rows to the grid's normal filtering. Otherwise only rows
			// whose data source index is listed stay visible, and e.Handled stops the grid's own
			// filter from overriding that.
			if (m_filteredRows != null && m_filteredRows.Count > 0)
			{
				// Contains searches the list once for each row, so the cost grows with the number
				// of listed rows times the number of rows.
				e.Visible = m_filteredRows.Contains(e.ListSourceRow); 
                e.Handled = true;
			}		
		}

		/// <summary>
		/// Items are appended to the menu the grid supplies. A null menu means there is nothing to
		/// extend.
		/// </summary>
		protected void GridView1_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
		{
			if ((e.Menu == null))
				return;
			// Tick or untick selected appears only when more than one row is selected.
			if (gridView1.GetSelectedRows().Length > 1)
			{
				// With several rows selected there are five items: select all, tick and untick
				// selected, and tick and untick all, in three groups.
				menuItems = new DXMenuItem[] {
			  new DXMenuItem(GuiStrings.SelectAll, new EventHandler(SelectAll), ImageHelper.Instance[ImageHelper.Png16.SELECT_ALL]),
			  new DXMenuItem(GuiStrings.CheckSelected, new EventHandler(CheckSelected), ImageHelper.Instance[ImageHelper.Png16.CHECK_SELECTED]) { BeginGroup = true },
			  new DXMenuItem(GuiStrings.UncheckSelected, new EventHandler(UncheckSelected), ImageHelper.Instance[ImageHelper.Png16.UNCHECK_SELECTED]),
			  new DXMenuItem(GuiStrings.CheckAll, new EventHandler(CheckAll), ImageHelper.Instance[ImageHelper.Png16.CHECK_ALL]) { BeginGroup = true },
			  new DXMenuItem(GuiStrings.UncheckAll, new EventHandler(UncheckAll), ImageHelper.Instance[ImageHelper.Png16.UNCHECK_ALL])
			  };
			}
			else
			{
				// With one row or none selected, only select all and tick or untick all are
				// offered.
				menuItems = new DXMenuItem[] {
			  new DXMenuItem(GuiStrings.SelectAll, new EventHandler(SelectAll), ImageHelper.Instance[ImageHelper.Png16.SELECT_ALL]),
			  new DXMenuItem(GuiStrings.CheckAll, new EventHandler(CheckAll), ImageHelper.Instance[ImageHelper.Png16.CHECK_ALL]) { BeginGroup = true },
			  new DXMenuItem(GuiStrings.UncheckAll, new EventHandler(UncheckAll), ImageHelper.Instance[ImageHelper.Png16.UNCHECK_ALL])
				};
			}

			foreach (DXMenuItem menuItem in menuItems)
			{
				e.Menu.Items.Add(menuItem);
			}
		}
		/// <summary>
		/// Wires the view events that the designer code leaves unwired. Calling it again would
		/// attach each handler a second time.
		/// </summary>
		protected void InitEvents()
		{
			this.gridView1.CustomDrawColumnHeader += new ColumnHeaderCustomDrawEventHandler(this.GridView1_CustomDrawColumnHeader);
			
			this.gridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseDown);
			this.gridView1.CustomRowFilter += new RowFilterEventHandler(GridView1_CustomRowFilter);
			this.gridView1.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(GridView1_PopupMenuShowing);
		}

		/// <summary>
		/// Does nothing when no handler is subscribed.
		/// </summary>
		protected void NotifyCheckedObjectsChanged()
		{
			if (CheckedObjectsChanged != null)
				CheckedObjectsChanged(this, null);
		}

		protected virtual void SetCheckState(bool checkValue, bool isSelected)
		{
			if (isSelected)
			{
				GridView gv1 = CurrentGrid.MainView as GridView;
				int[] rowHandles = gv1.GetSelectedRows();
				// When nothing is selected, the selected-only variant changes nothing. Each row is
				// cast to CatalogObject, so the bound items must be of that type. Column 0 is the
				// Checked column.
				if (rowHandles.Length > 0)
				{
					foreach (int rowHandle in rowHandles)
					{
						object row = gv1.GetRow(rowHandle);
						CatalogObject co = (CatalogObject)row;
						co.CheckedForComparison = checkValue;
						// The Checked column is first in the view, so column 0 writes the same
						// CheckedForComparison field through the grid and refreshes the cell.
						gv1.SetRowCellValue(rowHandle, gv1.Columns[0], checkValue);
					}
					return;
				}
			}
			else
			{
				GridView gv2 = CurrentGrid.MainView as GridView;
				// Only rows the grid currently shows are changed, so rows hidden by a filter keep
				// their state.
				for (int iRow = 0; iRow < gv2.RowCount; iRow++)
				{
					object row = gv2.GetRow(iRow);
					CatalogObject co = (CatalogObject)row;
					co.CheckedForComparison = checkValue;
					gv2.SetRowCellValue(iRow, gv2.Columns[0], checkValue);
				}
			}
		}
		#region AxObjectsByPattern Event Handling
		/// <summary>
		/// Auto width is turned off, so best fit may make columns wider than the grid, and the grid
		/// then scrolls.
		/// </summary>
		private void AutoSizeColumns()
		{
			gridView1.OptionsView.ColumnAutoWidth = false;
			gridView1.BestFitColumns();
		}

		private void btnAutosize_Click(object sender, System.EventArgs e)
		{
			AutoSizeColumns();
		}

		private void btnEditFilter_Click(object sender, System.EventArgs e)
		{
			this.EditFilter();
		}

		/// <summary>
		/// The find panel stays shown for as long as the toggle button is pressed.
		/// </summary>
		private void btnFind_CheckedChanged(object sender, System.EventArgs e)
		{
			this.gridView1.OptionsFind.AlwaysVisible = this.btnFind.Checked;
		}

		/// <summary>
		/// Auto width is turned on, so after best fit the columns are stretched to fill the grid's
		/// width.
		/// </summary>
		private void btnFitToWindow_Click(object sender, System.EventArgs e)
		{
			gridView1.OptionsView.ColumnAutoWidth = true;
			gridView1.BestFitColumns();
		}

		/// <summary>
		/// Does not touch m_filteredRows, so a show-ticked or show-unticked view stays in force.
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			this.tbFilterText.Text = string.Empty;
			// Clearing removes the grid's active filter, the stored expression and the text shown.
			this.m_filterExpression = string.Empty;
			this.gridView1.ActiveFilterString = string.Empty;
		}

		private void btnShowChecked_CheckedChanged(object sender, System.EventArgs e)
		{
			if (btnShowChecked.Checked)
			{
				// The two show buttons exclude each other. Unticking the other button raises its
				// own handler, which clears m_filteredRows before this list is rebuilt.
				if (btnShowUnchecked.Checked)
				{
					btnShowUnchecked.Checked = false;
				}
				// The list holds data source indexes, not row handles, because
				// GridView1_CustomRowFilter matches on e.ListSourceRow. If no row qualifies the
				// list stays empty and the filter stays off, so all rows remain visible.
				m_filteredRows = new List<int>();
				for (int i = 0; i < gridView1.RowCount; i++)
				{
					// Bool cells give "True" or "False" from ToString. For example, with rows
					// ticked as T, F, T, the list holds the source indexes of rows 0 and 2.
					if (gridView1.GetRowCellValue(i, gridView1.Columns[0]).ToString() == "True")
					{
						m_filteredRows.Add(gridView1.GetDataSourceRowIndex(i));
					}
				}
				// When the list is empty, RefreshData is skipped and the custom filter stays off.
				if (m_filteredRows.Count > 0)
				{
					gridView1.RefreshData();
				}
			}
			else
			{
				// Setting the list to null turns the custom row filter off, so every row shows
				// again; the data source is refreshed so the grid filters anew.
				m_filteredRows = null;
				gridData.RefreshDataSource();
			}
		}

		private void btnShowUnchecked_CheckedChanged(object sender, System.EventArgs e)
		{
			if (btnShowUnchecked.Checked)
			{
				// The two show buttons exclude each other. Unticking the other button raises its
				// own handler, which clears m_filteredRows before this list is rebuilt.
				if (btnShowChecked.Checked)
				{
					btnShowChecked.Checked = false;
				}
				// The list holds data source indexes, not row handles, because
				// GridView1_CustomRowFilter matches on e.ListSourceRow. If no row qualifies the
				// list stays empty and the filter stays off, so all rows remain visible.
				m_filteredRows = new List<int>();
				for (int i = 0; i < gridView1.RowCount; i++)
				{
					// Mirrors the show-ticked loop, keeping rows whose tick cell reads "False".
					if (gridView1.GetRowCellValue(i, gridView1.Columns[0]).ToString() == "False")
					{
						m_filteredRows.Add(gridView1.GetDataSourceRowIndex(i));
					}
				}
				if (m_filteredRows.Count > 0)
				{
					gridView1.RefreshData();
				}
			}
			else
			{
				// Clearing the list turns the custom row filter off, so every row shows again; the
				// data source is refreshed so the grid filters anew.
				m_filteredRows = null;
				gridData.RefreshDataSource();
			}
		}

		protected virtual void GridView1_CustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
		{
			if ((Checked != null) && (Dict != null) && (e.Column != null) && (e.Column == Checked))
			{
				// The default header content is cleared and only the background is drawn, so the
				// painted tick box takes the place of the caption.
				e.Info.InnerElements.Clear();
				e.Painter.DrawObject(e.Info);
				System.Nullable<bool> headerChecked;
				// The header box shows ticked when the dictionary's checked count equals the
				// visible data row count, mixed (null) when it is between zero and that count, and
				// unticked at zero. For example, 3 of 10 gives null.
				if (Dict.CountCheckedForComparison == gridView1.DataRowCount)
				{
					headerChecked = true;
				}
				else
				{
					if (Dict.CountCheckedForComparison > 0)
					{
						headerChecked = null;
					}
					else
						headerChecked = false;
				}
				DrawCheckBox(e.Graphics, e.Bounds, headerChecked);

				e.Handled = true;
			}
		}

		protected virtual void gridView1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			GridHitInfo gridHI = gridView1.CalcHitInfo(e.Location);
			if (gridHI.InRowCell)
			{
				// A click on a tick cell flips the object's flag directly and marks the mouse
				// event as handled. This keeps the editor from toggling the value a second time.
				if (gridHI.Column.RealColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit)
				{
					gridView1.FocusedColumn = gridHI.Column;
					gridView1.FocusedRowHandle = gridHI.RowHandle;
					CatalogObject co = gridView1.GetRow(gridHI.RowHandle) as CatalogObject;
					if (co == null)
						return;
					co.CheckedForComparison = !(co.CheckedForComparison);
					gridView1.UpdateCurrentRow();
					NotifyCheckedObjectsChanged();

					DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
				}
			}
			else if (gridHI.InColumn && gridHI.Column == Checked && Dict != null)
			{
				// checkBoxBounds was stored when the header was painted, and it is shifted by the
				// indicator width before the test. Clicking it unticks everything when all rows
				// are ticked, and ticks everything otherwise, including when some are ticked.
				int ind = ((GridViewInfo)gridView1.GetViewInfo()).ViewRects.IndicatorWidth;
				if (checkBoxBounds.Contains(new Point(e.Location.X + ind, e.Location.Y)))
				{
					if (Dict.CountCheckedForComparison == gridView1.DataRowCount)
					{
						SetCheckState(false, false);
					}
					else
					{
						SetCheckState(true, false);
					}
					NotifyCheckedObjectsChanged();
				}
			}
		}
		#endregion

		/// <summary>
		/// Replaces the designer's plain ToolTip strings with localized super tooltips.
		/// </summary>
		private void InitializeTooltips()
		{
			btnShowChecked.SuperTip = (SelsaRen.Diff.Shared.DiffCommon.Utils.CreateSuperTooltip(SelsaRen.Diff.Shared.Properties.GuiStrings.ShowOnlyCheckedObjects));
			btnShowUnchecked.SuperTip = (SelsaRen.Diff.Shared.DiffCommon.Utils.CreateSuperTooltip(SelsaRen.Diff.Shared.Properties.GuiStrings.ShowOnlyUncheckedObjects));
			btnFind.SuperTip = (SelsaRen.Diff.Shared.DiffCommon.Utils.CreateSuperTooltip(SelsaRen.Diff.Shared.Properties.GuiStrings.ShowFilterRow));
			btnAutosize.SuperTip = (SelsaRen.Diff.Shared.DiffCommon.Utils.CreateSuperTooltip(SelsaRen.Diff.Shared.Properties.GuiStrings.AutosizeColumns));
			btnFitToWindow.SuperTip = (SelsaRen.Diff.Shared.DiffCommon.Utils.CreateSuperTooltip(SelsaRen.Diff.Shared.Properties.GuiStrings.FitColumns));
			btnEditFilter.SuperTip = (SelsaRen.Diff.Shared.DiffCommon.Utils.CreateSuperTooltip(SelsaRen.Diff.Shared.Properties.GuiStrings.EditFilter));
			btnRemove.SuperTip = (SelsaRen.Diff.Shared.DiffCommon.Utils.CreateSuperTooltip(SelsaRen.Diff.Shared.Properties.GuiStrings.RemoveFilter));
            btnRefresh.SuperTip = (SelsaRen.Diff.Shared.DiffCommon.Utils.CreateSuperTooltip(SelsaRen.Diff.Shared.Properties.GuiStrings.RefreshObjects));
        }

		/// <summary>
		/// Skipped in the designer. With a null element, the options element is not looked up.
		/// </summary>
		private void LoadPatterns(XmlElement xe)
		{
			if (this.DesignMode)
				return;
			XmlAttribute xaPatterns = xe == null ? null : GetOptionsElement(xe).Attributes[knPatternData];
		}

		/// <summary>
		/// Unlike LoadPatterns, this requires a non-null element, because GetOptionsElement reads
		/// it directly. Every attribute on the type's options element is removed, and the element
		/// is created if it is missing.
		/// </summary>
		private void SavePatterns(XmlElement xe)
		{
			if (this.DesignMode)
				return;
			XmlElement xeOptions = GetOptionsElement(xe);
			xeOptions.Attributes.RemoveAll();
		}

		/// <summary>
		/// Icons are assigned in code after InitializeComponent, which sets only their alignment.
		/// </summary>
		private void SetIcons()
		{
			tbFilterText.Properties.ContextImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Small(SelsaRen.Common.UI.Icons.FileFilter);
			btnShowChecked.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Small(SelsaRen.Common.UI.Icons.CheckBox, SelsaRen.Common.UI.Overlays.Accept, SelsaRen.Common.UI.OverlayDock.BottomLeft);
			btnShowUnchecked.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Small(SelsaRen.Common.UI.Icons.CheckBoxUnchecked);
			btnFind.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.SearchSearchIn);
			btnAutosize.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.DocumentAlignFirstBaselines);
			btnFitToWindow.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.DockFill);
			btnEditFilter.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.FileFilter);
			btnRemove.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.SearchFilterRemove);
			btnRefresh.ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.Synchronisation);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposing the container also disposes barAndDockingController1, which was created
			// with it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		/// <summary>
		/// Designer-generated layout. The order of the columns matters: Checked is added first and
		/// bound to CheckedForComparison, so code that uses Columns[0] reaches it. The Name
		/// column's field name is Name, which EditFilter's lookup by COLUMN_NAME depends on.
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
            this.btnRefresh.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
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
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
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
            this.riCmbComparisonKey.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
            this.riCmbComparisonKey.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // riBtnFilter
            // 
            this.riBtnFilter.AutoHeight = false;
            this.riBtnFilter.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnFilter.Name = "riBtnFilter";
            this.riBtnFilter.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // riCmbColumns
            // 
            this.riCmbColumns.AutoHeight = false;
            this.riCmbColumns.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riCmbColumns.Name = "riCmbColumns";
            this.riCmbColumns.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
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
            this.btnFitToWindow.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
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
            this.btnAutosize.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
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
            this.btnFind.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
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
            this.btnShowUnchecked.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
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
            this.btnShowChecked.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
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
            this.btnRemove.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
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
            this.btnEditFilter.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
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
            this.tbFilterText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            // layoutControlItem - Edit filter button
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
            // layoutControlItem - Remove filters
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
            // layoutControlItem - Find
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
            // layoutControlItem8 - Autosize columns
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
            // layoutControlItem9 - Fit columns to the window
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
	}
}
