namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    internal partial class AxMoreSyncOptions
    {
        private DevExpress.XtraEditors.HyperLinkEdit linklblMorePreSyncOptions;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.linklblMorePreSyncOptions = new DevExpress.XtraEditors.HyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.linklblMorePreSyncOptions.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // linklblMorePreSyncOptions
            // 
            this.linklblMorePreSyncOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)));
            this.linklblMorePreSyncOptions.EditValue = "More pre-sync options...";
            this.linklblMorePreSyncOptions.Location = new System.Drawing.Point(0, 0);
            this.linklblMorePreSyncOptions.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.linklblMorePreSyncOptions.Name = "linklblMorePreSyncOptions";
            this.linklblMorePreSyncOptions.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.linklblMorePreSyncOptions.Properties.Appearance.Options.UseBackColor = true;
            this.linklblMorePreSyncOptions.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.linklblMorePreSyncOptions.Size = new System.Drawing.Size(127, 18);
            this.linklblMorePreSyncOptions.TabIndex = 5;
            this.linklblMorePreSyncOptions.Click += new System.EventHandler(this.LinklblMorePreSyncOptions_Click);
            // 
            // AxMoreSyncOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.Controls.Add(this.linklblMorePreSyncOptions);
            this.Name = "AxMoreSyncOptions";
            this.Size = new System.Drawing.Size(141, 150);
            ((System.ComponentModel.ISupportInitialize)(this.linklblMorePreSyncOptions.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
