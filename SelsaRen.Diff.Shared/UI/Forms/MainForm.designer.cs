namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// MainForm class
    /// </summary>
    public partial class MainForm:DevExpress.XtraBars.Ribbon.RibbonForm
	{
        #region Private methods
        /// <summary>
        /// Method for initialize component
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem11 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem12 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem13 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip14 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem14 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem15 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip16 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem16 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip17 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem17 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip18 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem18 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip19 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem19 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip20 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem20 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip21 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem21 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip22 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem22 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip23 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem23 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip24 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem24 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip25 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem25 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip26 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem26 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip27 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem27 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip28 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem28 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip29 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem29 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip30 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem30 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip31 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem31 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip32 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem32 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip33 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem33 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip34 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem34 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            DevExpress.Utils.SuperToolTip superToolTip35 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem35 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip36 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem36 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip37 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem37 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip38 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem38 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip39 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem39 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip40 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem40 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip41 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem41 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip42 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem42 = new DevExpress.Utils.ToolTipItem();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.bbiNew = new DevExpress.XtraBars.BarButtonItem();
            this.pmNew = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bbiNewSSIS = new DevExpress.XtraBars.BarButtonItem();
            this.bbiOpen = new DevExpress.XtraBars.BarButtonItem();
            this.bbiEdit = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSave = new DevExpress.XtraBars.BarButtonItem();
            this.pmSave = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bbiSaveAs = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSaveAsBatch = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSync = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExport = new DevExpress.XtraBars.BarButtonItem();
            this.pmExport = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bbiHtmlSimpleReport = new DevExpress.XtraBars.BarButtonItem();
            this.bbiHtmlReport = new DevExpress.XtraBars.BarButtonItem();
            this.bbiHtmlSchemaReport = new DevExpress.XtraBars.BarButtonItem();
            this.pmExportToSchema = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bbiSchemaReportSourceObjects = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSchemaReportDestinationObjects = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExcelReport = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDatabaseExport = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExportSQL = new DevExpress.XtraBars.BarButtonItem();
            this.bbiXmlReport = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExportDatasource = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExportDifferentialSnapshot = new DevExpress.XtraBars.BarButtonItem();
            this.bbiComparisonSummary = new DevExpress.XtraBars.BarButtonItem();
            this.bbiRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSelectAll = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCheckUncheck = new DevExpress.XtraBars.BarSubItem();
            this.bbiCheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.bbiUncheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCheckSelected = new DevExpress.XtraBars.BarButtonItem();
            this.bbiUncheckSelected = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCheckDifferent = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCheckAdditional = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCheckMissing = new DevExpress.XtraBars.BarButtonItem();
            this.bbiUncheckDifferent = new DevExpress.XtraBars.BarButtonItem();
            this.bbiUncheckAdditional = new DevExpress.XtraBars.BarButtonItem();
            this.bbiUncheckMissing = new DevExpress.XtraBars.BarButtonItem();
            this.bbiOptions = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDataCompare = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExpand = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCollapse = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSortBy = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAutosize = new DevExpress.XtraBars.BarButtonItem();
            this.bbiFitToScreen = new DevExpress.XtraBars.BarButtonItem();
            this.bbiScriptDifferenceView = new DevExpress.XtraBars.BarCheckItem();
            this.bbiDiffsByType = new DevExpress.XtraBars.BarCheckItem();
            this.bbiDiffFilter = new DevExpress.XtraBars.BarCheckItem();
            this.bbiObjectFilter = new DevExpress.XtraBars.BarCheckItem();
            this.bsiServer1 = new DevExpress.XtraBars.BarStaticItem();
            this.bsiDatabase1 = new DevExpress.XtraBars.BarStaticItem();
            this.bsiDirection = new DevExpress.XtraBars.BarStaticItem();
            this.bsiDatabase2 = new DevExpress.XtraBars.BarStaticItem();
            this.bsiServer2 = new DevExpress.XtraBars.BarStaticItem();
            this.bsiChecked = new DevExpress.XtraBars.BarStaticItem();
            this.bsiExcluded = new DevExpress.XtraBars.BarStaticItem();
            this.bbiGroupByDiff = new DevExpress.XtraBars.BarCheckItem();
            this.bbiGroupByObject = new DevExpress.XtraBars.BarCheckItem();
            this.bbiNoGrouping = new DevExpress.XtraBars.BarCheckItem();
            this.bbiLeftAligned = new DevExpress.XtraBars.BarCheckItem();
            this.bbiCentered = new DevExpress.XtraBars.BarCheckItem();
            this.bbiObjectFilterSSIS = new DevExpress.XtraBars.BarCheckItem();
            this.bbiScriptDifferenceViewSSIS = new DevExpress.XtraBars.BarCheckItem();
            this.bbiFind = new DevExpress.XtraBars.BarCheckItem();
            this.rpHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgProjects = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgActions = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgResults = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgTools = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpView = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgLayouts = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgGrouping = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgColumns = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgPanels = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonStatusBar1 = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.pmCheckUncheck = new DevExpress.XtraBars.PopupMenu(this.components);
            this.ribbonPage2 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.pnlDatabase = new DevExpress.XtraEditors.XtraUserControl();
            this.dpDifferenceFilter = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel4_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dpScriptDifferenceView = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.mergeDiffTool = new SelsaRen.Diff.Shared.UI.Controls.MainGrid.MergeDiffTool();
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dpObjectFilter = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dpDifferencesByType = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.axPackageComparisonResults1 = new SelsaRen.Diff.Shared.UI.Controls.MainGrid.axPackageComparisonResults();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmExportToSchema)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmCheckUncheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            this.pnlDatabase.SuspendLayout();
            this.dpDifferenceFilter.SuspendLayout();
            this.dockPanel4_Container.SuspendLayout();
            this.dpScriptDifferenceView.SuspendLayout();
            this.dockPanel3_Container.SuspendLayout();
            this.panelContainer1.SuspendLayout();
            this.dpObjectFilter.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.dpDifferencesByType.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.Controller = this.barAndDockingController1;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.ribbonControl.SearchEditItem,
            this.bbiNew,
            this.bbiOpen,
            this.bbiEdit,
            this.bbiSave,
            this.bbiSync,
            this.bbiExport,
            this.bbiRefresh,
            this.bbiSelectAll,
            this.bbiCheckUncheck,
            this.bbiOptions,
            this.bbiDataCompare,
            this.bbiSaveAs,
            this.bbiSaveAsBatch,
            this.bbiNewSSIS,
            this.bbiHtmlSimpleReport,
            this.bbiHtmlReport,
            this.bbiHtmlSchemaReport,
            this.bbiXmlReport,
            this.bbiExcelReport,
            this.bbiComparisonSummary,
            this.bbiDatabaseExport,
            this.bbiExportSQL,
            this.bbiExportDatasource,
            this.bbiExportDifferentialSnapshot,
            this.bbiSchemaReportSourceObjects,
            this.bbiSchemaReportDestinationObjects,
            this.bbiCheckAll,
            this.bbiUncheckAll,
            this.bbiCheckSelected,
            this.bbiUncheckSelected,
            this.bbiCheckDifferent,
            this.bbiCheckAdditional,
            this.bbiCheckMissing,
            this.bbiUncheckDifferent,
            this.bbiUncheckAdditional,
            this.bbiUncheckMissing,
            this.bbiExpand,
            this.bbiCollapse,
            this.bbiSortBy,
            this.bbiAutosize,
            this.bbiFitToScreen,
            this.bbiScriptDifferenceView,
            this.bbiDiffsByType,
            this.bbiDiffFilter,
            this.bbiObjectFilter,
            this.bsiServer1,
            this.bsiDatabase1,
            this.bsiDirection,
            this.bsiDatabase2,
            this.bsiServer2,
            this.bsiChecked,
            this.bsiExcluded,
            this.bbiGroupByDiff,
            this.bbiGroupByObject,
            this.bbiNoGrouping,
            this.bbiLeftAligned,
            this.bbiCentered,
            this.bbiObjectFilterSSIS,
            this.bbiScriptDifferenceViewSSIS,
            this.bbiFind});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.Margin = new System.Windows.Forms.Padding(2);
            this.ribbonControl.MaxItemId = 58;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpHome,
            this.rpView});
            this.ribbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowPageHeadersInFormCaption = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(1191, 178);
            this.ribbonControl.StatusBar = this.ribbonStatusBar1;
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController1.PropertiesBar.ScaleIcons = false;
            // 
            // bbiNew
            // 
            this.bbiNew.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiNew.Caption = "New";
            this.bbiNew.DropDownControl = this.pmNew;
            this.bbiNew.Id = 1;
            this.bbiNew.Name = "bbiNew";
            this.bbiNew.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem1.Text = "Create a new project";
            superToolTip1.Items.Add(toolTipItem1);
            this.bbiNew.SuperTip = superToolTip1;
            // 
            // pmNew
            // 
            this.pmNew.ItemLinks.Add(this.bbiNewSSIS);
            this.pmNew.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
            this.pmNew.Name = "pmNew";
            this.pmNew.Ribbon = this.ribbonControl;
            // 
            // bbiNewSSIS
            // 
            this.bbiNewSSIS.Caption = "SSIS compare";
            this.bbiNewSSIS.Id = 14;
            this.bbiNewSSIS.Name = "bbiNewSSIS";
            this.bbiNewSSIS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem2.Text = "Create a new SSIS project";
            superToolTip2.Items.Add(toolTipItem2);
            this.bbiNewSSIS.SuperTip = superToolTip2;
            // 
            // bbiOpen
            // 
            this.bbiOpen.Caption = "Open";
            this.bbiOpen.Id = 2;
            this.bbiOpen.Name = "bbiOpen";
            this.bbiOpen.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem3.Text = "Export the comparison summary log";
            superToolTip3.Items.Add(toolTipItem3);
            this.bbiOpen.SuperTip = superToolTip3;
            // 
            // bbiEdit
            // 
            this.bbiEdit.Caption = "Edit";
            this.bbiEdit.Id = 3;
            this.bbiEdit.Name = "bbiEdit";
            this.bbiEdit.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem4.Text = "Edit current project settings";
            superToolTip4.Items.Add(toolTipItem4);
            this.bbiEdit.SuperTip = superToolTip4;
            // 
            // bbiSave
            // 
            this.bbiSave.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiSave.Caption = "Save";
            this.bbiSave.DropDownControl = this.pmSave;
            this.bbiSave.Id = 4;
            this.bbiSave.Name = "bbiSave";
            this.bbiSave.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem5.Text = "Save current project";
            superToolTip5.Items.Add(toolTipItem5);
            this.bbiSave.SuperTip = superToolTip5;
            // 
            // pmSave
            // 
            this.pmSave.ItemLinks.Add(this.bbiSaveAs);
            this.pmSave.ItemLinks.Add(this.bbiSaveAsBatch);
            this.pmSave.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
            this.pmSave.Name = "pmSave";
            this.pmSave.Ribbon = this.ribbonControl;
            // 
            // bbiSaveAs
            // 
            this.bbiSaveAs.Caption = "Save as";
            this.bbiSaveAs.Id = 12;
            this.bbiSaveAs.Name = "bbiSaveAs";
            this.bbiSaveAs.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem6.Text = "Save current project with different name";
            superToolTip6.Items.Add(toolTipItem6);
            this.bbiSaveAs.SuperTip = superToolTip6;
            // 
            // bbiSaveAsBatch
            // 
            this.bbiSaveAsBatch.Caption = "Save as automation script";
            this.bbiSaveAsBatch.Id = 13;
            this.bbiSaveAsBatch.Name = "bbiSaveAsBatch";
            this.bbiSaveAsBatch.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem7.Text = global::SelsaRen.Diff.Shared.Properties.GuiStrings.SaveAutomationScriptDesc;
            superToolTip7.Items.Add(toolTipItem7);
            this.bbiSaveAsBatch.SuperTip = superToolTip7;
            // 
            // bbiSync
            // 
            this.bbiSync.Caption = "Synchronize";
            this.bbiSync.Id = 5;
            this.bbiSync.Name = "bbiSync";
            this.bbiSync.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem8.Text = "Run synchronization wizard";
            superToolTip8.Items.Add(toolTipItem8);
            this.bbiSync.SuperTip = superToolTip8;
            // 
            // bbiExport
            // 
            this.bbiExport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiExport.Caption = "Export";
            this.bbiExport.DropDownControl = this.pmExport;
            this.bbiExport.Id = 6;
            this.bbiExport.Name = "bbiExport";
            this.bbiExport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem9.Text = "Export to HTML/Excel report";
            superToolTip9.Items.Add(toolTipItem9);
            this.bbiExport.SuperTip = superToolTip9;
            // 
            // pmExport
            // 
            this.pmExport.ItemLinks.Add(this.bbiHtmlSimpleReport);
            this.pmExport.ItemLinks.Add(this.bbiHtmlReport);
            this.pmExport.ItemLinks.Add(this.bbiHtmlSchemaReport);
            this.pmExport.ItemLinks.Add(this.bbiExcelReport);
            this.pmExport.ItemLinks.Add(this.bbiDatabaseExport, true);
            this.pmExport.ItemLinks.Add(this.bbiExportSQL);
            this.pmExport.ItemLinks.Add(this.bbiXmlReport);
            this.pmExport.ItemLinks.Add(this.bbiExportDatasource, true);
            this.pmExport.ItemLinks.Add(this.bbiExportDifferentialSnapshot);
            this.pmExport.ItemLinks.Add(this.bbiComparisonSummary, true);
            this.pmExport.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
            this.pmExport.Name = "pmExport";
            this.pmExport.Ribbon = this.ribbonControl;
            // 
            // bbiHtmlSimpleReport
            // 
            this.bbiHtmlSimpleReport.Caption = "HTML simple report";
            this.bbiHtmlSimpleReport.Id = 15;
            this.bbiHtmlSimpleReport.Name = "bbiHtmlSimpleReport";
            toolTipItem10.Text = "Export results to HTML simple report";
            superToolTip10.Items.Add(toolTipItem10);
            this.bbiHtmlSimpleReport.SuperTip = superToolTip10;
            // 
            // bbiHtmlReport
            // 
            this.bbiHtmlReport.Caption = "HTML interactive report";
            this.bbiHtmlReport.Id = 16;
            this.bbiHtmlReport.Name = "bbiHtmlReport";
            toolTipItem11.Text = "Export results to HTML report";
            superToolTip11.Items.Add(toolTipItem11);
            this.bbiHtmlReport.SuperTip = superToolTip11;
            // 
            // bbiHtmlSchemaReport
            // 
            this.bbiHtmlSchemaReport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiHtmlSchemaReport.Caption = "HTML schema report";
            this.bbiHtmlSchemaReport.CloseSubMenuOnClick = false;
            this.bbiHtmlSchemaReport.DropDownControl = this.pmExportToSchema;
            this.bbiHtmlSchemaReport.Id = 17;
            this.bbiHtmlSchemaReport.Name = "bbiHtmlSchemaReport";
            this.bbiHtmlSchemaReport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // pmExportToSchema
            // 
            this.pmExportToSchema.ItemLinks.Add(this.bbiSchemaReportSourceObjects);
            this.pmExportToSchema.ItemLinks.Add(this.bbiSchemaReportDestinationObjects);
            this.pmExportToSchema.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
            this.pmExportToSchema.Name = "pmExportToSchema";
            this.pmExportToSchema.Ribbon = this.ribbonControl;
            // 
            // bbiSchemaReportSourceObjects
            // 
            this.bbiSchemaReportSourceObjects.Caption = "Source objects";
            this.bbiSchemaReportSourceObjects.Id = 23;
            this.bbiSchemaReportSourceObjects.Name = "bbiSchemaReportSourceObjects";
            toolTipItem12.Text = "Export source objects to HTML schema report";
            superToolTip12.Items.Add(toolTipItem12);
            this.bbiSchemaReportSourceObjects.SuperTip = superToolTip12;
            // 
            // bbiSchemaReportDestinationObjects
            // 
            this.bbiSchemaReportDestinationObjects.Caption = "Destination objects";
            this.bbiSchemaReportDestinationObjects.Id = 24;
            this.bbiSchemaReportDestinationObjects.Name = "bbiSchemaReportDestinationObjects";
            this.bbiSchemaReportDestinationObjects.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem13.Text = "Export destination objects to HTML schema report";
            superToolTip13.Items.Add(toolTipItem13);
            this.bbiSchemaReportDestinationObjects.SuperTip = superToolTip13;
            // 
            // bbiExcelReport
            // 
            this.bbiExcelReport.Caption = "Excel report";
            this.bbiExcelReport.Id = 19;
            this.bbiExcelReport.Name = "bbiExcelReport";
            toolTipItem14.Text = "Export results to Excel report";
            superToolTip14.Items.Add(toolTipItem14);
            this.bbiExcelReport.SuperTip = superToolTip14;
            // 
            // bbiDatabaseExport
            // 
            this.bbiDatabaseExport.Caption = "Export to a database";
            this.bbiDatabaseExport.Id = 20;
            this.bbiDatabaseExport.Name = "bbiDatabaseExport";
            toolTipItem15.Text = "Export comparison results to database";
            superToolTip15.Items.Add(toolTipItem15);
            this.bbiDatabaseExport.SuperTip = superToolTip15;
            // 
            // bbiExportSQL
            // 
            this.bbiExportSQL.Caption = "Export to a SQL script";
            this.bbiExportSQL.Id = 21;
            this.bbiExportSQL.Name = "bbiExportSQL";
            this.bbiExportSQL.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem16.Text = "Export comparison results as SQL";
            superToolTip16.Items.Add(toolTipItem16);
            this.bbiExportSQL.SuperTip = superToolTip16;
            // 
            // bbiXmlReport
            // 
            this.bbiXmlReport.Caption = "XML schema difference";
            this.bbiXmlReport.Id = 18;
            this.bbiXmlReport.Name = "bbiXmlReport";
            this.bbiXmlReport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem17.Text = "Export schema difference results to XML";
            superToolTip17.Items.Add(toolTipItem17);
            this.bbiXmlReport.SuperTip = superToolTip17;
            // 
            // bbiExportDatasource
            // 
            this.bbiExportDatasource.Caption = "Data source";
            this.bbiExportDatasource.Id = 22;
            this.bbiExportDatasource.Name = "bbiExportDatasource";
            this.bbiExportDatasource.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem18.Text = "Export data source";
            superToolTip18.Items.Add(toolTipItem18);
            this.bbiExportDatasource.SuperTip = superToolTip18;
            // 
            // bbiExportDifferentialSnapshot
            // 
            this.bbiExportDifferentialSnapshot.Caption = "Differential snapshot";
            this.bbiExportDifferentialSnapshot.Id = 23;
            this.bbiExportDifferentialSnapshot.Name = "bbiExportDifferentialSnapshot";
            this.bbiExportDifferentialSnapshot.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem19.Text = "Export differential snapshot";
            superToolTip19.Items.Add(toolTipItem19);
            this.bbiExportDifferentialSnapshot.SuperTip = superToolTip19;
            // 
            // bbiComparisonSummary
            // 
            this.bbiComparisonSummary.Caption = "Comparison summary";
            this.bbiComparisonSummary.Id = 65;
            this.bbiComparisonSummary.Name = "bbiComparisonSummary";
            this.bbiComparisonSummary.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem20.Text = "Export the comparison summary log";
            superToolTip20.Items.Add(toolTipItem20);
            this.bbiComparisonSummary.SuperTip = superToolTip20;
            // 
            // bbiRefresh
            // 
            this.bbiRefresh.Caption = "Refresh";
            this.bbiRefresh.Id = 7;
            this.bbiRefresh.Name = "bbiRefresh";
            this.bbiRefresh.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem21.Text = "Refresh results";
            superToolTip21.Items.Add(toolTipItem21);
            this.bbiRefresh.SuperTip = superToolTip21;
            // 
            // bbiSelectAll
            // 
            this.bbiSelectAll.Caption = "Select all";
            this.bbiSelectAll.Id = 8;
            this.bbiSelectAll.Name = "bbiSelectAll";
            toolTipItem22.Text = "Select all rows in result grid";
            superToolTip22.Items.Add(toolTipItem22);
            this.bbiSelectAll.SuperTip = superToolTip22;
            // 
            // bbiCheckUncheck
            // 
            this.bbiCheckUncheck.Caption = "Check/uncheck";
            this.bbiCheckUncheck.Id = 9;
            this.bbiCheckUncheck.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiCheckAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiUncheckAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiCheckSelected),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiUncheckSelected),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiCheckDifferent),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiCheckAdditional),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiCheckMissing),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiUncheckDifferent),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiUncheckAdditional),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiUncheckMissing)});
            this.bbiCheckUncheck.Name = "bbiCheckUncheck";
            toolTipItem23.Text = "Check/uncheck rows in result grid";
            superToolTip23.Items.Add(toolTipItem23);
            this.bbiCheckUncheck.SuperTip = superToolTip23;
            // 
            // bbiCheckAll
            // 
            this.bbiCheckAll.Caption = "Check all";
            this.bbiCheckAll.Id = 26;
            this.bbiCheckAll.Name = "bbiCheckAll";
            // 
            // bbiUncheckAll
            // 
            this.bbiUncheckAll.Caption = "Uncheck all";
            this.bbiUncheckAll.Id = 27;
            this.bbiUncheckAll.Name = "bbiUncheckAll";
            // 
            // bbiCheckSelected
            // 
            this.bbiCheckSelected.Caption = "Check selected";
            this.bbiCheckSelected.Id = 28;
            this.bbiCheckSelected.Name = "bbiCheckSelected";
            // 
            // bbiUncheckSelected
            // 
            this.bbiUncheckSelected.Caption = "Uncheck selected";
            this.bbiUncheckSelected.Id = 29;
            this.bbiUncheckSelected.Name = "bbiUncheckSelected";
            // 
            // bbiCheckDifferent
            // 
            this.bbiCheckDifferent.Caption = "Check different";
            this.bbiCheckDifferent.Id = 30;
            this.bbiCheckDifferent.Name = "bbiCheckDifferent";
            // 
            // bbiCheckAdditional
            // 
            this.bbiCheckAdditional.Caption = "Check additional";
            this.bbiCheckAdditional.Id = 31;
            this.bbiCheckAdditional.Name = "bbiCheckAdditional";
            // 
            // bbiCheckMissing
            // 
            this.bbiCheckMissing.Caption = "Check missing";
            this.bbiCheckMissing.Id = 32;
            this.bbiCheckMissing.Name = "bbiCheckMissing";
            // 
            // bbiUncheckDifferent
            // 
            this.bbiUncheckDifferent.Caption = "Uncheck different";
            this.bbiUncheckDifferent.Id = 33;
            this.bbiUncheckDifferent.Name = "bbiUncheckDifferent";
            // 
            // bbiUncheckAdditional
            // 
            this.bbiUncheckAdditional.Caption = "Uncheck additional";
            this.bbiUncheckAdditional.Id = 34;
            this.bbiUncheckAdditional.Name = "bbiUncheckAdditional";
            // 
            // bbiUncheckMissing
            // 
            this.bbiUncheckMissing.Caption = "Uncheck missing";
            this.bbiUncheckMissing.Id = 35;
            this.bbiUncheckMissing.Name = "bbiUncheckMissing";
            // 
            // bbiOptions
            // 
            this.bbiOptions.Caption = "Options";
            this.bbiOptions.Id = 10;
            this.bbiOptions.Name = "bbiOptions";
            this.bbiOptions.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem24.Text = "Edit application options";
            superToolTip24.Items.Add(toolTipItem24);
            this.bbiOptions.SuperTip = superToolTip24;
            // 
            // bbiDataCompare
            // 
            this.bbiDataCompare.Caption = "Data compare";
            this.bbiDataCompare.Id = 11;
            this.bbiDataCompare.Name = "bbiDataCompare";
            this.bbiDataCompare.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem25.Text = "Launch SelsaRen Data Diff";
            superToolTip25.Items.Add(toolTipItem25);
            this.bbiDataCompare.SuperTip = superToolTip25;
            // 
            // bbiExpand
            // 
            this.bbiExpand.Caption = "Expand";
            this.bbiExpand.Id = 35;
            this.bbiExpand.Name = "bbiExpand";
            toolTipItem26.Text = "Expand groups in results grid";
            superToolTip26.Items.Add(toolTipItem26);
            this.bbiExpand.SuperTip = superToolTip26;
            this.bbiExpand.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExpand_ItemClick);
            // 
            // bbiCollapse
            // 
            this.bbiCollapse.Caption = "Collapse";
            this.bbiCollapse.Id = 36;
            this.bbiCollapse.Name = "bbiCollapse";
            toolTipItem27.Text = "Collapse groups in results grid";
            superToolTip27.Items.Add(toolTipItem27);
            this.bbiCollapse.SuperTip = superToolTip27;
            this.bbiCollapse.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCollapse_ItemClick);
            // 
            // bbiSortBy
            // 
            this.bbiSortBy.Caption = "Sort by";
            this.bbiSortBy.Id = 37;
            this.bbiSortBy.Name = "bbiSortBy";
            toolTipItem28.Text = "Show multi column sort dialog";
            superToolTip28.Items.Add(toolTipItem28);
            this.bbiSortBy.SuperTip = superToolTip28;
            // 
            // bbiAutosize
            // 
            this.bbiAutosize.Caption = "Auto size";
            this.bbiAutosize.Id = 38;
            this.bbiAutosize.Name = "bbiAutosize";
            toolTipItem29.Text = "Auto size columns in grid";
            superToolTip29.Items.Add(toolTipItem29);
            this.bbiAutosize.SuperTip = superToolTip29;
            // 
            // bbiFitToScreen
            // 
            this.bbiFitToScreen.Caption = "Fit to screen";
            this.bbiFitToScreen.Id = 39;
            this.bbiFitToScreen.Name = "bbiFitToScreen";
            toolTipItem30.Text = "Fit grid columns to screen";
            superToolTip30.Items.Add(toolTipItem30);
            this.bbiFitToScreen.SuperTip = superToolTip30;
            // 
            // bbiScriptDifferenceView
            // 
            this.bbiScriptDifferenceView.BindableChecked = true;
            this.bbiScriptDifferenceView.Caption = "Script difference view";
            this.bbiScriptDifferenceView.Checked = true;
            this.bbiScriptDifferenceView.Id = 40;
            this.bbiScriptDifferenceView.Name = "bbiScriptDifferenceView";
            this.bbiScriptDifferenceView.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiScriptDifferenceView.SmallWithTextWidth = 140;
            toolTipItem31.Text = "Show/hide the Script difference view panel";
            superToolTip31.Items.Add(toolTipItem31);
            this.bbiScriptDifferenceView.SuperTip = superToolTip31;
            // 
            // bbiDiffsByType
            // 
            this.bbiDiffsByType.BindableChecked = true;
            this.bbiDiffsByType.Caption = "Differences by type";
            this.bbiDiffsByType.Checked = true;
            this.bbiDiffsByType.Id = 41;
            this.bbiDiffsByType.Name = "bbiDiffsByType";
            this.bbiDiffsByType.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiDiffsByType.SmallWithTextWidth = 140;
            toolTipItem32.Text = "Show/hide the Difference by type panel";
            superToolTip32.Items.Add(toolTipItem32);
            this.bbiDiffsByType.SuperTip = superToolTip32;
            // 
            // bbiDiffFilter
            // 
            this.bbiDiffFilter.BindableChecked = true;
            this.bbiDiffFilter.Caption = "Difference filter";
            this.bbiDiffFilter.Checked = true;
            this.bbiDiffFilter.Id = 42;
            this.bbiDiffFilter.Name = "bbiDiffFilter";
            this.bbiDiffFilter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.bbiDiffFilter.SmallWithTextWidth = 140;
            toolTipItem33.Text = "Show/hide the Difference filter panel";
            superToolTip33.Items.Add(toolTipItem33);
            this.bbiDiffFilter.SuperTip = superToolTip33;
            // 
            // bbiObjectFilter
            // 
            this.bbiObjectFilter.BindableChecked = true;
            this.bbiObjectFilter.Caption = "Object filter";
            this.bbiObjectFilter.Checked = true;
            this.bbiObjectFilter.Id = 43;
            this.bbiObjectFilter.Name = "bbiObjectFilter";
            this.bbiObjectFilter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem34.Text = "Show/hide the Object filter panel";
            superToolTip34.Items.Add(toolTipItem34);
            this.bbiObjectFilter.SuperTip = superToolTip34;
            // 
            // bsiServer1
            // 
            this.bsiServer1.Caption = "Server";
            this.bsiServer1.Id = 44;
            this.bsiServer1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bsiServer1.ImageOptions.Image")));
            this.bsiServer1.Name = "bsiServer1";
            this.bsiServer1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // bsiDatabase1
            // 
            this.bsiDatabase1.Caption = "Database";
            this.bsiDatabase1.Id = 45;
            this.bsiDatabase1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bsiDatabase1.ImageOptions.Image")));
            this.bsiDatabase1.Name = "bsiDatabase1";
            this.bsiDatabase1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // bsiDirection
            // 
            this.bsiDirection.Id = 46;
            this.bsiDirection.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bsiDirection.ImageOptions.Image")));
            this.bsiDirection.Name = "bsiDirection";
            this.bsiDirection.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // bsiDatabase2
            // 
            this.bsiDatabase2.Caption = "Database";
            this.bsiDatabase2.Id = 47;
            this.bsiDatabase2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bsiDatabase2.ImageOptions.Image")));
            this.bsiDatabase2.Name = "bsiDatabase2";
            this.bsiDatabase2.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // bsiServer2
            // 
            this.bsiServer2.Caption = "Server";
            this.bsiServer2.Id = 48;
            this.bsiServer2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bsiServer2.ImageOptions.Image")));
            this.bsiServer2.Name = "bsiServer2";
            this.bsiServer2.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // bsiChecked
            // 
            this.bsiChecked.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.bsiChecked.Caption = "Checked";
            this.bsiChecked.Id = 49;
            this.bsiChecked.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bsiChecked.ImageOptions.Image")));
            this.bsiChecked.Name = "bsiChecked";
            this.bsiChecked.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // bsiExcluded
            // 
            this.bsiExcluded.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.bsiExcluded.Caption = "Excluded";
            this.bsiExcluded.Id = 50;
            this.bsiExcluded.Name = "bsiExcluded";
            // 
            // bbiGroupByDiff
            // 
            this.bbiGroupByDiff.BindableChecked = true;
            this.bbiGroupByDiff.Caption = "Group by difference type";
            this.bbiGroupByDiff.Checked = true;
            this.bbiGroupByDiff.GroupIndex = 1;
            this.bbiGroupByDiff.Id = 51;
            this.bbiGroupByDiff.Name = "bbiGroupByDiff";
            this.bbiGroupByDiff.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem35.Text = "Group results grid by difference type";
            superToolTip35.Items.Add(toolTipItem35);
            this.bbiGroupByDiff.SuperTip = superToolTip35;
            this.bbiGroupByDiff.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiGroupByDiff_CheckedChanged);
            // 
            // bbiGroupByObject
            // 
            this.bbiGroupByObject.Caption = "Group by object type";
            this.bbiGroupByObject.GroupIndex = 1;
            this.bbiGroupByObject.Id = 52;
            this.bbiGroupByObject.Name = "bbiGroupByObject";
            this.bbiGroupByObject.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem36.Text = "Group results grid by object type";
            superToolTip36.Items.Add(toolTipItem36);
            this.bbiGroupByObject.SuperTip = superToolTip36;
            this.bbiGroupByObject.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiGroupByDiff_CheckedChanged);
            // 
            // bbiNoGrouping
            // 
            this.bbiNoGrouping.Caption = "No grouping";
            this.bbiNoGrouping.GroupIndex = 1;
            this.bbiNoGrouping.Id = 53;
            this.bbiNoGrouping.Name = "bbiNoGrouping";
            this.bbiNoGrouping.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem37.Text = "No grouping in results grid";
            superToolTip37.Items.Add(toolTipItem37);
            this.bbiNoGrouping.SuperTip = superToolTip37;
            this.bbiNoGrouping.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiGroupByDiff_CheckedChanged);
            // 
            // bbiLeftAligned
            // 
            this.bbiLeftAligned.Caption = "Left aligned";
            this.bbiLeftAligned.GroupIndex = 2;
            this.bbiLeftAligned.Id = 54;
            this.bbiLeftAligned.Name = "bbiLeftAligned";
            this.bbiLeftAligned.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem38.Text = "Left aligned grid";
            superToolTip38.Items.Add(toolTipItem38);
            this.bbiLeftAligned.SuperTip = superToolTip38;
            this.bbiLeftAligned.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiLeftAligned_CheckedChanged);
            // 
            // bbiCentered
            // 
            this.bbiCentered.BindableChecked = true;
            this.bbiCentered.Caption = "Centered";
            this.bbiCentered.Checked = true;
            this.bbiCentered.GroupIndex = 2;
            this.bbiCentered.Id = 55;
            this.bbiCentered.Name = "bbiCentered";
            this.bbiCentered.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem39.Text = "Centered grid";
            superToolTip39.Items.Add(toolTipItem39);
            this.bbiCentered.SuperTip = superToolTip39;
            this.bbiCentered.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiLeftAligned_CheckedChanged);
            // 
            // bbiObjectFilterSSIS
            // 
            this.bbiObjectFilterSSIS.BindableChecked = true;
            this.bbiObjectFilterSSIS.Caption = "Package details filter";
            this.bbiObjectFilterSSIS.Checked = true;
            this.bbiObjectFilterSSIS.Id = 56;
            this.bbiObjectFilterSSIS.Name = "bbiObjectFilterSSIS";
            this.bbiObjectFilterSSIS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem40.Text = "Show/hide the Object filter panel";
            superToolTip40.Items.Add(toolTipItem40);
            this.bbiObjectFilterSSIS.SuperTip = superToolTip40;
            // 
            // bbiScriptDifferenceViewSSIS
            // 
            this.bbiScriptDifferenceViewSSIS.BindableChecked = true;
            this.bbiScriptDifferenceViewSSIS.Caption = "Difference view";
            this.bbiScriptDifferenceViewSSIS.Checked = true;
            this.bbiScriptDifferenceViewSSIS.Id = 57;
            this.bbiScriptDifferenceViewSSIS.Name = "bbiScriptDifferenceViewSSIS";
            this.bbiScriptDifferenceViewSSIS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem41.Text = "Show/hide the Difference view panel";
            superToolTip41.Items.Add(toolTipItem41);
            this.bbiScriptDifferenceViewSSIS.SuperTip = superToolTip41;
            // 
            // bbiFind
            // 
            this.bbiFind.Caption = "Find";
            this.bbiFind.Id = 58;
            this.bbiFind.Name = "bbiFind";
            this.bbiFind.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem42.Text = "Show/hide the Find panel";
            superToolTip42.Items.Add(toolTipItem42);
            this.bbiFind.SuperTip = superToolTip42;
            this.bbiFind.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFind_CheckedChanged);
            // 
            // rpHome
            // 
            this.rpHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgProjects,
            this.rpgActions,
            this.rpgResults,
            this.rpgTools});
            this.rpHome.Name = "rpHome";
            this.rpHome.Text = "Home";
            // 
            // rpgProjects
            // 
            this.rpgProjects.AllowTextClipping = false;
            this.rpgProjects.ItemLinks.Add(this.bbiNew);
            this.rpgProjects.ItemLinks.Add(this.bbiOpen);
            this.rpgProjects.ItemLinks.Add(this.bbiEdit);
            this.rpgProjects.ItemLinks.Add(this.bbiSave);
            this.rpgProjects.Name = "rpgProjects";
            this.rpgProjects.ShowCaptionButton = false;
            this.rpgProjects.Text = "Projects";
            // 
            // rpgActions
            // 
            this.rpgActions.AllowTextClipping = false;
            this.rpgActions.ItemLinks.Add(this.bbiSync);
            this.rpgActions.ItemLinks.Add(this.bbiExport);
            this.rpgActions.Name = "rpgActions";
            this.rpgActions.ShowCaptionButton = false;
            this.rpgActions.Text = "Actions";
            // 
            // rpgResults
            // 
            this.rpgResults.AllowTextClipping = false;
            this.rpgResults.ItemLinks.Add(this.bbiRefresh);
            this.rpgResults.ItemLinks.Add(this.bbiSelectAll, true);
            this.rpgResults.ItemLinks.Add(this.bbiCheckUncheck);
            this.rpgResults.ItemsLayout = DevExpress.XtraBars.Ribbon.RibbonPageGroupItemsLayout.ThreeRows;
            this.rpgResults.Name = "rpgResults";
            this.rpgResults.ShowCaptionButton = false;
            this.rpgResults.Text = "Results";
            // 
            // rpgTools
            // 
            this.rpgTools.AllowTextClipping = false;
            this.rpgTools.ItemLinks.Add(this.bbiOptions);
            this.rpgTools.ItemLinks.Add(this.bbiDataCompare, true);
            this.rpgTools.Name = "rpgTools";
            this.rpgTools.ShowCaptionButton = false;
            this.rpgTools.Text = "Tools";
            // 
            // rpView
            // 
            this.rpView.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgLayouts,
            this.rpgGrouping,
            this.rpgColumns,
            this.rpgPanels});
            this.rpView.Name = "rpView";
            this.rpView.Text = "View";
            // 
            // rpgLayouts
            // 
            this.rpgLayouts.ItemLinks.Add(this.bbiLeftAligned);
            this.rpgLayouts.ItemLinks.Add(this.bbiCentered);
            this.rpgLayouts.Name = "rpgLayouts";
            this.rpgLayouts.ShowCaptionButton = false;
            this.rpgLayouts.Text = "Layouts";
            // 
            // rpgGrouping
            // 
            this.rpgGrouping.ItemLinks.Add(this.bbiGroupByDiff);
            this.rpgGrouping.ItemLinks.Add(this.bbiGroupByObject);
            this.rpgGrouping.ItemLinks.Add(this.bbiNoGrouping);
            this.rpgGrouping.ItemLinks.Add(this.bbiExpand);
            this.rpgGrouping.ItemLinks.Add(this.bbiCollapse);
            this.rpgGrouping.Name = "rpgGrouping";
            this.rpgGrouping.ShowCaptionButton = false;
            this.rpgGrouping.Text = "Grouping";
            // 
            // rpgColumns
            // 
            this.rpgColumns.ItemLinks.Add(this.bbiSortBy);
            this.rpgColumns.ItemLinks.Add(this.bbiAutosize);
            this.rpgColumns.ItemLinks.Add(this.bbiFitToScreen);
            this.rpgColumns.Name = "rpgColumns";
            this.rpgColumns.ShowCaptionButton = false;
            this.rpgColumns.Text = "Columns";
            // 
            // rpgPanels
            // 
            this.rpgPanels.ItemLinks.Add(this.bbiScriptDifferenceView);
            this.rpgPanels.ItemLinks.Add(this.bbiDiffsByType);
            this.rpgPanels.ItemLinks.Add(this.bbiDiffFilter);
            this.rpgPanels.ItemLinks.Add(this.bbiObjectFilter);
            this.rpgPanels.ItemLinks.Add(this.bbiFind);
            this.rpgPanels.ItemLinks.Add(this.bbiObjectFilterSSIS);
            this.rpgPanels.ItemLinks.Add(this.bbiScriptDifferenceViewSSIS);
            this.rpgPanels.Name = "rpgPanels";
            this.rpgPanels.ShowCaptionButton = false;
            this.rpgPanels.Text = "Panels";
            // 
            // ribbonStatusBar1
            // 
            this.ribbonStatusBar1.ItemLinks.Add(this.bsiServer1);
            this.ribbonStatusBar1.ItemLinks.Add(this.bsiDatabase1);
            this.ribbonStatusBar1.ItemLinks.Add(this.bsiDirection);
            this.ribbonStatusBar1.ItemLinks.Add(this.bsiDatabase2);
            this.ribbonStatusBar1.ItemLinks.Add(this.bsiServer2);
            this.ribbonStatusBar1.ItemLinks.Add(this.bsiChecked);
            this.ribbonStatusBar1.ItemLinks.Add(this.bsiExcluded);
            this.ribbonStatusBar1.Location = new System.Drawing.Point(0, 645);
            this.ribbonStatusBar1.Margin = new System.Windows.Forms.Padding(2);
            this.ribbonStatusBar1.Name = "ribbonStatusBar1";
            this.ribbonStatusBar1.Ribbon = this.ribbonControl;
            this.ribbonStatusBar1.Size = new System.Drawing.Size(1191, 37);
            // 
            // pmCheckUncheck
            // 
            this.pmCheckUncheck.ItemLinks.Add(this.bbiCheckAll);
            this.pmCheckUncheck.ItemLinks.Add(this.bbiUncheckAll);
            this.pmCheckUncheck.ItemLinks.Add(this.bbiCheckSelected, true);
            this.pmCheckUncheck.ItemLinks.Add(this.bbiUncheckSelected);
            this.pmCheckUncheck.Name = "pmCheckUncheck";
            this.pmCheckUncheck.Ribbon = this.ribbonControl;
            // 
            // ribbonPage2
            // 
            this.ribbonPage2.Name = "ribbonPage2";
            this.ribbonPage2.Text = "ribbonPage2";
            // 
            // dockManager
            // 
            this.dockManager.AutoHideSpeed = 3;
            this.dockManager.DockingOptions.ShowMaximizeButton = false;
            this.dockManager.Form = this.pnlDatabase;
            this.dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer1,
            this.dpScriptDifferenceView,
            this.dpDifferenceFilter});
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl"});
            this.dockManager.Sizing += new DevExpress.XtraBars.Docking.SizingEventHandler(this.DockManager_Sizing);
            // 
            // pnlDatabase
            // 
            this.pnlDatabase.Controls.Add(this.grid);
            this.pnlDatabase.Controls.Add(this.dpDifferenceFilter);
            this.pnlDatabase.Controls.Add(this.dpScriptDifferenceView);
            this.pnlDatabase.Controls.Add(this.panelContainer1);
            this.pnlDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDatabase.Location = new System.Drawing.Point(0, 178);
            this.pnlDatabase.Margin = new System.Windows.Forms.Padding(2);
            this.pnlDatabase.Name = "pnlDatabase";
            this.pnlDatabase.Size = new System.Drawing.Size(1191, 467);
            this.pnlDatabase.TabIndex = 15;
            // 
            // grid
            // 
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(390, 0);
            this.grid.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(411, 242);
            this.grid.TabIndex = 9;
            // 
            // dpDifferenceFilter
            // 
            this.dpDifferenceFilter.Controls.Add(this.dockPanel4_Container);
            this.dpDifferenceFilter.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dpDifferenceFilter.ID = new System.Guid("a080a3a5-a918-4c07-b270-df6750edd7fa");
            this.dpDifferenceFilter.Location = new System.Drawing.Point(801, 0);
            this.dpDifferenceFilter.Margin = new System.Windows.Forms.Padding(2);
            this.dpDifferenceFilter.Name = "dpDifferenceFilter";
            this.dpDifferenceFilter.OriginalSize = new System.Drawing.Size(390, 200);
            this.dpDifferenceFilter.Size = new System.Drawing.Size(390, 242);
            this.dpDifferenceFilter.Text = "Difference filter";
            this.dpDifferenceFilter.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dpDifferenceFilter_VisibilityChanged);
            // 
            // dockPanel4_Container
            // 
            this.dockPanel4_Container.Controls.Add(this.axDiffCodes1);
            this.dockPanel4_Container.Location = new System.Drawing.Point(7, 25);
            this.dockPanel4_Container.Margin = new System.Windows.Forms.Padding(2);
            this.dockPanel4_Container.Name = "dockPanel4_Container";
            this.dockPanel4_Container.Size = new System.Drawing.Size(378, 212);
            this.dockPanel4_Container.TabIndex = 0;
            // 
            // axDiffCodes1
            // 
            this.axDiffCodes1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axDiffCodes1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axDiffCodes1.Location = new System.Drawing.Point(0, 0);
            this.axDiffCodes1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.axDiffCodes1.MinimumSize = new System.Drawing.Size(300, 0);
            this.axDiffCodes1.Name = "axDiffCodes1";
            this.axDiffCodes1.Size = new System.Drawing.Size(378, 212);
            this.axDiffCodes1.TabIndex = 19;
            this.axDiffCodes1.NeedApply += new SelsaRen.Diff.Shared.DiffCommon.SimpleEvent(this.ApplyFilterWithRefill);
            // 
            // dpScriptDifferenceView
            // 
            this.dpScriptDifferenceView.Controls.Add(this.dockPanel3_Container);
            this.dpScriptDifferenceView.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dpScriptDifferenceView.FloatVertical = true;
            this.dpScriptDifferenceView.ID = new System.Guid("f8533fb1-47c4-4293-aca2-3837424e7c4f");
            this.dpScriptDifferenceView.Location = new System.Drawing.Point(390, 242);
            this.dpScriptDifferenceView.Margin = new System.Windows.Forms.Padding(2);
            this.dpScriptDifferenceView.Name = "dpScriptDifferenceView";
            this.dpScriptDifferenceView.OriginalSize = new System.Drawing.Size(200, 225);
            this.dpScriptDifferenceView.Size = new System.Drawing.Size(801, 225);
            this.dpScriptDifferenceView.Text = "Script difference view";
            this.dpScriptDifferenceView.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dpScriptDifferenceView_VisibilityChanged);
            // 
            // dockPanel3_Container
            // 
            this.dockPanel3_Container.Controls.Add(this.mergeDiffTool);
            this.dockPanel3_Container.Location = new System.Drawing.Point(5, 27);
            this.dockPanel3_Container.Margin = new System.Windows.Forms.Padding(2);
            this.dockPanel3_Container.Name = "dockPanel3_Container";
            this.dockPanel3_Container.Size = new System.Drawing.Size(791, 193);
            this.dockPanel3_Container.TabIndex = 0;
            // 
            // mergeDiffTool
            // 
            this.mergeDiffTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mergeDiffTool.Location = new System.Drawing.Point(0, 0);
            this.mergeDiffTool.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.mergeDiffTool.Name = "mergeDiffTool";
            this.mergeDiffTool.OptionsFilePath = null;
            this.mergeDiffTool.Size = new System.Drawing.Size(791, 193);
            this.mergeDiffTool.TabIndex = 0;
            // 
            // panelContainer1
            // 
            this.panelContainer1.Controls.Add(this.dpObjectFilter);
            this.panelContainer1.Controls.Add(this.dpDifferencesByType);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.panelContainer1.ID = new System.Guid("18bc2a43-1700-492d-b7db-5e7edfe76a70");
            this.panelContainer1.Location = new System.Drawing.Point(0, 0);
            this.panelContainer1.Margin = new System.Windows.Forms.Padding(2);
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.OriginalSize = new System.Drawing.Size(390, 200);
            this.panelContainer1.Size = new System.Drawing.Size(390, 467);
            this.panelContainer1.Text = "panelContainer1";
            // 
            // dpObjectFilter
            // 
            this.dpObjectFilter.Controls.Add(this.dockPanel1_Container);
            this.dpObjectFilter.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dpObjectFilter.ID = new System.Guid("77e65304-fcf3-4809-b7bd-a4d8f2e54745");
            this.dpObjectFilter.Location = new System.Drawing.Point(0, 0);
            this.dpObjectFilter.Margin = new System.Windows.Forms.Padding(2);
            this.dpObjectFilter.Name = "dpObjectFilter";
            this.dpObjectFilter.OriginalSize = new System.Drawing.Size(488, 235);
            this.dpObjectFilter.Size = new System.Drawing.Size(390, 235);
            this.dpObjectFilter.Text = "Object filter";
            this.dpObjectFilter.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dpObjectFilter_VisibilityChanged);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.axObjectFilter1);
            this.dockPanel1_Container.Location = new System.Drawing.Point(5, 25);
            this.dockPanel1_Container.Margin = new System.Windows.Forms.Padding(2);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(378, 203);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // axObjectFilter1
            // 
            this.axObjectFilter1.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.axObjectFilter1.Appearance.Options.UseFont = true;
            this.axObjectFilter1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axObjectFilter1.Location = new System.Drawing.Point(0, 0);
            this.axObjectFilter1.Margin = new System.Windows.Forms.Padding(1);
            this.axObjectFilter1.Name = "axObjectFilter1";
            this.axObjectFilter1.ShowStatus = true;
            this.axObjectFilter1.Size = new System.Drawing.Size(378, 203);
            this.axObjectFilter1.TabIndex = 2;
            // 
            // dpDifferencesByType
            // 
            this.dpDifferencesByType.Controls.Add(this.dockPanel2_Container);
            this.dpDifferencesByType.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dpDifferencesByType.ID = new System.Guid("5862121a-f80b-48b7-851d-f1206529c2ca");
            this.dpDifferencesByType.Location = new System.Drawing.Point(0, 235);
            this.dpDifferencesByType.Margin = new System.Windows.Forms.Padding(2);
            this.dpDifferencesByType.Name = "dpDifferencesByType";
            this.dpDifferencesByType.OriginalSize = new System.Drawing.Size(488, 232);
            this.dpDifferencesByType.Size = new System.Drawing.Size(390, 232);
            this.dpDifferencesByType.Text = "Differences by type";
            this.dpDifferencesByType.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dpDifferencesByType_VisibilityChanged);
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.DifferenceType);
            this.dockPanel2_Container.Location = new System.Drawing.Point(5, 25);
            this.dockPanel2_Container.Margin = new System.Windows.Forms.Padding(2);
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            this.dockPanel2_Container.Size = new System.Drawing.Size(378, 202);
            this.dockPanel2_Container.TabIndex = 0;
            // 
            // differenceType1
            // 
            this.differenceType1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.differenceType1.Location = new System.Drawing.Point(0, 0);
            this.differenceType1.Margin = new System.Windows.Forms.Padding(1);
            this.differenceType1.Name = "differenceType1";
            this.differenceType1.Size = new System.Drawing.Size(378, 202);
            this.differenceType1.TabIndex = 2;
            // 
            // axPackageComparisonResults1
            // 
            this.axPackageComparisonResults1.Location = new System.Drawing.Point(34, 210);
            this.axPackageComparisonResults1.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.axPackageComparisonResults1.Name = "axPackageComparisonResults1";
            this.axPackageComparisonResults1.ObjectFilterVisible = true;
            this.axPackageComparisonResults1.ScriptDifferenceViewerVisible = true;
            this.axPackageComparisonResults1.Size = new System.Drawing.Size(1252, 522);
            this.axPackageComparisonResults1.TabIndex = 19;
            this.axPackageComparisonResults1.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1191, 682);
            this.Controls.Add(this.pnlDatabase);
            this.Controls.Add(this.ribbonStatusBar1);
            this.Controls.Add(this.axPackageComparisonResults1);
            this.Controls.Add(this.ribbonControl);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(811, 547);
            this.Name = "MainForm";
            this.Ribbon = this.ribbonControl;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.StatusBar = this.ribbonStatusBar1;
            this.Text = "* - SelsaRen Diff";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MainForm_HelpButtonClicked1);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmExportToSchema)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmCheckUncheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            this.pnlDatabase.ResumeLayout(false);
            this.dpDifferenceFilter.ResumeLayout(false);
            this.dockPanel4_Container.ResumeLayout(false);
            this.dpScriptDifferenceView.ResumeLayout(false);
            this.dockPanel3_Container.ResumeLayout(false);
            this.panelContainer1.ResumeLayout(false);
            this.dpObjectFilter.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.dpDifferencesByType.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
