/*
 * Hosts the "include dependent objects" synchronization option and a hierarchical grid of the
 * catalog objects found to depend on the current selection. LoadOptions copies the option from
 * CO.StructureSynchronization into the check box, SaveOptions writes it back, and storedValue
 * keeps the last saved value for ResetOptions. Toggling the box runs RefreshDeps, which either
 * investigates dependencies behind a progress dialog and fills the grid, or empties the grid and
 * clears every dependent's CheckedForSynchronize flag. Row check marks, the check-all and
 * uncheck-all buttons and the context menu all write through to CheckedForSynchronize on the
 * wrapped catalog objects.
 */
namespace SelsaRen.Diff.UI.Controls.Synchronize
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using Engine.Db.CatalogObjects;
	using Common.UI.Forms;
	using Janus.Windows.GridEX;
	using Janus.Windows.UI.CommandBars;
	using SelsaRen.Common.Metro;
	using Janus.Windows.EditControls;

	/// <summary>
	/// Contains Dependencies synchronize options and corresponding methods.
	/// </summary>
	internal partial class AxDependencies : AxDiffUserControl
	{

		#region Member variables

		/// <summary>
		/// Dependent object list.
		/// </summary>
		List<CatalogObjectWithDependencies> cosWithDeps = new List<CatalogObjectWithDependencies>();

		/// <summary>
		/// Determine whether load executed.
		/// </summary>
		bool loaded;

		/// <summary>
		/// Stored option value.
		/// </summary>
		object storedValue;

		/// <summary>
		/// Determine whether need to refresh dependencies.
		/// </summary>
		bool needRefreshDeps = true;
		/// <summary>
		/// Designer-created controls; gexDepsNew shows root rows of CatalogObjectWithDependencies
		/// with child rows in a table keyed "Dependencies".
		/// </summary>
		private UIGroupBox gbxDependencies;
		private UICheckBox chkIncludeDependentObjects;
		private UIGroupBox gbxPage;
		private GridEX gexDepsNew;
		private UICommandManager uiCommandManager;
		private UIRebar BottomRebar1;
		private UIRebar TopRebar1;
		private UIContextMenu uiContextMenu;
		private UIRebar LeftRebar1;
		private UIRebar RightRebar1;
		private UICommand cmdCollapseAll;
		private UICommand cmdExpandAll;
		private UICommand cmdCheckAll;
		private UICommand cmdUncheckAll;
		private UICommand cmdCollapseAll1;
		private UICommand cmdExpandAll1;
		private UICommand Separator1;
		private UICommand cmdCheckAll1;
		private UICommand cmdUncheckAll1;
		private AxMetroButton btnCollapseAll;
		private AxMetroButton btnExpandAll;
		private AxMetroButton btnUncheckAll;
		private AxMetroButton btnCheckAll;
		#endregion


		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public AxDependencies()
		{
			InitializeComponent();
			// The grid's row images come from this shared 16-pixel list, indexed by
			// GridSource.GetTypeIcon in the formatting handler.
			gexDepsNew.ImageList = ImageHelper.Instance.ImageList16;
		}

		/// <summary>
		/// Translates text
		/// </summary>
		protected override void ApplyUILanguage()
		{
			base.ApplyUILanguage();
			gbxDependencies.Text = Properties.ControlStrings.Dependencies;
			chkIncludeDependentObjects.Text = Properties.ControlStrings.IncludeDependentDatabaseObjects;
		}
		#endregion


		#region API Members

		/// <summary>
		/// This control load state
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool Loaded
		{
			get { return loaded; }
		}

		/// <summary>
		/// Set checkbox state.
		/// </summary>
		/// <param name="b">current state</param>
		private void SetCheck(bool b)
		{
			// With doNotify cleared, chk_CheckedChanged only marks a refresh as needed and
			// returns, so changing the box here starts no dependency investigation and does not
			// mark the control dirty.
			doNotify = false;
			try
			{
				chkIncludeDependentObjects.Checked = b;
			}
			finally
			{
				doNotify = true;
			}
		}

		/// <summary>
		/// Loads project data options on synchronize page
		/// </summary>
		public void LoadOptions()
		{
			if (DesignMode)
				return;

			Engine.Options.OptionsStructureSynchronization so = CO.StructureSynchronization;

			bool include = so.IncludeDependentObjects;

			// Only the first load records storedValue, so later loads do not overwrite the value
			// that ResetOptions goes back to.
			if (storedValue == null)
				storedValue = include;

			chkIncludeDependentObjects.Enabled = true;

			// SetCheck can fire chk_CheckedChanged, which sets needRefreshDeps to true; the
			// assignment below must come after it so an unchecked option needs no refresh.
			SetCheck(include);

			loaded = true;
			needRefreshDeps = include;
		}

		/// <summary>
		/// Saves project data options on synchronize page
		/// </summary>
		public void SaveOptions()
		{
			SaveOptions(true);
		}

		/// <summary>
		/// Saves project data options on synchronize page
		/// </summary>
		/// <param name="saveLastUsedValue">if <code>true</code> the last used value of the control will be saved as well</param>
		private void SaveOptions(bool saveLastUsedValue)
		{
			if (DesignMode)
				return;

			if (!loaded)
				return;

			// Writes the box's state straight into the shared options, so RefreshDeps (which
			// passes false) persists the setting without changing storedValue.
			CO.StructureSynchronization.IncludeDependentObjects = chkIncludeDependentObjects.Checked;

			if (saveLastUsedValue)
				storedValue = CO.StructureSynchronization.IncludeDependentObjects;
		}

		/// <summary>
		/// Loads data last stored options.
		/// </summary>
		public void ResetOptions()
		{
			if (DesignMode)
				return;

			// A null storedValue, meaning LoadOptions has not run yet, resets the box to
			// unchecked.
			chkIncludeDependentObjects.Checked = (storedValue != null) && ((bool)storedValue);
		}

		/// <summary>
		/// Loading of the projects default options
		/// </summary>
		public void LoadDefaultOptions()
		{
			chkIncludeDependentObjects.Checked = false;
		}
					 
		/// <summary>
		/// OnStartWork event 
		/// </summary>
		/// <returns>current result</returns>
		private static bool OnRefreshDeps()
		{
			try
			{
				// Runs as the progress form's work callback; its bool result is returned to
				// ParsingProgressInfo.
				return Commons.Cp.Structure.InvestigateOrderAndDependencies();
			}
			finally
			{
				// Runs even if the investigation throws, letting pending window messages be
				// processed before control returns to the progress form.
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Gets of sets if need to refresh dependencies
		/// </summary>
		public Boolean NeedRefreshDeps { get { return needRefreshDeps; } set { needRefreshDeps = value; } }

		/// <summary>
		/// Refresh dependency list only if necessary
		/// </summary>
		/// <returns>current state</returns>
		public Boolean RefreshDepsIfNeeded()
		{
			// Returns true at once when no refresh is pending; otherwise the result of
			// RefreshDeps.
			return !needRefreshDeps || RefreshDeps();
		}

		/// <summary>
		/// Refresh dependency list
		/// </summary>
		/// <returns>current state</returns>
		private Boolean RefreshDeps()
		{
			// When the box is unchecked, the method returns true after clearing; when checked, it
			// returns true only if the progress dialog ends with OK.
			SaveOptions(false);

			if (chkIncludeDependentObjects.Checked)
			{
				ParsingProgressInfo pi = new ParsingProgressInfo();
				using (ProgressBarForm fProgress = new ProgressBarForm("SelsaRen Diff", pi))
				{
					pi.ProgressForm = fProgress;
					pi.Project = TP;
					pi.OnStartWork += OnRefreshDeps;
					// Any result other than OK, such as a cancelled or failed investigation,
					// leaves a refresh pending, which the branch at the end turns into unchecking
					// the option.
					needRefreshDeps = (DialogResult.OK != fProgress.ShowDialog(this));
				}
				// Clears the project reference on the progress info once the dialog has been
				// disposed.
				pi.Project = null;
			}
			else
			{
				// some strange bug with Janus if the first import was aborded
				gexDepsNew.DataSource = null;

				// Rebinding the emptied list clears the grid; dependents are then excluded from
				// synchronization by resetting their flags.
				cosWithDeps.Clear();
				gexDepsNew.DataSource = cosWithDeps;
				gexDepsNew.Refresh();

				if (Commons.Cp.Structure.DependentObjects != null)
					foreach (CatalogObject co in Commons.Cp.Structure.DependentObjects)
						co.CheckedForSynchronize = false;

				return true;
			}
			// Unbinds the grid before the list is rebuilt or abandoned.
			gexDepsNew.DataSource = null;
			bool refreshed = !needRefreshDeps;
			if (needRefreshDeps)
			{
				// The investigation did not complete, so the option is turned off and saved as off
				// without re-entering this method, and the result is false.
				SetCheck(false);
				SaveOptions(false);
				needRefreshDeps = false;
			}
			else
			{
				cosWithDeps.Clear();

				// Every dependent is wrapped and marked for synchronization, so a fresh list
				// starts fully checked.
				foreach (CatalogObject co in Commons.Cp.Structure.DependentObjects)
				{
					// All dependencies checked by default
					co.CheckedForSynchronize = true;
					cosWithDeps.Add(new CatalogObjectWithDependencies(co));
				}

				gexDepsNew.DataSource = cosWithDeps;
			}

			// The four bulk-action buttons are shown only when the grid has at least one row.
			bool visible = (gexDepsNew.GetRows() != null && gexDepsNew.GetRows().Length > 0);
			btnUncheckAll.Visible = btnExpandAll.Visible = btnCollapseAll.Visible = btnCheckAll.Visible = visible;
			gexDepsNew.VerticalScrollPosition = 0;
			return refreshed;
		}

		/// <summary>
		/// Discards
		/// </summary>
		internal void Free()
		{
			// Empties the dependency list; the grid may still be bound to this same list instance.
			cosWithDeps.Clear();
		}
		
		#endregion


		#region Events

		/// <summary>
		/// chk_CheckedChanged event
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">EventArgs</param>
		private void chk_CheckedChanged(object sender, System.EventArgs e)
		{
			// Set even while notifications are suppressed, so a programmatic change still marks
			// the list as stale.
			needRefreshDeps = true;

			if (!doNotify)
				return;

			// A successful refresh marks the control dirty; a failed one unchecks the box silently
			// through SetCheck.
			if (RefreshDeps())
				SetDirty();
			else
				SetCheck(false);
		}

		/// <summary>
		/// gexDeps_FormattingRow event
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">RowLoadEventArgs</param>
		private void gexDeps_FormattingRow(object sender, RowLoadEventArgs e)
		{
			e.Row.Cells["Name"].ImageIndex =
				GridSource.GetTypeIcon(((CatalogObject)e.Row.DataRow).ObjectClass);
		}

		private void gexDepsNew_FormattingRow(object sender, RowLoadEventArgs e)
		{
			// Child rows in the "Dependencies" table carry DependentObject items, root rows carry
			// CatalogObjectWithDependencies; both get the icon for their object's class, and rows
			// without an object keep the default image.
			if (String.Compare(e.Row.Table.Key, "Dependencies", StringComparison.OrdinalIgnoreCase) == 0)
			{
				DependentObject dependent = e.Row.DataRow as DependentObject;

				if (dependent != null && dependent.Object != null)
					e.Row.Cells["Name"].ImageIndex =
						GridSource.GetTypeIcon(dependent.Object.ObjectClass);
			}
			else
			{
				CatalogObjectWithDependencies td = e.Row.DataRow as CatalogObjectWithDependencies;

				if (td != null && td.Object != null)
					e.Row.Cells["Name"].ImageIndex =
						GridSource.GetTypeIcon(td.Object.ObjectClass);
			}
		}

		private void gexDepsNew_LoadingRow(object sender, RowLoadEventArgs e)
		{
			// Only root rows take their check state from the model; child rows in the
			// "Dependencies" table are left as the grid loads them.
			if (String.Compare(e.Row.Table.Key, "Dependencies", StringComparison.OrdinalIgnoreCase) != 0)
			{
				CatalogObjectWithDependencies td = e.Row.DataRow as CatalogObjectWithDependencies;
				
				if (td.Object.CheckedForSynchronize)
				{
					e.Row.CheckState = RowCheckState.Checked;
				}
				else
				{
					e.Row.CheckState = RowCheckState.Unchecked;
				}
			}
		}

		private void gexDepsNew_CellValueChanged(object sender, ColumnActionEventArgs e)
		{
			GridEXRow row = gexDepsNew.GetRow();

			// Only a change in the "Checked" column of a root row is copied back to the object's
			// CheckedForSynchronize flag.
			if (String.Compare(row.Table.Key, "Dependencies", StringComparison.OrdinalIgnoreCase) != 0)
			{
				if (String.Compare(e.Column.Key, "Checked", StringComparison.OrdinalIgnoreCase) == 0)
				{
					CatalogObjectWithDependencies td = row.DataRow as CatalogObjectWithDependencies;

					td.Object.CheckedForSynchronize =
						row.CheckState == RowCheckState.Checked;

					SetDirty();
				}
			}
		}

		/// <summary>
		/// Mirrors a grid-wide check or uncheck into the model by setting the flag on every row
		/// returned by GetRows, then marks the control dirty.
		/// </summary>
		private void CheckForSynchronizeAllRecords(Boolean check)
		{
			GridEXRow[] gridEXRows = gexDepsNew.GetRows();

			foreach (GridEXRow row in gridEXRows)
			{
				CatalogObjectWithDependencies td = row.DataRow as CatalogObjectWithDependencies;
				td.Object.CheckedForSynchronize = check;
			}
			
		
			SetDirty();
			
		}
		private void uiCommandManager_CommandClick(object sender, CommandEventArgs e)
		{
			// Context-menu items share keys with the manager's commands, so the same handler
			// serves both; each key is checked independently.
			if (e.Command.Key == cmdCollapseAll.Key)
				gexDepsNew.CollapseRecords();
			if (e.Command.Key == cmdExpandAll.Key)
				gexDepsNew.ExpandRecords();
			if (e.Command.Key == cmdCheckAll.Key)
			{
				gexDepsNew.CheckAllRecords();
				CheckForSynchronizeAllRecords(true);
			}
			if (e.Command.Key == cmdUncheckAll.Key)
			{
				gexDepsNew.UnCheckAllRecords();
				CheckForSynchronizeAllRecords(false);
			}
		}

		/// <summary>
		/// The grid's check marks are updated first, then the same state is written to the catalog
		/// objects.
		/// </summary>
		private void btnCheckAll_Click(object sender, EventArgs e)
		{
			gexDepsNew.CheckAllRecords();
			CheckForSynchronizeAllRecords(true);
		}

		private void btnUncheckAll_Click(object sender, EventArgs e)
		{
			gexDepsNew.UnCheckAllRecords();
			CheckForSynchronizeAllRecords(false);
		}

		private void btnExpandAll_Click(object sender, EventArgs e)
		{
			gexDepsNew.ExpandRecords();
		}

		private void btnCollapseAll_Click(object sender, EventArgs e)
		{
			
			gexDepsNew.CollapseRecords();
		}
		#endregion

		private void AxDependencies_Load(object sender, EventArgs e)
		{
			// Sets the grid's border to none again when the control loads, the same value
			// InitializeComponent assigns.
			gexDepsNew.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
		}
	}
}
