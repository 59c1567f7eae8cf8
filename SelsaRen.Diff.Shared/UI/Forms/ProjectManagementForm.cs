/*
 * Lets the user pick a comparison project from either the recent-projects list or the project
 * files in a chosen folder, and then open it, run it or start a new one; the choice goes back to
 * the caller through CurrentProject, RunImmediately and a DialogResult of OK. Each change of the
 * folder combo calls BeginPopulateGrid, which cancels any pending ListPopulationRequest and runs a
 * new one on a worker thread. OnListPopulated then returns to the UI thread, drops stale or
 * cancelled results and binds the list to the grid. Focusing a row fills the detail labels, images
 * and description. The right-click menu dispatches by item Name and the New drop-down by Caption,
 * both through ExecuteCommand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.DiffCommon.ProjectActions;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Options;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace SelsaRen.Diff.Shared.UI.Forms
{
	public partial class ProjectManagementForm : XtraForm
	{
		/// <summary>
		/// The CMD_ names for the popup menu are matched against BarButtonItem.Name in
		/// ExecuteCommand and UpdateCommand. CMD_DATABASE and CMD_SSIS are matched against
		/// drop-down captions instead, so they must equal the captions passed in
		/// CreateNewButtonDropDownMenu.
		/// </summary>
		private const string CMD_AUTOSIZE_COLUMNS = "cmdAutosize";
		private const string CMD_DATABASE = "Database";
		private const string CMD_DELETE = "cmdDelete";
		private const string CMD_FIT_TO_SCREEN = "cmdFitToScreen";
		private const string CMD_OPEN = "cmdOpen";
		private const string CMD_REMOVE_FROM_LIST = "cmdRemoveFromList";
		private const string CMD_RUN_NOW = "cmdRunNow";
		private const string CMD_SSIS = "SSIS";
		private const string COLUMN_FILE_NAME = "FileName";
		/// <summary>
		/// ExecuteCommand and CustomRowCellEdit look columns up by these keys, so they must match
		/// the FieldName of the designer columns.
		/// </summary>
		private const string COLUMN_NAME1 = "Name1";
		private const string COLUMN_NAME2 = "Name2";
		private const string COLUMN_TYPE1 = "Type1";
		private const string COLUMN_TYPE2 = "Type2";
		private const string COLUMN_UPDATED = "Updated";
		private readonly IProjectFactory2 r_projectFactory;
		/// <summary>
		/// The fixed first entry of the folder combo. The RecentFolders setter never removes index
		/// 0, and AddRecentFolder inserts new folders at index 1, so this entry always stays at the
		/// top.
		/// </summary>
		private readonly ImageComboBoxItem r_recent;
		private BarManager m_barmngDropDownMenu;
		private BarManager m_barmngPopupMenu;
		private Project m_currentProject;
		/// <summary>
		/// Only the request held here has its result applied. It is replaced on each population and
		/// cleared once its own result arrives.
		/// </summary>
		private ListPopulationRequest m_currentRequest;
		/// <summary>
		/// Holds the message of the last failed population and is reset each time a new population
		/// starts.
		/// </summary>
		private string m_error;
		private static string s_recentProjects = "Recent projects";
		private BindingList<ProjectInfo> m_list;
		private PopupMenu m_menu;
		private bool m_runImmediately;
		private string m_selectedFolder;
		/// <summary>
		/// This is the default title; the constructor replaces it when the project accessor factory
		/// supplies one.
		/// </summary>
		private readonly string r_processedText = "Processed:";

		public ProjectManagementForm(IProjectFactory2 factory)
		{
			r_projectFactory = factory;
			InitializeComponent();
			// The combo handlers below are wired before the initial selection is made, so setting
			// EditValue or SelectedIndex already starts a population. If the window has no handle
			// yet, OnListPopulated discards that result, the grid's DataSource stays null, and
			// this HandleCreated handler populates again.
			HandleCreated += ProjectManagementForm_HandleCreated;
			gridViewFiles.CustomUnboundColumnData += GridViewFiles_CustomUnboundColumnData;
			gridViewFiles.CustomRowCellEdit += GridViewFiles_CustomRowCellEdit;
			gridViewFiles.CustomDrawEmptyForeground+= GridViewFiles_CustomDrawEmptyForeground;
			gridViewFiles.MouseDown += GridViewFiles_MouseDown;
			gridViewFiles.FocusedRowChanged += gexFiles_FocusedRowChanged;
			gridViewFiles.DoubleClick+= GridViewFiles_DoubleClick;
			// Fixes the size from the designer as the smallest size the user can resize the form
			// to.
			MinimumSize = this.Size;
			imgcmbRecentFolders.SelectedIndexChanged += cmbRecentFolders_SelectedIndexChanged;
			imgcmbRecentFolders.SelectedValueChanged += cmbRecentFolders_SelectedValueChanged;
			imgcmbRecentFolders.EditValueChanged += cmbRecentFolders_EditValueChanged;
			imgcmbRecentFolders.Properties.SmallImages = ImageHelper.Instance.ImageList16;
			txtDescription.KeyDown += txtDescription_KeyDown;
			btnNew.DropDownControl = CreateNewButtonDropDownMenu();
			// Value and Description are both "Recent projects". btnBrowse_Click compares the combo
			// text with this literal and AddRecentFolder compares with s_recentProjects, so all
			// three strings must stay equal.
			var r_localTitle = "Recent projects";
			r_recent = new ImageComboBoxItem(r_localTitle, r_localTitle, 115);

			imgcmbRecentFolders.Properties.Items.Add(r_recent);

			// A saved folder is restored only if it still exists on disk. Otherwise index 0, the
			// recent-projects entry, is selected.
			if (!string.IsNullOrEmpty(GuiOptions.Instance.SelectedFolder) &&
				Directory.Exists(GuiOptions.Instance.SelectedFolder)) {
					imgcmbRecentFolders.EditValue = GuiOptions.Instance.SelectedFolder;
			} else {
				imgcmbRecentFolders.SelectedIndex = 0;
			}

			if (!DesignMode) {
				// The factory may or may not implement the extended interface. When it does not,
				// the button keeps "Compare now" and r_processedText keeps "Processed:".
				var accessorFactory = factory.ProjectAccessorFactory as IProjectAccessorFactory2;
				if (accessorFactory != null) {
					btnRunNow.Text = accessorFactory.ProcessNowText;
					r_processedText = accessorFactory.ProcessedTitle;
				}

				// For single-source factories only the first name column is renamed, and the
				// destination column is hidden.
				if (factory.HasTwoDataSources) {
					gridViewFiles.Columns[COLUMN_NAME1].Caption = factory.DatasourceName1;
					gridViewFiles.Columns[COLUMN_NAME2].Caption = factory.DatasourceName2;
				} else {
					gridViewFiles.Columns[COLUMN_NAME1].Caption = factory.DatasourceName1;
					gridViewFiles.Columns[COLUMN_NAME2].Visible = false;
				}
			}

			CreatePopupMenu();
			Utils.AddBinding(tlpInformation, tlp => tlp.Visible, gridViewFiles, gv => gv.RowCount);
			Utils.AddBinding(tlpDescription, tlp => tlp.Visible, gridViewFiles, gv => gv.RowCount);
			Utils.AddBinding(tlpDates, tlp => tlp.Visible, gridViewFiles, gv => gv.RowCount);

			SetBackColor();
			SetMinimumColumnWidth();
		}

		public Project CurrentProject { get { return m_currentProject; } }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IEnumerable<string> RecentFolders
		{
			get
			{
				var recent = new List<string>();
				// Every item whose Value is a string is collected, and that includes the fixed
				// entry's "Recent projects". Feeding the result back into the setter is harmless,
				// because AddRecentFolder returns null for that string.
				foreach (ImageComboBoxItem item in imgcmbRecentFolders.Properties.Items) {
					var folderName = item.Value as string;
					if (folderName != null) {
						recent.Add(folderName);
					}
				}
				return recent;
			}
			set {
				// Removes items from the end down to index 1, so the fixed entry survives and the
				// loop index never skips an item. The new folders are then appended in the given
				// order.
				for (var i = imgcmbRecentFolders.Properties.Items.Count - 1; i >= 1; i--) {
					imgcmbRecentFolders.Properties.Items.RemoveAt(i);
				}

				foreach (var folderName in value) {
					AddRecentFolder(folderName, false);
				}
			}
		}

		public bool RunImmediately { get { return m_runImmediately; } }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SelectedFolder {
			get {
				return m_selectedFolder;
			}
			set {
				// A null or empty value clears the folder. Any other value is normalised through
				// DirectoryInfo.FullName, so a relative name becomes absolute. An invalid path is
				// logged and leaves the field null, because the field is cleared before the
				// attempt.
				if (string.IsNullOrEmpty(value)) {
					m_selectedFolder = null;
					return;
				}

				try {
					m_selectedFolder = null;
					var dir = new DirectoryInfo(value);
					m_selectedFolder = dir.FullName;
				} catch(ArgumentException ex) {
					Logger.Exception(ex);
				} catch(IOException ex) {
					Logger.Exception(ex);
				} catch(System.Security.SecurityException ex) {
					Logger.Exception(ex);
				}
			}
		}

		protected override CreateParams CreateParams {
			get {
				var cp = base.CreateParams;
				
				cp.ExStyle |= 0x02000000;
				return cp;
			}
		}

		private bool IsRecentFilesSelected {
			// Compares by reference with the fixed item, so a folder item whose text happens to
			// match it does not count.
			get { return imgcmbRecentFolders.SelectedItem == r_recent; }
		}

		private string NoProjectsMessage {
			get { return IsRecentFilesSelected ? "No projects were opened recently" : "There are no projects in this folder"; }
		}

		/// <summary>
		/// A negative handle means that no data row is focused, for example when the grid is empty.
		/// Callers therefore check the result for null.
		/// </summary>
		private ProjectInfo SelectedProjectInfo {
			get {
				var handle = gridViewFiles.FocusedRowHandle;

				if (handle < 0) {
					return null;
				}

				return gridViewFiles.GetRow(handle) as ProjectInfo;
			}
		}

		/// <summary>
		/// Removes the drop-down from derived forms, so pressing New only raises Click, which
		/// starts a database project.
		/// </summary>
		protected void HideDropDownArrowForNewButton()
		{
			btnNew.DropDownControl = null;
			btnNew.DropDownArrowStyle = DropDownArrowStyle.Hide;
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			// Moves the folder shown at close to the top of the recent list. If the fixed entry is
			// selected, its value "Recent projects" is rejected by AddRecentFolder and nothing
			// moves.
			var newFolder = imgcmbRecentFolders.EditValue.ToString();

			m_selectedFolder = newFolder;
			if (newFolder != null) {
				AddRecentFolder(newFolder, true);
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Open, Compare now and New all end with DialogResult OK; the designer also gives
			// btnEdit and btnRunNow DialogResult OK. If no project was produced, for example when
			// Open is clicked with no row selected, the close is cancelled and the form stays
			// open.
			if (DialogResult.OK == DialogResult) {
				e.Cancel = (m_currentProject == null);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (DesignMode) {
				return;
			}

			// Turns off the automatic sizing set in the designer before the images are assigned to
			// the two buttons.
			btnBrowse.AutoSize = false;
			btnBrowse.AutoSizeMode = AutoSizeMode.GrowOnly;
			btnBrowse.Image = ImageHelper.Instance[ImageHelper.Png16.FOLDER_OPEN];
			btnRemoveFolder.AutoSize = false;
			btnRemoveFolder.AutoSizeMode = AutoSizeMode.GrowOnly;
			btnRemoveFolder.Image = ImageHelper.Instance[ImageHelper.Png16.DELETE];
			// Setting Checked raises CheckedChanged, which writes the same startup action back to
			// GuiOptions.
			chkShowOnStartup.Checked = GuiOptions.Instance.StartupAction == StartupActionType.ShowWizard;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Switches from the designer's Fast best-fit to Full, with the columns stretched to
			// the grid width, once the form is first shown.
			gridViewFiles.OptionsView.BestFitMode = GridBestFitMode.Full;
			gridViewFiles.OptionsView.ColumnAutoWidth = true;
			gridViewFiles.BestFitColumns();
		}

		private static string FormatDate(DateTime date)
		{
			// DateTime.MinValue marks a date that was never set, and it is shown as "n/a". Other
			// dates use the "g" pattern of the current culture.
			if (DateTime.MinValue == date) {
				return "n/a";
			}

			return date.ToString("g");
		}

		/// <summary>
		/// Trims and normalises the name through DirectoryInfo; a name that fails to parse gives
		/// null. The directory is not checked for existence. With items [Recent, D:\A, D:\B],
		/// calling with "d:\b" and addToTop true finds D:\B case-insensitively, removes it,
		/// rewrites its Value and Description to "d:\b" and inserts it at index 1, giving [Recent,
		/// d:\b, D:\A]. A folder not yet listed is inserted at index 1 or appended.
		/// </summary>
		private ImageComboBoxItem AddRecentFolder(string folderName, bool addToTop)
		{
			if(folderName == s_recentProjects) {
				return null;
			}

			DirectoryInfo dir = null;

			//sometimes, due to missing user rights or ivalid entry, this can raise an exception
			try {
				if (!string.IsNullOrEmpty(folderName)) {
					folderName = folderName.Trim();
				}

				if (!string.IsNullOrEmpty(folderName)) {
					dir = new DirectoryInfo(folderName);
				}
			} catch (ArgumentException) { } catch (IOException) { } catch (System.Security.SecurityException) { }

			if (dir != null) {
				var path = dir.FullName;
				ImageComboBoxItem comboItem = GetDropDownItem(path);

				if (comboItem != null) {
					if (addToTop) {
						imgcmbRecentFolders.Properties.Items.Remove(comboItem);
						comboItem.Value = comboItem.Description = dir.FullName;
						imgcmbRecentFolders.Properties.Items.Insert(1, comboItem);
					}

					return comboItem;
				} else {
					var newItem = new ImageComboBoxItem(dir.FullName, dir.FullName, 44);
					if (addToTop) {
						imgcmbRecentFolders.Properties.Items.Insert(1, newItem);
					} else {
						imgcmbRecentFolders.Properties.Items.Add(newItem);
					}

					return newItem;
				}
			}

			return null;
		}

		private void AutoSizeColumns(bool autoWidth)
		{
			gridViewFiles.OptionsView.ColumnAutoWidth = autoWidth;
			gridViewFiles.BestFitColumns();
		}

		/// <summary>
		/// Marks any pending request as cancelled, so its worker loop stops early and its late
		/// result is ignored. After the grid is cleared, the focus handler is called directly; with
		/// no row focused, it clears the detail panel.
		/// </summary>
		private void BeginPopulateGrid()
		{
			if (m_currentRequest != null) {
				m_currentRequest.Cancel = true;
				m_currentRequest = null;
			}

			gridFiles.DataSource = null;
			gridFiles.TabStop = false;
			m_error = null;
			gexFiles_FocusedRowChanged(this, EventArgs.Empty);

			m_list = null;
			ListPopulationRequest request;
			if (IsRecentFilesSelected) {
				request = new ListPopulationRequest(r_projectFactory.RecentProjects, r_projectFactory);
			} else {
				request = new ListPopulationRequest(imgcmbRecentFolders.Text, r_projectFactory);
			}

			m_currentRequest = request;
			// Invoking the delegate asynchronously runs Process on a thread-pool thread.
			// OnListPopulated receives the request as the async state.
			request.Invoker.BeginInvoke(OnListPopulated, request);
		}

		private void btnBrowse_Click(object sender, EventArgs e) {
			using (var dlg = new XtraFolderBrowserDialog()) {
				// With the recent-projects entry shown, the dialog starts at the default export
				// path; otherwise it starts at the displayed folder. Selecting the item returned
				// by AddRecentFolder raises the change events and repopulates the grid.
				var selPath = imgcmbRecentFolders.Text == "Recent projects" ? GetDefaultExportPath() : imgcmbRecentFolders.Text;
				if (!string.IsNullOrEmpty(selPath)) {
					dlg.SelectedPath = selPath;
				}
				dlg.ShowNewFolderButton = true;
				dlg.Description = GuiStrings.SelectAFolderToSelectProjectFromColon;
				if (DialogResult.OK == dlg.ShowDialog(this)) {
					var item = AddRecentFolder(dlg.SelectedPath, true);
					imgcmbRecentFolders.SelectedItem = item;
					gridViewFiles.OptionsView.ColumnAutoWidth = true;
					gridViewFiles.BestFitColumns();
				}
			}
		}

		protected virtual string GetDefaultExportPath() {
			return GuiOptions.Instance.DefaultExportPath;
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			OpenProject(false);
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			StartNewDbProject();
		}

		/// <summary>
		/// The fixed entry cannot be removed. Selection moves to the previous item before the
		/// removal, and that item triggers a repopulation. This branch only runs at index 1 or
		/// above, so the new index is never negative.
		/// </summary>
		private void btnRemoveFolder_Click(object sender, EventArgs e)
		{
			if (IsRecentFilesSelected) {
				return;
			}

			var messageText = GuiStrings.WouldYouLikeToRemoveXFolderFromListQuestionMark;
			var res = MetroMessage.Question(this, string.Format(messageText, imgcmbRecentFolders.Text),
				MessageBoxButtons.YesNo);

			if (res == DialogResult.Yes) {
				var currentItemIx = imgcmbRecentFolders.Properties.Items.IndexOf(imgcmbRecentFolders.SelectedItem);
				//Before removing the last selected item, the selected item must be changed
				imgcmbRecentFolders.SelectedIndex = currentItemIx - 1;
				imgcmbRecentFolders.Properties.Items.RemoveAt(currentItemIx);
			}
		}

		private void btnRunNow_Click(object sender, EventArgs e)
		{
			OpenProject(true);
		}

		private void chkShowOnStartup_CheckedChanged(object sender, EventArgs e) {
			GuiOptions.Instance.StartupAction = chkShowOnStartup.Checked
				? StartupActionType.ShowWizard
				: StartupActionType.None;
		}

		private void cmbRecentFolders_SelectedIndexChanged(object sender, EventArgs e)
		{
			var showRemove = !IsRecentFilesSelected;

			btnRemoveFolder.Enabled = showRemove;
			btnRemoveFolder.Visible = showRemove;
		}

		/// <summary>
		/// Both this handler and EditValueChanged call BeginPopulateGrid, so one selection change
		/// can start two requests. The second cancels the first through m_currentRequest, and only
		/// the last result is bound.
		/// </summary>
		private void cmbRecentFolders_SelectedValueChanged(object sender, EventArgs e)
		{
			BeginPopulateGrid();
		}

		private void cmbRecentFolders_EditValueChanged(object sender, EventArgs e)
		{
			BeginPopulateGrid();
		}

		/// <summary>
		/// Every drop-down item uses the EventArgs overload of ExecuteCommand, which dispatches on
		/// the item's Caption.
		/// </summary>
		private DevExpress.Utils.Menu.DXMenuItem CreateDropDownMenuItem(string caption, Image image)
		{
			return new DevExpress.Utils.Menu.DXMenuItem(caption, ExecuteCommand, image);
		}

		/// <summary>
		/// The item is registered with the popup bar manager, and ExecuteCommand dispatches on its
		/// Name, so the name must be one of the CMD_ constants. The image index points into
		/// ImageList16.
		/// </summary>
		private BarButtonItem CreateMenuItem(string name, string caption, int imageIndex = -1)
		{
			var item = new BarButtonItem(m_barmngPopupMenu, caption, imageIndex);
			item.Name = name;
			item.ItemClick += ExecuteCommand;
			return item;
		}

		/// <summary>
		/// The bar manager is created once, and its icons are not scaled. The menu itself is
		/// rebuilt on each call, and its captions must match CMD_DATABASE and CMD_SSIS.
		/// </summary>
		private DevExpress.Utils.Menu.DXPopupMenu CreateNewButtonDropDownMenu() {
			if (m_barmngDropDownMenu == null) {
				m_barmngDropDownMenu = new BarManager();
				m_barmngDropDownMenu.Form = this;
				btnNew.MenuManager = m_barmngDropDownMenu;
				var barController = new BarAndDockingController();

				//using a device with a bigger DPI, then different than 1.0 will scale the images
				barController.PropertiesBar.ScaleIcons = false;
				m_barmngDropDownMenu.Controller = barController;
			}

			var menu = new DevExpress.Utils.Menu.DXPopupMenu(null);
			var dbItem = CreateDropDownMenuItem("Database", ImageHelper.Instance[ImageHelper.Png16.DATABASE]);
			var ssisItem = CreateDropDownMenuItem("SSIS", ImageHelper.Instance[ImageHelper.Png16.SSIS_NEW]);
			menu.Items.Add(dbItem);
			menu.Items.Add(ssisItem);
			return menu;
		}

		private void CreatePopupMenu()
		{
			// The manager and the menu are reused, and the menu's links are cleared before they
			// are added again. BeginGroup splits the menu into three groups: run and open, delete
			// and remove, and the two column-width commands.
			if (m_barmngPopupMenu == null) {
				m_barmngPopupMenu = new BarManager();
				m_barmngPopupMenu.Form = this;
			}

			if (m_menu == null) {
				m_menu = new PopupMenu(m_barmngPopupMenu);
			}
			m_menu.ItemLinks.Clear();
			m_barmngPopupMenu.Images = ImageHelper.Instance.ImageList16;

			var cmdRunNow = CreateMenuItem(CMD_RUN_NOW, "Compare now", 98);
			var cmdOpen = CreateMenuItem(CMD_OPEN, "Open");
			var cmdDelete = CreateMenuItem(CMD_DELETE, "Delete", 22);
			var cmdRemoveFromList = CreateMenuItem(CMD_REMOVE_FROM_LIST, "Remove from list");
			var cmdAutosize = CreateMenuItem(CMD_AUTOSIZE_COLUMNS, "Auto size columns", 5);
			var cmdFitToScreen = CreateMenuItem(CMD_FIT_TO_SCREEN, "Fit to screen", 42);

			m_menu.AddItem(cmdRunNow);
			m_menu.AddItem(cmdOpen);
			m_menu.ItemLinks.Add(cmdDelete).BeginGroup = true;
			m_menu.AddItem(cmdRemoveFromList);
			m_menu.ItemLinks.Add(cmdAutosize).BeginGroup = true;
			m_menu.AddItem(cmdFitToScreen);
		}

		/// <summary>
		/// Asks before deleting. The entry is removed from the recent list again after the try, so
		/// it also leaves the list when the file delete fails. True only when the file was deleted.
		/// </summary>
		private bool DeleteProjectFile()
		{
			var messageText = "File '{0}' will be deleted and removed from recent list.\r\n\r\nContinue?";
			var text = string.Format(messageText, SelectedProjectInfo.FileName);
			var deleted = false;

			if (DialogResult.Yes == MetroMessage.Question(this, text, MessageBoxButtons.YesNo)) {
				try {
					r_projectFactory.RecentProjects.Remove(SelectedProjectInfo.FileName);
					File.Delete(SelectedProjectInfo.FileName);
					deleted = true;
				} catch(SystemException ex) {
					MetroMessage.Exception(this, ex);
				}
				
				r_projectFactory.RecentProjects.Remove(SelectedProjectInfo.FileName);
			}

			return deleted;
		}

		/// <summary>
		/// Delete and Remove act on the first selected row and take it out of the bound list only
		/// after the user confirms. Remove only applies in recent mode, because a file in a folder
		/// would reappear on the next scan.
		/// </summary>
		private void ExecuteCommand(object sender, ItemClickEventArgs e)
		{
			string cmd = e.Item.Name;

			switch (cmd) {
				case CMD_OPEN:
					Telemetry.Instance.FeatureClick("Project_management_form", "Open_project");
					OpenProject(false);
					break;
				case CMD_RUN_NOW:
					Telemetry.Instance.FeatureClick("Project_management_form", "Run_project");
					OpenProject(true);
					break;
				case CMD_DELETE:
					Telemetry.Instance.FeatureClick("Project_management_form", "Delete_project");
					if (DeleteProjectFile()) {
						gridViewFiles.DeleteRow(gridViewFiles.GetSelectedRows()[0]);
					}
					break;
				case CMD_REMOVE_FROM_LIST:
					Telemetry.Instance.FeatureClick("Project_management_form", "Remove_project_from_list");
					if (IsRecentFilesSelected && SelectedProjectInfo != null && RemoveProjectFromList()) {
						gridViewFiles.DeleteRow(gridViewFiles.GetSelectedRows()[0]);
					}

					break;
				case CMD_AUTOSIZE_COLUMNS:
					gridViewFiles.OptionsView.ColumnAutoWidth = false;
					gridViewFiles.BestFitColumns();
					break;
				case CMD_FIT_TO_SCREEN:
					gridViewFiles.OptionsView.ColumnAutoWidth = true;
					gridViewFiles.BestFitColumns();
					break;
			}
		}

		private void ExecuteCommand(object sender, EventArgs e)
		{
			DevExpress.Utils.Menu.DXMenuItem menuItem = sender as DevExpress.Utils.Menu.DXMenuItem;

			// Database shares its branch with default, so any caption other than "SSIS" starts a
			// database project.
			switch (menuItem.Caption) {
				case CMD_DATABASE:
				default:
					Telemetry.Instance.FeatureClick("ProjectManagementForm", "NewDatabaseProject");
					StartNewDbProject();
					break;
				case CMD_SSIS:
					Telemetry.Instance.FeatureClick("ProjectManagementForm", "NewSSISProject");
					StartNewSsisProject();
					break;
			}
		}

		/// <summary>
		/// Matches on Description with a case-insensitive ordinal comparison and returns the first
		/// match. The fixed entry's description never equals a full path.
		/// </summary>
		private ImageComboBoxItem GetDropDownItem(string fullPath)
		{
			ImageComboBoxItem retVal = null;

			foreach (ImageComboBoxItem item in imgcmbRecentFolders.Properties.Items) {
				if (string.Compare(fullPath, item.Description, StringComparison.OrdinalIgnoreCase) == 0) {
					retVal = item;
					break;
				}
			}

			return retVal;
		}

		private void gexFiles_FocusedRowChanged(object sender, EventArgs e)
		{
			var rowHandle = gridViewFiles.FocusedRowHandle;

			if (rowHandle >= 0) {
				ProjectInfo info = gridViewFiles.GetRow(rowHandle) as ProjectInfo;

				if (info != null) {
					lblCompared.Text = "Compared: ";
					lblComparedDate.Text = FormatDate(info.Processed);
					lblCreated.Text = "Created: ";
					lblCreatedDate.Text = FormatDate(info.Created);
					lblUpdated.Text = "Updated: ";
					lblUpdatedDate.Text = FormatDate(info.Updated);
					// Ampersands are doubled so that a file name containing one displays literally
					// instead of as an access-key marker.
					lblProjectFileName.Text = Path.GetFileNameWithoutExtension(info.FileName).Replace("&", "&&");
					lblSourceRealName.Text = info.Name1;
					lblDestinationRealName.Text = info.Name2;
					lblSourceTypeDescription.Text = info.DatasourceType1;
					lblDestinationTypeDescription.Text = info.DatasourceType2;
					SetSourceNameLabelTextPosition();
					// The data source's large-image index is cast to the Png32 enum to look up a
					// 32-pixel icon, while the grid cells use the small index.
					imgSourceType.Image = ImageHelper.Instance[(ImageHelper.Png32)info.DatasourceLargeImageIndex1];
					imgDestinationType.Image = ImageHelper.Instance[(ImageHelper.Png32)info.DatasourceLargeImageIndex2];
					imgProject.Image = ImageHelper.Instance[ImageHelper.Png16.SINGLE_PROJECT];
					txtDescription.Text = info.Description;
				}
			} else {
				lblCompared.Text = string.Empty;
				lblCreated.Text = string.Empty;
				lblUpdated.Text = string.Empty;
				txtDescription.Text = string.Empty;
				lblProjectFileName.Text = string.Empty;
				lblSourceRealName.Text = string.Empty;
				lblDestinationRealName.Text= string.Empty;
				lblSourceTypeDescription.Text = string.Empty;
				lblDestinationTypeDescription.Text = string.Empty;
				imgDestinationType.Image = null;
				imgSourceType.Image = null;
				imgProject.Image = null;
			}
		}

		private void GridViewFiles_CustomDrawEmptyForeground(object sender, DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs e) {
			// The message is drawn centred only when the grid has no rows, and its text depends on
			// whether the recent-projects entry or a folder is selected.
			if (gridViewFiles.RowCount != 0) {
				return;
			}

			var strFormat = new StringFormat();
			strFormat.Alignment = strFormat.LineAlignment = StringAlignment.Center;
			e.Graphics.DrawString(NoProjectsMessage, e.Appearance.Font, SystemBrushes.ControlDark, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height), strFormat);
		}

		/// <summary>
		/// Gives each cell of the two name columns a read-only image combo that shows the cell text
		/// next to the small icon of its data source. Cells with a null value keep their default
		/// editor.
		/// </summary>
		private void GridViewFiles_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e) {
			var images = ImageHelper.Instance.ImageList16;
			var reo = new RepositoryItemImageComboBox();
			reo.ReadOnly = true;
			reo.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.False;
			reo.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;
			reo.SmallImages = images;
			var s = e.CellValue?.ToString();

			if (s == null) {
				return;
			}

			var infoObject = (ProjectInfo)gridViewFiles.GetRow(e.RowHandle);
			if (e.Column.FieldName.Equals(COLUMN_NAME1) && infoObject != null) {
				reo.Items.Add(new ImageComboBoxItem(s, infoObject.DatasourceImageIndex1));
				gridFiles.RepositoryItems.Add(reo);
				e.RepositoryItem = reo;
			} else if (e.Column.FieldName.Equals(COLUMN_NAME2) && infoObject != null) {
				reo.Items.Add(new ImageComboBoxItem(s, infoObject.DatasourceImageIndex2));
				gridFiles.RepositoryItems.Add(reo);
				e.RepositoryItem = reo;
			}
		}

		private void GridViewFiles_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
		{
			if (e.Column.FieldName.Equals("ProjectFile") && e.IsGetData) {
				// The event supplies a list-source index, so it is converted to a row handle
				// before the row is fetched. A path "D:\Work\Nightly" with any extension shows as
				// "Nightly".
				int rHandle = gridViewFiles.GetRowHandle(e.ListSourceRowIndex);
				ProjectInfo info = (ProjectInfo)gridViewFiles.GetRow(rHandle);

				if (info == null) {
					return;
				}

				e.Value = Path.GetFileNameWithoutExtension(info.FileName);
			}
		}

		private void GridViewFiles_DoubleClick(object sender, EventArgs e)
		{
			if (SelectedProjectInfo != null) {
				OpenProject(false);
			}
		}

		private void GridViewFiles_MouseDown(object sender, MouseEventArgs e)
		{
			// Only a right-click on a data cell opens the menu. The enabled state and visibility
			// of each item are refreshed first from the focused row and the mode.
			if (e.Button == MouseButtons.Right) {
				GridHitInfo info = gridViewFiles.CalcHitInfo(e.Location);

				if (info.InRowCell) {
					UpdatePopupMenu();
					m_menu.ShowPopup(Cursor.Position);
				}
			}
		}

		private void hypEditDescription_Click(object sender, EventArgs e) {
			var selectedRows = gridViewFiles.GetSelectedRows();
			if (selectedRows.Length == 0) return;

			var projectInfo = gridViewFiles.GetRow(selectedRows[0]) as ProjectInfo;

			if (projectInfo != null) {
				using (var form = new CommentsForm(projectInfo.Description)) {
					if (DialogResult.OK == form.ShowDialog(this)) {
						// The edited comment is written to the ProjectInfo and to the memo
						// together, so the detail panel matches without refocusing the row.
						projectInfo.Description = txtDescription.Text = form.Comments;
					}
				}
			}
		}

		private void OnListPopulated(IAsyncResult ar)
		{
			// This is first called on the worker thread and posts itself back to the UI thread.
			// With no window handle, InvokeRequired is false and the call continues, but
			// isDisposed is then true and no control is touched.
			if (InvokeRequired) {
				BeginInvoke(new AsyncCallback(OnListPopulated), new object[] { ar });
				return;
			}

			if (gridFiles.InvokeRequired) {
				gridFiles.BeginInvoke(new AsyncCallback(OnListPopulated), new object[] { ar });
				return;
			}

			var completed = false;

			try {
				var isDisposed = Disposing || IsDisposed || !IsHandleCreated;
				var request = ar.AsyncState as ListPopulationRequest;
				if (request == null) {
					return;
				}

				// A result is stale if a newer request replaced it or it was cancelled. Stale
				// results and results for a disposed form take the same early return.
				completed = ((object)request) == ((object)m_currentRequest);
				if (!isDisposed) {
					isDisposed = !completed || request.Cancel;
				}

				try {
					// EndInvoke runs in every case, to complete the asynchronous call and to
					// rethrow any exception that escaped Process. The message of such an exception
					// is kept in m_error, and the form is repainted.
					request.Invoker.EndInvoke(ar);
					if (isDisposed) {
						return;
					}
				} catch (Exception ex) {
					if (isDisposed) {
						return;
					}

					m_error = ex.Message;
					Invalidate();
					return;
				}

				m_list = request.List;
				gridFiles.DataSource = request.List;
				gridFiles.TabStop = (m_list != null) && m_list.Count > 0;

				if ((m_list != null) && m_list.Count > 0) {
					// Focusing the first row raises FocusedRowChanged, which fills the detail
					// panel.
					gridViewFiles.FocusedRowHandle = 0;
				}
			} finally {
				// Only the request that was current is cleared, so a newer request started in the
				// meantime is still tracked.
				if (completed) {
					m_currentRequest = null;
				}
			}
		}

		private void OpenProject(bool run)
		{
			var proj = SelectedProjectInfo;

			if (proj == null) {
				MetroMessage.Info(this, GuiStrings.SelectAProjectToOpen);
				return;
			}

			try {
				// The run flag separates Compare now from Open. If opening fails, the error is
				// shown and DialogResult is not set, so the form stays open.
				m_currentProject = r_projectFactory.OpenProjectFromFile(proj.FileName);
				m_runImmediately = run;
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex) {
				MetroMessage.Exception(this ,ex);
			}
		}

		private void ProjectManagementForm_HandleCreated(object sender, EventArgs e)
		{
			// Populates once a handle exists, unless a constructor-time request has already bound
			// data.
			if (gridFiles.DataSource == null) {
				BeginPopulateGrid();
			}
		}

		private void ProjectManagementForm_HelpButtonClicked(object sender, CancelEventArgs e) {
			Commons.GoToHelpPage();
		}

		private void ProjectManagementForm_KeyUp(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.F1) {
				Commons.GoToHelpPage();
			}
		}

		/// <summary>
		/// The source and destination panel stops sizing itself for the duration of a drag-resize
		/// and sizes itself again in ResizeEnd.
		/// </summary>
		private void ProjectManagementForm_ResizeBegin(object sender, EventArgs e) {
			tlpSourceDestinationName.AutoSize = false;
		}

		private void ProjectManagementForm_ResizeEnd(object sender, EventArgs e) {
			tlpSourceDestinationName.AutoSize = true;
		}

		private void ProjectManagementForm_SizeChanged(object sender, EventArgs e) {
			SetSourceNameLabelTextPosition();
		}

		private bool RemoveProjectFromList()
		{
			// This only drops the entry from the factory's recent list; the file on disk is
			// untouched.
			var messageText = "Would you like to remove '{0}' from recent list?";
			var text = string.Format(messageText, SelectedProjectInfo.FileName);

			if (DialogResult.Yes == MetroMessage.Question(this, text, MessageBoxButtons.YesNo)) {
				r_projectFactory.RecentProjects.Remove(SelectedProjectInfo.FileName);
				return true;
			}

			return false;
		}

		private void SetBackColor()
		{
			//changing the txtDescription back color if dark theme is loaded in VS2013
			if (GuiOptions.Instance.Theme == "Visual Studio 2013 Dark") {
				txtDescription.BackColor = Color.FromArgb(1, 37, 37, 37);
			}
		}

		private void SetMinimumColumnWidth()
		{
			colName1.MinWidth = 60;
			colName2.MinWidth = 60;
			colFileName.MinWidth = 60;
			colUpdated.MinWidth = 60;
		}

		private void SetSourceNameLabelTextPosition()
		{
			// Measures the source name in its font. If the text is wider than the label it is
			// left-aligned, so its start stays visible; otherwise it is right-aligned next to the
			// type icons in the middle.
			var sizeX = lblSourceRealName.CreateGraphics()
									.MeasureString(lblSourceRealName.Text, lblSourceRealName.Font)
									.Width;
			lblSourceRealName.Appearance.TextOptions.HAlignment = lblSourceRealName.Width < sizeX ? DevExpress.Utils.HorzAlignment.Near : DevExpress.Utils.HorzAlignment.Far;
		}

		private void StartNewDbProject()
		{
			// The project is created by the factory, and the cast assumes it is a DiffProject. A
			// non-null m_currentProject lets OnClosing accept the OK close.
			m_currentProject = r_projectFactory.CreateNewProject();
			var diffProj = (m_currentProject as DiffProject);
			diffProj.IsSqlServerProject = true;
			m_runImmediately = false;
			DialogResult = DialogResult.OK;
		}

		private void StartNewSsisProject()
		{
			// SSIS projects require the Pro edition; otherwise an info message is shown and the
			// form stays open.
			if(!Engine.Core.IsProVersion) {
				MetroMessage.Info(this, strings.SsisEditionInfo);
				return;
			}
			m_currentProject = r_projectFactory.CreateNewProject();
			var diffProj = (m_currentProject as DiffProject);
			diffProj.IsSqlServerProject = false;
			m_runImmediately = false;
			DialogResult = DialogResult.OK;
		}

		private void txtDescription_KeyDown(object sender, KeyEventArgs e)
		{
			// Telemetry is recorded on every key press, before the Ctrl+A check. Ctrl+A selects
			// all text in the read-only memo.
			Telemetry.Instance.FeatureClick("ProjectManagementForm", "ProjectDescription");

			if (!e.Handled && e.Modifiers == Keys.Control && e.KeyCode == Keys.A && txtDescription != null) {
				txtDescription.SelectAll();
			}
		}

		private void UpdateCommand(BarButtonItem item)
		{
			string cmd = item.Name;

			// Open, Compare now and Delete need a focused project. Remove from list is shown only
			// in recent mode with a focused project. The column-width commands are left unchanged.
			switch (cmd) {
				case CMD_OPEN:
				case CMD_RUN_NOW:
				case CMD_DELETE:
					item.Enabled = SelectedProjectInfo != null;
					break;
				case CMD_REMOVE_FROM_LIST:
					item.Visibility = (IsRecentFilesSelected && SelectedProjectInfo != null) ? BarItemVisibility.Always : BarItemVisibility.Never;
					break;
			}
		}

		private void UpdatePopupMenu()
		{
			foreach (BarButtonItem item in m_barmngPopupMenu.Items) {
				UpdateCommand(item);
			}
		}

		/// <summary>
		/// One background load of project infos. The constructor used decides the source: a
		/// non-null recentFiles means recent mode, and otherwise folderPath is scanned. Cancel is
		/// volatile so that the worker loop sees a write made on the UI thread.
		/// </summary>
		private class ListPopulationRequest
		{
			private readonly IProjectFactory factory;
			private readonly string folderPath;
			private readonly MethodInvoker invoker;
			private readonly RecentFileList recentFiles;
			private volatile bool cancel;
			private BindingList<ProjectInfo> list;

			public ListPopulationRequest(RecentFileList recentFiles, IProjectFactory factory)
			{
				this.factory = factory;
				this.recentFiles = recentFiles;
				invoker = Process;
			}

			public ListPopulationRequest(string folderPath, IProjectFactory factory)
			{
				this.factory = factory;
				this.folderPath = folderPath;
				invoker = Process;
			}

			public bool Cancel {
				get { return cancel; }
				set { cancel = value; }
			}

			public MethodInvoker Invoker { get { return invoker; } }

			public BindingList<ProjectInfo> List { get { return list; } }

			public void Process()
			{
				// A new list is made on each run, so a cancelled run leaves a partial list, which
				// the UI thread discards.
				list = new BindingList<ProjectInfo>();

				if ((object)recentFiles != null) {
					foreach (RecentFile recentFile in recentFiles) {
						if (cancel) {
							return;
						}

						List.Add(new ProjectInfo(recentFile, factory.ProjectAccessorFactory));
					}
				} else {
					// Only the top level of the folder is scanned, for files ending in the
					// factory's extension. A missing or unreadable folder is logged and leaves an
					// empty list, so the grid shows "There are no projects in this folder" and no
					// error is reported.
					try {
						var folder = new DirectoryInfo(folderPath);
						foreach (var file in folder.GetFiles("*" + factory.FileExtension, SearchOption.TopDirectoryOnly)) {
							if (cancel) {
								return;
							}

							List.Add(new ProjectInfo(file.FullName, factory.ProjectAccessorFactory));
						}
					} catch (DirectoryNotFoundException ex) {
						Logger.Info(ex.Message);
					} catch (Exception ex) {
						Logger.Info(ex.Message);
					}
				}
			}
		}
	}
}
