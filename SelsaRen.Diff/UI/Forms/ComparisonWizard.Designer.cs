namespace SelsaRen.Diff.UI.Forms
{
    partial class ComparisonWizard
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComparisonWizard));
            this.label3 = new System.Windows.Forms.Label();
            this.pageHeader4 = new SelsaRen.Diff.UI.Controls.PageHeader();
            this.tlpBottomBar = new System.Windows.Forms.TableLayoutPanel();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnFinish = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.DropDownButton();
            this.pmSave = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barbtnSave = new DevExpress.XtraBars.BarButtonItem();
            this.barbtnSaveAs = new DevExpress.XtraBars.BarButtonItem();
            this.barManagerSave = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.frameProject = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.pageDataSources = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.axConnectTo2DB1 = new SelsaRen.Diff.UI.Controls.Compare.AxConnectTo2DB();
            this.headerDataSources = new SelsaRen.Diff.UI.Controls.PageHeader();
            this.pageOptions = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.projectOptions1 = new SelsaRen.Diff.UI.Controls.ProjectOptions();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnSelsaRenDefaultsOptions = new DevExpress.XtraEditors.SimpleButton();
            this.btnMyDefaultsOptions = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveAsMyDefaultsOptions = new DevExpress.XtraEditors.SimpleButton();
            this.pagePackage = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.projectPackageOptions1 = new SelsaRen.Diff.UI.Controls.Compare.ProjectPackageOptions();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnSelsaRenDefaultsOptionsP = new DevExpress.XtraEditors.SimpleButton();
            this.btnMyDefaultsOptionsp = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveAsMyDefaultsOptionsP = new DevExpress.XtraEditors.SimpleButton();
            this.pageOptionsSSIS = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnSelsaRenDefaultsSSIS = new DevExpress.XtraEditors.SimpleButton();
            this.btnMyDefaultsSSIS = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveAsMyDefaultsSSIS = new DevExpress.XtraEditors.SimpleButton();
            this.ssisOptions = new SelsaRen.Diff.UI.Controls.Compare.SSISOptions();
            this.pageSchemaMapping = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.axStructCompOwnersOptions1 = new SelsaRen.Diff.UI.Controls.Compare.AxStructCompOwnersOptions();
            this.lblSchemaMapping = new SelsaRen.Diff.UI.Controls.axLabelEx();
            this.pageObjectFilter = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.tvObjects1 = new SelsaRen.Diff.UI.Controls.Compare.axTreeView();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.axInfoTip1 = new SelsaRen.Diff.UI.Controls.axInfoTip();
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.btnImport = new DevExpress.XtraEditors.SimpleButton();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.frameObjects = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.pageObjects = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.pageHeader1 = new SelsaRen.Diff.UI.Controls.PageHeader();
            this.pageAdditionalScripts = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.axPrePostProcessingScript1 = new SelsaRen.Diff.UI.Controls.Synchronize.axPrePostProcessingScript();
            this.pageDataSourcesSSIS = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.axConnectTo2Pkg1 = new SelsaRen.Diff.UI.Controls.Compare.axConnectTo2Pkg();
            this.headerDataSourcesSSIS = new SelsaRen.Diff.UI.Controls.PageHeader();
            this.axDbObjects1 = new SelsaRen.Diff.UI.Controls.Compare.AxDbObjects();
            this.navigationBar = new DevExpress.XtraBars.Navigation.AccordionControl();
            this.accordionControlElement1 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.elDataSources = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.elOptions = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.elAdvancedOptions = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.elSchemaMapping = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.elObjectFilter = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.elPackage = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.elAdditionalScripts = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.elDataSourcesSSIS = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.elOptionsSSIS = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpBottomBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pmSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frameProject)).BeginInit();
            this.frameProject.SuspendLayout();
            this.pageDataSources.SuspendLayout();
            this.pageOptions.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.pagePackage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pageOptionsSSIS.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.pageSchemaMapping.SuspendLayout();
            this.pageObjectFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frameObjects)).BeginInit();
            this.frameObjects.SuspendLayout();
            this.pageAdditionalScripts.SuspendLayout();
            this.pageDataSourcesSSIS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navigationBar)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.Dock = System.Windows.Forms.DockStyle.Right;
            this.label3.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(755, 59);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(3, 469);
            this.label3.TabIndex = 48;
            // 
            // pageHeader4
            // 
            this.pageHeader4.BackColor = System.Drawing.Color.Transparent;
            this.pageHeader4.Description = "Additional scripts to be executed before and/or after the synchronization script is run";
            this.pageHeader4.Dock = System.Windows.Forms.DockStyle.Top;
            this.pageHeader4.Location = new System.Drawing.Point(8, 8);
            this.pageHeader4.Name = "pageHeader4";
            this.pageHeader4.Padding = new System.Windows.Forms.Padding(4);
            this.pageHeader4.Size = new System.Drawing.Size(750, 50);
            this.pageHeader4.TabIndex = 3;
            // 
            // tlpBottomBar
            // 
            this.tlpBottomBar.AutoSize = true;
            this.tlpBottomBar.BackColor = System.Drawing.Color.Transparent;
            this.tlpBottomBar.ColumnCount = 9;
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.tlpBottomBar.Controls.Add(this.btnCancel, 7, 1);
            this.tlpBottomBar.Controls.Add(this.btnFinish, 5, 1);
            this.tlpBottomBar.Controls.Add(this.btnSave, 1, 1);
            this.tlpBottomBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpBottomBar.Location = new System.Drawing.Point(0, 631);
            this.tlpBottomBar.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBottomBar.Name = "tlpBottomBar";
            this.tlpBottomBar.Padding = new System.Windows.Forms.Padding(5);
            this.tlpBottomBar.RowCount = 3;
            this.tlpBottomBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpBottomBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBottomBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpBottomBar.Size = new System.Drawing.Size(882, 50);
            this.tlpBottomBar.TabIndex = 201;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(797, 15);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.Location = new System.Drawing.Point(712, 15);
            this.btnFinish.Margin = new System.Windows.Forms.Padding(0);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this.btnFinish.Size = new System.Drawing.Size(75, 25);
            this.btnFinish.TabIndex = 5;
            this.btnFinish.Text = "Compare";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click_1);
            // 
            // btnSave
            // 
            this.btnSave.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.SplitButton;
            this.btnSave.DropDownControl = this.pmSave;
            this.btnSave.Location = new System.Drawing.Point(10, 15);
            this.btnSave.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            this.btnSave.Size = new System.Drawing.Size(75, 25);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click_1);
            // 
            // pmSave
            // 
            this.pmSave.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnSaveAs)});
            this.pmSave.Manager = this.barManagerSave;
            this.pmSave.Name = "pmSave";
            // 
            // barbtnSave
            // 
            this.barbtnSave.Caption = "Save";
            this.barbtnSave.Id = 0;
            this.barbtnSave.Name = "barbtnSave";
            this.barbtnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barbtnSave_ItemClick);
            // 
            // barbtnSaveAs
            // 
            this.barbtnSaveAs.Caption = "Save as";
            this.barbtnSaveAs.Id = 1;
            this.barbtnSaveAs.Name = "barbtnSaveAs";
            this.barbtnSaveAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barbtnSaveAs_ItemClick);
            // 
            // barManagerSave
            // 
            this.barManagerSave.DockControls.Add(this.barDockControlTop);
            this.barManagerSave.DockControls.Add(this.barDockControlBottom);
            this.barManagerSave.DockControls.Add(this.barDockControlLeft);
            this.barManagerSave.DockControls.Add(this.barDockControlRight);
            this.barManagerSave.Form = this;
            this.barManagerSave.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barbtnSave,
            this.barbtnSaveAs});
            this.barManagerSave.MaxItemId = 2;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManagerSave;
            this.barDockControlTop.Size = new System.Drawing.Size(882, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 681);
            this.barDockControlBottom.Manager = this.barManagerSave;
            this.barDockControlBottom.Size = new System.Drawing.Size(882, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManagerSave;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 681);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(882, 0);
            this.barDockControlRight.Manager = this.barManagerSave;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 681);
            // 
            // frameProject
            // 
            this.frameProject.Controls.Add(this.pageDataSources);
            this.frameProject.Controls.Add(this.pageOptions);
            this.frameProject.Controls.Add(this.pagePackage);
            this.frameProject.Controls.Add(this.pageOptionsSSIS);
            this.frameProject.Controls.Add(this.pageSchemaMapping);
            this.frameProject.Controls.Add(this.pageObjectFilter);
            this.frameProject.Controls.Add(this.pageAdditionalScripts);
            this.frameProject.Controls.Add(this.pageDataSourcesSSIS);
            this.frameProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frameProject.Location = new System.Drawing.Point(160, 3);
            this.frameProject.Margin = new System.Windows.Forms.Padding(7, 3, 3, 3);
            this.frameProject.Name = "frameProject";
            this.frameProject.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.pageDataSources,
            this.pageOptions,
            this.pagePackage,
            this.pageSchemaMapping,
            this.pageObjectFilter,
            this.pageAdditionalScripts,
            this.pageDataSourcesSSIS,
            this.pageOptionsSSIS});
            this.frameProject.SelectedPage = this.pageDataSources;
            this.frameProject.Size = new System.Drawing.Size(714, 625);
            this.frameProject.TabIndex = 1;
            this.frameProject.TabStop = false;
            this.frameProject.Text = "navigationFrame1";
            this.frameProject.TransitionAnimationProperties.FrameCount = 0;
            this.frameProject.TransitionAnimationProperties.FrameInterval = 0;
            this.frameProject.TransitionType = DevExpress.Utils.Animation.Transitions.Push;
            // 
            // pageDataSources
            // 
            this.pageDataSources.Controls.Add(this.axConnectTo2DB1);
            this.pageDataSources.Controls.Add(this.headerDataSources);
            this.pageDataSources.Name = "pageDataSources";
            this.pageDataSources.Size = new System.Drawing.Size(714, 625);
            // 
            // axConnectTo2DB1
            // 
            this.axConnectTo2DB1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axConnectTo2DB1.Location = new System.Drawing.Point(0, 32);
            this.axConnectTo2DB1.Margin = new System.Windows.Forms.Padding(0);
            this.axConnectTo2DB1.Name = "axConnectTo2DB1";
            this.axConnectTo2DB1.Padding = new System.Windows.Forms.Padding(4);
            this.axConnectTo2DB1.Size = new System.Drawing.Size(723, 596);
            this.axConnectTo2DB1.TabIndex = 1;
            this.axConnectTo2DB1.ShowMetroMessageInfo += new SelsaRen.Diff.UI.Controls.Compare.AxConnectTo2DB.OnMetroMessageInfo(this.AxConnectTo2DB1_ShowMetroMessageInfo);
            this.axConnectTo2DB1.ShowMetroMessageQuestion += new SelsaRen.Diff.UI.Controls.Compare.AxConnectTo2DB.OnMetroMessageQuestion(this.AxConnectTo2DB1_ShowMetroMessageQuestion);
            // 
            // headerDataSources
            // 
            this.headerDataSources.BackColor = System.Drawing.Color.Transparent;
            this.headerDataSources.Description = "Select data source types and details";
            this.headerDataSources.Location = new System.Drawing.Point(0, 9);
            this.headerDataSources.Name = "headerDataSources";
            this.headerDataSources.Size = new System.Drawing.Size(694, 20);
            this.headerDataSources.TabIndex = 0;
            // 
            // pageOptions
            // 
            this.pageOptions.Controls.Add(this.projectOptions1);
            this.pageOptions.Controls.Add(this.tableLayoutPanel4);
            this.pageOptions.Name = "pageOptions";
            this.pageOptions.Size = new System.Drawing.Size(714, 625);
            // 
            // projectOptions1
            // 
            this.projectOptions1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.projectOptions1.Location = new System.Drawing.Point(0, 0);
            this.projectOptions1.Margin = new System.Windows.Forms.Padding(0);
            this.projectOptions1.Name = "projectOptions1";
            this.projectOptions1.Options = null;
            this.projectOptions1.Padding = new System.Windows.Forms.Padding(0, 7, 0, 7);
            this.projectOptions1.Size = new System.Drawing.Size(712, 580);
            this.projectOptions1.TabIndex = 0;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 4;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.Controls.Add(this.btnSelsaRenDefaultsOptions, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnMyDefaultsOptions, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnSaveAsMyDefaultsOptions, 3, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 586);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.Padding = new System.Windows.Forms.Padding(10, 5, 2, 5);
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(714, 39);
            this.tableLayoutPanel4.TabIndex = 2;
            // 
            // btnSelsaRenDefaultsOptions
            // 
            this.btnSelsaRenDefaultsOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelsaRenDefaultsOptions.ImageOptions.ImageIndex = 1;
            this.btnSelsaRenDefaultsOptions.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnSelsaRenDefaultsOptions.ImageOptions.ImageToTextIndent = -2;
            this.btnSelsaRenDefaultsOptions.Location = new System.Drawing.Point(10, 7);
            this.btnSelsaRenDefaultsOptions.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.btnSelsaRenDefaultsOptions.Name = "btnSelsaRenDefaultsOptions";
            this.btnSelsaRenDefaultsOptions.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnSelsaRenDefaultsOptions.Size = new System.Drawing.Size(131, 25);
            this.btnSelsaRenDefaultsOptions.TabIndex = 1;
            this.btnSelsaRenDefaultsOptions.Text = "SelsaRen defaults";
            this.btnSelsaRenDefaultsOptions.Click += new System.EventHandler(this.btnSelsaRenDefaultsOptions_Click);
            // 
            // btnMyDefaultsOptions
            // 
            this.btnMyDefaultsOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMyDefaultsOptions.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnMyDefaultsOptions.Location = new System.Drawing.Point(151, 7);
            this.btnMyDefaultsOptions.Margin = new System.Windows.Forms.Padding(10, 2, 0, 2);
            this.btnMyDefaultsOptions.Name = "btnMyDefaultsOptions";
            this.btnMyDefaultsOptions.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnMyDefaultsOptions.Size = new System.Drawing.Size(101, 25);
            this.btnMyDefaultsOptions.TabIndex = 2;
            this.btnMyDefaultsOptions.Text = "My defaults";
            this.btnMyDefaultsOptions.Click += new System.EventHandler(this.btnMyDefaultsOptions_Click);
            // 
            // btnSaveAsMyDefaultsOptions
            // 
            this.btnSaveAsMyDefaultsOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveAsMyDefaultsOptions.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnSaveAsMyDefaultsOptions.Location = new System.Drawing.Point(570, 7);
            this.btnSaveAsMyDefaultsOptions.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.btnSaveAsMyDefaultsOptions.Name = "btnSaveAsMyDefaultsOptions";
            this.btnSaveAsMyDefaultsOptions.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnSaveAsMyDefaultsOptions.Size = new System.Drawing.Size(142, 25);
            this.btnSaveAsMyDefaultsOptions.TabIndex = 3;
            this.btnSaveAsMyDefaultsOptions.Text = "Save as my defaults";
            this.btnSaveAsMyDefaultsOptions.Click += new System.EventHandler(this.btnSaveAsMyDefaultsOptions_Click);
            // 
            // pagePackage
            // 
            this.pagePackage.Controls.Add(this.projectPackageOptions1);
            this.pagePackage.Controls.Add(this.tableLayoutPanel1);
            this.pagePackage.Name = "pagePackage";
            this.pagePackage.Size = new System.Drawing.Size(714, 625);
            // 
            // projectPackageOptions1
            // 
            this.projectPackageOptions1.Appearance.Options.UseFont = true;
            this.projectPackageOptions1.AutoScroll = true;
            this.projectPackageOptions1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectPackageOptions1.Location = new System.Drawing.Point(0, 0);
            this.projectPackageOptions1.Name = "projectPackageOptions1";
            this.projectPackageOptions1.Options = null;
            this.projectPackageOptions1.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.projectPackageOptions1.Size = new System.Drawing.Size(714, 586);
            this.projectPackageOptions1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.btnSelsaRenDefaultsOptionsP, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnMyDefaultsOptionsp, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSaveAsMyDefaultsOptionsP, 3, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 586);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(10, 5, 0, 5);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(714, 39);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // btnSelsaRenDefaultsOptionsP
            // 
            this.btnSelsaRenDefaultsOptionsP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelsaRenDefaultsOptionsP.ImageOptions.ImageIndex = 1;
            this.btnSelsaRenDefaultsOptionsP.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnSelsaRenDefaultsOptionsP.ImageOptions.ImageToTextIndent = -2;
            this.btnSelsaRenDefaultsOptionsP.Location = new System.Drawing.Point(10, 7);
            this.btnSelsaRenDefaultsOptionsP.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.btnSelsaRenDefaultsOptionsP.Name = "btnSelsaRenDefaultsOptionsP";
            this.btnSelsaRenDefaultsOptionsP.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnSelsaRenDefaultsOptionsP.Size = new System.Drawing.Size(131, 25);
            this.btnSelsaRenDefaultsOptionsP.TabIndex = 1;
            this.btnSelsaRenDefaultsOptionsP.Text = "SelsaRen defaults";
            this.btnSelsaRenDefaultsOptionsP.Click += new System.EventHandler(this.btnSelsaRenDefaultsPackage_Click);
            // 
            // btnMyDefaultsOptionsp
            // 
            this.btnMyDefaultsOptionsp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMyDefaultsOptionsp.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnMyDefaultsOptionsp.Location = new System.Drawing.Point(151, 7);
            this.btnMyDefaultsOptionsp.Margin = new System.Windows.Forms.Padding(10, 2, 0, 2);
            this.btnMyDefaultsOptionsp.Name = "btnMyDefaultsOptionsp";
            this.btnMyDefaultsOptionsp.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnMyDefaultsOptionsp.Size = new System.Drawing.Size(101, 25);
            this.btnMyDefaultsOptionsp.TabIndex = 2;
            this.btnMyDefaultsOptionsp.Text = "My defaults";
            this.btnMyDefaultsOptionsp.Click += new System.EventHandler(this.btnMyDefaultsPackage_Click);
            // 
            // btnSaveAsMyDefaultsOptionsP
            // 
            this.btnSaveAsMyDefaultsOptionsP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveAsMyDefaultsOptionsP.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnSaveAsMyDefaultsOptionsP.Location = new System.Drawing.Point(572, 7);
            this.btnSaveAsMyDefaultsOptionsP.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.btnSaveAsMyDefaultsOptionsP.Name = "btnSaveAsMyDefaultsOptionsP";
            this.btnSaveAsMyDefaultsOptionsP.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnSaveAsMyDefaultsOptionsP.Size = new System.Drawing.Size(142, 25);
            this.btnSaveAsMyDefaultsOptionsP.TabIndex = 3;
            this.btnSaveAsMyDefaultsOptionsP.Text = "Save as my defaults";
            this.btnSaveAsMyDefaultsOptionsP.Click += new System.EventHandler(this.btnSaveAsMyDefaultsPackage_Click);
            // 
            // pageOptionsSSIS
            // 
            this.pageOptionsSSIS.Controls.Add(this.tableLayoutPanel2);
            this.pageOptionsSSIS.Controls.Add(this.ssisOptions);
            this.pageOptionsSSIS.Name = "pageOptionsSSIS";
            this.pageOptionsSSIS.Size = new System.Drawing.Size(714, 625);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.btnSelsaRenDefaultsSSIS, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnMyDefaultsSSIS, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnSaveAsMyDefaultsSSIS, 3, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 586);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(6, 5, 0, 5);
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(714, 39);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // btnSelsaRenDefaultsSSIS
            // 
            this.btnSelsaRenDefaultsSSIS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelsaRenDefaultsSSIS.ImageOptions.ImageIndex = 1;
            this.btnSelsaRenDefaultsSSIS.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnSelsaRenDefaultsSSIS.ImageOptions.ImageToTextIndent = -2;
            this.btnSelsaRenDefaultsSSIS.Location = new System.Drawing.Point(6, 7);
            this.btnSelsaRenDefaultsSSIS.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.btnSelsaRenDefaultsSSIS.Name = "btnSelsaRenDefaultsSSIS";
            this.btnSelsaRenDefaultsSSIS.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnSelsaRenDefaultsSSIS.Size = new System.Drawing.Size(131, 25);
            this.btnSelsaRenDefaultsSSIS.TabIndex = 3;
            this.btnSelsaRenDefaultsSSIS.Text = "SelsaRen defaults";
            this.btnSelsaRenDefaultsSSIS.Click += new System.EventHandler(this.btnSelsaRenDefaultsSSIS_Click);
            // 
            // btnMyDefaultsSSIS
            // 
            this.btnMyDefaultsSSIS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMyDefaultsSSIS.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnMyDefaultsSSIS.Location = new System.Drawing.Point(147, 7);
            this.btnMyDefaultsSSIS.Margin = new System.Windows.Forms.Padding(10, 2, 0, 2);
            this.btnMyDefaultsSSIS.Name = "btnMyDefaultsSSIS";
            this.btnMyDefaultsSSIS.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnMyDefaultsSSIS.Size = new System.Drawing.Size(101, 25);
            this.btnMyDefaultsSSIS.TabIndex = 4;
            this.btnMyDefaultsSSIS.Text = "My defaults";
            this.btnMyDefaultsSSIS.Click += new System.EventHandler(this.btnMyDefaultsSSIS_Click_1);
            // 
            // btnSaveAsMyDefaultsSSIS
            // 
            this.btnSaveAsMyDefaultsSSIS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveAsMyDefaultsSSIS.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnSaveAsMyDefaultsSSIS.Location = new System.Drawing.Point(570, 7);
            this.btnSaveAsMyDefaultsSSIS.Margin = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this.btnSaveAsMyDefaultsSSIS.Name = "btnSaveAsMyDefaultsSSIS";
            this.btnSaveAsMyDefaultsSSIS.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnSaveAsMyDefaultsSSIS.Size = new System.Drawing.Size(142, 25);
            this.btnSaveAsMyDefaultsSSIS.TabIndex = 5;
            this.btnSaveAsMyDefaultsSSIS.Text = "Save as my defaults";
            this.btnSaveAsMyDefaultsSSIS.Click += new System.EventHandler(this.btnSaveAsMyDefaultsSSIS_Click);
            // 
            // ssisOptions
            // 
            this.ssisOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ssisOptions.Appearance.Options.UseFont = true;
            this.ssisOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ssisOptions.Location = new System.Drawing.Point(-6, 9);
            this.ssisOptions.Name = "ssisOptions";
            this.ssisOptions.Options = null;
            this.ssisOptions.Size = new System.Drawing.Size(718, 572);
            this.ssisOptions.TabIndex = 0;
            // 
            // pageSchemaMapping
            // 
            this.pageSchemaMapping.Controls.Add(this.axStructCompOwnersOptions1);
            this.pageSchemaMapping.Controls.Add(this.lblSchemaMapping);
            this.pageSchemaMapping.Name = "pageSchemaMapping";
            this.pageSchemaMapping.Size = new System.Drawing.Size(714, 625);
            // 
            // axStructCompOwnersOptions1
            // 
            this.axStructCompOwnersOptions1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axStructCompOwnersOptions1.Appearance.Options.UseFont = true;
            this.axStructCompOwnersOptions1.Location = new System.Drawing.Point(6, 37);
            this.axStructCompOwnersOptions1.Name = "axStructCompOwnersOptions1";
            this.axStructCompOwnersOptions1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.axStructCompOwnersOptions1.Size = new System.Drawing.Size(708, 585);
            this.axStructCompOwnersOptions1.TabIndex = 1;
            // 
            // lblSchemaMapping
            // 
            this.lblSchemaMapping.AutoSize = true;
            this.lblSchemaMapping.Header = "Customize schema mapping";
            this.lblSchemaMapping.InfoDescription = resources.GetString("lblSchemaMapping.InfoDescription");
            this.lblSchemaMapping.InfoText = "Startup action";
            this.lblSchemaMapping.Location = new System.Drawing.Point(7, 12);
            this.lblSchemaMapping.MinimumSize = new System.Drawing.Size(10, 10);
            this.lblSchemaMapping.Name = "lblSchemaMapping";
            this.lblSchemaMapping.ShowInfoTip = false;
            this.lblSchemaMapping.Size = new System.Drawing.Size(215, 18);
            this.lblSchemaMapping.TabIndex = 0;
            this.lblSchemaMapping.TabStop = false;
            // 
            // pageObjectFilter
            // 
            this.pageObjectFilter.Controls.Add(this.tvObjects1);
            this.pageObjectFilter.Controls.Add(this.layoutControl1);
            this.pageObjectFilter.Controls.Add(this.frameObjects);
            this.pageObjectFilter.Controls.Add(this.pageHeader1);
            this.pageObjectFilter.Name = "pageObjectFilter";
            this.pageObjectFilter.Size = new System.Drawing.Size(714, 625);
            // 
            // tvObjects1
            // 
            this.tvObjects1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tvObjects1.Location = new System.Drawing.Point(6, 45);
            this.tvObjects1.Name = "tvObjects1";
            this.tvObjects1.Size = new System.Drawing.Size(214, 547);
            this.tvObjects1.TabIndex = 0;
            this.tvObjects1.AfterSelect += new DevExpress.XtraTreeList.NodeEventHandler(this.TvObjects1_AfterSelect);
            this.tvObjects1.BeforeSelect += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.TvObjects1_BeforeSelect);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.axInfoTip1);
            this.layoutControl1.Controls.Add(this.btnExport);
            this.layoutControl1.Controls.Add(this.btnImport);
            this.layoutControl1.Controls.Add(this.textEdit1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.layoutControl1.Location = new System.Drawing.Point(0, 598);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(726, 266, 650, 400);
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(714, 27);
            this.layoutControl1.TabIndex = 4;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // axInfoTip1
            // 
            this.axInfoTip1.Location = new System.Drawing.Point(703, 7);
            this.axInfoTip1.Name = "axInfoTip1";
            this.axInfoTip1.Size = new System.Drawing.Size(10, 18);
            this.axInfoTip1.TabIndex = 7;
            this.axInfoTip1.TabStop = false;
            this.axInfoTip1.TooltipText = null;
            this.axInfoTip1.TooltipTitle = null;
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(91, 1);
            this.btnExport.MinimumSize = new System.Drawing.Size(75, 25);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 25);
            this.btnExport.StyleController = this.layoutControl1;
            this.btnExport.TabIndex = 6;
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.BtnExport_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(7, 1);
            this.btnImport.MinimumSize = new System.Drawing.Size(75, 25);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 25);
            this.btnImport.StyleController = this.layoutControl1;
            this.btnImport.TabIndex = 5;
            this.btnImport.Text = "Import";
            this.btnImport.Click += new System.EventHandler(this.BtnImport_Click);
            // 
            // textEdit1
            // 
            this.textEdit1.Location = new System.Drawing.Point(602, 5);
            this.textEdit1.MenuManager = this.barManagerSave;
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Properties.ReadOnly = true;
            this.textEdit1.Size = new System.Drawing.Size(94, 20);
            this.textEdit1.StyleController = this.layoutControl1;
            this.textEdit1.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.emptySpaceItem3,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(714, 27);
            this.layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(1, 0, 0, 0);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.textEdit1;
            this.layoutControlItem1.Location = new System.Drawing.Point(537, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(156, 27);
            this.layoutControlItem1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 3, 0);
            this.layoutControlItem1.Text = "Bitwise set:";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(55, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(163, 0);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(104, 20);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(374, 27);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnImport;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(79, 28);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(79, 20);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 1, 1);
            this.layoutControlItem2.Size = new System.Drawing.Size(79, 27);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.btnExport;
            this.layoutControlItem3.Location = new System.Drawing.Point(84, 0);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(79, 28);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(79, 20);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 1, 1);
            this.layoutControlItem3.Size = new System.Drawing.Size(79, 27);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.axInfoTip1;
            this.layoutControlItem4.Location = new System.Drawing.Point(693, 0);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(19, 0);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(1, 25);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(16, 27);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, -1, 5, 0);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(79, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(5, 10);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(5, 27);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // frameObjects
            // 
            this.frameObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.frameObjects.Controls.Add(this.pageObjects);
            this.frameObjects.Location = new System.Drawing.Point(220, 34);
            this.frameObjects.Name = "frameObjects";
            this.frameObjects.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.pageObjects});
            this.frameObjects.SelectedPage = this.pageObjects;
            this.frameObjects.Size = new System.Drawing.Size(494, 569);
            this.frameObjects.TabIndex = 3;
            this.frameObjects.Text = "navigationFrame1";
            this.frameObjects.TransitionAnimationProperties.FrameCount = 0;
            this.frameObjects.TransitionAnimationProperties.FrameInterval = 0;
            this.frameObjects.TransitionType = DevExpress.Utils.Animation.Transitions.Push;
            // 
            // pageObjects
            // 
            this.pageObjects.BackgroundPadding = new System.Windows.Forms.Padding(8);
            this.pageObjects.Name = "pageObjects";
            this.pageObjects.Size = new System.Drawing.Size(494, 569);
            // 
            // pageHeader1
            // 
            this.pageHeader1.BackColor = System.Drawing.Color.Transparent;
            this.pageHeader1.Description = "Select object types or specific objects  to compare";
            this.pageHeader1.Location = new System.Drawing.Point(0, 9);
            this.pageHeader1.Name = "pageHeader1";
            this.pageHeader1.Size = new System.Drawing.Size(694, 27);
            this.pageHeader1.TabIndex = 1;
            // 
            // pageAdditionalScripts
            // 
            this.pageAdditionalScripts.Controls.Add(this.axPrePostProcessingScript1);
            this.pageAdditionalScripts.Name = "pageAdditionalScripts";
            this.pageAdditionalScripts.Size = new System.Drawing.Size(714, 625);
            // 
            // axPrePostProcessingScript1
            // 
            this.axPrePostProcessingScript1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axPrePostProcessingScript1.Location = new System.Drawing.Point(7, 8);
            this.axPrePostProcessingScript1.Margin = new System.Windows.Forms.Padding(0);
            this.axPrePostProcessingScript1.Name = "axPrePostProcessingScript1";
            this.axPrePostProcessingScript1.Size = new System.Drawing.Size(710, 634);
            this.axPrePostProcessingScript1.TabIndex = 0;
            // 
            // pageDataSourcesSSIS
            // 
            this.pageDataSourcesSSIS.Controls.Add(this.axConnectTo2Pkg1);
            this.pageDataSourcesSSIS.Controls.Add(this.headerDataSourcesSSIS);
            this.pageDataSourcesSSIS.Name = "pageDataSourcesSSIS";
            this.pageDataSourcesSSIS.Size = new System.Drawing.Size(714, 625);
            // 
            // axConnectTo2Pkg1
            // 
            this.axConnectTo2Pkg1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axConnectTo2Pkg1.Location = new System.Drawing.Point(0, 37);
            this.axConnectTo2Pkg1.Name = "axConnectTo2Pkg1";
            this.axConnectTo2Pkg1.Size = new System.Drawing.Size(661, 591);
            this.axConnectTo2Pkg1.TabIndex = 1;
            // 
            // headerDataSourcesSSIS
            // 
            this.headerDataSourcesSSIS.BackColor = System.Drawing.Color.Transparent;
            this.headerDataSourcesSSIS.Description = "Select package details";
            this.headerDataSourcesSSIS.Location = new System.Drawing.Point(0, 9);
            this.headerDataSourcesSSIS.Name = "headerDataSourcesSSIS";
            this.headerDataSourcesSSIS.Size = new System.Drawing.Size(694, 22);
            this.headerDataSourcesSSIS.TabIndex = 0;
            // 
            // axDbObjects1
            // 
            this.axDbObjects1.Appearance.Options.UseFont = true;
            this.axDbObjects1.IsSetChangedFromLastSave = false;
            this.axDbObjects1.Location = new System.Drawing.Point(3, 3);
            this.axDbObjects1.Name = "axDbObjects1";
            this.axDbObjects1.Size = new System.Drawing.Size(544, 649);
            this.axDbObjects1.TabIndex = 2;
            // 
            // navigationBar
            // 
            this.navigationBar.AllowItemSelection = true;
            this.navigationBar.Cursor = System.Windows.Forms.Cursors.Default;
            this.navigationBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navigationBar.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElement1});
            this.navigationBar.ItemHeight = 12;
            this.navigationBar.Location = new System.Drawing.Point(10, 10);
            this.navigationBar.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.navigationBar.Name = "navigationBar";
            this.navigationBar.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Touch;
            this.navigationBar.Size = new System.Drawing.Size(143, 621);
            this.navigationBar.TabIndex = 1;
            this.navigationBar.TabStop = false;
            this.navigationBar.Text = "accordionControl1";
            this.navigationBar.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.accordionControl1_SelectedElementChanged);
            // 
            // accordionControlElement1
            // 
            this.accordionControlElement1.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.elDataSources,
            this.elOptions,
            this.elAdvancedOptions,
            this.elDataSourcesSSIS,
            this.elOptionsSSIS});
            this.accordionControlElement1.Expanded = true;
            this.accordionControlElement1.HeaderVisible = false;
            this.accordionControlElement1.Name = "accordionControlElement1";
            this.accordionControlElement1.Text = "Element1";
            // 
            // elDataSources
            // 
            this.elDataSources.Name = "elDataSources";
            this.elDataSources.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.elDataSources.Text = "Data sources";
            // 
            // elOptions
            // 
            this.elOptions.Name = "elOptions";
            this.elOptions.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.elOptions.Text = "Options";
            // 
            // elAdvancedOptions
            // 
            this.elAdvancedOptions.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.elSchemaMapping,
            this.elObjectFilter,
            this.elPackage,
            this.elAdditionalScripts});
            this.elAdvancedOptions.Expanded = true;
            this.elAdvancedOptions.Name = "elAdvancedOptions";
            this.elAdvancedOptions.Text = " Advanced options";
            // 
            // elSchemaMapping
            // 
            this.elSchemaMapping.Name = "elSchemaMapping";
            this.elSchemaMapping.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.elSchemaMapping.Text = "Schema mapping";
            // 
            // elObjectFilter
            // 
            this.elObjectFilter.Name = "elObjectFilter";
            this.elObjectFilter.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.elObjectFilter.Text = "Object filter";
            // 
            // elPackage
            // 
            this.elPackage.Name = "elPackage";
            this.elPackage.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.elPackage.Text = "Package";
            // 
            // elAdditionalScripts
            // 
            this.elAdditionalScripts.Name = "elAdditionalScripts";
            this.elAdditionalScripts.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.elAdditionalScripts.Text = "Additional scripts";
            // 
            // elDataSourcesSSIS
            // 
            this.elDataSourcesSSIS.Name = "elDataSourcesSSIS";
            this.elDataSourcesSSIS.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.elDataSourcesSSIS.Text = "Data sources";
            // 
            // elOptionsSSIS
            // 
            this.elOptionsSSIS.Name = "elOptionsSSIS";
            this.elOptionsSSIS.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.elOptionsSSIS.Text = "Options";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 153F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.navigationBar, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.frameProject, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(882, 631);
            this.tableLayoutPanel3.TabIndex = 202;
            // 
            // ComparisonWizard
            // 
            this.AcceptButton = this.btnFinish;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(950, 681);
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.tlpBottomBar);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.HelpButton = true;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(898, 720);
            this.Name = "ComparisonWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ComparisonWizard";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ComparisonWizard_HelpButtonClicked);
            this.LocationChanged += new System.EventHandler(this.ComparisonWizard_LocationChanged);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ComparisonWizard_KeyUp);
            this.tlpBottomBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pmSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frameProject)).EndInit();
            this.frameProject.ResumeLayout(false);
            this.pageDataSources.ResumeLayout(false);
            this.pageOptions.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.pagePackage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pageOptionsSSIS.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.pageSchemaMapping.ResumeLayout(false);
            this.pageSchemaMapping.PerformLayout();
            this.pageObjectFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frameObjects)).EndInit();
            this.frameObjects.ResumeLayout(false);
            this.pageAdditionalScripts.ResumeLayout(false);
            this.pageDataSourcesSSIS.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navigationBar)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private SelsaRen.Diff.UI.Controls.PageHeader pageHeader4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel tlpBottomBar;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnFinish;
        private DevExpress.XtraEditors.DropDownButton btnSave;
        private DevExpress.XtraBars.PopupMenu pmSave;
        private DevExpress.XtraBars.BarButtonItem barbtnSave;
        private DevExpress.XtraBars.BarButtonItem barbtnSaveAs;
        private DevExpress.XtraBars.BarManager barManagerSave;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevExpress.XtraBars.Navigation.AccordionControl navigationBar;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement1;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elDataSources;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elOptions;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elAdvancedOptions;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elPackage;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elSchemaMapping;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elObjectFilter;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elAdditionalScripts;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elDataSourcesSSIS;
        private DevExpress.XtraBars.Navigation.AccordionControlElement elOptionsSSIS;
        private DevExpress.XtraBars.Navigation.NavigationFrame frameProject;
        private DevExpress.XtraBars.Navigation.NavigationPage pageDataSources;
        private SelsaRen.Diff.UI.Controls.Compare.AxConnectTo2DB axConnectTo2DB1;
        private SelsaRen.Diff.UI.Controls.PageHeader headerDataSources;
        private DevExpress.XtraBars.Navigation.NavigationPage pageOptions;
        private SelsaRen.Diff.UI.Controls.ProjectOptions projectOptions1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private DevExpress.XtraEditors.SimpleButton btnSelsaRenDefaultsOptions;
        private DevExpress.XtraEditors.SimpleButton btnMyDefaultsOptions;
        private DevExpress.XtraEditors.SimpleButton btnSaveAsMyDefaultsOptions;
        private DevExpress.XtraBars.Navigation.NavigationPage pagePackage;
        private SelsaRen.Diff.UI.Controls.Compare.ProjectPackageOptions projectPackageOptions1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.SimpleButton btnSelsaRenDefaultsOptionsP;
        private DevExpress.XtraEditors.SimpleButton btnMyDefaultsOptionsp;
        private DevExpress.XtraEditors.SimpleButton btnSaveAsMyDefaultsOptionsP;
        private DevExpress.XtraBars.Navigation.NavigationPage pageOptionsSSIS;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.SimpleButton btnSelsaRenDefaultsSSIS;
        private DevExpress.XtraEditors.SimpleButton btnMyDefaultsSSIS;
        private DevExpress.XtraEditors.SimpleButton btnSaveAsMyDefaultsSSIS;
        private SelsaRen.Diff.UI.Controls.Compare.SSISOptions ssisOptions;
        private DevExpress.XtraBars.Navigation.NavigationPage pageSchemaMapping;
        private SelsaRen.Diff.UI.Controls.Compare.AxStructCompOwnersOptions axStructCompOwnersOptions1;
        private SelsaRen.Diff.UI.Controls.axLabelEx lblSchemaMapping;
        private DevExpress.XtraBars.Navigation.NavigationPage pageObjectFilter;
        private DevExpress.XtraBars.Navigation.NavigationFrame frameObjects;
        private DevExpress.XtraBars.Navigation.NavigationPage pageObjects;
        private SelsaRen.Diff.UI.Controls.Compare.AxDbObjects axDbObjects1;
        private SelsaRen.Diff.UI.Controls.PageHeader pageHeader1;
        private SelsaRen.Diff.UI.Controls.Compare.axTreeView tvObjects1;
        private DevExpress.XtraBars.Navigation.NavigationPage pageAdditionalScripts;
        private SelsaRen.Diff.UI.Controls.Synchronize.axPrePostProcessingScript axPrePostProcessingScript1;
        private DevExpress.XtraBars.Navigation.NavigationPage pageDataSourcesSSIS;
        private SelsaRen.Diff.UI.Controls.Compare.axConnectTo2Pkg axConnectTo2Pkg1;
        private SelsaRen.Diff.UI.Controls.PageHeader headerDataSourcesSSIS;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private SelsaRen.Diff.UI.Controls.axInfoTip axInfoTip1;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraEditors.SimpleButton btnImport;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
