namespace SelsaRen.Diff.UI.Controls.Compare
{
    partial class axConnectTo2Pkg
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
            this.tlpMainPanels = new System.Windows.Forms.TableLayoutPanel();
            this.axPackageSelection1 = new SelsaRen.Diff.UI.Controls.Compare.axPackageSelection();
            this.axPackageSelection2 = new SelsaRen.Diff.UI.Controls.Compare.axPackageSelection();
            this.lblSource = new DevExpress.XtraEditors.LabelControl();
            this.lblDestination = new DevExpress.XtraEditors.LabelControl();
            this.tblButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnCloneBack = new SelsaRen.Diff.UI.Controls.Compare.MetroButton();
            this.btnReverse = new SelsaRen.Diff.UI.Controls.Compare.MetroButton();
            this.btnClone = new SelsaRen.Diff.UI.Controls.Compare.MetroButton();
            this.tlpMainPanels.SuspendLayout();
            this.tblButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMainPanels
            // 
            this.tlpMainPanels.BackColor = System.Drawing.Color.Transparent;
            this.tlpMainPanels.ColumnCount = 5;
            this.tlpMainPanels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMainPanels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMainPanels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMainPanels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMainPanels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMainPanels.Controls.Add(this.axPackageSelection1, 0, 1);
            this.tlpMainPanels.Controls.Add(this.axPackageSelection2, 4, 1);
            this.tlpMainPanels.Controls.Add(this.lblSource, 0, 0);
            this.tlpMainPanels.Controls.Add(this.lblDestination, 4, 0);
            this.tlpMainPanels.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpMainPanels.Location = new System.Drawing.Point(0, 0);
            this.tlpMainPanels.Name = "tlpMainPanels";
            this.tlpMainPanels.RowCount = 2;
            this.tlpMainPanels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMainPanels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMainPanels.Size = new System.Drawing.Size(1042, 355);
            this.tlpMainPanels.TabIndex = 8;
            // 
            // axPackageSelection1
            // 
            this.axPackageSelection1.Connection = null;
            this.axPackageSelection1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axPackageSelection1.Location = new System.Drawing.Point(4, 29);
            this.axPackageSelection1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.axPackageSelection1.Name = "axPackageSelection1";
            this.axPackageSelection1.Size = new System.Drawing.Size(483, 330);
            this.axPackageSelection1.TabIndex = 2;
            // 
            // axPackageSelection2
            // 
            this.axPackageSelection2.Connection = null;
            this.axPackageSelection2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axPackageSelection2.Location = new System.Drawing.Point(555, 29);
            this.axPackageSelection2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.axPackageSelection2.Name = "axPackageSelection2";
            this.axPackageSelection2.Size = new System.Drawing.Size(483, 330);
            this.axPackageSelection2.TabIndex = 3;
            // 
            // lblSource
            // 
            this.lblSource.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblSource.Appearance.Options.UseFont = true;
            this.lblSource.Location = new System.Drawing.Point(3, 3);
            this.lblSource.Name = "lblSource";
            this.lblSource.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.lblSource.Size = new System.Drawing.Size(48, 18);
            this.lblSource.TabIndex = 4;
            this.lblSource.Text = "Source";
            // 
            // lblDestination
            // 
            this.lblDestination.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblDestination.Appearance.Options.UseFont = true;
            this.lblDestination.Location = new System.Drawing.Point(554, 3);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblDestination.Size = new System.Drawing.Size(74, 18);
            this.lblDestination.TabIndex = 5;
            this.lblDestination.Text = "Destination";
            // 
            // tblButtons
            // 
            this.tblButtons.ColumnCount = 7;
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblButtons.Controls.Add(this.btnCloneBack, 5, 0);
            this.tblButtons.Controls.Add(this.btnReverse, 3, 0);
            this.tblButtons.Controls.Add(this.btnClone, 1, 0);
            this.tblButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblButtons.Location = new System.Drawing.Point(0, 355);
            this.tblButtons.Name = "tblButtons";
            this.tblButtons.RowCount = 4;
            this.tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tblButtons.Size = new System.Drawing.Size(1042, 151);
            this.tblButtons.TabIndex = 9;
            // 
            // btnCloneBack
            // 
            this.btnCloneBack.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnCloneBack.AutoSize = true;
            this.btnCloneBack.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCloneBack.Caption = "";
            this.btnCloneBack.Checked = false;
            this.btnCloneBack.Location = new System.Drawing.Point(598, 3);
            this.btnCloneBack.Name = "btnCloneBack";
            this.btnCloneBack.Size = new System.Drawing.Size(53, 52);
            this.btnCloneBack.TabIndex = 9;
            this.btnCloneBack.Click += new System.EventHandler(this.btnCloneBack_Click);
            // 
            // btnReverse
            // 
            this.btnReverse.AutoSize = true;
            this.btnReverse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnReverse.Caption = "";
            this.btnReverse.Checked = false;
            this.btnReverse.Location = new System.Drawing.Point(494, 0);
            this.btnReverse.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.btnReverse.Name = "btnReverse";
            this.btnReverse.Size = new System.Drawing.Size(53, 52);
            this.btnReverse.TabIndex = 8;
            this.btnReverse.Click += new System.EventHandler(this.btnReverse_Click);
            // 
            // btnClone
            // 
            this.btnClone.AutoSize = true;
            this.btnClone.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnClone.Caption = "";
            this.btnClone.Checked = false;
            this.btnClone.Location = new System.Drawing.Point(390, 3);
            this.btnClone.Name = "btnClone";
            this.btnClone.Size = new System.Drawing.Size(53, 52);
            this.btnClone.TabIndex = 7;
            this.btnClone.Click += new System.EventHandler(this.btnClone_Click);
            // 
            // axConnectTo2Pkg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tblButtons);
            this.Controls.Add(this.tlpMainPanels);
            this.Name = "axConnectTo2Pkg";
            this.Size = new System.Drawing.Size(1042, 506);
            this.tlpMainPanels.ResumeLayout(false);
            this.tlpMainPanels.PerformLayout();
            this.tblButtons.ResumeLayout(false);
            this.tblButtons.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMainPanels;
        private axPackageSelection axPackageSelection1;
        private axPackageSelection axPackageSelection2;
        private DevExpress.XtraEditors.LabelControl lblSource;
        private DevExpress.XtraEditors.LabelControl lblDestination;
        private System.Windows.Forms.TableLayoutPanel tblButtons;
        private MetroButton btnClone;
        private MetroButton btnReverse;
        private MetroButton btnCloneBack;
    }
}
