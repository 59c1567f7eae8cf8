using DevExpress.XtraRichEdit.Model;
using SelsaRen.Diff.Shared.UI.Controls.Synchronize;
using SelsaRen.Diff.Shared.UI.Controls;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    partial class SynchronizationWizard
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.btnBack = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveAsBatch = new DevExpress.XtraEditors.SimpleButton();
            this.gbxTop = new DevExpress.XtraEditors.GroupControl();
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.pbxLogo = new DevExpress.XtraEditors.PictureEdit();
            this.gbxStatus = new DevExpress.XtraEditors.GroupControl();
            this.lblDatasource2 = new DevExpress.XtraEditors.LabelControl();
            this.picDatasource2 = new DevExpress.XtraEditors.PictureEdit();
            this.picDirection = new DevExpress.XtraEditors.PictureEdit();
            this.lblDatasource1 = new DevExpress.XtraEditors.LabelControl();
            this.picDatasource1 = new DevExpress.XtraEditors.PictureEdit();
            this.lblCounts = new DevExpress.XtraEditors.LabelControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.tabWizard = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.tabSyncDirection = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.tabDependencies = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.tabOutputsOptions = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.tabSummaryAndWarnings = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.axSyncWizardSteps = new SelsaRen.Diff.Shared.UI.Controls.Synchronize.axSyncWizardSteps();
            this.tlpBottomBar = new System.Windows.Forms.TableLayoutPanel();
            this.axInfoTipSaveAsBatch = new SelsaRen.Diff.Shared.UI.Controls.axInfoTip();
            ((System.ComponentModel.ISupportInitialize)(this.gbxTop)).BeginInit();
            this.gbxTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxStatus)).BeginInit();
            this.gbxStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDatasource2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDirection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDatasource1.Properties)).BeginInit();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabWizard)).BeginInit();
            this.tabWizard.SuspendLayout();
            this.tabSyncDirection.SuspendLayout();
            this.tabDependencies.SuspendLayout();
            this.tabOutputsOptions.SuspendLayout();
            this.tabSummaryAndWarnings.SuspendLayout();
            this.tlpBottomBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(829, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            this.btnNext.AutoSize = true;
            this.btnNext.Location = new System.Drawing.Point(744, 7);
            this.btnNext.Margin = new System.Windows.Forms.Padding(3, 3, 7, 3);
            this.btnNext.MinimumSize = new System.Drawing.Size(75, 25);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 25);
            this.btnNext.TabIndex = 3;
            this.btnNext.Text = "Next >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.Enabled = false;
            this.btnBack.Location = new System.Drawing.Point(659, 7);
            this.btnBack.Margin = new System.Windows.Forms.Padding(3, 3, 7, 3);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 25);
            this.btnBack.TabIndex = 2;
            this.btnBack.Text = "< Prev";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnSaveAsBatch
            // 
            this.btnSaveAsBatch.Location = new System.Drawing.Point(10, 7);
            this.btnSaveAsBatch.MinimumSize = new System.Drawing.Size(100, 25);
            this.btnSaveAsBatch.Name = "btnSaveAsBatch";
            this.btnSaveAsBatch.Size = new System.Drawing.Size(100, 25);
            this.btnSaveAsBatch.TabIndex = 1;
            this.btnSaveAsBatch.Text = "Automation script";
            this.btnSaveAsBatch.Click += new System.EventHandler(this.btnSaveAsBatch_Click);
            // 
            // gbxTop
            // 
            this.gbxTop.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gbxTop.Appearance.Options.UseBackColor = true;
            this.gbxTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxTop.Controls.Add(this.lblDescription);
            this.gbxTop.Controls.Add(this.pbxLogo);
            this.gbxTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxTop.Location = new System.Drawing.Point(0, 0);
            this.gbxTop.Name = "gbxTop";
            this.gbxTop.Size = new System.Drawing.Size(912, 48);
            this.gbxTop.TabIndex = 42;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblDescription.Appearance.Options.UseBackColor = true;
            this.lblDescription.Appearance.Options.UseFont = true;
            this.lblDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDescription.Location = new System.Drawing.Point(50, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(0, 15, 0, 0);
            this.lblDescription.Size = new System.Drawing.Size(106, 31);
            this.lblDescription.TabIndex = 5;
            this.lblDescription.Text = "Simple Description";
            // 
            // pbxLogo
            // 
            this.pbxLogo.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbxLogo.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbxLogo.Location = new System.Drawing.Point(0, 0);
            this.pbxLogo.Name = "pbxLogo";
            this.pbxLogo.Properties.AllowFocused = false;
            this.pbxLogo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbxLogo.Properties.Appearance.Options.UseBackColor = true;
            this.pbxLogo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbxLogo.Properties.NullText = " ";
            this.pbxLogo.Properties.ShowMenu = false;
            this.pbxLogo.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.pbxLogo.Size = new System.Drawing.Size(50, 48);
            this.pbxLogo.TabIndex = 4;
            // 
            // gbxStatus
            // 
            this.gbxStatus.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gbxStatus.Appearance.Options.UseBackColor = true;
            this.gbxStatus.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxStatus.Controls.Add(this.lblDatasource2);
            this.gbxStatus.Controls.Add(this.picDatasource2);
            this.gbxStatus.Controls.Add(this.picDirection);
            this.gbxStatus.Controls.Add(this.lblDatasource1);
            this.gbxStatus.Controls.Add(this.picDatasource1);
            this.gbxStatus.Controls.Add(this.lblCounts);
            this.gbxStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxStatus.Location = new System.Drawing.Point(0, 48);
            this.gbxStatus.Name = "gbxStatus";
            this.gbxStatus.Padding = new System.Windows.Forms.Padding(8, 0, 0, 1);
            this.gbxStatus.Size = new System.Drawing.Size(912, 23);
            this.gbxStatus.TabIndex = 48;
            // 
            // lblDatasource2
            // 
            this.lblDatasource2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDatasource2.Appearance.Options.UseBackColor = true;
            this.lblDatasource2.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblDatasource2.Location = new System.Drawing.Point(147, 0);
            this.lblDatasource2.Name = "lblDatasource2";
            this.lblDatasource2.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.lblDatasource2.Size = new System.Drawing.Size(61, 17);
            this.lblDatasource2.TabIndex = 97;
            this.lblDatasource2.Text = "Datasource2";
            // 
            // picDatasource2
            // 
            this.picDatasource2.Cursor = System.Windows.Forms.Cursors.Default;
            this.picDatasource2.Dock = System.Windows.Forms.DockStyle.Left;
            this.picDatasource2.Location = new System.Drawing.Point(124, 0);
            this.picDatasource2.Name = "picDatasource2";
            this.picDatasource2.Properties.AllowFocused = false;
            this.picDatasource2.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picDatasource2.Properties.Appearance.Options.UseBackColor = true;
            this.picDatasource2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picDatasource2.Properties.NullText = " ";
            this.picDatasource2.Properties.ShowMenu = false;
            this.picDatasource2.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.picDatasource2.Size = new System.Drawing.Size(23, 22);
            this.picDatasource2.TabIndex = 100;
            // 
            // picDirection
            // 
            this.picDirection.Cursor = System.Windows.Forms.Cursors.Default;
            this.picDirection.Dock = System.Windows.Forms.DockStyle.Left;
            this.picDirection.Location = new System.Drawing.Point(92, 0);
            this.picDirection.Name = "picDirection";
            this.picDirection.Properties.AllowFocused = false;
            this.picDirection.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picDirection.Properties.Appearance.Options.UseBackColor = true;
            this.picDirection.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picDirection.Properties.NullText = " ";
            this.picDirection.Properties.ShowMenu = false;
            this.picDirection.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.picDirection.Size = new System.Drawing.Size(32, 22);
            this.picDirection.TabIndex = 96;
            // 
            // lblDatasource1
            // 
            this.lblDatasource1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDatasource1.Appearance.Options.UseBackColor = true;
            this.lblDatasource1.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblDatasource1.Location = new System.Drawing.Point(31, 0);
            this.lblDatasource1.Name = "lblDatasource1";
            this.lblDatasource1.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.lblDatasource1.Size = new System.Drawing.Size(61, 17);
            this.lblDatasource1.TabIndex = 1;
            this.lblDatasource1.Text = "Datasource1";
            // 
            // picDatasource1
            // 
            this.picDatasource1.Cursor = System.Windows.Forms.Cursors.Default;
            this.picDatasource1.Dock = System.Windows.Forms.DockStyle.Left;
            this.picDatasource1.Location = new System.Drawing.Point(8, 0);
            this.picDatasource1.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.picDatasource1.Name = "picDatasource1";
            this.picDatasource1.Properties.AllowFocused = false;
            this.picDatasource1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picDatasource1.Properties.Appearance.Options.UseBackColor = true;
            this.picDatasource1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picDatasource1.Properties.NullText = " ";
            this.picDatasource1.Properties.ShowMenu = false;
            this.picDatasource1.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.picDatasource1.Size = new System.Drawing.Size(23, 22);
            this.picDatasource1.TabIndex = 99;
            // 
            // lblCounts
            // 
            this.lblCounts.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCounts.Appearance.Options.UseBackColor = true;
            this.lblCounts.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblCounts.Location = new System.Drawing.Point(840, 0);
            this.lblCounts.Name = "lblCounts";
            this.lblCounts.Padding = new System.Windows.Forms.Padding(0, 4, 15, 0);
            this.lblCounts.Size = new System.Drawing.Size(72, 17);
            this.lblCounts.TabIndex = 98;
            this.lblCounts.Text = "Counts text";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(898, 31);
            this.tableLayoutPanel1.TabIndex = 50;
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMain.Controls.Add(this.tabWizard);
            this.pnlMain.Controls.Add(this.axSyncWizardSteps);
            this.pnlMain.Controls.Add(this.gbxStatus);
            this.pnlMain.Controls.Add(this.gbxTop);
            this.pnlMain.Location = new System.Drawing.Point(0, 1);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(912, 393);
            this.pnlMain.TabIndex = 51;
            // 
            // tabWizard
            // 
            this.tabWizard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabWizard.Controls.Add(this.tabSyncDirection);
            this.tabWizard.Controls.Add(this.tabDependencies);
            this.tabWizard.Controls.Add(this.tabOutputsOptions);
            this.tabWizard.Controls.Add(this.tabSummaryAndWarnings);
            this.tabWizard.Location = new System.Drawing.Point(200, 71);
            this.tabWizard.Name = "tabWizard";
            this.tabWizard.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabSyncDirection,
            this.tabDependencies,
            this.tabOutputsOptions,
            this.tabSummaryAndWarnings});
            this.tabWizard.SelectedPage = this.tabSyncDirection;
            this.tabWizard.Size = new System.Drawing.Size(709, 326);
            this.tabWizard.TabIndex = 0;
            this.tabWizard.Text = "navigationFrame1";
            this.tabWizard.TransitionAnimationProperties.FrameInterval = 1000;
            this.tabWizard.SelectedPageChanged += new DevExpress.XtraBars.Navigation.SelectedPageChangedEventHandler(this.tabWizard_SelectedPageChanged);
            this.tabWizard.SelectedPageChanging += new DevExpress.XtraBars.Navigation.SelectedPageChangingEventHandler(this.tabWizard_SelectedPageChanging);
            // 
            // tabSyncDirection
            // 
            this.tabSyncDirection.Caption = "tabSyncDirection";
            this.tabSyncDirection.Controls.Add(this.axSyncDirectionOptions);
            this.tabSyncDirection.Name = "tabSyncDirection";
            this.tabSyncDirection.Size = new System.Drawing.Size(709, 326);
            // 
            // axSyncDirectionOptions
            // 
            this.SyncDirectionOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SyncDirectionOptions.Location = new System.Drawing.Point(0, 0);
            this.SyncDirectionOptions.Margin = new System.Windows.Forms.Padding(12);
            this.SyncDirectionOptions.Name = "axSyncDirectionOptions";
            this.SyncDirectionOptions.Size = new System.Drawing.Size(709, 326);
            this.SyncDirectionOptions.TabIndex = 1;
            this.SyncDirectionOptions.TabStop = false;
            // 
            // tabDependencies
            // 
            this.tabDependencies.Caption = "tabDependencies";
            this.tabDependencies.Controls.Add(this.DependenciesView);
            this.tabDependencies.Name = "tabDependencies";
            this.tabDependencies.Size = new System.Drawing.Size(709, 326);
            // 
            // axDependenciesView
            // 
            this.DependenciesView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DependenciesView.Location = new System.Drawing.Point(0, 0);
            this.DependenciesView.Margin = new System.Windows.Forms.Padding(0);
            this.DependenciesView.Name = "axDependenciesView";
            this.DependenciesView.NeedRefresh = true;
            this.DependenciesView.Size = new System.Drawing.Size(709, 326);
            this.DependenciesView.TabIndex = 1;
            // 
            // tabOutputsOptions
            // 
            this.tabOutputsOptions.Caption = "tabOutputsOptions";
            this.tabOutputsOptions.Controls.Add(this.SyncProcessing);
            this.tabOutputsOptions.Name = "tabOutputsOptions";
            this.tabOutputsOptions.Size = new System.Drawing.Size(709, 326);
            // 
            // SyncProcessing
            // 
            this.SyncProcessing.Appearance.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.SyncProcessing.Appearance.Options.UseFont = true;
            this.SyncProcessing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SyncProcessing.Location = new System.Drawing.Point(0, 0);
            this.SyncProcessing.Margin = new System.Windows.Forms.Padding(12);
            this.SyncProcessing.Name = "axSyncProcessing";
            this.SyncProcessing.Size = new System.Drawing.Size(709, 326);
            this.SyncProcessing.TabIndex = 2;
            // 
            // tabSummaryAndWarnings
            // 
            this.tabSummaryAndWarnings.Caption = "tabSummaryAndWarnings";
            this.tabSummaryAndWarnings.Controls.Add(this.Summaries);
            this.tabSummaryAndWarnings.Name = "tabSummaryAndWarnings";
            this.tabSummaryAndWarnings.Size = new System.Drawing.Size(709, 326);
            // 
            // axSummaries
            // 
            this.Summaries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Summaries.Location = new System.Drawing.Point(0, 0);
            this.Summaries.Margin = new System.Windows.Forms.Padding(5);
            this.Summaries.Name = "axSummaries";
            this.Summaries.Size = new System.Drawing.Size(709, 326);
            this.Summaries.TabIndex = 1;
            // 
            // axSyncWizardSteps
            // 
            this.axSyncWizardSteps.Dock = System.Windows.Forms.DockStyle.Left;
            this.axSyncWizardSteps.Location = new System.Drawing.Point(0, 71);
            this.axSyncWizardSteps.Margin = new System.Windows.Forms.Padding(12);
            this.axSyncWizardSteps.Name = "axSyncWizardSteps";
            this.axSyncWizardSteps.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.axSyncWizardSteps.Size = new System.Drawing.Size(200, 322);
            this.axSyncWizardSteps.TabIndex = 49;
            this.axSyncWizardSteps.TabStop = false;
            // 
            // tlpBottomBar
            // 
            this.tlpBottomBar.BackColor = System.Drawing.Color.Transparent;
            this.tlpBottomBar.ColumnCount = 6;
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottomBar.Controls.Add(this.btnSaveAsBatch, 0, 0);
            this.tlpBottomBar.Controls.Add(this.btnCancel, 5, 0);
            this.tlpBottomBar.Controls.Add(this.btnNext, 4, 0);
            this.tlpBottomBar.Controls.Add(this.btnBack, 3, 0);
            this.tlpBottomBar.Controls.Add(this.axInfoTipSaveAsBatch, 2, 0);
            this.tlpBottomBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpBottomBar.Location = new System.Drawing.Point(0, 397);
            this.tlpBottomBar.Name = "tlpBottomBar";
            this.tlpBottomBar.Padding = new System.Windows.Forms.Padding(7, 4, 7, 5);
            this.tlpBottomBar.RowCount = 1;
            this.tlpBottomBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottomBar.Size = new System.Drawing.Size(914, 42);
            this.tlpBottomBar.TabIndex = 52;
            // 
            // axInfoTipSaveAsBatch
            // 
            this.axInfoTipSaveAsBatch.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.axInfoTipSaveAsBatch.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipSaveAsBatch.Location = new System.Drawing.Point(119, 12);
            this.axInfoTipSaveAsBatch.Margin = new System.Windows.Forms.Padding(6);
            this.axInfoTipSaveAsBatch.Name = "axInfoTipSaveAsBatch";
            this.axInfoTipSaveAsBatch.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipSaveAsBatch.TabIndex = 8;
            this.axInfoTipSaveAsBatch.TabStop = false;
            this.axInfoTipSaveAsBatch.TooltipText = null;
            this.axInfoTipSaveAsBatch.TooltipTitle = null;
            // 
            // SynchronizationWizard
            // 
            this.AcceptButton = this.btnNext;
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(914, 439);
            this.Controls.Add(this.tlpBottomBar);
            this.Controls.Add(this.pnlMain);
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(930, 478);
            this.Name = "SynchronizationWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Synchronization wizard";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.SynchronizationWizard_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SynchronizationWizard_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.SynchronizationWizard_VisibleChanged);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SynchronizationWizard_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.gbxTop)).EndInit();
            this.gbxTop.ResumeLayout(false);
            this.gbxTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxStatus)).EndInit();
            this.gbxStatus.ResumeLayout(false);
            this.gbxStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDatasource2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDirection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDatasource1.Properties)).EndInit();
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabWizard)).EndInit();
            this.tabWizard.ResumeLayout(false);
            this.tabSyncDirection.ResumeLayout(false);
            this.tabDependencies.ResumeLayout(false);
            this.tabOutputsOptions.ResumeLayout(false);
            this.tabSummaryAndWarnings.ResumeLayout(false);
            this.tlpBottomBar.ResumeLayout(false);
            this.tlpBottomBar.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl gbxTop;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private DevExpress.XtraEditors.SimpleButton btnBack;
        private DevExpress.XtraEditors.SimpleButton btnSaveAsBatch;
        private DevExpress.XtraEditors.PictureEdit pbxLogo;
        private DevExpress.XtraEditors.GroupControl gbxStatus;
        private DevExpress.XtraEditors.LabelControl lblDatasource1;
        private DevExpress.XtraEditors.PictureEdit picDirection;
        private DevExpress.XtraEditors.LabelControl lblCounts;
        private DevExpress.XtraEditors.LabelControl lblDatasource2;
        private DevExpress.XtraEditors.PictureEdit picDatasource1;
        private DevExpress.XtraEditors.PictureEdit picDatasource2;
        private SelsaRen.Diff.Shared.UI.Controls.Synchronize.axSyncWizardSteps axSyncWizardSteps;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.LabelControl lblDescription;
        private axInfoTip axInfoTipSaveAsBatch;
        private System.Windows.Forms.TableLayoutPanel tlpBottomBar;
        private DevExpress.XtraBars.Navigation.NavigationFrame tabWizard;
        private DevExpress.XtraBars.Navigation.NavigationPage tabSyncDirection;
        private AxSyncDirectionOptions axSyncDirectionOptions;
        private DevExpress.XtraBars.Navigation.NavigationPage tabDependencies;
        private DevExpress.XtraBars.Navigation.NavigationPage tabOutputsOptions;
        public AxSyncProcessing axSyncProcessing;
        private DevExpress.XtraBars.Navigation.NavigationPage tabSummaryAndWarnings;
        private AxSummaries axSummaries;
        private axDependenciesView axDependenciesView;
    }
}    
