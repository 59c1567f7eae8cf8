namespace SelsaRen.Diff.UI.Controls.Synchronize
{
    partial class AxDependencies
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
			this.components = new System.ComponentModel.Container();
			Janus.Windows.GridEX.GridEXLayout gexDepsNew_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxDependencies));
			this.gbxDependencies = new Janus.Windows.EditControls.UIGroupBox();
			this.chkIncludeDependentObjects = new Janus.Windows.EditControls.UICheckBox();
			this.gbxPage = new Janus.Windows.EditControls.UIGroupBox();
			this.btnCollapseAll = new SelsaRen.Common.Metro.AxMetroButton();
			this.btnExpandAll = new SelsaRen.Common.Metro.AxMetroButton();
			this.btnUncheckAll = new SelsaRen.Common.Metro.AxMetroButton();
			this.btnCheckAll = new SelsaRen.Common.Metro.AxMetroButton();
			this.gexDepsNew = new Janus.Windows.GridEX.GridEX();
			this.uiCommandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
			this.uiContextMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.cmdCollapseAll1 = new Janus.Windows.UI.CommandBars.UICommand("cmdCollapseAll");
			this.cmdExpandAll1 = new Janus.Windows.UI.CommandBars.UICommand("cmdExpandAll");
			this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.cmdCheckAll1 = new Janus.Windows.UI.CommandBars.UICommand("cmdCheckAll");
			this.cmdUncheckAll1 = new Janus.Windows.UI.CommandBars.UICommand("cmdUncheckAll");
			this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.cmdCollapseAll = new Janus.Windows.UI.CommandBars.UICommand("cmdCollapseAll");
			this.cmdExpandAll = new Janus.Windows.UI.CommandBars.UICommand("cmdExpandAll");
			this.cmdCheckAll = new Janus.Windows.UI.CommandBars.UICommand("cmdCheckAll");
			this.cmdUncheckAll = new Janus.Windows.UI.CommandBars.UICommand("cmdUncheckAll");
			this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			((System.ComponentModel.ISupportInitialize)(this.gbxDependencies)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbxPage)).BeginInit();
			this.gbxPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gexDepsNew)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiContextMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
			this.SuspendLayout();
			// 
			// gbxDependencies
			// 
			this.gbxDependencies.BackColor = System.Drawing.Color.Transparent;
			this.gbxDependencies.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gbxDependencies.FormatStyle.ForeColor = System.Drawing.Color.Navy;
			this.gbxDependencies.FrameStyle = Janus.Windows.EditControls.FrameStyle.Left;
			this.gbxDependencies.Location = new System.Drawing.Point(213, 13);
			this.gbxDependencies.Name = "gbxDependencies";
			this.gbxDependencies.Size = new System.Drawing.Size(326, 30);
			this.gbxDependencies.TabIndex = 0;
			this.gbxDependencies.Text = "Dependencies";
			this.gbxDependencies.Visible = false;
			this.gbxDependencies.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
			// 
			// chkIncludeDependentObjects
			// 
			this.chkIncludeDependentObjects.Checked = true;
			this.chkIncludeDependentObjects.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkIncludeDependentObjects.ForeColor = System.Drawing.Color.Navy;
			this.chkIncludeDependentObjects.Location = new System.Drawing.Point(12, 13);
			this.chkIncludeDependentObjects.Name = "chkIncludeDependentObjects";
			this.chkIncludeDependentObjects.Size = new System.Drawing.Size(364, 18);
			this.chkIncludeDependentObjects.TabIndex = 0;
			this.chkIncludeDependentObjects.Text = "Include Dependent Data&base Objects";
			this.chkIncludeDependentObjects.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
			// 
			// gbxPage
			// 
			this.gbxPage.Controls.Add(this.btnCollapseAll);
			this.gbxPage.Controls.Add(this.btnExpandAll);
			this.gbxPage.Controls.Add(this.btnUncheckAll);
			this.gbxPage.Controls.Add(this.btnCheckAll);
			this.gbxPage.Controls.Add(this.gexDepsNew);
			this.gbxPage.Controls.Add(this.gbxDependencies);
			this.gbxPage.Controls.Add(this.chkIncludeDependentObjects);
			this.gbxPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbxPage.ForeColor = System.Drawing.Color.Navy;
			this.gbxPage.FrameStyle = Janus.Windows.EditControls.FrameStyle.NoBorders;
			this.gbxPage.Location = new System.Drawing.Point(0, 0);
			this.gbxPage.Name = "gbxPage";
			this.gbxPage.Padding = new System.Windows.Forms.Padding(0, 10, 10, 0);
			this.gbxPage.Size = new System.Drawing.Size(566, 280);
			this.gbxPage.TabIndex = 0;
			// 
			// btnCollapseAll
			// 
			this.btnCollapseAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCollapseAll.AutoSize = false;
			this.btnCollapseAll.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnCollapseAll.BackColor = System.Drawing.Color.Transparent;
			this.btnCollapseAll.Location = new System.Drawing.Point(447, 148);
			this.btnCollapseAll.Name = "btnCollapseAll";
			this.btnCollapseAll.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
			this.btnCollapseAll.ShowImage = true;
			this.btnCollapseAll.Size = new System.Drawing.Size(110, 25);
			this.btnCollapseAll.TabIndex = 6;
			this.btnCollapseAll.Text = "Collapse all";
			this.btnCollapseAll.TitleImage = global::SelsaRen.Diff.Properties.Resources.GRID_GROUP_COLLAPSE;
			this.btnCollapseAll.ToolTip = null;
			this.btnCollapseAll.Click += new System.EventHandler(this.btnCollapseAll_Click);
			// 
			// btnExpandAll
			// 
			this.btnExpandAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExpandAll.AutoSize = false;
			this.btnExpandAll.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnExpandAll.BackColor = System.Drawing.Color.Transparent;
			this.btnExpandAll.Location = new System.Drawing.Point(447, 117);
			this.btnExpandAll.Name = "btnExpandAll";
			this.btnExpandAll.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
			this.btnExpandAll.ShowImage = true;
			this.btnExpandAll.Size = new System.Drawing.Size(110, 25);
			this.btnExpandAll.TabIndex = 5;
			this.btnExpandAll.Text = "Expand all";
			this.btnExpandAll.TitleImage = global::SelsaRen.Diff.Properties.Resources.GRID_GROUP_EXPAND;
			this.btnExpandAll.ToolTip = null;
			this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
			// 
			// btnUncheckAll
			// 
			this.btnUncheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUncheckAll.AutoSize = false;
			this.btnUncheckAll.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnUncheckAll.BackColor = System.Drawing.Color.Transparent;
			this.btnUncheckAll.Location = new System.Drawing.Point(447, 67);
			this.btnUncheckAll.Name = "btnUncheckAll";
			this.btnUncheckAll.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
			this.btnUncheckAll.ShowImage = true;
			this.btnUncheckAll.Size = new System.Drawing.Size(110, 25);
			this.btnUncheckAll.TabIndex = 4;
			this.btnUncheckAll.Text = "Uncheck all";
			this.btnUncheckAll.TitleImage = global::SelsaRen.Diff.Properties.Resources.UNCHECK_ALL;
			this.btnUncheckAll.ToolTip = null;
			this.btnUncheckAll.Click += new System.EventHandler(this.btnUncheckAll_Click);
			// 
			// btnCheckAll
			// 
			this.btnCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCheckAll.AutoSize = false;
			this.btnCheckAll.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnCheckAll.BackColor = System.Drawing.Color.Transparent;
			this.btnCheckAll.Location = new System.Drawing.Point(447, 37);
			this.btnCheckAll.Name = "btnCheckAll";
			this.btnCheckAll.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
			this.btnCheckAll.ShowImage = true;
			this.btnCheckAll.Size = new System.Drawing.Size(110, 25);
			this.btnCheckAll.TabIndex = 3;
			this.btnCheckAll.Text = "Check all";
			this.btnCheckAll.TitleImage = global::SelsaRen.Diff.Properties.Resources.CHECK_ALL;
			this.btnCheckAll.ToolTip = null;
			this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
			// 
			// gexDepsNew
			// 
			this.gexDepsNew.AcceptsEscape = false;
			this.gexDepsNew.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gexDepsNew.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
			this.gexDepsNew.ColumnAutoResize = true;
			this.uiCommandManager.SetContextMenu(this.gexDepsNew, this.uiContextMenu);
			gexDepsNew_DesignTimeLayout.LayoutString = resources.GetString("gexDepsNew_DesignTimeLayout.LayoutString");
			this.gexDepsNew.DesignTimeLayout = gexDepsNew_DesignTimeLayout;
			this.gexDepsNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gexDepsNew.GroupByBoxVisible = false;
			this.gexDepsNew.Hierarchical = true;
			this.gexDepsNew.Location = new System.Drawing.Point(12, 37);
			this.gexDepsNew.Name = "gexDepsNew";
			this.gexDepsNew.Size = new System.Drawing.Size(417, 229);
			this.gexDepsNew.TabIndex = 2;
			this.gexDepsNew.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
			this.gexDepsNew.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gexDepsNew_CellValueChanged);
			this.gexDepsNew.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gexDepsNew_FormattingRow);
			this.gexDepsNew.LoadingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gexDepsNew_LoadingRow);
			// 
			// uiCommandManager
			// 
			this.uiCommandManager.BottomRebar = this.BottomRebar1;
			this.uiCommandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdCollapseAll,
            this.cmdExpandAll,
            this.cmdCheckAll,
            this.cmdUncheckAll});
			this.uiCommandManager.ContainerControl = this;
			this.uiCommandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.uiContextMenu});
			this.uiCommandManager.Id = new System.Guid("d1d68613-f286-4712-947e-553a1e3098f0");
			this.uiCommandManager.LeftRebar = this.LeftRebar1;
			this.uiCommandManager.RightRebar = this.RightRebar1;
			this.uiCommandManager.TopRebar = this.TopRebar1;
			this.uiCommandManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.uiCommandManager_CommandClick);
			// 
			// uiContextMenu
			// 
			this.uiContextMenu.CommandManager = this.uiCommandManager;
			this.uiContextMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdCollapseAll1,
            this.cmdExpandAll1,
            this.Separator1,
            this.cmdCheckAll1,
            this.cmdUncheckAll1});
			this.uiContextMenu.Key = "ContextMenu";
			this.uiContextMenu.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiContextMenu.Office2007CustomColor = System.Drawing.Color.White;
			this.uiContextMenu.UseThemes = Janus.Windows.UI.InheritableBoolean.True;
			this.uiContextMenu.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
			// 
			// cmdCollapseAll1
			// 
			this.cmdCollapseAll1.Key = "cmdCollapseAll";
			this.cmdCollapseAll1.Name = "cmdCollapseAll1";
			// 
			// cmdExpandAll1
			// 
			this.cmdExpandAll1.Key = "cmdExpandAll";
			this.cmdExpandAll1.Name = "cmdExpandAll1";
			// 
			// Separator1
			// 
			this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			this.Separator1.Key = "Separator";
			this.Separator1.Name = "Separator1";
			// 
			// cmdCheckAll1
			// 
			this.cmdCheckAll1.Key = "cmdCheckAll";
			this.cmdCheckAll1.Name = "cmdCheckAll1";
			// 
			// cmdUncheckAll1
			// 
			this.cmdUncheckAll1.Key = "cmdUncheckAll";
			this.cmdUncheckAll1.Name = "cmdUncheckAll1";
			// 
			// BottomRebar1
			// 
			this.BottomRebar1.CommandManager = this.uiCommandManager;
			this.BottomRebar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.BottomRebar1.Location = new System.Drawing.Point(0, 0);
			this.BottomRebar1.Name = "BottomRebar1";
			this.BottomRebar1.Size = new System.Drawing.Size(0, 0);
			// 
			// cmdCollapseAll
			// 
			this.cmdCollapseAll.Image = ((System.Drawing.Image)(resources.GetObject("cmdCollapseAll.Image")));
			this.cmdCollapseAll.Key = "cmdCollapseAll";
			this.cmdCollapseAll.Name = "cmdCollapseAll";
			this.cmdCollapseAll.Text = "Collapse all";
			// 
			// cmdExpandAll
			// 
			this.cmdExpandAll.Image = ((System.Drawing.Image)(resources.GetObject("cmdExpandAll.Image")));
			this.cmdExpandAll.IsEditableControl = Janus.Windows.UI.InheritableBoolean.False;
			this.cmdExpandAll.Key = "cmdExpandAll";
			this.cmdExpandAll.Name = "cmdExpandAll";
			this.cmdExpandAll.Text = "Expand all";
			// 
			// cmdCheckAll
			// 
			this.cmdCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("cmdCheckAll.Image")));
			this.cmdCheckAll.Key = "cmdCheckAll";
			this.cmdCheckAll.Name = "cmdCheckAll";
			this.cmdCheckAll.Text = "Check all";
			// 
			// cmdUncheckAll
			// 
			this.cmdUncheckAll.Image = ((System.Drawing.Image)(resources.GetObject("cmdUncheckAll.Image")));
			this.cmdUncheckAll.Key = "cmdUncheckAll";
			this.cmdUncheckAll.Name = "cmdUncheckAll";
			this.cmdUncheckAll.Text = "Uncheck all";
			// 
			// LeftRebar1
			// 
			this.LeftRebar1.CommandManager = this.uiCommandManager;
			this.LeftRebar1.Dock = System.Windows.Forms.DockStyle.Left;
			this.LeftRebar1.Location = new System.Drawing.Point(0, 0);
			this.LeftRebar1.Name = "LeftRebar1";
			this.LeftRebar1.Size = new System.Drawing.Size(0, 0);
			// 
			// RightRebar1
			// 
			this.RightRebar1.CommandManager = this.uiCommandManager;
			this.RightRebar1.Dock = System.Windows.Forms.DockStyle.Right;
			this.RightRebar1.Location = new System.Drawing.Point(0, 0);
			this.RightRebar1.Name = "RightRebar1";
			this.RightRebar1.Size = new System.Drawing.Size(0, 0);
			// 
			// TopRebar1
			// 
			this.TopRebar1.CommandManager = this.uiCommandManager;
			this.TopRebar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.TopRebar1.Location = new System.Drawing.Point(0, 0);
			this.TopRebar1.Name = "TopRebar1";
			this.TopRebar1.Size = new System.Drawing.Size(566, 0);
			// 
			// AxDependencies
			// 
			this.Controls.Add(this.gbxPage);
			this.Controls.Add(this.TopRebar1);
			this.Name = "AxDependencies";
			this.Size = new System.Drawing.Size(566, 280);
			this.Load += new System.EventHandler(this.AxDependencies_Load);
			((System.ComponentModel.ISupportInitialize)(this.gbxDependencies)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbxPage)).EndInit();
			this.gbxPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gexDepsNew)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiContextMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion
    }
}
