namespace SelsaRen.Diff.Shared.UI.Controls.Compare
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
            tlpMainPanels = new System.Windows.Forms.TableLayoutPanel();
            axPackageSelection1 = new axPackageSelection();
            axPackageSelection2 = new axPackageSelection();
            lblSource = new DevExpress.XtraEditors.LabelControl();
            lblDestination = new DevExpress.XtraEditors.LabelControl();
            tblButtons = new System.Windows.Forms.TableLayoutPanel();
            btnCloneBack = new MetroButton();
            btnReverse = new MetroButton();
            btnClone = new MetroButton();
            tlpMainPanels.SuspendLayout();
            tblButtons.SuspendLayout();
            SuspendLayout();
            // 
            // tlpMainPanels
            // 
            tlpMainPanels.BackColor = System.Drawing.Color.Transparent;
            tlpMainPanels.ColumnCount = 5;
            tlpMainPanels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tlpMainPanels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpMainPanels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpMainPanels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tlpMainPanels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tlpMainPanels.Controls.Add(axPackageSelection1, 0, 1);
            tlpMainPanels.Controls.Add(axPackageSelection2, 4, 1);
            tlpMainPanels.Controls.Add(lblSource, 0, 0);
            tlpMainPanels.Controls.Add(lblDestination, 4, 0);
            tlpMainPanels.Dock = System.Windows.Forms.DockStyle.Top;
            tlpMainPanels.Location = new System.Drawing.Point(0, 0);
            tlpMainPanels.Name = "tlpMainPanels";
            tlpMainPanels.RowCount = 2;
            tlpMainPanels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tlpMainPanels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tlpMainPanels.Size = new System.Drawing.Size(1042, 355);
            tlpMainPanels.TabIndex = 8;
            // 
            // axPackageSelection1
            // 
            axPackageSelection1.Connection = null;
            axPackageSelection1.Dock = System.Windows.Forms.DockStyle.Fill;
            axPackageSelection1.Location = new System.Drawing.Point(4, 29);
            axPackageSelection1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            axPackageSelection1.Name = "axPackageSelection1";
            axPackageSelection1.Size = new System.Drawing.Size(483, 330);
            axPackageSelection1.TabIndex = 2;
            // 
            // axPackageSelection2
            // 
            axPackageSelection2.Connection = null;
            axPackageSelection2.Dock = System.Windows.Forms.DockStyle.Fill;
            axPackageSelection2.Location = new System.Drawing.Point(555, 29);
            axPackageSelection2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            axPackageSelection2.Name = "axPackageSelection2";
            axPackageSelection2.Size = new System.Drawing.Size(483, 330);
            axPackageSelection2.TabIndex = 3;
            // 
            // lblSource
            // 
            lblSource.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            lblSource.Appearance.Options.UseFont = true;
            lblSource.Location = new System.Drawing.Point(3, 3);
            lblSource.Name = "lblSource";
            lblSource.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            lblSource.Size = new System.Drawing.Size(48, 18);
            lblSource.TabIndex = 4;
            lblSource.Text = "Source";
            // 
            // lblDestination
            // 
            lblDestination.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            lblDestination.Appearance.Options.UseFont = true;
            lblDestination.Location = new System.Drawing.Point(554, 3);
            lblDestination.Name = "lblDestination";
            lblDestination.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            lblDestination.Size = new System.Drawing.Size(74, 18);
            lblDestination.TabIndex = 5;
            lblDestination.Text = "Destination";
            // 
            // tblButtons
            // 
            tblButtons.ColumnCount = 7;
            tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tblButtons.Controls.Add(btnCloneBack, 5, 0);
            tblButtons.Controls.Add(btnReverse, 3, 0);
            tblButtons.Controls.Add(btnClone, 1, 0);
            tblButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            tblButtons.Location = new System.Drawing.Point(0, 355);
            tblButtons.Name = "tblButtons";
            tblButtons.RowCount = 4;
            tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            tblButtons.Size = new System.Drawing.Size(1042, 151);
            tblButtons.TabIndex = 9;
            // 
            // btnCloneBack
            // 
            btnCloneBack.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnCloneBack.AutoSize = true;
            btnCloneBack.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            btnCloneBack.Caption = "";
            btnCloneBack.Checked = false;
            btnCloneBack.Location = new System.Drawing.Point(598, 3);
            btnCloneBack.Name = "btnCloneBack";
            btnCloneBack.Size = new System.Drawing.Size(53, 52);
            btnCloneBack.TabIndex = 9;
            btnCloneBack.Click += new System.EventHandler(btnCloneBack_Click);
            // 
            // btnReverse
            // 
            btnReverse.AutoSize = true;
            btnReverse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            btnReverse.Caption = "";
            btnReverse.Checked = false;
            btnReverse.Location = new System.Drawing.Point(494, 0);
            btnReverse.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            btnReverse.Name = "btnReverse";
            btnReverse.Size = new System.Drawing.Size(53, 52);
            btnReverse.TabIndex = 8;
            btnReverse.Click += new System.EventHandler(btnReverse_Click);
            // 
            // btnClone
            // 
            btnClone.AutoSize = true;
            btnClone.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            btnClone.Caption = "";
            btnClone.Checked = false;
            btnClone.Location = new System.Drawing.Point(390, 3);
            btnClone.Name = "btnClone";
            btnClone.Size = new System.Drawing.Size(53, 52);
            btnClone.TabIndex = 7;
            btnClone.Click += new System.EventHandler(btnClone_Click);
            // 
            // axConnectTo2Pkg
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(tblButtons);
            Controls.Add(tlpMainPanels);
            Name = "axConnectTo2Pkg";
            Size = new System.Drawing.Size(1042, 506);
            tlpMainPanels.ResumeLayout(false);
            tlpMainPanels.PerformLayout();
            tblButtons.ResumeLayout(false);
            tblButtons.PerformLayout();
            ResumeLayout(false);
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
