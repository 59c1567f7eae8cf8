namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    partial class AxCommentsAndLabel
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.axMetroTextBox = new DevExpress.XtraEditors.MemoEdit();
            this.edtLabel = new DevExpress.XtraEditors.TextEdit();
            this.lblComments = new DevExpress.XtraEditors.LabelControl();
            this.lblLabel = new DevExpress.XtraEditors.LabelControl();
            this.axPreSyncOptions = new SelsaRen.Diff.Shared.UI.Controls.Synchronize.AxMoreSyncOptions();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axMetroTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLabel.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.tableLayoutPanel.Controls.Add(this.axMetroTextBox, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.edtLabel, 2, 4);
            this.tableLayoutPanel.Controls.Add(this.lblComments, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.lblLabel, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.axPreSyncOptions, 0, 5);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 6;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(351, 127);
            this.tableLayoutPanel.TabIndex = 32;
            // 
            // axMetroTextBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.axMetroTextBox, 2);
            this.axMetroTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axMetroTextBox.Location = new System.Drawing.Point(3, 18);
            this.axMetroTextBox.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.axMetroTextBox.Name = "axMetroTextBox";
            this.axMetroTextBox.Size = new System.Drawing.Size(345, 53);
            this.axMetroTextBox.TabIndex = 33;
            // 
            // edtLabel
            // 
            this.edtLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.edtLabel.Location = new System.Drawing.Point(38, 79);
            this.edtLabel.Margin = new System.Windows.Forms.Padding(3, 3, 5, 3);
            this.edtLabel.Name = "edtLabel";
            this.edtLabel.Size = new System.Drawing.Size(183, 20);
            this.edtLabel.TabIndex = 30;
            // 
            // lblComments
            // 
            this.tableLayoutPanel.SetColumnSpan(this.lblComments, 3);
            this.lblComments.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblComments.Location = new System.Drawing.Point(3, 0);
            this.lblComments.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblComments.Name = "lblComments";
            this.lblComments.Size = new System.Drawing.Size(85, 13);
            this.lblComments.TabIndex = 28;
            this.lblComments.Text = "Commit comment:";
            // 
            // lblLabel
            // 
            this.tableLayoutPanel.SetColumnSpan(this.lblLabel, 2);
            this.lblLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLabel.Location = new System.Drawing.Point(3, 76);
            this.lblLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.Size = new System.Drawing.Size(29, 26);
            this.lblLabel.TabIndex = 31;
            this.lblLabel.Text = "Label:";
            // 
            // axPreSyncOptions
            // 
            this.axPreSyncOptions.AutoSize = true;
            this.tableLayoutPanel.SetColumnSpan(this.axPreSyncOptions, 3);
            this.axPreSyncOptions.Location = new System.Drawing.Point(0, 102);
            this.axPreSyncOptions.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.axPreSyncOptions.Name = "axPreSyncOptions";
            this.axPreSyncOptions.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.axPreSyncOptions.Size = new System.Drawing.Size(130, 22);
            this.axPreSyncOptions.TabIndex = 34;
            // 
            // AxCommentsAndLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "AxCommentsAndLabel";
            this.Size = new System.Drawing.Size(351, 127);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axMetroTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLabel.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lblComments;
        private DevExpress.XtraEditors.TextEdit edtLabel;
        private DevExpress.XtraEditors.LabelControl lblLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private DevExpress.XtraEditors.MemoEdit axMetroTextBox;
        private AxMoreSyncOptions axPreSyncOptions;
    }
}
