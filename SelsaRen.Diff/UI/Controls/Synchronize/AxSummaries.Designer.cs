#pragma warning disable 1591

namespace SelsaRen.Diff.UI.Controls.Synchronize
{
	partial class AxSummaries
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tlFileActions = new DevExpress.XtraTreeList.TreeList();
			this.colActionByFileImage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colActionByFileQualifiedName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.colActionByFileFullFileName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.btnExpand = new DevExpress.XtraEditors.SimpleButton();
			this.AxSummarieslayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
			this.btnExport = new DevExpress.XtraEditors.SimpleButton();
			this.btnCollapse = new DevExpress.XtraEditors.SimpleButton();
			this.tabcontrolSummaries = new DevExpress.XtraBars.Navigation.TabPane();
			this.tabWarnings = new DevExpress.XtraBars.Navigation.TabNavigationPage();
			this.axWarningGrid = new SelsaRen.Diff.UI.Controls.Synchronize.axWarningGrid();
			this.tabActionsInSequence = new DevExpress.XtraBars.Navigation.TabNavigationPage();
			this.framerActionsInSequence = new DevExpress.XtraBars.Navigation.NavigationFrame();
			this.pageByOrder = new DevExpress.XtraBars.Navigation.NavigationPage();
			this.tlSummariesByOrder = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.pageByObject = new DevExpress.XtraBars.Navigation.NavigationPage();
			this.tlSummariesByObject = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.pageByActionType = new DevExpress.XtraBars.Navigation.NavigationPage();
			this.tlSummariesByActionType = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.gbxSummaries = new DevExpress.XtraEditors.GroupControl();
			this.rbSummariesByType = new DevExpress.XtraEditors.CheckEdit();
			this.rbSummariesByObject = new DevExpress.XtraEditors.CheckEdit();
			this.rbSummariesByOrder = new DevExpress.XtraEditors.CheckEdit();
			this.tabActionsByFile = new DevExpress.XtraBars.Navigation.TabNavigationPage();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.btnExportitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.btnCollapseitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.btnExpanditem = new DevExpress.XtraLayout.LayoutControlItem();
			this.tabcontrolSummariesitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.tlFileActions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AxSummarieslayoutControl1ConvertedLayout)).BeginInit();
			this.AxSummarieslayoutControl1ConvertedLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabcontrolSummaries)).BeginInit();
			this.tabcontrolSummaries.SuspendLayout();
			this.tabWarnings.SuspendLayout();
			this.tabActionsInSequence.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.framerActionsInSequence)).BeginInit();
			this.framerActionsInSequence.SuspendLayout();
			this.pageByOrder.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tlSummariesByOrder)).BeginInit();
			this.pageByObject.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tlSummariesByObject)).BeginInit();
			this.pageByActionType.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tlSummariesByActionType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbxSummaries)).BeginInit();
			this.gbxSummaries.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbSummariesByType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbSummariesByObject.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbSummariesByOrder.Properties)).BeginInit();
			this.tabActionsByFile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnExportitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCollapseitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnExpanditem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabcontrolSummariesitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			this.SuspendLayout();
			// 
			// tlFileActions
			// 
			this.tlFileActions.Appearance.FocusedCell.BackColor = System.Drawing.Color.Transparent;
			this.tlFileActions.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.Transparent;
			this.tlFileActions.Appearance.FocusedCell.BorderColor = System.Drawing.Color.Transparent;
			this.tlFileActions.Appearance.FocusedCell.Options.UseBackColor = true;
			this.tlFileActions.Appearance.FocusedCell.Options.UseBorderColor = true;
			this.tlFileActions.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.tlFileActions.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colActionByFileImage,
            this.colActionByFileQualifiedName,
            this.colActionByFileFullFileName});
			this.tlFileActions.Cursor = System.Windows.Forms.Cursors.Default;
			this.tlFileActions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlFileActions.FixedLineWidth = 1;
			this.tlFileActions.Location = new System.Drawing.Point(0, 0);
			this.tlFileActions.Margin = new System.Windows.Forms.Padding(5);
			this.tlFileActions.Name = "tlFileActions";
			this.tlFileActions.OptionsBehavior.Editable = false;
			this.tlFileActions.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
			this.tlFileActions.OptionsMenu.EnableColumnMenu = false;
			this.tlFileActions.OptionsPrint.AllowCancelPrintExport = false;
			this.tlFileActions.OptionsPrint.AutoWidth = false;
			this.tlFileActions.OptionsPrint.PrintAllNodes = true;
			this.tlFileActions.OptionsPrint.PrintBandHeader = false;
			this.tlFileActions.OptionsPrint.PrintHorzLines = false;
			this.tlFileActions.OptionsPrint.PrintPageHeader = false;
			this.tlFileActions.OptionsPrint.PrintReportFooter = false;
			this.tlFileActions.OptionsPrint.PrintTree = false;
			this.tlFileActions.OptionsPrint.PrintTreeButtons = false;
			this.tlFileActions.OptionsPrint.PrintVertLines = false;
			this.tlFileActions.OptionsView.BestFitNodes = DevExpress.XtraTreeList.TreeListBestFitNodes.TreeLine;
			this.tlFileActions.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
			this.tlFileActions.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
			this.tlFileActions.OptionsView.ShowColumns = false;
			this.tlFileActions.OptionsView.ShowHorzLines = false;
			this.tlFileActions.OptionsView.ShowIndicator = false;
			this.tlFileActions.OptionsView.ShowVertLines = false;
			this.tlFileActions.OptionsView.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
			this.tlFileActions.Size = new System.Drawing.Size(570, 386);
			this.tlFileActions.TabIndex = 3;
			// 
			// colActionByFileImage
			// 
			this.colActionByFileImage.Caption = "treeListColumn2";
			this.colActionByFileImage.FieldName = "treeListColumn2";
			this.colActionByFileImage.MinWidth = 16;
			this.colActionByFileImage.Name = "colActionByFileImage";
			this.colActionByFileImage.Visible = true;
			this.colActionByFileImage.VisibleIndex = 0;
			// 
			// colActionByFileQualifiedName
			// 
			this.colActionByFileQualifiedName.Caption = "treeListColumn5";
			this.colActionByFileQualifiedName.FieldName = "treeListColumn5";
			this.colActionByFileQualifiedName.MinWidth = 16;
			this.colActionByFileQualifiedName.Name = "colActionByFileQualifiedName";
			this.colActionByFileQualifiedName.Visible = true;
			this.colActionByFileQualifiedName.VisibleIndex = 1;
			// 
			// colActionByFileFullFileName
			// 
			this.colActionByFileFullFileName.Caption = "treeListColumn6";
			this.colActionByFileFullFileName.FieldName = "treeListColumn6";
			this.colActionByFileFullFileName.MinWidth = 16;
			this.colActionByFileFullFileName.Name = "colActionByFileFullFileName";
			this.colActionByFileFullFileName.Visible = true;
			this.colActionByFileFullFileName.VisibleIndex = 2;
			// 
			// btnExpand
			// 
			this.btnExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExpand.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnExpand.Location = new System.Drawing.Point(706, 42);
			this.btnExpand.Margin = new System.Windows.Forms.Padding(5, 2, 0, 0);
			this.btnExpand.MaximumSize = new System.Drawing.Size(24, 24);
			this.btnExpand.MinimumSize = new System.Drawing.Size(24, 24);
			this.btnExpand.Name = "btnExpand";
			this.btnExpand.Padding = new System.Windows.Forms.Padding(4);
			this.btnExpand.Size = new System.Drawing.Size(24, 24);
			this.btnExpand.StyleController = this.AxSummarieslayoutControl1ConvertedLayout;
			this.btnExpand.TabIndex = 4;
			this.btnExpand.ToolTip = "Expand collapsed groups";
			this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
			// 
			// AxSummarieslayoutControl1ConvertedLayout
			// 
			this.AxSummarieslayoutControl1ConvertedLayout.AllowCustomization = false;
			this.AxSummarieslayoutControl1ConvertedLayout.Controls.Add(this.btnExport);
			this.AxSummarieslayoutControl1ConvertedLayout.Controls.Add(this.btnCollapse);
			this.AxSummarieslayoutControl1ConvertedLayout.Controls.Add(this.btnExpand);
			this.AxSummarieslayoutControl1ConvertedLayout.Controls.Add(this.tabcontrolSummaries);
			this.AxSummarieslayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AxSummarieslayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
			this.AxSummarieslayoutControl1ConvertedLayout.Name = "AxSummarieslayoutControl1ConvertedLayout";
			this.AxSummarieslayoutControl1ConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
			this.AxSummarieslayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
			this.AxSummarieslayoutControl1ConvertedLayout.Size = new System.Drawing.Size(735, 350);
			this.AxSummarieslayoutControl1ConvertedLayout.TabIndex = 7;
			// 
			// btnExport
			// 
			this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExport.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnExport.Location = new System.Drawing.Point(706, 111);
			this.btnExport.Margin = new System.Windows.Forms.Padding(5, 2, 0, 0);
			this.btnExport.MaximumSize = new System.Drawing.Size(24, 24);
			this.btnExport.MinimumSize = new System.Drawing.Size(24, 24);
			this.btnExport.Name = "btnExport";
			this.btnExport.Padding = new System.Windows.Forms.Padding(4);
			this.btnExport.Size = new System.Drawing.Size(24, 24);
			this.btnExport.StyleController = this.AxSummarieslayoutControl1ConvertedLayout;
			this.btnExport.TabIndex = 6;
			this.btnExport.ToolTip = "Collapse expanded groups";
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// btnCollapse
			// 
			this.btnCollapse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCollapse.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnCollapse.Location = new System.Drawing.Point(706, 71);
			this.btnCollapse.Margin = new System.Windows.Forms.Padding(5, 2, 0, 0);
			this.btnCollapse.MaximumSize = new System.Drawing.Size(24, 24);
			this.btnCollapse.MinimumSize = new System.Drawing.Size(24, 24);
			this.btnCollapse.Name = "btnCollapse";
			this.btnCollapse.Padding = new System.Windows.Forms.Padding(4);
			this.btnCollapse.Size = new System.Drawing.Size(24, 24);
			this.btnCollapse.StyleController = this.AxSummarieslayoutControl1ConvertedLayout;
			this.btnCollapse.TabIndex = 5;
			this.btnCollapse.ToolTip = "Collapse expanded groups";
			this.btnCollapse.Click += new System.EventHandler(this.btnCollapse_Click);
			// 
			// tabcontrolSummaries
			// 
			this.tabcontrolSummaries.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabcontrolSummaries.Controls.Add(this.tabWarnings);
			this.tabcontrolSummaries.Controls.Add(this.tabActionsInSequence);
			this.tabcontrolSummaries.Controls.Add(this.tabActionsByFile);
			this.tabcontrolSummaries.Location = new System.Drawing.Point(2, 2);
			this.tabcontrolSummaries.Margin = new System.Windows.Forms.Padding(5, 5, 35, 5);
			this.tabcontrolSummaries.Name = "tabcontrolSummaries";
			this.tabcontrolSummaries.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabWarnings,
            this.tabActionsInSequence,
            this.tabActionsByFile});
			this.tabcontrolSummaries.RegularSize = new System.Drawing.Size(702, 348);
			this.tabcontrolSummaries.SelectedPage = this.tabWarnings;
			this.tabcontrolSummaries.Size = new System.Drawing.Size(700, 346);
			this.tabcontrolSummaries.TabIndex = 0;
			this.tabcontrolSummaries.Text = "tabPane1";
			// 
			// tabWarnings
			// 
			this.tabWarnings.Caption = "Warnings";
			this.tabWarnings.Controls.Add(this.axWarningGrid);
			this.tabWarnings.ItemShowMode = DevExpress.XtraBars.Navigation.ItemShowMode.ImageAndText;
			this.tabWarnings.Margin = new System.Windows.Forms.Padding(5);
			this.tabWarnings.Name = "tabWarnings";
			this.tabWarnings.Properties.ShowMode = DevExpress.XtraBars.Navigation.ItemShowMode.ImageAndText;
			this.tabWarnings.Size = new System.Drawing.Size(700, 319);
			// 
			// axWarningGrid
			// 
			this.axWarningGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axWarningGrid.Location = new System.Drawing.Point(0, 0);
			this.axWarningGrid.Margin = new System.Windows.Forms.Padding(9);
			this.axWarningGrid.Name = "axWarningGrid";
			this.axWarningGrid.Size = new System.Drawing.Size(700, 319);
			this.axWarningGrid.TabIndex = 1;
			// 
			// tabActionsInSequence
			// 
			this.tabActionsInSequence.Caption = "Action in sequence";
			this.tabActionsInSequence.Controls.Add(this.framerActionsInSequence);
			this.tabActionsInSequence.Controls.Add(this.gbxSummaries);
			this.tabActionsInSequence.Margin = new System.Windows.Forms.Padding(5, 5, 0, 5);
			this.tabActionsInSequence.Name = "tabActionsInSequence";
			this.tabActionsInSequence.Size = new System.Drawing.Size(700, 319);
			// 
			// framerActionsInSequence
			// 
			this.framerActionsInSequence.Controls.Add(this.pageByOrder);
			this.framerActionsInSequence.Controls.Add(this.pageByObject);
			this.framerActionsInSequence.Controls.Add(this.pageByActionType);
			this.framerActionsInSequence.Dock = System.Windows.Forms.DockStyle.Fill;
			this.framerActionsInSequence.Location = new System.Drawing.Point(0, 0);
			this.framerActionsInSequence.Margin = new System.Windows.Forms.Padding(5);
			this.framerActionsInSequence.Name = "framerActionsInSequence";
			this.framerActionsInSequence.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.pageByOrder,
            this.pageByObject,
            this.pageByActionType});
			this.framerActionsInSequence.SelectedPage = this.pageByOrder;
			this.framerActionsInSequence.Size = new System.Drawing.Size(552, 319);
			this.framerActionsInSequence.TabIndex = 8;
			this.framerActionsInSequence.Text = "navigationFrame1";
			this.framerActionsInSequence.TransitionAnimationProperties.FrameInterval = 1000;
			// 
			// pageByOrder
			// 
			this.pageByOrder.Caption = "pageByOrder";
			this.pageByOrder.Controls.Add(this.tlSummariesByOrder);
			this.pageByOrder.Margin = new System.Windows.Forms.Padding(5);
			this.pageByOrder.Name = "pageByOrder";
			this.pageByOrder.Size = new System.Drawing.Size(552, 319);
			// 
			// tlSummariesByOrder
			// 
			this.tlSummariesByOrder.Appearance.FocusedCell.BackColor = System.Drawing.Color.Transparent;
			this.tlSummariesByOrder.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.Transparent;
			this.tlSummariesByOrder.Appearance.FocusedCell.BorderColor = System.Drawing.Color.Transparent;
			this.tlSummariesByOrder.Appearance.FocusedCell.Options.UseBackColor = true;
			this.tlSummariesByOrder.Appearance.FocusedCell.Options.UseBorderColor = true;
			this.tlSummariesByOrder.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.tlSummariesByOrder.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
			this.tlSummariesByOrder.Cursor = System.Windows.Forms.Cursors.Default;
			this.tlSummariesByOrder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlSummariesByOrder.FixedLineWidth = 1;
			this.tlSummariesByOrder.Location = new System.Drawing.Point(0, 0);
			this.tlSummariesByOrder.Margin = new System.Windows.Forms.Padding(5);
			this.tlSummariesByOrder.Name = "tlSummariesByOrder";
			this.tlSummariesByOrder.OptionsBehavior.Editable = false;
			this.tlSummariesByOrder.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
			this.tlSummariesByOrder.OptionsMenu.EnableColumnMenu = false;
			this.tlSummariesByOrder.OptionsPrint.AllowCancelPrintExport = false;
			this.tlSummariesByOrder.OptionsPrint.AutoWidth = false;
			this.tlSummariesByOrder.OptionsPrint.PrintAllNodes = true;
			this.tlSummariesByOrder.OptionsPrint.PrintBandHeader = false;
			this.tlSummariesByOrder.OptionsPrint.PrintHorzLines = false;
			this.tlSummariesByOrder.OptionsPrint.PrintPageHeader = false;
			this.tlSummariesByOrder.OptionsPrint.PrintReportFooter = false;
			this.tlSummariesByOrder.OptionsPrint.PrintTree = false;
			this.tlSummariesByOrder.OptionsPrint.PrintTreeButtons = false;
			this.tlSummariesByOrder.OptionsPrint.PrintVertLines = false;
			this.tlSummariesByOrder.OptionsView.AutoWidth = true;
			this.tlSummariesByOrder.OptionsView.BestFitNodes = DevExpress.XtraTreeList.TreeListBestFitNodes.TreeLine;
			this.tlSummariesByOrder.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
			this.tlSummariesByOrder.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
			this.tlSummariesByOrder.OptionsView.ShowColumns = false;
			this.tlSummariesByOrder.OptionsView.ShowHorzLines = false;
			this.tlSummariesByOrder.OptionsView.ShowIndicator = false;
			this.tlSummariesByOrder.OptionsView.ShowVertLines = false;
			this.tlSummariesByOrder.OptionsView.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
			this.tlSummariesByOrder.Size = new System.Drawing.Size(552, 319);
			this.tlSummariesByOrder.TabIndex = 2;
			// 
			// treeListColumn1
			// 
			this.treeListColumn1.Caption = "treeListColumn1";
			this.treeListColumn1.FieldName = "treeListColumn1";
			this.treeListColumn1.MinWidth = 16;
			this.treeListColumn1.Name = "treeListColumn1";
			this.treeListColumn1.Visible = true;
			this.treeListColumn1.VisibleIndex = 0;
			// 
			// pageByObject
			// 
			this.pageByObject.Caption = "pageByObject";
			this.pageByObject.Controls.Add(this.tlSummariesByObject);
			this.pageByObject.Margin = new System.Windows.Forms.Padding(5);
			this.pageByObject.Name = "pageByObject";
			this.pageByObject.Size = new System.Drawing.Size(552, 319);
			// 
			// tlSummariesByObject
			// 
			this.tlSummariesByObject.Appearance.FocusedCell.BackColor = System.Drawing.Color.Transparent;
			this.tlSummariesByObject.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.Transparent;
			this.tlSummariesByObject.Appearance.FocusedCell.BorderColor = System.Drawing.Color.Transparent;
			this.tlSummariesByObject.Appearance.FocusedCell.Options.UseBackColor = true;
			this.tlSummariesByObject.Appearance.FocusedCell.Options.UseBorderColor = true;
			this.tlSummariesByObject.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.tlSummariesByObject.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn3});
			this.tlSummariesByObject.Cursor = System.Windows.Forms.Cursors.Default;
			this.tlSummariesByObject.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlSummariesByObject.FixedLineWidth = 1;
			this.tlSummariesByObject.Location = new System.Drawing.Point(0, 0);
			this.tlSummariesByObject.Margin = new System.Windows.Forms.Padding(5);
			this.tlSummariesByObject.Name = "tlSummariesByObject";
			this.tlSummariesByObject.OptionsBehavior.Editable = false;
			this.tlSummariesByObject.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
			this.tlSummariesByObject.OptionsMenu.EnableColumnMenu = false;
			this.tlSummariesByObject.OptionsPrint.AllowCancelPrintExport = false;
			this.tlSummariesByObject.OptionsPrint.AutoWidth = false;
			this.tlSummariesByObject.OptionsPrint.PrintAllNodes = true;
			this.tlSummariesByObject.OptionsPrint.PrintBandHeader = false;
			this.tlSummariesByObject.OptionsPrint.PrintHorzLines = false;
			this.tlSummariesByObject.OptionsPrint.PrintPageHeader = false;
			this.tlSummariesByObject.OptionsPrint.PrintReportFooter = false;
			this.tlSummariesByObject.OptionsPrint.PrintTree = false;
			this.tlSummariesByObject.OptionsPrint.PrintTreeButtons = false;
			this.tlSummariesByObject.OptionsPrint.PrintVertLines = false;
			this.tlSummariesByObject.OptionsView.BestFitNodes = DevExpress.XtraTreeList.TreeListBestFitNodes.TreeLine;
			this.tlSummariesByObject.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
			this.tlSummariesByObject.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
			this.tlSummariesByObject.OptionsView.ShowColumns = false;
			this.tlSummariesByObject.OptionsView.ShowHorzLines = false;
			this.tlSummariesByObject.OptionsView.ShowIndicator = false;
			this.tlSummariesByObject.OptionsView.ShowVertLines = false;
			this.tlSummariesByObject.OptionsView.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
			this.tlSummariesByObject.Size = new System.Drawing.Size(552, 319);
			this.tlSummariesByObject.TabIndex = 3;
			// 
			// treeListColumn3
			// 
			this.treeListColumn3.Caption = "treeListColumn3";
			this.treeListColumn3.FieldName = "treeListColumn3";
			this.treeListColumn3.MinWidth = 16;
			this.treeListColumn3.Name = "treeListColumn3";
			this.treeListColumn3.Visible = true;
			this.treeListColumn3.VisibleIndex = 0;
			// 
			// pageByActionType
			// 
			this.pageByActionType.Caption = "pageByActionType";
			this.pageByActionType.Controls.Add(this.tlSummariesByActionType);
			this.pageByActionType.Margin = new System.Windows.Forms.Padding(5);
			this.pageByActionType.Name = "pageByActionType";
			this.pageByActionType.Size = new System.Drawing.Size(552, 319);
			// 
			// tlSummariesByActionType
			// 
			this.tlSummariesByActionType.Appearance.FocusedCell.BackColor = System.Drawing.Color.Transparent;
			this.tlSummariesByActionType.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.Transparent;
			this.tlSummariesByActionType.Appearance.FocusedCell.BorderColor = System.Drawing.Color.Transparent;
			this.tlSummariesByActionType.Appearance.FocusedCell.Options.UseBackColor = true;
			this.tlSummariesByActionType.Appearance.FocusedCell.Options.UseBorderColor = true;
			this.tlSummariesByActionType.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.tlSummariesByActionType.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn4});
			this.tlSummariesByActionType.Cursor = System.Windows.Forms.Cursors.Default;
			this.tlSummariesByActionType.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlSummariesByActionType.FixedLineWidth = 1;
			this.tlSummariesByActionType.Location = new System.Drawing.Point(0, 0);
			this.tlSummariesByActionType.Margin = new System.Windows.Forms.Padding(5);
			this.tlSummariesByActionType.Name = "tlSummariesByActionType";
			this.tlSummariesByActionType.OptionsBehavior.Editable = false;
			this.tlSummariesByActionType.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
			this.tlSummariesByActionType.OptionsMenu.EnableColumnMenu = false;
			this.tlSummariesByActionType.OptionsPrint.AllowCancelPrintExport = false;
			this.tlSummariesByActionType.OptionsPrint.AutoWidth = false;
			this.tlSummariesByActionType.OptionsPrint.PrintAllNodes = true;
			this.tlSummariesByActionType.OptionsPrint.PrintBandHeader = false;
			this.tlSummariesByActionType.OptionsPrint.PrintHorzLines = false;
			this.tlSummariesByActionType.OptionsPrint.PrintPageHeader = false;
			this.tlSummariesByActionType.OptionsPrint.PrintReportFooter = false;
			this.tlSummariesByActionType.OptionsPrint.PrintTree = false;
			this.tlSummariesByActionType.OptionsPrint.PrintTreeButtons = false;
			this.tlSummariesByActionType.OptionsPrint.PrintVertLines = false;
			this.tlSummariesByActionType.OptionsView.BestFitNodes = DevExpress.XtraTreeList.TreeListBestFitNodes.TreeLine;
			this.tlSummariesByActionType.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
			this.tlSummariesByActionType.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
			this.tlSummariesByActionType.OptionsView.ShowColumns = false;
			this.tlSummariesByActionType.OptionsView.ShowHorzLines = false;
			this.tlSummariesByActionType.OptionsView.ShowIndicator = false;
			this.tlSummariesByActionType.OptionsView.ShowVertLines = false;
			this.tlSummariesByActionType.OptionsView.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
			this.tlSummariesByActionType.Size = new System.Drawing.Size(552, 319);
			this.tlSummariesByActionType.TabIndex = 3;
			// 
			// treeListColumn4
			// 
			this.treeListColumn4.Caption = "treeListColumn4";
			this.treeListColumn4.FieldName = "treeListColumn4";
			this.treeListColumn4.MinWidth = 16;
			this.treeListColumn4.Name = "treeListColumn4";
			this.treeListColumn4.Visible = true;
			this.treeListColumn4.VisibleIndex = 0;
			// 
			// gbxSummaries
			// 
			this.gbxSummaries.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.gbxSummaries.Controls.Add(this.rbSummariesByType);
			this.gbxSummaries.Controls.Add(this.rbSummariesByObject);
			this.gbxSummaries.Controls.Add(this.rbSummariesByOrder);
			this.gbxSummaries.Dock = System.Windows.Forms.DockStyle.Right;
			this.gbxSummaries.Location = new System.Drawing.Point(552, 0);
			this.gbxSummaries.Margin = new System.Windows.Forms.Padding(5);
			this.gbxSummaries.Name = "gbxSummaries";
			this.gbxSummaries.Size = new System.Drawing.Size(148, 319);
			this.gbxSummaries.TabIndex = 7;
			// 
			// rbSummariesByType
			// 
			this.rbSummariesByType.Location = new System.Drawing.Point(4, 44);
			this.rbSummariesByType.Margin = new System.Windows.Forms.Padding(5);
			this.rbSummariesByType.Name = "rbSummariesByType";
			this.rbSummariesByType.Properties.AutoWidth = true;
			this.rbSummariesByType.Properties.Caption = "Group by action type";
			this.rbSummariesByType.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbSummariesByType.Properties.RadioGroupIndex = 0;
			this.rbSummariesByType.Size = new System.Drawing.Size(123, 19);
			this.rbSummariesByType.TabIndex = 2;
			this.rbSummariesByType.TabStop = false;
			this.rbSummariesByType.CheckedChanged += new System.EventHandler(this.radiobutton_CheckedChanged);
			// 
			// rbSummariesByObject
			// 
			this.rbSummariesByObject.Location = new System.Drawing.Point(4, 22);
			this.rbSummariesByObject.Margin = new System.Windows.Forms.Padding(5);
			this.rbSummariesByObject.Name = "rbSummariesByObject";
			this.rbSummariesByObject.Properties.AutoWidth = true;
			this.rbSummariesByObject.Properties.Caption = "Group by object";
			this.rbSummariesByObject.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbSummariesByObject.Properties.RadioGroupIndex = 0;
			this.rbSummariesByObject.Size = new System.Drawing.Size(99, 19);
			this.rbSummariesByObject.TabIndex = 1;
			this.rbSummariesByObject.TabStop = false;
			this.rbSummariesByObject.CheckedChanged += new System.EventHandler(this.radiobutton_CheckedChanged);
			// 
			// rbSummariesByOrder
			// 
			this.rbSummariesByOrder.EditValue = true;
			this.rbSummariesByOrder.Location = new System.Drawing.Point(4, 1);
			this.rbSummariesByOrder.Margin = new System.Windows.Forms.Padding(5);
			this.rbSummariesByOrder.Name = "rbSummariesByOrder";
			this.rbSummariesByOrder.Properties.AutoWidth = true;
			this.rbSummariesByOrder.Properties.Caption = "Group by execution order";
			this.rbSummariesByOrder.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbSummariesByOrder.Properties.RadioGroupIndex = 0;
			this.rbSummariesByOrder.Size = new System.Drawing.Size(145, 19);
			this.rbSummariesByOrder.TabIndex = 3;
			this.rbSummariesByOrder.CheckedChanged += new System.EventHandler(this.radiobutton_CheckedChanged);
			// 
			// tabActionsByFile
			// 
			this.tabActionsByFile.Caption = "Actions by file";
			this.tabActionsByFile.Controls.Add(this.tlFileActions);
			this.tabActionsByFile.Margin = new System.Windows.Forms.Padding(5);
			this.tabActionsByFile.Name = "tabActionsByFile";
			this.tabActionsByFile.Size = new System.Drawing.Size(570, 386);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.btnExportitem,
            this.btnCollapseitem,
            this.btnExpanditem,
            this.tabcontrolSummariesitem,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem3});
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(735, 350);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// btnExportitem
			// 
			this.btnExportitem.Control = this.btnExport;
			this.btnExportitem.Location = new System.Drawing.Point(704, 109);
			this.btnExportitem.MaxSize = new System.Drawing.Size(29, 29);
			this.btnExportitem.MinSize = new System.Drawing.Size(29, 29);
			this.btnExportitem.Name = "btnExportitem";
			this.btnExportitem.Size = new System.Drawing.Size(29, 29);
			this.btnExportitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.btnExportitem.TextSize = new System.Drawing.Size(0, 0);
			this.btnExportitem.TextVisible = false;
			// 
			// btnCollapseitem
			// 
			this.btnCollapseitem.Control = this.btnCollapse;
			this.btnCollapseitem.Location = new System.Drawing.Point(704, 69);
			this.btnCollapseitem.MaxSize = new System.Drawing.Size(29, 29);
			this.btnCollapseitem.MinSize = new System.Drawing.Size(29, 29);
			this.btnCollapseitem.Name = "btnCollapseitem";
			this.btnCollapseitem.Size = new System.Drawing.Size(29, 29);
			this.btnCollapseitem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.btnCollapseitem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCollapseitem.TextVisible = false;
			// 
			// btnExpanditem
			// 
			this.btnExpanditem.Control = this.btnExpand;
			this.btnExpanditem.Location = new System.Drawing.Point(704, 40);
			this.btnExpanditem.MaxSize = new System.Drawing.Size(29, 29);
			this.btnExpanditem.MinSize = new System.Drawing.Size(29, 29);
			this.btnExpanditem.Name = "btnExpanditem";
			this.btnExpanditem.Size = new System.Drawing.Size(29, 29);
			this.btnExpanditem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.btnExpanditem.TextSize = new System.Drawing.Size(0, 0);
			this.btnExpanditem.TextVisible = false;
			// 
			// tabcontrolSummariesitem
			// 
			this.tabcontrolSummariesitem.Control = this.tabcontrolSummaries;
			this.tabcontrolSummariesitem.Location = new System.Drawing.Point(0, 0);
			this.tabcontrolSummariesitem.Name = "tabcontrolSummariesitem";
			this.tabcontrolSummariesitem.Size = new System.Drawing.Size(704, 350);
			this.tabcontrolSummariesitem.TextSize = new System.Drawing.Size(0, 0);
			this.tabcontrolSummariesitem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(704, 138);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(29, 212);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(704, 98);
			this.emptySpaceItem2.MaxSize = new System.Drawing.Size(29, 11);
			this.emptySpaceItem2.MinSize = new System.Drawing.Size(29, 11);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(29, 11);
			this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(704, 0);
			this.emptySpaceItem3.MaxSize = new System.Drawing.Size(29, 40);
			this.emptySpaceItem3.MinSize = new System.Drawing.Size(29, 40);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(29, 40);
			this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// AxSummaries
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.AxSummarieslayoutControl1ConvertedLayout);
			this.Margin = new System.Windows.Forms.Padding(5);
			this.Name = "AxSummaries";
			this.Size = new System.Drawing.Size(735, 350);
			((System.ComponentModel.ISupportInitialize)(this.tlFileActions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AxSummarieslayoutControl1ConvertedLayout)).EndInit();
			this.AxSummarieslayoutControl1ConvertedLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabcontrolSummaries)).EndInit();
			this.tabcontrolSummaries.ResumeLayout(false);
			this.tabWarnings.ResumeLayout(false);
			this.tabActionsInSequence.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.framerActionsInSequence)).EndInit();
			this.framerActionsInSequence.ResumeLayout(false);
			this.pageByOrder.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tlSummariesByOrder)).EndInit();
			this.pageByObject.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tlSummariesByObject)).EndInit();
			this.pageByActionType.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tlSummariesByActionType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbxSummaries)).EndInit();
			this.gbxSummaries.ResumeLayout(false);
			this.gbxSummaries.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbSummariesByType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbSummariesByObject.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbSummariesByOrder.Properties)).EndInit();
			this.tabActionsByFile.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnExportitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCollapseitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnExpanditem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabcontrolSummariesitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private DevExpress.XtraEditors.SimpleButton btnCollapse;
		private DevExpress.XtraEditors.SimpleButton btnExpand;
		private DevExpress.XtraBars.Navigation.TabPane tabcontrolSummaries;
		private DevExpress.XtraBars.Navigation.TabNavigationPage tabWarnings;
		private axWarningGrid axWarningGrid;
		private DevExpress.XtraBars.Navigation.TabNavigationPage tabActionsInSequence;
		private DevExpress.XtraEditors.GroupControl gbxSummaries;
		private DevExpress.XtraEditors.CheckEdit rbSummariesByType;
		private DevExpress.XtraEditors.CheckEdit rbSummariesByObject;
		private DevExpress.XtraEditors.CheckEdit rbSummariesByOrder;
		private DevExpress.XtraBars.Navigation.TabNavigationPage tabActionsByFile;
		private DevExpress.XtraTreeList.TreeList tlFileActions;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colActionByFileImage;
		private DevExpress.XtraBars.Navigation.NavigationFrame framerActionsInSequence;
		private DevExpress.XtraBars.Navigation.NavigationPage pageByOrder;
		private DevExpress.XtraTreeList.TreeList tlSummariesByOrder;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
		private DevExpress.XtraBars.Navigation.NavigationPage pageByObject;
		private DevExpress.XtraTreeList.TreeList tlSummariesByObject;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
		private DevExpress.XtraBars.Navigation.NavigationPage pageByActionType;
		private DevExpress.XtraTreeList.TreeList tlSummariesByActionType;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colActionByFileQualifiedName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colActionByFileFullFileName;
		private DevExpress.XtraEditors.SimpleButton btnExport;
		private DevExpress.XtraLayout.LayoutControl AxSummarieslayoutControl1ConvertedLayout;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem btnExportitem;
		private DevExpress.XtraLayout.LayoutControlItem btnCollapseitem;
		private DevExpress.XtraLayout.LayoutControlItem btnExpanditem;
		private DevExpress.XtraLayout.LayoutControlItem tabcontrolSummariesitem;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;

	}
}
#pragma warning restore 1591
