/*
 * Shows the compared catalog objects of a schema comparison in a Janus GridEX grid, lets the user
 * choose which objects to synchronize, and raises the context-menu commands as events for whoever
 * subscribes. Fill loads the compared, filter-matching objects into alStructs and binds them. The
 * FormattingRow handler then sets each row's Type, Action and Status texts and icons, hatches the
 * side where the object is absent, and writes the group captions. Check state lives in two places,
 * the grid row and the object's CheckedForSynchronize flag. The check-state, cell-edit and command
 * handlers copy it from one to the other and then raise OnCellValueChanged. The active grouping is
 * recorded in the checked state of the context menu's group entries and is rebuilt by GroupBy,
 * while SetView swaps the L1 and L2 layouts and reapplies the data source, check states and
 * grouping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Util;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Properties;
using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;

namespace SelsaRen.Diff.UI.Controls
{
    /// <summary>
    /// A user control built by InitializeComponent. The grid gexMain is its only data view, and the
    /// DiffGridHelper in ghlStructs does the bulk check, select, expand and resize work on it.
    /// </summary>
    internal class AxDiffGrid : UserControl
    {
        /// <summary>
        /// FormatRecordRow puts this style on the Schema and name cells of the side where the
        /// object does not exist, and gexMain_DrawGridArea then paints those cells hatched.
        /// </summary>
        private readonly GridEXFormatStyle m_objStyleIdenticalNULL;
        /// <summary>
        /// A red-text copy of the row style. FormatRow1 puts it on one name cell of a checked
        /// object that exists only in the destination.
        /// </summary>
        private readonly GridEXFormatStyle m_objStyleWillBeDroped;
        /// <summary>
        /// The helper bound to gexMain in the constructor. It reports row check changes to
        /// RowCheckedStateChanged and asks for row formatting to be paused through
        /// EnableRowFormatting.
        /// </summary>
        private readonly DiffGridHelper ghlStructs;
        /// <summary>
        /// This counts nested EnableRowFormatting(false) calls. Zero means the FormattingRow
        /// handler is attached.
        /// </summary>
        private int m_rowFormattingEnabled;
        /// <summary>
        /// Fill replaces both names from the project's databases. They appear in the header
        /// tooltips and the group captions.
        /// </summary>
        private string dataSource1 = "BETA.AdventureWorks";
        private string dataSource2 = "ALPHA.AdventureWorks";
        /// <summary>
        /// While this is true, CellValueChanged raises nothing.
        /// </summary>
        public bool m_ignoreCellValueChanged;
        /// <summary>
        /// Starts as ByDifferenceType, the enum's first value. Only GroupBy changes it, and only
        /// when it actually regroups; SetView reapplies it.
        /// </summary>
        private GroupView currentGroupView;
        /// <summary>
        /// Grayed images are cached by image index and built on first use.
        /// </summary>
        private readonly Dictionary<ImageHelper.Png16, Image> grayedImages = new Dictionary<ImageHelper.Png16, Image>();
        /// <summary>
        /// After Fill this list is the grid's data source. It holds the compared objects that pass
        /// their collection's filter.
        /// </summary>
        private readonly BindingList<CatalogObject> alStructs = new BindingList<CatalogObject>();
        /// <summary>
        /// The signature of the events that act on a single catalog object, the object of the
        /// current record row.
        /// </summary>
        public delegate void MainGridAction(CatalogObject obj);
        /// <summary>
        /// Raised at the end of every GroupBy call, whether or not the groups were rebuilt.
        /// </summary>
        public event SimpleEvent OnGroupingChanged;
        /// <summary>
        /// OnProjectEdit, OnRefresh and OnSynchronize are raised by the Edit, Refresh and
        /// Synchronize commands, each only when a handler is attached. The control does no other
        /// work for these commands.
        /// </summary>
        public event SimpleEvent OnProjectEdit;
        public event SimpleEvent OnRefresh;
        public event SimpleEvent OnSynchronize;
        /// <summary>
        /// Raised for the current record row's object by the DifferenceViewer command and by a
        /// double click that is not on a column header.
        /// </summary>
        public event MainGridAction OnViewDifferences;
        /// <summary>
        /// Raised by the SourceObject and DestinationObject commands for the current record. The
        /// context menu enables these commands only when the object exists in the master or in the
        /// target.
        /// </summary>
        public event MainGridAction OnShowScriptSource;
        public event MainGridAction OnShowScriptDestination;
        /// <summary>
        /// Raised by the EditFilter command with the current record row's object.
        /// </summary>
        public event SelsaRen.Diff.UI.Controls.AxDiffGrid.MainGridAction OnEditFilter;
        /// <summary>
        /// Passes on the grid's CurrentCellChanged with the grid as the sender.
        /// </summary>
        public event EventHandler OnCurrentCellChanged;
        /// <summary>
        /// The single change notice for check-state changes. It is raised through CellValueChanged
        /// and stays silent while m_ignoreCellValueChanged is true.
        /// </summary>
        public event SimpleEvent OnCellValueChanged;
        /// <summary>
        /// Builds the grid, the command manager and the context menu. Context-menu entries such as
        /// Refresh1 carry the same Key as the manager's commands such as Refresh2.
        /// CommandManager_CommandClick switches on Key, so both run the same case. The grid events
        /// wired here all go to this control's handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gexMain_Layout_0 = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout gexMain_Layout_1 = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelsaRen.Diff.UI.Controls.AxDiffGrid));
            this.gexMain = new Janus.Windows.GridEX.GridEX();
            this.CommandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.uiContextMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.Refresh1 = new Janus.Windows.UI.CommandBars.UICommand("Refresh");
            this.Synchronize1 = new Janus.Windows.UI.CommandBars.UICommand("Synchronize");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.Edit1 = new Janus.Windows.UI.CommandBars.UICommand("Edit");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.SourceObject1 = new Janus.Windows.UI.CommandBars.UICommand("SourceObject");
            this.DestinationObject1 = new Janus.Windows.UI.CommandBars.UICommand("DestinationObject");
            this.DifferenceViewer1 = new Janus.Windows.UI.CommandBars.UICommand("DifferenceViewer");
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.SelectAll1 = new Janus.Windows.UI.CommandBars.UICommand("SelectAll");
            this.CheckUncheck1 = new Janus.Windows.UI.CommandBars.UICommand("CheckUncheck");
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdGroup1 = new Janus.Windows.UI.CommandBars.UICommand("cmdGroup");
            this.ExpandCollapse1 = new Janus.Windows.UI.CommandBars.UICommand("ExpandCollapse");
            this.Separator5 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.EditFilter1 = new Janus.Windows.UI.CommandBars.UICommand("EditFilter");
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.Refresh2 = new Janus.Windows.UI.CommandBars.UICommand("Refresh");
            this.Synchronize = new Janus.Windows.UI.CommandBars.UICommand("Synchronize");
            this.Edit = new Janus.Windows.UI.CommandBars.UICommand("Edit");
            this.SourceObject = new Janus.Windows.UI.CommandBars.UICommand("SourceObject");
            this.DestinationObject = new Janus.Windows.UI.CommandBars.UICommand("DestinationObject");
            this.DifferenceViewer = new Janus.Windows.UI.CommandBars.UICommand("DifferenceViewer");
            this.SelectAll = new Janus.Windows.UI.CommandBars.UICommand("SelectAll");
            this.CheckAll = new Janus.Windows.UI.CommandBars.UICommand("CheckAll");
            this.UnCheckAll = new Janus.Windows.UI.CommandBars.UICommand("UnCheckAll");
            this.CheckSelected = new Janus.Windows.UI.CommandBars.UICommand("CheckSelected");
            this.UnCheckSelectedObjects = new Janus.Windows.UI.CommandBars.UICommand("UnCheckSelected");
            this.ExpandGroups = new Janus.Windows.UI.CommandBars.UICommand("ExpandGroups");
            this.CollapseGroups = new Janus.Windows.UI.CommandBars.UICommand("CollapseGroups");
            this.cmdGroup = new Janus.Windows.UI.CommandBars.UICommand("cmdGroup");
            this.cmdGroupByDifferenceType1 = new Janus.Windows.UI.CommandBars.UICommand("cmdGroupByDifferenceType");
            this.cmdGroupByObjectType1 = new Janus.Windows.UI.CommandBars.UICommand("cmdGroupByObjectType");
            this.cmdGroupNoGrouping1 = new Janus.Windows.UI.CommandBars.UICommand("cmdGroupNoGrouping");
            this.cmdGroupByDifferenceType = new Janus.Windows.UI.CommandBars.UICommand("cmdGroupByDifferenceType");
            this.cmdGroupByObjectType = new Janus.Windows.UI.CommandBars.UICommand("cmdGroupByObjectType");
            this.cmdGroupNoGrouping = new Janus.Windows.UI.CommandBars.UICommand("cmdGroupNoGrouping");
            this.EditFilter = new Janus.Windows.UI.CommandBars.UICommand("EditFilter");
            this.CheckUncheck = new Janus.Windows.UI.CommandBars.UICommand("CheckUncheck");
            this.CheckAll2 = new Janus.Windows.UI.CommandBars.UICommand("CheckAll");
            this.UnCheckAll2 = new Janus.Windows.UI.CommandBars.UICommand("UnCheckAll");
            this.Separator6 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.CheckSelected2 = new Janus.Windows.UI.CommandBars.UICommand("CheckSelected");
            this.UnCheckSelected1 = new Janus.Windows.UI.CommandBars.UICommand("UnCheckSelected");
            this.ExpandCollapse = new Janus.Windows.UI.CommandBars.UICommand("ExpandCollapse");
            this.ExpandGroups2 = new Janus.Windows.UI.CommandBars.UICommand("ExpandGroups");
            this.CollapseGroups2 = new Janus.Windows.UI.CommandBars.UICommand("CollapseGroups");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            ((System.ComponentModel.ISupportInitialize)(this.gexMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CommandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiContextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.SuspendLayout();
            // 
            // gexMain
            // 
            this.gexMain.AllowColumnDrag = false;
            this.gexMain.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gexMain.ColumnAutoResize = true;
            this.gexMain.ColumnAutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.DisplayedCellsAndHeader;
            this.CommandManager.SetContextMenu(this.gexMain, this.uiContextMenu);
            this.gexMain.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.gexMain.ControlStyle.ControlColor = System.Drawing.Color.White;
            this.gexMain.ControlStyle.ControlTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.gexMain.ControlStyle.HoverBaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.gexMain.ControlStyle.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.gexMain.ControlStyle.WindowColor = System.Drawing.Color.White;
            this.gexMain.ControlStyle.WindowTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.gexMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gexMain.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.Solid;
            this.gexMain.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gexMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.gexMain.GroupByBoxVisible = false;
            this.gexMain.GroupRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexMain.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
            this.gexMain.HeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.gexMain.HeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.gexMain.HideColumnsWhenGrouped = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gexMain.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            gexMain_Layout_0.Key = "L1";
            gexMain_Layout_0.LayoutString = resources.GetString("gexMain_Layout_0.LayoutString");
            gexMain_Layout_1.IsCurrentLayout = true;
            gexMain_Layout_1.Key = "L2";
            gexMain_Layout_1.LayoutString = resources.GetString("gexMain_Layout_1.LayoutString");
            this.gexMain.Layouts.AddRange(new Janus.Windows.GridEX.GridEXLayout[] {
            gexMain_Layout_0,
            gexMain_Layout_1});
            this.gexMain.Location = new System.Drawing.Point(0, 0);
            this.gexMain.Name = "gexMain";
            this.gexMain.SelectedFormatStyle.Alpha = 40;
            this.gexMain.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.gexMain.SelectedFormatStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gexMain.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            this.gexMain.Size = new System.Drawing.Size(943, 284);
            this.gexMain.TabIndex = 6;
            this.gexMain.ThemedAreas = Janus.Windows.GridEX.ThemedArea.None;
            this.gexMain.RowCheckStateChanging += new Janus.Windows.GridEX.RowCheckStateChangingEventHandler(this.gexMain_RowCheckStateChanging);
            this.gexMain.RowCheckStateChanged += new Janus.Windows.GridEX.RowCheckStateChangeEventHandler(this.gexMain_RowCheckStateChanged);
            this.gexMain.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gexMain_CellValueChanged);
            this.gexMain.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gexMain_FormattingRow);
            this.gexMain.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.gexMain_EditingCell);
            this.gexMain.CurrentCellChanged += new System.EventHandler(this.gexMain_CurrentCellChanged);
            this.gexMain.DrawGridArea += new Janus.Windows.GridEX.DrawGridAreaEventHandler(this.gexMain_DrawGridArea);
            this.gexMain.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gexMain_MouseDoubleClick);
            // 
            // CommandManager
            // 
            this.CommandManager.BottomRebar = this.BottomRebar1;
            this.CommandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.Refresh2,
            this.Synchronize,
            this.Edit,
            this.SourceObject,
            this.DestinationObject,
            this.DifferenceViewer,
            this.SelectAll,
            this.CheckAll,
            this.UnCheckAll,
            this.CheckSelected,
            this.UnCheckSelectedObjects,
            this.ExpandGroups,
            this.CollapseGroups,
            this.cmdGroup,
            this.cmdGroupByDifferenceType,
            this.cmdGroupByObjectType,
            this.cmdGroupNoGrouping,
            this.EditFilter,
            this.CheckUncheck,
            this.ExpandCollapse});
            this.CommandManager.ContainerControl = this;
            this.CommandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.uiContextMenu});
            this.CommandManager.Id = new System.Guid("47782401-0377-4868-a81a-4ed64165a9d3");
            this.CommandManager.LeftRebar = this.LeftRebar1;
            this.CommandManager.RightRebar = this.RightRebar1;
            this.CommandManager.TopRebar = this.TopRebar1;
            this.CommandManager.UseThemes = false;
            this.CommandManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.CommandManager_CommandClick);
            // 
            // uiContextMenu
            // 
            this.uiContextMenu.CommandManager = this.CommandManager;
            this.uiContextMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.Refresh1,
            this.Synchronize1,
            this.Separator1,
            this.Edit1,
            this.Separator2,
            this.SourceObject1,
            this.DestinationObject1,
            this.DifferenceViewer1,
            this.Separator3,
            this.SelectAll1,
            this.CheckUncheck1,
            this.Separator4,
            this.cmdGroup1,
            this.ExpandCollapse1,
            this.Separator5,
            this.EditFilter1});
            this.uiContextMenu.Key = "ContextMenu";
            this.uiContextMenu.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiContextMenu.Office2007CustomColor = System.Drawing.Color.White;
            this.uiContextMenu.PopupSettings.SidebarFormatStyle.BackColor = System.Drawing.Color.White;
            this.uiContextMenu.PopupSettings.SidebarFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.uiContextMenu.PopupSettings.StateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
            this.uiContextMenu.UseThemes = Janus.Windows.UI.InheritableBoolean.True;
            this.uiContextMenu.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.uiContextMenu.Popup += new System.EventHandler(this.uiContextMenu_Popup);
            // 
            // Refresh1
            // 
            this.Refresh1.Key = "Refresh";
            this.Refresh1.Name = "Refresh1";
            // 
            // Synchronize1
            // 
            this.Synchronize1.Key = "Synchronize";
            this.Synchronize1.Name = "Synchronize1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator1.Key = "Separator";
            this.Separator1.Name = "Separator1";
            // 
            // Edit1
            // 
            this.Edit1.Key = "Edit";
            this.Edit1.Name = "Edit1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator2.Key = "Separator";
            this.Separator2.Name = "Separator2";
            // 
            // SourceObject1
            // 
            this.SourceObject1.Key = "SourceObject";
            this.SourceObject1.Name = "SourceObject1";
            // 
            // DestinationObject1
            // 
            this.DestinationObject1.Key = "DestinationObject";
            this.DestinationObject1.Name = "DestinationObject1";
            // 
            // DifferenceViewer1
            // 
            this.DifferenceViewer1.Key = "DifferenceViewer";
            this.DifferenceViewer1.Name = "DifferenceViewer1";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator3.Key = "Separator";
            this.Separator3.Name = "Separator3";
            // 
            // SelectAll1
            // 
            this.SelectAll1.Key = "SelectAll";
            this.SelectAll1.Name = "SelectAll1";
            // 
            // CheckUncheck1
            // 
            this.CheckUncheck1.Key = "CheckUncheck";
            this.CheckUncheck1.Name = "CheckUncheck1";
            // 
            // Separator4
            // 
            this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator4.Key = "Separator";
            this.Separator4.Name = "Separator4";
            // 
            // cmdGroup1
            // 
            this.cmdGroup1.Key = "cmdGroup";
            this.cmdGroup1.Name = "cmdGroup1";
            // 
            // ExpandCollapse1
            // 
            this.ExpandCollapse1.Key = "ExpandCollapse";
            this.ExpandCollapse1.Name = "ExpandCollapse1";
            // 
            // Separator5
            // 
            this.Separator5.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator5.Key = "Separator";
            this.Separator5.Name = "Separator5";
            // 
            // EditFilter1
            // 
            this.EditFilter1.Key = "EditFilter";
            this.EditFilter1.Name = "EditFilter1";
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.CommandManager;
            this.BottomRebar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomRebar1.Location = new System.Drawing.Point(0, 89);
            this.BottomRebar1.Name = "BottomRebar1";
            this.BottomRebar1.Size = new System.Drawing.Size(397, 0);
            // 
            // Refresh2
            // 
            this.Refresh2.Image = ((System.Drawing.Image)(resources.GetObject("Refresh2.Image")));
            this.Refresh2.Key = "Refresh";
            this.Refresh2.Name = "Refresh2";
            this.Refresh2.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.Refresh2.Text = "Refresh";
            // 
            // Synchronize
            // 
            this.Synchronize.Image = ((System.Drawing.Image)(resources.GetObject("Synchronize.Image")));
            this.Synchronize.Key = "Synchronize";
            this.Synchronize.Name = "Synchronize";
            this.Synchronize.Text = "Synchronize checked objects";
            // 
            // Edit
            // 
            this.Edit.Image = ((System.Drawing.Image)(resources.GetObject("Edit.Image")));
            this.Edit.Key = "Edit";
            this.Edit.Name = "Edit";
            this.Edit.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            this.Edit.Text = "Edit current project settings";
            // 
            // SourceObject
            // 
            this.SourceObject.Image = ((System.Drawing.Image)(resources.GetObject("SourceObject.Image")));
            this.SourceObject.Key = "SourceObject";
            this.SourceObject.Name = "SourceObject";
            this.SourceObject.Text = "View DDL script for source object";
            // 
            // DestinationObject
            // 
            this.DestinationObject.Image = ((System.Drawing.Image)(resources.GetObject("DestinationObject.Image")));
            this.DestinationObject.Key = "DestinationObject";
            this.DestinationObject.Name = "DestinationObject";
            this.DestinationObject.Text = "View DDL script for destination object";
            // 
            // DifferenceViewer
            // 
            this.DifferenceViewer.Key = "DifferenceViewer";
            this.DifferenceViewer.Name = "DifferenceViewer";
            this.DifferenceViewer.Text = "External difference viewer";
            // 
            // SelectAll
            // 
            this.SelectAll.Image = ((System.Drawing.Image)(resources.GetObject("SelectAll.Image")));
            this.SelectAll.Key = "SelectAll";
            this.SelectAll.Name = "SelectAll";
            this.SelectAll.Text = "Select all";
            // 
            // CheckAll
            // 
            this.CheckAll.Image = ((System.Drawing.Image)(resources.GetObject("CheckAll.Image")));
            this.CheckAll.Key = "CheckAll";
            this.CheckAll.Name = "CheckAll";
            this.CheckAll.Text = "Check all";
            // 
            // UnCheckAll
            // 
            this.UnCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("UnCheckAll.Image")));
            this.UnCheckAll.Key = "UnCheckAll";
            this.UnCheckAll.Name = "UnCheckAll";
            this.UnCheckAll.Text = "Uncheck all";
            // 
            // CheckSelected
            // 
            this.CheckSelected.Image = ((System.Drawing.Image)(resources.GetObject("CheckSelected.Image")));
            this.CheckSelected.Key = "CheckSelected";
            this.CheckSelected.Name = "CheckSelected";
            this.CheckSelected.Text = "Check selected";
            // 
            // UnCheckSelectedObjects
            // 
            this.UnCheckSelectedObjects.Image = ((System.Drawing.Image)(resources.GetObject("UnCheckSelectedObjects.Image")));
            this.UnCheckSelectedObjects.Key = "UnCheckSelected";
            this.UnCheckSelectedObjects.Name = "UnCheckSelectedObjects";
            this.UnCheckSelectedObjects.Text = "Uncheck selected";
            // 
            // ExpandGroups
            // 
            this.ExpandGroups.Image = ((System.Drawing.Image)(resources.GetObject("ExpandGroups.Image")));
            this.ExpandGroups.Key = "ExpandGroups";
            this.ExpandGroups.Name = "ExpandGroups";
            this.ExpandGroups.Text = "Expand groups";
            // 
            // CollapseGroups
            // 
            this.CollapseGroups.Image = ((System.Drawing.Image)(resources.GetObject("CollapseGroups.Image")));
            this.CollapseGroups.Key = "CollapseGroups";
            this.CollapseGroups.Name = "CollapseGroups";
            this.CollapseGroups.Text = "Collapse groups";
            // 
            // cmdGroup
            // 
            this.cmdGroup.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdGroupByDifferenceType1,
            this.cmdGroupByObjectType1,
            this.cmdGroupNoGrouping1});
            this.cmdGroup.Key = "cmdGroup";
            this.cmdGroup.Name = "cmdGroup";
            this.cmdGroup.Text = "Group";
            // 
            // cmdGroupByDifferenceType1
            // 
            this.cmdGroupByDifferenceType1.Key = "cmdGroupByDifferenceType";
            this.cmdGroupByDifferenceType1.Name = "cmdGroupByDifferenceType1";
            // 
            // cmdGroupByObjectType1
            // 
            this.cmdGroupByObjectType1.Key = "cmdGroupByObjectType";
            this.cmdGroupByObjectType1.Name = "cmdGroupByObjectType1";
            // 
            // cmdGroupNoGrouping1
            // 
            this.cmdGroupNoGrouping1.Key = "cmdGroupNoGrouping";
            this.cmdGroupNoGrouping1.Name = "cmdGroupNoGrouping1";
            // 
            // cmdGroupByDifferenceType
            // 
            this.cmdGroupByDifferenceType.Key = "cmdGroupByDifferenceType";
            this.cmdGroupByDifferenceType.Name = "cmdGroupByDifferenceType";
            this.cmdGroupByDifferenceType.Text = "By difference type";
            // 
            // cmdGroupByObjectType
            // 
            this.cmdGroupByObjectType.Key = "cmdGroupByObjectType";
            this.cmdGroupByObjectType.Name = "cmdGroupByObjectType";
            this.cmdGroupByObjectType.Text = "By object type";
            // 
            // cmdGroupNoGrouping
            // 
            this.cmdGroupNoGrouping.Key = "cmdGroupNoGrouping";
            this.cmdGroupNoGrouping.Name = "cmdGroupNoGrouping";
            this.cmdGroupNoGrouping.Text = "No grouping";
            // 
            // EditFilter
            // 
            this.EditFilter.Image = ((System.Drawing.Image)(resources.GetObject("EditFilter.Image")));
            this.EditFilter.Key = "EditFilter";
            this.EditFilter.Name = "EditFilter";
            this.EditFilter.Text = "Edit filter";
            // 
            // CheckUncheck
            // 
            this.CheckUncheck.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.CheckAll2,
            this.UnCheckAll2,
            this.Separator6,
            this.CheckSelected2,
            this.UnCheckSelected1});
            this.CheckUncheck.Key = "CheckUncheck";
            this.CheckUncheck.Name = "CheckUncheck";
            this.CheckUncheck.Text = "Check/Uncheck";
            // 
            // CheckAll2
            // 
            this.CheckAll2.Key = "CheckAll";
            this.CheckAll2.Name = "CheckAll2";
            // 
            // UnCheckAll2
            // 
            this.UnCheckAll2.Key = "UnCheckAll";
            this.UnCheckAll2.Name = "UnCheckAll2";
            // 
            // Separator6
            // 
            this.Separator6.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator6.Key = "Separator";
            this.Separator6.Name = "Separator6";
            // 
            // CheckSelected2
            // 
            this.CheckSelected2.Key = "CheckSelected";
            this.CheckSelected2.Name = "CheckSelected2";
            // 
            // UnCheckSelected1
            // 
            this.UnCheckSelected1.Key = "UnCheckSelected";
            this.UnCheckSelected1.Name = "UnCheckSelected1";
            // 
            // ExpandCollapse
            // 
            this.ExpandCollapse.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.ExpandGroups2,
            this.CollapseGroups2});
            this.ExpandCollapse.Key = "ExpandCollapse";
            this.ExpandCollapse.Name = "ExpandCollapse";
            this.ExpandCollapse.Text = "Expand/Collapse";
            // 
            // ExpandGroups2
            // 
            this.ExpandGroups2.Key = "ExpandGroups";
            this.ExpandGroups2.Name = "ExpandGroups2";
            // 
            // CollapseGroups2
            // 
            this.CollapseGroups2.Key = "CollapseGroups";
            this.CollapseGroups2.Name = "CollapseGroups2";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.CommandManager;
            this.LeftRebar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftRebar1.Location = new System.Drawing.Point(0, 0);
            this.LeftRebar1.Name = "LeftRebar1";
            this.LeftRebar1.Size = new System.Drawing.Size(0, 89);
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.CommandManager;
            this.RightRebar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightRebar1.Location = new System.Drawing.Point(397, 0);
            this.RightRebar1.Name = "RightRebar1";
            this.RightRebar1.Size = new System.Drawing.Size(0, 89);
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandManager = this.CommandManager;
            this.TopRebar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopRebar1.Location = new System.Drawing.Point(0, 0);
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.Size = new System.Drawing.Size(943, 0);
            // 
            // AxDiffGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gexMain);
            this.Controls.Add(this.TopRebar1);
            this.Name = "AxDiffGrid";
            this.Size = new System.Drawing.Size(943, 284);
            ((System.ComponentModel.ISupportInitialize)(this.gexMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiContextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The container of the designer components, disposed in Dispose.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// The grid bound to alStructs. Its RootTable columns Checked, Source, Destination,
        /// Schema1, Schema2, Type, Action and Status are the keys the rest of this class uses.
        /// </summary>
        private GridEX gexMain;
        /// <summary>
        /// Owns every command. Clicks on menu entries reach CommandManager_CommandClick together
        /// with the command's Key.
        /// </summary>
        private UICommandManager CommandManager;
        private UIRebar BottomRebar1;
        private UIRebar LeftRebar1;
        private UIRebar RightRebar1;
        private UIRebar TopRebar1;
        private UICommand Synchronize;
        private UICommand Edit;
        private UICommand SourceObject;
        private UICommand DestinationObject;
        private UICommand DifferenceViewer;
        private UICommand SelectAll;
        private UICommand CheckAll;
        private UICommand UnCheckAll;
        private UICommand CheckSelected;
        private UICommand UnCheckSelectedObjects;
        private UICommand ExpandGroups;
        private UICommand CollapseGroups;
        /// <summary>
        /// The context menu attached to gexMain. Its Popup handler sets which commands are visible
        /// and enabled before the menu opens.
        /// </summary>
        private UIContextMenu uiContextMenu;
        private UICommand Refresh1;
        private UICommand Synchronize1;
        private UICommand Separator1;
        private UICommand Edit1;
        private UICommand Separator2;
        private UICommand SourceObject1;
        private UICommand DestinationObject1;
        private UICommand DifferenceViewer1;
        private UICommand Separator3;
        private UICommand SelectAll1;
        private UICommand Separator4;
        private UICommand Refresh2;
        private UICommand cmdGroup;
        /// <summary>
        /// The checked state of the three cmdGroup entries with suffix 1 records the active
        /// grouping. GroupBy reads it, and Expand and Collapse read the no-grouping entry.
        /// </summary>
        private UICommand cmdGroupByDifferenceType1;
        private UICommand cmdGroupByObjectType1;
        private UICommand cmdGroupNoGrouping1;
        private UICommand cmdGroupByDifferenceType;
        private UICommand cmdGroupByObjectType;
        private UICommand cmdGroupNoGrouping;
        private UICommand cmdGroup1;
        private UICommand EditFilter;
        private UICommand Separator5;
        private UICommand EditFilter1;
        private UICommand CheckUncheck;
        private UICommand CheckAll2;
        private UICommand UnCheckAll2;
        private UICommand Separator6;
        private UICommand CheckSelected2;
        private UICommand UnCheckSelected1;
        private UICommand ExpandCollapse;
        private UICommand ExpandGroups2;
        private UICommand CollapseGroups2;
        private UICommand CheckUncheck1;
        private UICommand ExpandCollapse1;

        /// <summary>
        /// InitializeComponent has to run first, because the styles copy the grid's row style and
        /// the helper and column settings need the built grid and its layouts.
        /// </summary>
        public AxDiffGrid()
        {
            this.InitializeComponent();

            // Png16 values and type-icon numbers cast to int, as set on rows and groups later, are
            // used as indexes into this shared image list.
            gexMain.ImageList = ImageHelper.Instance.ImageList16;
            // Both styles start as copies of the grid's row style. m_objStyleIdenticalNULL must
            // stay a single instance, because gexMain_DrawGridArea recognises it by reference.
            m_objStyleIdenticalNULL = new GridEXFormatStyle(this.DefaultRowFormatStyle);
            m_objStyleWillBeDroped = new GridEXFormatStyle(this.DefaultRowFormatStyle);
            // Only the will-be-dropped style changes colour. The absent-side style keeps the
            // copied look, because its cells are painted by hand.
            m_objStyleWillBeDroped.ForeColor = Color.Red;

            ghlStructs = new DiffGridHelper(gexMain, IsEqualRow, null);
            ghlStructs.OnDiffCheckedStateChangedEventHandler +=
                new GridHelper.RowCheckedStateChangedEventHandler(RowCheckedStateChanged);
            // The header selector stays off until Fill decides it from the catalog.
            this.gexMain.RootTable.Columns["Checked"].UseHeaderSelector = false;
            // Lets the helper pause row formatting through the same nesting counter that
            // UpdateChecked uses.
            ghlStructs.OnEnableRowFormatting += EnableRowFormatting;

            // SETUP Metro Style
            MetroBase.SetTheme(this.gexMain);
        }

        /// <summary>
        /// This is supplied to DiffGridHelper as its equality test. A row counts as equal when its
        /// object is equal or when StructureCatalog does not allow syncing it.
        /// </summary>
        static private bool IsEqualRow(GridEXRow gr)
        {
            // The cast throws when a row's DataRow is not a CatalogObject.
            CatalogObject obj = (CatalogObject)gr.DataRow;
            return obj.Equal || !StructureCatalog.AllowSync(obj);
        }

        public void SetView(ViewMode mode)
        {
            // The data source is captured before the layout switch and assigned again after the
            // column DataMembers are remapped. After that, the check states are reapplied from the
            // objects and the grouping is forced back on.
            object ds = gexMain.DataSource;
            // LeftAligned selects layout L1 and Centered selects L2. FormatRecordRow and
            // FormatRow1 treat L2 as the centered layout when adding the action icon and padding
            // the type name.
            switch (mode)
            {
                case ViewMode.LeftAligned:
                    gexMain.CurrentLayout = gexMain.Layouts["L1"];
                    break;
                case ViewMode.Centered:
                    gexMain.CurrentLayout = gexMain.Layouts["L2"];
                    break;
            }
            // Both layouts get the same bindings: the name columns read Name1 and Name2, and the
            // schema columns read Owner1 and Owner2.
            gexMain.RootTable.Columns["Source"].DataMember = "Name1";
            gexMain.RootTable.Columns["Destination"].DataMember = "Name2";
            gexMain.RootTable.Columns["Schema1"].DataMember = "Owner1";
            gexMain.RootTable.Columns["Schema2"].DataMember = "Owner2";
            gexMain.DataSource = ds;
            UpdateChecked();
            this.GroupBy(currentGroupView, true);
            // Reapplies the tooltips, the gray format condition and the theme for the new layout.
            this.OnViewModeChanged();
        }

        /// <summary>
        /// The handler for the helper's check-state event. Rows whose DataRow is not a
        /// CatalogObject are ignored and raise no notice.
        /// </summary>
        private void RowCheckedStateChanged(GridEXRow row)
        {
            // The object's flag follows the row check state reported by the grid helper.
            CatalogObject co = row.DataRow as CatalogObject;
            if (co != null)
            {
                co.CheckedForSynchronize = row.CheckState == RowCheckState.Checked;
                CellValueChanged();
            }
        }

        private void OnViewModeChanged()
        {
            // The Status column holds the ordered status number, so equal rows are matched through
            // GetOrderedStatus and drawn in gray text. Conditions are cleared first, so repeated
            // calls replace the condition rather than add to it.
            var fc = new GridEXFormatCondition(gexMain.RootTable.Columns["Status"],
               ConditionOperator.Equal, CatalogObject.GetOrderedStatus(DiffCodes.Equal));
            fc.FormatStyle.ForeColor = SystemColors.GrayText;
            gexMain.RootTable.FormatConditions.Clear();
            gexMain.RootTable.FormatConditions.Add(fc);
            // The Checked column's cells are owner drawn, so gexMain_DrawGridArea can blank the
            // selector of objects that cannot be checked.
            this.gexMain.RootTable.Columns["Checked"].OwnerDrawnMode = ColumnOwnerDrawnMode.Cells;
            this.gexMain.RootTable.Columns["Checked"].HeaderToolTip = "Include in Syncronization";
            this.gexMain.RootTable.Columns["Source"].HeaderToolTip = string.Format("Objects in {0}", dataSource1);
            this.gexMain.RootTable.Columns["Destination"].HeaderToolTip = string.Format("Objects in {0}", dataSource2);

            this.gexMain.RootTable.UseGroupRowSelector = InheritableBoolean.False;

            // The theme is applied again after the column settings above.
            MetroBase.SetTheme(this.gexMain);
        }

        /// <summary>
        /// Disable calls nest, and each needs a matching enable. The handler comes off on the first
        /// disable (count 0 to 1) and goes back on only when the count returns to 0. For example,
        /// disable, disable, enable leaves the count at 1 and formatting still off.
        /// </summary>
        public void EnableRowFormatting(bool enable)
        {
            if (enable)
            {
                if (m_rowFormattingEnabled > 0)
                    m_rowFormattingEnabled--;
                if (m_rowFormattingEnabled == 0)
                    gexMain.FormattingRow += gexMain_FormattingRow;
            }
            else
            {
                if (m_rowFormattingEnabled == 0)
                    gexMain.FormattingRow -= gexMain_FormattingRow;
                m_rowFormattingEnabled++;
            }
        }

        /// <summary>
        /// Row check states are set from each object's CheckedForSynchronize flag. Group rows and
        /// rows without data are skipped, and row formatting is suspended for the loop.
        /// </summary>
        private void UpdateChecked()
        {
            // Formatting is paused for the loop through the nesting counter, so the closing enable
            // turns it back on only when no outer caller still has it off.
            EnableRowFormatting(false);
            for (int i = 0; i < gexMain.RowCount; i++)
            {
                GridEXRow gr = gexMain.GetRow(i);
                if (gr.RowType == RowType.Record && gr.DataRow != null)
                {
                    // Record rows are cast straight to ComparedObject, so every bound object must
                    // be one.
                    ComparedObject co = (ComparedObject)gr.DataRow;
                    gr.IsChecked = co.CheckedForSynchronize;
                }
            }
            EnableRowFormatting(true);
        }

        /// <summary>
        /// This detaches and reattaches the handler directly, outside the EnableRowFormatting
        /// counter. m_ignoreCellValueChanged stops a notification per row. Callers raise
        /// OnCellValueChanged once afterwards, and the closing Refresh repaints the rows with
        /// formatting back on.
        /// </summary>
        public void CheckAllObjects(bool check)
        {
            gexMain.FormattingRow -= gexMain_FormattingRow;
            m_ignoreCellValueChanged = true;
            this.GridControl.CheckAll(this.GridControl.GridControl.GetRows(), check);
            m_ignoreCellValueChanged = false;
            gexMain.FormattingRow += gexMain_FormattingRow;
            this.GridControl.GridControl.Refresh();
        }

        public void Autosize(GridHelper.ResizeType type)
        {
            GridControl.Resize(type);
        }

        /// <summary>
        /// The grid's own row style, which the constructor uses as the template for both custom
        /// styles.
        /// </summary>
        private GridEXFormatStyle DefaultRowFormatStyle
        {
            get
            {
                return gexMain.RowFormatStyle;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer the runtime images, layouts and grouping are not applied.
            if (this.DesignMode)
                return;
            // Images come first, then the tooltips and status condition, then the default
            // grouping. The grouping is not forced, so an entry for grouping by difference type
            // that is already checked leaves the groups as they are.
            ApplyImages();
            OnViewModeChanged();
            GroupBy(GroupView.ByDifferenceType);
        }

        /// <summary>
        /// Replaces the images loaded by InitializeComponent with images from ImageHelper, so the
        /// commands and the grid draw from one icon source.
        /// </summary>
        private void ApplyImages()
        {
            this.CommandManager.ImageList = ImageHelper.Instance.ImageList16;
            // Refresh uses an index into the manager's image list rather than its own image, so
            // its designer image is cleared first.
            this.CommandManager.Commands["Refresh"].Image = null;
            // Refresh takes an index into the manager's ImageList set above, while the other
            // commands are given an Image object taken from the same list.
            this.CommandManager.Commands["Refresh"].ImageIndex = (int)ImageHelper.Png16.REDO;
            this.CommandManager.Commands["Synchronize"].Image = ImageHelper.Instance.ImageList16.Images[(int)ImageHelper.Png16.RUN];
            this.CommandManager.Commands["Edit"].Image = ImageHelper.Instance.ImageList16.Images[(int)ImageHelper.Png16.CONFIGURATION];
            this.CommandManager.Commands["SelectAll"].Image = ImageHelper.Instance.ImageList16.Images[(int)ImageHelper.Png16.GROUP];
            this.CommandManager.Commands["CheckAll"].Image = ImageHelper.Instance.ImageList16.Images[(int)ImageHelper.Png16.CHECK];
            this.CommandManager.Commands["UnCheckAll"].Image = ImageHelper.Instance.ImageList16.Images[(int)ImageHelper.Png16.CLOSE];
            this.CommandManager.Commands["CheckSelected"].Image = ImageHelper.Instance.ImageList16.Images[(int)ImageHelper.Png16.PLUS_GREEN];
            this.CommandManager.Commands["UncheckSelected"].Image = ImageHelper.Instance.ImageList16.Images[(int)ImageHelper.Png16.MINUS_RED];
            this.CommandManager.Commands["EditFilter"].Image = ImageHelper.Instance.ImageList16.Images[(int)ImageHelper.Png16.FILTER];
            this.CommandManager.Commands["ExpandGroups"].Image = ImageHelper.Instance.ImageList16.Images[(int)ImageHelper.Png16.EXPAND_ALL];
            this.CommandManager.Commands["CollapseGroups"].Image = ImageHelper.Instance.ImageList16.Images[(int)ImageHelper.Png16.COLLAPSE_ALL];
            // The source and destination icons combine the DDL script icon with a blue right arrow
            // or a red left arrow, placed at the given offset.
            this.CommandManager.Commands["SourceObject"].Image = ImageCombiner.Combine(ImageHelper.Instance[ImageHelper.Png16.SCRIPT_DDL], Resources.Arrow_Right_Blue_x24, new Point(-2, -17));
            this.CommandManager.Commands["DestinationObject"].Image = ImageCombiner.Combine(ImageHelper.Instance[ImageHelper.Png16.SCRIPT_DDL], Resources.Arrow_Left_Red_x24, new Point(-2, -17));
        }


        /// <summary>
        /// Only record rows and group-header rows are formatted. The handler is detached while
        /// EnableRowFormatting's counter is above zero and for the duration of CheckAllObjects.
        /// </summary>
        private void gexMain_FormattingRow(object sender, RowLoadEventArgs e)
        {
            switch (e.Row.RowType)
            {
                case RowType.Record:
                    FormatRecordRow(e.Row);
                    break;
                case RowType.GroupHeader:
                    FormatGroupRow(e.Row);
                    break;
            }
        }

        /// <summary>
        /// Exposes the helper so that this control and other code in the assembly can run bulk
        /// check, select, expand and resize operations.
        /// </summary>
        internal DiffGridHelper GridControl
        {
            get
            {
                return ghlStructs;
            }
        }

        /// <summary>
        /// Sets the Type and Action texts and hatches the absent side, then hands over to
        /// FormatRow1. A row whose DataRow is not a CatalogObject is left as the grid drew it.
        /// </summary>
        private void FormatRecordRow(GridEXRow row)
        {
            CatalogObject co = row.DataRow as CatalogObject;
            if (co != null)
            {
                row.Cells["Type"].Text = SqlHelper.SqlObjClassFullName(co.ObjectClass);
                // An unchecked object shows "Ignore" whatever its difference status.
                if (!co.CheckedForSynchronize)
                    row.Cells["Action"].Text = "Ignore";
                else
                {
                    // DiffIcon is read as a DiffCodes value. A code outside the four cases leaves
                    // the Action text unchanged.
                    switch ((DiffCodes)co.DiffIcon)
                    {
                        case DiffCodes.NotEqual:
                            row.Cells["Action"].Text = "Update";
                            break;
                        case DiffCodes.InMasterOnly:
                            row.Cells["Action"].Text = "Create";
                            break;
                        case DiffCodes.InTargetOnly:
                            row.Cells["Action"].Text = "Drop";
                            break;
                        case DiffCodes.Equal:
                            row.Cells["Action"].Text = "Ignore";
                            break;
                    }
                    // The action icon is added only in layout L2, and only for checked rows.
                    if (gexMain.CurrentLayout != null && gexMain.CurrentLayout.Key == "L2" && row.IsChecked)
                	    row.Cells["Action"].ImageIndex = (int)GetActionImage(co);
                }
                // The comparison direction decides which side is hatched as absent. An object only
                // in the destination hatches Schema1/Source under FromMasterToTarget and
                // Schema2/Destination otherwise.
                if (co.InDestinationOnly == true)
                {
                    if (co.CurrentProject.ComparisonDirection == ComparisonDirection.FromMasterToTarget)
                    {
                        row.Cells["Schema1"].FormatStyle = m_objStyleIdenticalNULL;
                        row.Cells["Source"].FormatStyle = m_objStyleIdenticalNULL;
                    }
                    else
                    {
                        row.Cells["Schema2"].FormatStyle = m_objStyleIdenticalNULL;
                        row.Cells["Destination"].FormatStyle = m_objStyleIdenticalNULL;
                    }
                }
                // This mirrors the block above. An object only in the source hatches
                // Schema1/Source under FromTargetToMaster and Schema2/Destination otherwise.
                if (co.InSourceOnly == true)
                {
                    if (co.CurrentProject.ComparisonDirection == ComparisonDirection.FromTargetToMaster)
                    {
                        row.Cells["Schema1"].FormatStyle = m_objStyleIdenticalNULL;
                        row.Cells["Source"].FormatStyle = m_objStyleIdenticalNULL;
                    }
                    else
                    {
                        row.Cells["Schema2"].FormatStyle = m_objStyleIdenticalNULL;
                        row.Cells["Destination"].FormatStyle = m_objStyleIdenticalNULL;
                    }
                }
                // FormatRow1 runs last, so its Type text and Action image replace the ones set
                // above.
                FormatRow1(row, co);
            }
        }

        /// <summary>
        /// Sets the status and type icons and the Status text. Equal objects take the grayed
        /// branch, and all other objects get their icons by ImageIndex from the shared list.
        /// </summary>
        private void FormatRow1(GridEXRow row, ComparedObject obj)
        {
            // In the centered layout the type name is padded with two trailing spaces.
            if (gexMain.CurrentLayout.Key.Equals("L2"))
                row.Cells["Type"].Text = string.Format("{0}  ", SqlHelper.SqlObjClassFullName(obj.ObjectClass));
            // Equal objects show grayed status and type icons and no action icon.
            if (obj.Equal)
            {
                // Equal rows get the EMPTY action icon and cached grayed copies of their status
                // and type icons, then the text Equal.
                row.Cells["Action"].ImageIndex = (int)ImageHelper.Png16.EMPTY;
                row.Cells["Status"].Image = this.GetGrayedImage(DiffStatusToImageIndex(obj));
                row.Cells["Type"].Image = this.GetGrayedImage((ImageHelper.Png16)GridSource.GetTypeIcon(obj.ObjectClass));
                row.Cells["Status"].Text = "Equal";
            }
            else
            {
                // A non-equal row shows its action icon only while its object is checked, so
                // unchecking clears the icon the next time the row is formatted.
                if (obj.CheckedForSynchronize == true)
                    row.Cells["Action"].ImageIndex = (int)GetActionImage(obj);
                else
                    row.Cells["Action"].ImageIndex = (int)ImageHelper.Png16.EMPTY;
                // The status icon comes from DiffStatusToImageIndex, and the type icon comes from
                // GridSource.GetTypeIcon for the object's class.
                row.Cells["Status"].ImageIndex = (int)DiffStatusToImageIndex(obj);
                row.Cells["Type"].ImageIndex = GridSource.GetTypeIcon(obj.ObjectClass);

                // The Status text tests destination-only first, then Different, then source-only.
                // When none of them holds, the Status text is not set here.
                if (obj.InDestinationOnly == true)
                {
                	row.Cells["Status"].Text = "Added";
                    // Under FromMasterToTarget, a checked destination-only object is shown in red
                    // in Destination, otherwise in Source. This is the side that FormatRecordRow
                    // leaves unhatched.
                    if (obj.CheckedForSynchronize == true)
                    {
                        if (obj.CurrentProject.ComparisonDirection == ComparisonDirection.FromMasterToTarget)
                            row.Cells["Destination"].FormatStyle = m_objStyleWillBeDroped;
                        else
                            row.Cells["Source"].FormatStyle = m_objStyleWillBeDroped;
                    }
                    else
                            row.Cells["Destination"].FormatStyle = null;
                }            
                else if (obj.Different)
                    row.Cells["Status"].Text = "Different";
                else if (obj.InSourceOnly == true)
                    row.Cells["Status"].Text = "Missing";
            }
        }

        /// <summary>
        /// Writes group-row captions according to the grouping column. Status groups get a counted
        /// sentence, an icon and a check state, while Type groups get a count, the type name and
        /// the type icon. Groups on any other column are left unchanged.
        /// </summary>
        private void FormatGroupRow(GridEXRow row)
        {
            // The Key of the group's column decides which captioning applies.
            string groupKey = row.Group.Column.Key;
            switch (groupKey)
            {
                case "Status":
                    // Difference groups start indeterminate. The group of equal objects is always
                    // shown unchecked.
                    row.CheckState = RowCheckState.Indeterminate;
                    // The group value is the ordered status number held in the Status column,
                    // mapped back to its DiffCodes value.
                    switch (CatalogObject.GetDIFF_CODESByOrderedStatus((int)row.GroupValue))
                    {
                        case DiffCodes.Equal:
                            // Singular and plural are chosen by child count. For example, 1 gives
                            // "1 object is equal" and 3 gives "3 objects are equal".
                            row.GroupCaption = string.Format("{0} object{1} {2} equal", 
                                row.Children, row.Children > 1 ? "s" : "", row.Children > 1 ? "are" : "is");
                            row.CheckState = RowCheckState.UnChecked;
                            row.GroupImageIndex = (int)ImageHelper.Png16.DIFF_EQUAL;
                            break;
                        case DiffCodes.InMasterOnly:
                            // A count of 1 gives "1 object that exists in ... only", and a count
                            // of 2 gives "2 objects that exist in ... only".
                            row.GroupCaption = string.Format("{0} object{1} that exist{2} in {3} only", 
                                row.Children, row.Children > 1 ? "s" : "", row.Children > 1 ? "" : "s", this.dataSource1);
                            // The green user icon goes to the side the comparison direction treats
                            // as the master side.
                            row.GroupImageIndex = Commons.Cp.ComparisonDirection == ComparisonDirection.FromMasterToTarget ? (int)ImageHelper.Png16.USER_GREEN : (int)ImageHelper.Png16.USER;
                            break;
                        case DiffCodes.InTargetOnly:
                            // Uses the same wording as the master-only case but names the second
                            // data source.
                            row.GroupCaption = string.Format("{0} object{1} that exist{2} in {3} only", 
                                row.Children, row.Children > 1 ? "s" : "", row.Children > 1 ? "" : "s", this.dataSource2);
                            // The icon choice mirrors the master-only case.
                            row.GroupImageIndex = Commons.Cp.ComparisonDirection == ComparisonDirection.FromMasterToTarget ? (int)ImageHelper.Png16.USER : (int)ImageHelper.Png16.USER_GREEN;
                            break;
                        case DiffCodes.NotEqual:
                            // The count wording matches the equal case. For example, 2 gives "2
                            // objects are different".
                            row.GroupCaption = string.Format("{0} object{1} {2} different", 
                                row.Children, row.Children > 1 ? "s" : "", row.Children > 1 ? "are" : "is");
                            row.GroupImageIndex = (int)ImageHelper.Png16.DIFF_NO_EQUAL;
                            break;
                    }
                    break;
                case "Type":
                    // The prefix is emptied, so the caption is only the count, the type name and
                    // "(s)".
                    row.Group.GroupPrefix = string.Empty;
                    // GroupValue holds the ordered type number from the Type column, which is
                    // mapped back to its SqlObjClass.
                    SqlObjClass type = CatalogObject.GetTypeByOrderedType((int)row.GroupValue);
                    row.GroupCaption = string.Format("{0} {1}(s)", row.Children, SqlHelper.SqlObjClassFullName(type));
                    row.GroupImageIndex = GridSource.GetTypeIcon(type);
                    break;
            }
        }

        /// <summary>
        /// The first flag that is true decides the icon. CHECK is returned only when none of the
        /// four flags is set.
        /// </summary>
        private static ImageHelper.Png16 DiffStatusToImageIndex(ComparedObject co)
        {
            if (co.Equal)
                return ImageHelper.Png16.DIFF_EQUAL;

            if (co.Different)
                return ImageHelper.Png16.DIFF_NO_EQUAL;

            if (co.InSourceOnly)
                return ImageHelper.Png16.QUESTION;

            if (co.InDestinationOnly)
                return ImageHelper.Png16.PLUS_GREEN;

            return ImageHelper.Png16.CHECK;
        }

        /// <summary>
        /// The icon follows the planned action: RUN for create, DELETE for drop, CHECK for update,
        /// and EMPTY when there is nothing to do.
        /// </summary>
        private static ImageHelper.Png16 GetActionImage(ComparedObject co)
        {
            if (co.InMasterOnly)
                return ImageHelper.Png16.RUN;
            if (co.InTargetOnly)
                return ImageHelper.Png16.DELETE;
            if (co.Different)
                return ImageHelper.Png16.CHECK;
            return ImageHelper.Png16.EMPTY;
        }

        /// <summary>
        /// Grayed copies are built once per image index and kept for the life of the control. This
        /// returns null when ImageHelper has no image for the index.
        /// </summary>
        private Image GetGrayedImage(ImageHelper.Png16 index)
        {
            Image img;
            if (!this.grayedImages.TryGetValue((ImageHelper.Png16)index, out img))
            {
                Image source = ImageHelper.Instance[index];
                if (source != null)
                {
                    // The grayed copy is drawn into a new bitmap the same size as the source.
                    // ControlPaint.DrawImageDisabled renders the disabled look over a transparent
                    // background.
                    img = new Bitmap(source.Width, source.Height);
                    using (Graphics g = Graphics.FromImage(img))
                    {
                        ControlPaint.DrawImageDisabled(g, source, 0, 0, Color.Transparent);
                    }
                    // Only images that were built are cached, so a missing image is looked up
                    // again on every call.
                    this.grayedImages.Add(index, img);
                }
            }
            return img;
        }

        /// <summary>
        /// Equal objects get no checkbox, and neither do system objects other than functions,
        /// procedures and tables. Both the cell drawing and the editing handler use this test, so
        /// the box is neither painted nor editable.
        /// </summary>
        private bool HideCheck(CatalogObject co)
        {
            return co.Equal ||
                (co.IsSystemObject && 
                    (co.ObjectClass != SqlObjClass.Function) && 
                    (co.ObjectClass != SqlObjClass.Procedure) &&
                    (co.ObjectClass != SqlObjClass.Table));
        }

        /// <summary>
        /// Paints the blanked selector cells and the hatched absent-side cells itself. Every other
        /// area is left for the grid to draw.
        /// </summary>
        private void gexMain_DrawGridArea(object sender, DrawGridAreaEventArgs e)
        {
            // For record rows, the selector cell is left blank for objects that cannot be checked.
            if (e.Row.RowType == RowType.Record)
            {
                // Only cells of the selector column are blanked. The hatch test below applies to
                // every owner-drawn area of a record row.
                if (e.GridArea == OwnerDrawnArea.Cell)
                    if (e.Column.ActAsSelector)
                    {
                        // A row whose DataRow is not a CatalogObject keeps its normal selector.
                        CatalogObject co = e.Row.DataRow as CatalogObject;
                        if (co != null && HideCheck(co))
                        {
                            e.PaintBackground();
                            e.Handled = true;
                        }
                    }

                GridEXCell cell = e.Row.Cells[e.Column];
                // The style is compared by reference. The shared m_objStyleIdenticalNULL instance
                // marks the side where the object is absent, and that cell gets a hatched
                // background in place of its normal painting.
                if (cell.FormatStyle == m_objStyleIdenticalNULL)
                    using (Brush brush = new HatchBrush(HatchStyle.LightDownwardDiagonal, Color.LightGray, Color.Transparent))
                    {
                        e.PaintBackground();
                        e.Graphics.FillRectangle(brush, e.Bounds);
                        e.Handled = true;
                    }
            }
        }

        private void gexMain_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            if (e.Column.ActAsSelector)
            {
                // UpdateData commits the pending edit first, so IsChecked already holds the new
                // value when it is copied to the object.
                gexMain.UpdateData();
                GridEXRow gr = gexMain.GetRow();
                if (gr != null && gr.RowType == RowType.Record)
                {
                    ComparedObject co = (ComparedObject)gr.DataRow;
                    co.CheckedForSynchronize = gr.IsChecked;
                    CellValueChanged();
                    // Formatting the row again updates the Action text and icon for the new check
                    // state.
                    gr.Format();
                }
            }
        }

        private void gexMain_RowCheckStateChanged(object sender, RowCheckStateChangeEventArgs e)
        {
            GridEXRow gr = e.Row;
            if (e.ChangeType != CheckStateChangeType.NoChange)
            {
                if (gr == null)
                {
                    // A null row means the header selector was clicked. The new state is checked
                    // only when the old state was unchecked, so an indeterminate or checked header
                    // unchecks every object.
                    bool check = e.OldCheckState != RowCheckState.Indeterminate && e.OldCheckState != RowCheckState.Checked;
                    GridControl.CheckAll(check);
                    // Row formatting and the objects' flags follow the new state for every row.
                    UpdateSelected(gexMain.GetRows(), check ? RowCheckState.Checked : RowCheckState.UnChecked);
                }
                else if (gr.RowType == RowType.Record)
                {
                    // A click on a record updates only that record's object and row.
                    UpdateSelected(gr, e.CheckState);
                }
                else if (gr.RowType == RowType.GroupHeader)
                    UpdateSelected(gr.GetChildRecords(), e.CheckState);
                // One notice is raised per check change, however many rows the change touched.
                CellValueChanged();
            }
        }

        /// <summary>
        /// Group rows are walked down to their records, so nested groups are covered.
        /// </summary>
        private static void UpdateSelected(GridEXRow[] coll, RowCheckState state)
        {
            foreach (GridEXRow record in coll)
                if (record.RowType == RowType.Record)
                    UpdateSelected(record, state);
                else
                    UpdateSelected(record.GetChildRows(), state);
        }

        private static void UpdateSelected(GridEXRow row, RowCheckState state)
        {
            // The cast throws when the row's DataRow is not a ComparedObject.
            ComparedObject co = (ComparedObject)row.DataRow;
            // Equal objects keep their CheckedForSynchronize flag whatever state the row or group
            // is given.
            if (!co.Equal)
                co.CheckedForSynchronize = state == RowCheckState.Checked;
            // Rows that are not visible, such as those in collapsed groups, are not formatted
            // here. The FormattingRow handler formats them when they are shown.
            if (row.IsVisible)
                row.Format();
        }

        /// <summary>
        /// Wired in InitializeComponent but empty, so no check change is cancelled here. Editing of
        /// hidden checkboxes is blocked in gexMain_EditingCell instead.
        /// </summary>
        private void gexMain_RowCheckStateChanging(object sender, RowCheckStateChangingEventArgs e)
        {
        }

        /// <summary>
        /// Cancels editing of the current record's selector cell when HideCheck is true, so those
        /// rows cannot be checked by clicking the cell.
        /// </summary>
        private void gexMain_EditingCell(object sender, EditingCellEventArgs e)
        {
            if (e.Column.ActAsSelector)
            {
                GridEXRow gr = gexMain.GetRow();
                if (gr != null && gr.RowType == RowType.Record)
                {
                    CatalogObject co = gr.DataRow as CatalogObject;
                    if (co != null)
                        e.Cancel = HideCheck(co);
                }
            }
        }

        /// <summary>
        /// The same list instance for the life of the control. Fill and Clear change its contents,
        /// not the reference.
        /// </summary>
        public BindingList<CatalogObject> ArrayStructs
        {
            get
            {
                return this.alStructs;
            }
        }

        internal int Count
        {
            get
            {
                // Only record rows are counted, not group header rows.
                return this.gexMain.RecordCount;
            }
        }

        internal int CountChecked
        {
            get
            {
                int count = 0;
                foreach (CatalogObject catalogObject in this.ArrayStructs)
                {
                    // The count runs over the whole bound list rather than the grid rows. It
                    // includes only objects that were compared, are checked and match the filter.
                    if ((catalogObject.Compared && catalogObject.CheckedForSynchronize) && catalogObject.FilterMatched)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        internal void Fill(CoreProject cp)
        {
            // The grid is detached before the list is cleared and refilled, then rebound,
            // refetched and given its check states. The data source names are set before
            // OnViewModeChanged, because the header tooltips use them.
            this.gexMain.DataSource = null;
            this.alStructs.Clear();
            // Objects are gathered from every collection in the catalog, keeping only compared
            // objects that pass their own collection's filter.
            foreach (IStructureCollection collection in cp.Catalog.CollectionsByObjectClass.Values)
            {
                foreach (CatalogObject catalogObject in collection.AsICollection)
                {
                    if (catalogObject.Compared && collection.CheckFilter(catalogObject))
                        this.alStructs.Add(catalogObject);
                }
            }
            this.gexMain.DataSource = this.ArrayStructs;
            this.gexMain.Refetch();
            this.UpdateChecked();
            this.dataSource1 = GetDatasourceName(cp.Database1);
            this.dataSource2 = GetDatasourceName(cp.Database2);
            this.OnViewModeChanged();
            // The header selector is hidden when every catalog object is equal. For example, Count
            // 10 with CountEqual 10 shows no selector.
            this.gexMain.RootTable.Columns["Checked"].UseHeaderSelector = !(cp.Catalog.Count == cp.Catalog.CountEqual);
        }

        /// <summary>
        /// Empties the list and unbinds the grid. The data source names, tooltips and grouping keep
        /// their current values.
        /// </summary>
        internal void Clear()
        {
            this.alStructs.Clear();
            this.gexMain.DataSource = null;
        }

        /// <summary>
        /// Any data source type not listed here gives an empty label.
        /// </summary>
        private static string GetDatasourceName(DatabaseMetadataCatalog catalog)
        {
            string label = string.Empty;
            switch (catalog.DatabaseInfo.DiffSourceType)
            {
                case DiffDataSourceType.Backup:
                    label = catalog.DatabaseInfo.DatasourceDisplayName;
                    break;

                case DiffDataSourceType.Database:
                    // For a database source, the label is the server name and the database name
                    // joined by a dot. For example, server S1 and database Db give "S1.Db".
                    label = catalog.DatabaseInfo.ServerName + "." + catalog.DatabaseInfo.DatabaseName;
                    break;

                case DiffDataSourceType.Snapshot:
                    label = catalog.DatabaseInfo.SnapshotFilename;
                    break;

                // Source-control and script-folder sources both show their local script path.
                case DiffDataSourceType.SourceControl:
                    label = catalog.DatabaseInfo.LocalScriptPath;
                    break;

                case DiffDataSourceType.ScriptFolder:
                    label = catalog.DatabaseInfo.LocalScriptPath;
                    break;
            }
            return label;
        }

        /// <summary>
        /// Dispatches by command Key, so a context-menu entry and the manager command with the same
        /// Key run the same case. Keys not listed here do nothing.
        /// </summary>
        private void CommandManager_CommandClick(object sender, CommandEventArgs e)
        {
            switch (e.Command.Key)
            {
                case "Refresh":
                    if (this.OnRefresh != null)
                        OnRefresh();
                    break;
                case "Synchronize":
                    if (this.OnSynchronize != null)
                        OnSynchronize();
                    break;
                case "Edit":
                    if (this.OnProjectEdit != null)
                        OnProjectEdit();
                    break;
                case "DifferenceViewer":
                    ShowDifferenceViewer();
                    break;
                case "CheckSelected":
                    CheckSelectedRows();
                    break;
                case "UnCheckSelected":
                    UncheckSelectedRows();
                    break;
                case "CheckAll":
                    CheckAllObjects(true);
                    // CheckAllObjects suppresses the per-row notifications, so a single
                    // notification is raised here.
                    this.CellValueChanged();
                    break;
                case "UnCheckAll":
                    CheckAllObjects(false);
                    this.CellValueChanged();
                    break;
                case "SourceObject":
                    if (OnShowScriptSource != null)
                    {
                        // Only the current record row's CatalogObject is passed on, and only when
                        // a handler is attached.
                        GridEXRow gr = gexMain.GetRow();
                        if (gr != null && gr.RowType == RowType.Record && gr.DataRow != null)
                        {
                            if (gr.DataRow is CatalogObject)
                            {
                                CatalogObject cm = (CatalogObject)gr.DataRow;
                                if (cm != null)
                                    OnShowScriptSource(cm);
                            }
                        }
                    }
                    break;
                case "DestinationObject":
                    if (OnShowScriptDestination != null)
                    {
                        GridEXRow gr = gexMain.GetRow();
                        if (gr != null && gr.RowType == RowType.Record && gr.DataRow != null)
                        {
                            if (gr.DataRow is CatalogObject)
                            {
                                CatalogObject cm = (CatalogObject)gr.DataRow;
                                if (cm != null)
                                    OnShowScriptDestination(cm);
                            }
                        }
                    }
                    break;
                case "SelectAll":
                    GridControl.SelectAll();
                    break;
                // The three group commands go through the unforced GroupBy, so choosing the active
                // grouping again does not rebuild the groups.
                case "cmdGroupByDifferenceType":
                    GroupBy(GroupView.ByDifferenceType);
                    break;
                case "cmdGroupByObjectType":
                    GroupBy(GroupView.ByObjectType);
                    break;
                case "cmdGroupNoGrouping":
                    GroupBy(GroupView.NoGrouping);
                    break;
                case "EditFilter":
                    // Here the current row is read before the handler check, but the event is
                    // still raised only when a handler is attached.
                    GridEXRow row = gexMain.GetRow();
                    if (row != null && row.RowType == RowType.Record && row.DataRow != null)
                    {
                        CatalogObject co = row.DataRow as CatalogObject;
                        if (co != null)
                        {
                            if (OnEditFilter != null)
                                OnEditFilter(co);
                        }
                    }
                    break;
                // Expand and Collapse act only while some grouping is active.
                case "ExpandGroups":
                    Expand();
                    break;
                case "CollapseGroups":
                    Collapse();
                    break;
            }

        }

        private void Expand()
        {
            // The check state of the context menu's no-grouping entry is taken as the current
            // grouping.
            if (cmdGroupNoGrouping1.IsChecked)
            {
                MetroMessage.Info(GuiStrings.SelectGroupingInfo);
            }
            else
            {
                GridControl.ExpandAll();
            }
        }

        /// <summary>
        /// Uses the same guard as Expand: with no grouping selected, only an info message is shown.
        /// </summary>
        private void Collapse()
        {
            if (cmdGroupNoGrouping1.IsChecked)
            {
                MetroMessage.Info(GuiStrings.SelectGroupingInfo);
            }
            else
            {
                GridControl.CollapseAll();
            }
        }

        /// <summary>
        /// The helper checks the selected rows, and then a single change notice follows.
        /// </summary>
        public void CheckSelectedRows()
        {
            this.GridControl.CheckSelected(true);
            this.CellValueChanged();
        }

        public void UncheckSelectedRows()
        {
            this.GridControl.CheckSelected(false);
            this.CellValueChanged();
        }

        internal CatalogObject CurrentCatalogObjectInTheGrid
        {
            get
            {
                GridEXRow gr = gexMain.GetRow();
                if (gr == null || gr.RowType != RowType.Record)
                    return null;

                CatalogObject co = gr.DataRow as CatalogObject;
                // An object that does not match the filter counts as no current object, which
                // hides the object commands in the context menu.
                if (co != null && !co.FilterMatched)
                    return null;
                return co;
            }
        }

        /// <summary>
        /// The object commands are shown only when there is a current record whose object matches
        /// the filter. company holds that object, or null.
        /// </summary>
        private void uiContextMenu_Popup(object sender, EventArgs e)
        {
            var company = CurrentCatalogObjectInTheGrid;
            var comparedObject = company != null;
            // The external viewer also requires the ShowExternalViewerInContextMenu option.
            DifferenceViewer.IsVisible = comparedObject && GuiOptions.Instance.ShowExternalViewerInContextMenu;
            SourceObject.IsVisible = comparedObject;
            DestinationObject.IsVisible = comparedObject;
            EditFilter.IsVisible = comparedObject;
            // Assemblies get their own filter caption. Every other class gets the generic caption
            // with the class name filled in.
            if (company != null)
                if (company.ObjectClass == SqlObjClass.Assembly)
                    EditFilter.Text = GuiStrings.EditFilterForAssemblies;
                else
                    EditFilter.Text = string.Format(GuiStrings.EditFilterFor, SqlHelper.SqlObjClassFullName(company.ObjectClass));

            // The source script is enabled only for objects present in the master, and the
            // destination script only for objects present in the target.
            var inMaster = comparedObject ? company.InMaster : false;
            // company is read only when an object exists, so no member is read through null.
            var inTarget = comparedObject ? company.InTarget : false;
            SourceObject.IsEnabled = (comparedObject) && inMaster;
            DestinationObject.IsEnabled = (comparedObject) && inTarget;
        }

        private void gexMain_CurrentCellChanged(object sender, EventArgs e)
        {
            if (this.OnCurrentCellChanged != null)
                this.OnCurrentCellChanged(sender, e);
            // The whole grid is repainted on every change of the current cell.
            this.gexMain.Refresh();
        }

        private void CellValueChanged()
        {
            // While m_ignoreCellValueChanged is true, no change notification is raised.
            if (!this.m_ignoreCellValueChanged && this.OnCellValueChanged != null)
                this.OnCellValueChanged();
        }

        /// <summary>
        /// The grouping applied by the last GroupBy call that rebuilt the groups.
        /// </summary>
        internal GroupView CurrentGroupView
        {
            get
            {
                return this.currentGroupView;
            }
        }

        /// <summary>
        /// The groupings offered by the context menu. Each one maps to one cmdGroup entry in
        /// GroupBy.
        /// </summary>
        internal enum GroupView
        {
            ByDifferenceType,
            ByObjectType,
            NoGrouping
        }

        /// <summary>
        /// The layout choice for SetView: LeftAligned shows layout L1 and Centered shows L2.
        /// </summary>
        public enum ViewMode
        {
            LeftAligned,
            Centered
        }

        /// <summary>
        /// Regroups only when the chosen grouping is not already checked.
        /// </summary>
        internal void GroupBy(GroupView newGroupView)
        {
            GroupBy(newGroupView, false);
        }

        private void GroupBy(GroupView newGroupView, bool forceGrouping)
        {
            // The context-menu entry for the requested grouping. Its check state tells whether
            // that grouping is already active.
            UICommand cmd = null;
            switch (newGroupView)
            {
                case GroupView.ByDifferenceType:
                    cmd = cmdGroupByDifferenceType1;
                    break;
                case GroupView.ByObjectType:
                    cmd = cmdGroupByObjectType1;
                    break;
                default:
                    cmd = cmdGroupNoGrouping1;
                    break;
            }
            // Choosing the grouping that is already checked leaves the groups untouched and only
            // keeps its command checked. forceGrouping rebuilds the groups anyway.
            // OnGroupingChanged fires in every case.
            if (!cmd.IsChecked || forceGrouping)
            {
                // Exactly one of the three entries ends up checked.
                cmdGroupByDifferenceType1.IsChecked = (newGroupView == GroupView.ByDifferenceType);
                cmdGroupByObjectType1.IsChecked = (newGroupView == GroupView.ByObjectType);
                cmdGroupNoGrouping1.IsChecked = (newGroupView == GroupView.NoGrouping);
                currentGroupView = newGroupView;

                // Sort keys are cleared along with the groups, so no sort survives a regrouping.
                // NoGrouping adds nothing back and leaves a flat list.
                gexMain.RootTable.Groups.Clear();
                gexMain.RootTable.CustomGroups.Clear();
                gexMain.RootTable.SortKeys.Clear();

                switch (newGroupView)
                {
                    case GroupView.ByDifferenceType:
                        // Grouping by Status makes the group value the ordered status number,
                        // which FormatGroupRow turns into a caption and an icon.
                        GridEXGroup group = new GridEXGroup(gexMain.RootTable.Columns["Status"]);
                        gexMain.RootTable.Groups.Add(group);
                        break;
                    case GroupView.ByObjectType:
                        // Grouping by Type. FormatGroupRow captions these groups with the count
                        // and the type name.
                        group = new GridEXGroup(gexMain.RootTable.Columns["Type"]);
                        gexMain.RootTable.Groups.Add(group);
                        break;
                }
            }
            else
                cmd.IsChecked = true;
            if (OnGroupingChanged != null)
                OnGroupingChanged();
        }

        /// <summary>
        /// This acts only on the current record row, and does nothing when no handler is attached.
        /// </summary>
        private void ShowDifferenceViewer()
        {
            if (OnViewDifferences != null)
            {
                GridEXRow gr = gexMain.GetRow();
                if (gr != null && gr.RowType == RowType.Record && gr.DataRow != null)
                {
                    CatalogObject co = gr.DataRow as CatalogObject;
                    if (co != null)
                        OnViewDifferences(co);
                }
            }
        }

        private void gexMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // ShowDifferenceViewer still acts only on a current record row, so a double click away
            // from the header does nothing unless a record is current.
            GridArea htr = gexMain.HitTest(e.X, e.Y);
            // A double click on a column header does not open the difference viewer.
            if (htr == GridArea.ColumnHeader)
                return;
            ShowDifferenceViewer();
        }

        /// <summary>
        /// When disposing, the designer component container is disposed before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
