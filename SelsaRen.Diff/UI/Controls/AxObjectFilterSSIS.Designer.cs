namespace SelsaRen.Diff.UI.Controls
{
    partial class AxObjectFilterSSIS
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxObjectFilterSSIS));
            this.tvObjects = new SelsaRen.Diff.UI.Controls.Compare.axTreeView();
            this.gridStatus = new DevExpress.XtraGrid.GridControl();
            this.gvStatus = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCheckStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTypeStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.pnlObjectFilter = new System.Windows.Forms.Panel();
            this.tlpFilterButtonsContainer = new System.Windows.Forms.TableLayoutPanel();
            this.mbtOpenFilter = new SelsaRen.Diff.UI.Controls.MetroButton();
            this.mbtSaveFilter = new SelsaRen.Diff.UI.Controls.MetroButton();
            this.mbtClearFilter = new SelsaRen.Diff.UI.Controls.MetroButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStatus)).BeginInit();
            this.pnlObjectFilter.SuspendLayout();
            this.tlpFilterButtonsContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvObjects
            // 
            this.tvObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvObjects.Location = new System.Drawing.Point(0, 76);
            this.tvObjects.Name = "tvObjects";
            this.tvObjects.Size = new System.Drawing.Size(330, 295);
            this.tvObjects.TabIndex = 5;
            // 
            // gridStatus
            // 
            this.gridStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.gridStatus.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gridStatus.Location = new System.Drawing.Point(0, 0);
            this.gridStatus.MainView = this.gvStatus;
            this.gridStatus.Margin = new System.Windows.Forms.Padding(2);
            this.gridStatus.Name = "gridStatus";
            this.gridStatus.Size = new System.Drawing.Size(330, 76);
            this.gridStatus.TabIndex = 4;
            this.gridStatus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvStatus});
            // 
            // gvStatus
            // 
            this.gvStatus.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCheckStatus,
            this.gcTypeStatus});
            this.gvStatus.GridControl = this.gridStatus;
            this.gvStatus.Name = "gvStatus";
            this.gvStatus.OptionsView.ShowColumnHeaders = false;
            this.gvStatus.OptionsView.ShowDetailButtons = false;
            this.gvStatus.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gvStatus.OptionsView.ShowGroupPanel = false;
            this.gvStatus.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvStatus.OptionsView.ShowIndicator = false;
            this.gvStatus.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvStatus.OptionsSelection.EnableAppearanceFocusedCell = false;
            // 
            // gcCheckStatus
            // 
            this.gcCheckStatus.FieldName = "Check";
            this.gcCheckStatus.Name = "gcCheckStatus";
            this.gcCheckStatus.Visible = true;
            this.gcCheckStatus.VisibleIndex = 0;
            this.gcCheckStatus.Width = 20;
            // 
            // gcTypeStatus
            // 
            this.gcTypeStatus.FieldName = "Name";
            this.gcTypeStatus.Name = "gcTypeStatus";
            this.gcTypeStatus.OptionsColumn.AllowEdit = false;
            this.gcTypeStatus.OptionsColumn.AllowMove = false;
            this.gcTypeStatus.OptionsColumn.ShowInCustomizationForm = false;
            this.gcTypeStatus.OptionsColumn.ShowInExpressionEditor = false;
            this.gcTypeStatus.Visible = true;
            this.gcTypeStatus.VisibleIndex = 1;
            this.gcTypeStatus.Width = 593;
            // 
            // pnlObjectFilter
            // 
            this.pnlObjectFilter.Controls.Add(this.tvObjects);
            this.pnlObjectFilter.Controls.Add(this.gridStatus);
            this.pnlObjectFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlObjectFilter.Location = new System.Drawing.Point(0, 42);
            this.pnlObjectFilter.Name = "pnlObjectFilter";
            this.pnlObjectFilter.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.pnlObjectFilter.Size = new System.Drawing.Size(334, 371);
            this.pnlObjectFilter.TabIndex = 7;
            // 
            // tlpFilterButtonsContainer
            // 
            this.tlpFilterButtonsContainer.AutoSize = true;
            this.tlpFilterButtonsContainer.ColumnCount = 5;
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFilterButtonsContainer.Controls.Add(this.mbtOpenFilter, 1, 0);
            this.tlpFilterButtonsContainer.Controls.Add(this.mbtSaveFilter, 2, 0);
            this.tlpFilterButtonsContainer.Controls.Add(this.mbtClearFilter, 3, 0);
            this.tlpFilterButtonsContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpFilterButtonsContainer.Location = new System.Drawing.Point(0, 0);
            this.tlpFilterButtonsContainer.Margin = new System.Windows.Forms.Padding(0);
            this.tlpFilterButtonsContainer.Name = "tlpFilterButtonsContainer";
            this.tlpFilterButtonsContainer.RowCount = 1;
            this.tlpFilterButtonsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFilterButtonsContainer.Size = new System.Drawing.Size(334, 42);
            this.tlpFilterButtonsContainer.TabIndex = 8;
            // 
            // mbtOpenFilter
            // 
            this.mbtOpenFilter.AutoSize = true;
            this.mbtOpenFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtOpenFilter.Caption = "Open";
            this.mbtOpenFilter.Checked = false;
            this.mbtOpenFilter.Image = ((System.Drawing.Image)(resources.GetObject("mbtOpenFilter.Image")));
            this.mbtOpenFilter.Location = new System.Drawing.Point(3, 3);
            this.mbtOpenFilter.Name = "mbtOpenFilter";
            this.mbtOpenFilter.Size = new System.Drawing.Size(66, 36);
            this.mbtOpenFilter.TabIndex = 4;
            this.mbtOpenFilter.Click += new System.EventHandler(this.mbtOpenFilter_Click);
            // 
            // mbtSaveFilter
            // 
            this.mbtSaveFilter.AutoSize = true;
            this.mbtSaveFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtSaveFilter.Caption = "Save";
            this.mbtSaveFilter.Checked = false;
            this.mbtSaveFilter.Image = ((System.Drawing.Image)(resources.GetObject("mbtSaveFilter.Image")));
            this.mbtSaveFilter.Location = new System.Drawing.Point(75, 3);
            this.mbtSaveFilter.Name = "mbtSaveFilter";
            this.mbtSaveFilter.Size = new System.Drawing.Size(65, 36);
            this.mbtSaveFilter.TabIndex = 5;
            this.mbtSaveFilter.Click += new System.EventHandler(this.mbtSaveFilter_Click);
            // 
            // mbtClearFilter
            // 
            this.mbtClearFilter.AutoSize = true;
            this.mbtClearFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mbtClearFilter.Caption = "Clear";
            this.mbtClearFilter.Checked = false;
            this.mbtClearFilter.Image = ((System.Drawing.Image)(resources.GetObject("mbtClearFilter.Image")));
            this.mbtClearFilter.Location = new System.Drawing.Point(146, 3);
            this.mbtClearFilter.Name = "mbtClearFilter";
            this.mbtClearFilter.Size = new System.Drawing.Size(66, 36);
            this.mbtClearFilter.TabIndex = 6;
            this.mbtClearFilter.Click += new System.EventHandler(this.mbtClearFilter_Click);
            // 
            // AxObjectFilterSSIS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlObjectFilter);
            this.Controls.Add(this.tlpFilterButtonsContainer);
            this.Name = "AxObjectFilterSSIS";
            this.Size = new System.Drawing.Size(334, 413);
            this.SizeChanged += new System.EventHandler(this.AxObjectFilterSSIS_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.gridStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStatus)).EndInit();
            this.pnlObjectFilter.ResumeLayout(false);
            this.tlpFilterButtonsContainer.ResumeLayout(false);
            this.tlpFilterButtonsContainer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DevExpress.XtraGrid.GridControl gridStatus;
        private DevExpress.XtraGrid.Views.Grid.GridView gvStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheckStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcTypeStatus;
        private System.Windows.Forms.Panel pnlObjectFilter;
        private System.Windows.Forms.TableLayoutPanel tlpFilterButtonsContainer;
        private MetroButton mbtOpenFilter;
        private MetroButton mbtSaveFilter;
        private MetroButton mbtClearFilter;
        private SelsaRen.Diff.UI.Controls.Compare.axTreeView tvObjects;
    }
}
