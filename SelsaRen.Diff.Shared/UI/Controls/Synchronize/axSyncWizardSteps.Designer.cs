namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    partial class axSyncWizardSteps
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblSyncDirection = new DevExpress.XtraEditors.LabelControl();
            this.picSyncDirection = new DevExpress.XtraEditors.PictureEdit();
            this.picDependencies = new DevExpress.XtraEditors.PictureEdit();
            this.lblDependencies = new DevExpress.XtraEditors.LabelControl();
            this.picSummaryAndWarnings = new DevExpress.XtraEditors.PictureEdit();
            this.lblSummaryAndWarnings = new DevExpress.XtraEditors.LabelControl();
            this.picOutputOptions = new DevExpress.XtraEditors.PictureEdit();
            this.lblOutputOptions = new DevExpress.XtraEditors.LabelControl();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.picSyncDirection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDependencies.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSummaryAndWarnings.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOutputOptions.Properties)).BeginInit();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSyncDirection
            // 
            this.lblSyncDirection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSyncDirection.Location = new System.Drawing.Point(25, 5);
            this.lblSyncDirection.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lblSyncDirection.Name = "lblSyncDirection";
            this.lblSyncDirection.Size = new System.Drawing.Size(147, 13);
            this.lblSyncDirection.TabIndex = 14;
            this.lblSyncDirection.Text = "Synchronization direction";
            // 
            // picSyncDirection
            // 
            this.picSyncDirection.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.picSyncDirection.Cursor = System.Windows.Forms.Cursors.Default;
            this.picSyncDirection.Location = new System.Drawing.Point(3, 3);
            this.picSyncDirection.Name = "picSyncDirection";
            this.picSyncDirection.Properties.AllowFocused = false;
            this.picSyncDirection.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picSyncDirection.Properties.Appearance.Options.UseBackColor = true;
            this.picSyncDirection.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picSyncDirection.Properties.NullText = " ";
            this.picSyncDirection.Properties.ShowMenu = false;
            this.picSyncDirection.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.True;
            this.picSyncDirection.Size = new System.Drawing.Size(16, 16);
            this.picSyncDirection.TabIndex = 17;
            // 
            // picDependencies
            // 
            this.picDependencies.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.picDependencies.Cursor = System.Windows.Forms.Cursors.Default;
            this.picDependencies.Location = new System.Drawing.Point(3, 26);
            this.picDependencies.Name = "picDependencies";
            this.picDependencies.Properties.AllowFocused = false;
            this.picDependencies.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picDependencies.Properties.Appearance.Options.UseBackColor = true;
            this.picDependencies.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picDependencies.Properties.NullText = " ";
            this.picDependencies.Properties.ShowMenu = false;
            this.picDependencies.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.True;
            this.picDependencies.Size = new System.Drawing.Size(16, 16);
            this.picDependencies.TabIndex = 19;
            // 
            // lblDependencies
            // 
            this.lblDependencies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDependencies.Location = new System.Drawing.Point(25, 28);
            this.lblDependencies.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lblDependencies.Name = "lblDependencies";
            this.lblDependencies.Size = new System.Drawing.Size(147, 13);
            this.lblDependencies.TabIndex = 18;
            this.lblDependencies.Text = "Dependencies";
            // 
            // picSummaryAndWarnings
            // 
            this.picSummaryAndWarnings.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.picSummaryAndWarnings.Cursor = System.Windows.Forms.Cursors.Default;
            this.picSummaryAndWarnings.Location = new System.Drawing.Point(3, 72);
            this.picSummaryAndWarnings.Name = "picSummaryAndWarnings";
            this.picSummaryAndWarnings.Properties.AllowFocused = false;
            this.picSummaryAndWarnings.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picSummaryAndWarnings.Properties.Appearance.Options.UseBackColor = true;
            this.picSummaryAndWarnings.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picSummaryAndWarnings.Properties.NullText = " ";
            this.picSummaryAndWarnings.Properties.ShowMenu = false;
            this.picSummaryAndWarnings.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.True;
            this.picSummaryAndWarnings.Size = new System.Drawing.Size(16, 16);
            this.picSummaryAndWarnings.TabIndex = 21;
            // 
            // lblSummaryAndWarnings
            // 
            this.lblSummaryAndWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSummaryAndWarnings.Location = new System.Drawing.Point(25, 74);
            this.lblSummaryAndWarnings.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lblSummaryAndWarnings.Name = "lblSummaryAndWarnings";
            this.lblSummaryAndWarnings.Size = new System.Drawing.Size(147, 13);
            this.lblSummaryAndWarnings.TabIndex = 20;
            this.lblSummaryAndWarnings.Text = "Summary and warnings";
            // 
            // picOutputOptions
            // 
            this.picOutputOptions.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.picOutputOptions.Cursor = System.Windows.Forms.Cursors.Default;
            this.picOutputOptions.Location = new System.Drawing.Point(3, 49);
            this.picOutputOptions.Name = "picOutputOptions";
            this.picOutputOptions.Properties.AllowFocused = false;
            this.picOutputOptions.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picOutputOptions.Properties.Appearance.Options.UseBackColor = true;
            this.picOutputOptions.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picOutputOptions.Properties.NullText = " ";
            this.picOutputOptions.Properties.ShowMenu = false;
            this.picOutputOptions.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.True;
            this.picOutputOptions.Size = new System.Drawing.Size(16, 16);
            this.picOutputOptions.TabIndex = 23;
            // 
            // lblOutputOptions
            // 
            this.lblOutputOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOutputOptions.Location = new System.Drawing.Point(25, 51);
            this.lblOutputOptions.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lblOutputOptions.Name = "lblOutputOptions";
            this.lblOutputOptions.Size = new System.Drawing.Size(147, 13);
            this.lblOutputOptions.TabIndex = 22;
            this.lblOutputOptions.Text = "Output options";
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.picSyncDirection, 0, 0);
            this.tlpMain.Controls.Add(this.lblSyncDirection, 1, 0);
            this.tlpMain.Controls.Add(this.lblOutputOptions, 1, 2);
            this.tlpMain.Controls.Add(this.picOutputOptions, 0, 2);
            this.tlpMain.Controls.Add(this.picDependencies, 0, 1);
            this.tlpMain.Controls.Add(this.lblDependencies, 1, 1);
            this.tlpMain.Controls.Add(this.lblSummaryAndWarnings, 1, 3);
            this.tlpMain.Controls.Add(this.picSummaryAndWarnings, 0, 3);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 5;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.Size = new System.Drawing.Size(175, 247);
            this.tlpMain.TabIndex = 25;
            // 
            // axSyncWizardSteps
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tlpMain);
            this.Name = "axSyncWizardSteps";
            this.Size = new System.Drawing.Size(175, 247);
            ((System.ComponentModel.ISupportInitialize)(this.picSyncDirection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDependencies.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSummaryAndWarnings.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOutputOptions.Properties)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        private DevExpress.XtraEditors.LabelControl lblSyncDirection;
        private DevExpress.XtraEditors.PictureEdit picSyncDirection;
        private DevExpress.XtraEditors.PictureEdit picDependencies;
        private DevExpress.XtraEditors.LabelControl lblDependencies;
        private DevExpress.XtraEditors.PictureEdit picSummaryAndWarnings;
        private DevExpress.XtraEditors.LabelControl lblSummaryAndWarnings;
        private DevExpress.XtraEditors.PictureEdit picOutputOptions;
        private DevExpress.XtraEditors.LabelControl lblOutputOptions;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
    }
}
