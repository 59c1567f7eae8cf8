namespace SelsaRen.Diff.Shared.UI.Controls.MainGrid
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxObjectFilterSSIS));
            tvObjects = new Controls.Compare.axTreeView();
            gridStatus = new DevExpress.XtraGrid.GridControl();
            gvStatus = new DevExpress.XtraGrid.Views.Grid.GridView();
            gcCheckStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            gcTypeStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            pnlObjectFilter = new System.Windows.Forms.Panel();
            tlpFilterButtonsContainer = new System.Windows.Forms.TableLayoutPanel();
            mbtOpenFilter = new MetroButton();
            mbtSaveFilter = new MetroButton();
            mbtClearFilter = new MetroButton();
            ((System.ComponentModel.ISupportInitialize)gridStatus).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvStatus).BeginInit();
            pnlObjectFilter.SuspendLayout();
            tlpFilterButtonsContainer.SuspendLayout();
            SuspendLayout();
            // 
            // tvObjects
            // 
            tvObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            tvObjects.Location = new System.Drawing.Point(2, 76);
            tvObjects.Name = "tvObjects";
            tvObjects.Size = new System.Drawing.Size(330, 295);
            tvObjects.TabIndex = 5;
            // 
            // gridStatus
            // 
            gridStatus.Dock = System.Windows.Forms.DockStyle.Top;
            gridStatus.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            gridStatus.Location = new System.Drawing.Point(2, 0);
            gridStatus.MainView = gvStatus;
            gridStatus.Margin = new System.Windows.Forms.Padding(2);
            gridStatus.Name = "gridStatus";
            gridStatus.Size = new System.Drawing.Size(330, 76);
            gridStatus.TabIndex = 4;
            gridStatus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvStatus });
            // 
            // gvStatus
            // 
            gvStatus.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gcCheckStatus, gcTypeStatus });
            gvStatus.GridControl = gridStatus;
            gvStatus.Name = "gvStatus";
            gvStatus.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvStatus.OptionsView.ShowColumnHeaders = false;
            gvStatus.OptionsView.ShowDetailButtons = false;
            gvStatus.OptionsView.ShowGroupExpandCollapseButtons = false;
            gvStatus.OptionsView.ShowGroupPanel = false;
            gvStatus.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            gvStatus.OptionsView.ShowIndicator = false;
            gvStatus.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcCheckStatus
            // 
            gcCheckStatus.FieldName = "Check";
            gcCheckStatus.Name = "gcCheckStatus";
            gcCheckStatus.Visible = true;
            gcCheckStatus.VisibleIndex = 0;
            gcCheckStatus.Width = 20;
            // 
            // gcTypeStatus
            // 
            gcTypeStatus.FieldName = "Name";
            gcTypeStatus.Name = "gcTypeStatus";
            gcTypeStatus.OptionsColumn.AllowEdit = false;
            gcTypeStatus.OptionsColumn.AllowMove = false;
            gcTypeStatus.OptionsColumn.ShowInCustomizationForm = false;
            gcTypeStatus.OptionsColumn.ShowInExpressionEditor = false;
            gcTypeStatus.Visible = true;
            gcTypeStatus.VisibleIndex = 1;
            gcTypeStatus.Width = 593;
            // 
            // pnlObjectFilter
            // 
            pnlObjectFilter.Controls.Add(tvObjects);
            pnlObjectFilter.Controls.Add(gridStatus);
            pnlObjectFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlObjectFilter.Location = new System.Drawing.Point(0, 42);
            pnlObjectFilter.Name = "pnlObjectFilter";
            pnlObjectFilter.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            pnlObjectFilter.Size = new System.Drawing.Size(334, 371);
            pnlObjectFilter.TabIndex = 7;
            // 
            // tlpFilterButtonsContainer
            // 
            tlpFilterButtonsContainer.AutoSize = true;
            tlpFilterButtonsContainer.ColumnCount = 5;
            tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0F));
            tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpFilterButtonsContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpFilterButtonsContainer.Controls.Add(mbtOpenFilter, 1, 0);
            tlpFilterButtonsContainer.Controls.Add(mbtSaveFilter, 2, 0);
            tlpFilterButtonsContainer.Controls.Add(mbtClearFilter, 3, 0);
            tlpFilterButtonsContainer.Dock = System.Windows.Forms.DockStyle.Top;
            tlpFilterButtonsContainer.Location = new System.Drawing.Point(0, 0);
            tlpFilterButtonsContainer.Margin = new System.Windows.Forms.Padding(0);
            tlpFilterButtonsContainer.Name = "tlpFilterButtonsContainer";
            tlpFilterButtonsContainer.RowCount = 1;
            tlpFilterButtonsContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tlpFilterButtonsContainer.Size = new System.Drawing.Size(334, 42);
            tlpFilterButtonsContainer.TabIndex = 8;
            // 
            // mbtOpenFilter
            // 
            mbtOpenFilter.AutoSize = true;
            mbtOpenFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            mbtOpenFilter.Caption = "Open";
            mbtOpenFilter.Checked = false;
            mbtOpenFilter.Image = ((System.Drawing.Image)(resources.GetObject("mbtOpenFilter.Image")));
            mbtOpenFilter.Location = new System.Drawing.Point(4, 4);
            mbtOpenFilter.Margin = new System.Windows.Forms.Padding(4);
            mbtOpenFilter.Name = "mbtOpenFilter";
            mbtOpenFilter.Size = new System.Drawing.Size(61, 34);
            mbtOpenFilter.TabIndex = 4;
            mbtOpenFilter.Click += mbtOpenFilter_Click;
            // 
            // mbtSaveFilter
            // 
            mbtSaveFilter.AutoSize = true;
            mbtSaveFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            mbtSaveFilter.Caption = "Save";
            mbtSaveFilter.Checked = false;
            mbtSaveFilter.Image = ((System.Drawing.Image)(resources.GetObject("mbtSaveFilter.Image")));
            mbtSaveFilter.Location = new System.Drawing.Point(73, 4);
            mbtSaveFilter.Margin = new System.Windows.Forms.Padding(4);
            mbtSaveFilter.Name = "mbtSaveFilter";
            mbtSaveFilter.Size = new System.Drawing.Size(59, 34);
            mbtSaveFilter.TabIndex = 5;
            mbtSaveFilter.Click += mbtSaveFilter_Click;
            // 
            // mbtClearFilter
            // 
            mbtClearFilter.AutoSize = true;
            mbtClearFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            mbtClearFilter.Caption = "Clear";
            mbtClearFilter.Checked = false;
            mbtClearFilter.Image = ((System.Drawing.Image)(resources.GetObject("mbtClearFilter.Image")));
            mbtClearFilter.Location = new System.Drawing.Point(140, 4);
            mbtClearFilter.Margin = new System.Windows.Forms.Padding(4);
            mbtClearFilter.Name = "mbtClearFilter";
            mbtClearFilter.Size = new System.Drawing.Size(60, 34);
            mbtClearFilter.TabIndex = 6;
            mbtClearFilter.Click += mbtClearFilter_Click;
            // 
            // AxObjectFilterSSIS
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(pnlObjectFilter);
            Controls.Add(tlpFilterButtonsContainer);
            Name = "AxObjectFilterSSIS";
            Size = new System.Drawing.Size(334, 413);
            SizeChanged += AxObjectFilterSSIS_SizeChanged;
            ((System.ComponentModel.ISupportInitialize)gridStatus).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvStatus).EndInit();
            pnlObjectFilter.ResumeLayout(false);
            tlpFilterButtonsContainer.ResumeLayout(false);
            tlpFilterButtonsContainer.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlObjectFilter;
        private System.Windows.Forms.TableLayoutPanel tlpFilterButtonsContainer;
        private MetroButton mbtOpenFilter;
        private MetroButton mbtSaveFilter;
        private MetroButton mbtClearFilter;
        private DevExpress.XtraGrid.GridControl gridStatus;
        private DevExpress.XtraGrid.Views.Grid.GridView gvStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheckStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcTypeStatus;


        private Controls.Compare.axTreeView tvObjects;
    }
}
