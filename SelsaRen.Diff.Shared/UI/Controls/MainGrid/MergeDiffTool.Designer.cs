using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.MainGrid
{
    partial class MergeDiffTool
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

        private SelsaRen.Common.MergeDiff.UI.MergedSessionUI mergedSessionUI1;
        private System.Windows.Forms.TableLayoutPanel tlpCaptions;
        private DevExpress.XtraEditors.LabelControl lblDB;
        private DevExpress.XtraEditors.LabelControl lblSC;
        private Button btnPrevDiff;
        private Button btnNextDiff;
        private ToolTip toolTipNext;
        private ToolTip toolTipPrev;
        private Panel panelLoading;
        private DevExpress.XtraEditors.LabelControl label1;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MergeDiffTool));
            this.tlpCaptions = new System.Windows.Forms.TableLayoutPanel();
            this.btnPrevDiff = new System.Windows.Forms.Button();
            this.btnNextDiff = new System.Windows.Forms.Button();
            this.lblDB = new DevExpress.XtraEditors.LabelControl();
            this.lblSC = new DevExpress.XtraEditors.LabelControl();
            this.mergedSessionUI1 = new SelsaRen.Common.MergeDiff.UI.MergedSessionUI();
            this.toolTipNext = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipPrev = new System.Windows.Forms.ToolTip(this.components);
            this.panelLoading = new System.Windows.Forms.Panel();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tlpCaptions.SuspendLayout();
            this.panelLoading.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpCaptions
            // 
            this.tlpCaptions.AutoSize = true;
            this.tlpCaptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpCaptions.ColumnCount = 4;
            this.tlpCaptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCaptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCaptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpCaptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpCaptions.Controls.Add(this.btnPrevDiff, 0, 0);
            this.tlpCaptions.Controls.Add(this.btnNextDiff, 1, 0);
            this.tlpCaptions.Controls.Add(this.lblDB, 2, 0);
            this.tlpCaptions.Controls.Add(this.lblSC, 3, 0);
            this.tlpCaptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpCaptions.Location = new System.Drawing.Point(3, 3);
            this.tlpCaptions.Name = "tlpCaptions";
            this.tlpCaptions.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.tlpCaptions.RowCount = 1;
            this.tlpCaptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCaptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpCaptions.Size = new System.Drawing.Size(692, 20);
            this.tlpCaptions.TabIndex = 1;
            // 
            // btnPrevDiff
            // 
            this.btnPrevDiff.FlatAppearance.BorderSize = 0;
            this.btnPrevDiff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrevDiff.Location = new System.Drawing.Point(4, 2);
            this.btnPrevDiff.Margin = new System.Windows.Forms.Padding(1, 2, 0, 0);
            this.btnPrevDiff.Name = "btnPrevDiff";
            this.btnPrevDiff.Size = new System.Drawing.Size(18, 18);
            this.btnPrevDiff.TabIndex = 2;
            this.btnPrevDiff.Click += new System.EventHandler(this.BtnPrevDiffClick);
            // 
            // btnNextDiff
            // 
            this.btnNextDiff.FlatAppearance.BorderSize = 0;
            this.btnNextDiff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNextDiff.Location = new System.Drawing.Point(24, 2);
            this.btnNextDiff.Margin = new System.Windows.Forms.Padding(1, 2, 0, 0);
            this.btnNextDiff.Name = "btnNextDiff";
            this.btnNextDiff.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.btnNextDiff.Size = new System.Drawing.Size(18, 18);
            this.btnNextDiff.TabIndex = 3;
            this.btnNextDiff.Click += new System.EventHandler(this.BtnNextDiffClick);
            // 
            // lblDB
            // 
            this.lblDB.AutoEllipsis = true;
            this.lblDB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDB.Location = new System.Drawing.Point(46, 3);
            this.lblDB.Name = "lblDB";
            this.lblDB.Size = new System.Drawing.Size(318, 14);
            this.lblDB.TabIndex = 0;
            this.lblDB.Text = "Source";
            // 
            // lblSC
            // 
            this.lblSC.AutoEllipsis = true;
            this.lblSC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSC.Location = new System.Drawing.Point(370, 3);
            this.lblSC.Name = "lblSC";
            this.lblSC.Size = new System.Drawing.Size(319, 14);
            this.lblSC.TabIndex = 1;
            this.lblSC.Text = "Destination";
            // 
            // mergedSessionUI1
            // 
            this.mergedSessionUI1.DifferenceInputOutput = null;
            this.mergedSessionUI1.DifferenceReader = null;
            this.mergedSessionUI1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mergedSessionUI1.Encoding = ((System.Text.Encoding)(resources.GetObject("mergedSessionUI1.Encoding")));
            this.mergedSessionUI1.Location = new System.Drawing.Point(0, 0);
            this.mergedSessionUI1.MergeScriptFilename = "";
            this.mergedSessionUI1.Name = "mergedSessionUI1";
            this.mergedSessionUI1.SetMergePanelSize = false;
            this.mergedSessionUI1.Size = new System.Drawing.Size(692, 381);
            this.mergedSessionUI1.TabIndex = 0;
            // 
            // panelLoading
            // 
            this.panelLoading.Controls.Add(this.label1);
            this.panelLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLoading.Location = new System.Drawing.Point(0, 0);
            this.panelLoading.Name = "panelLoading";
            this.panelLoading.Size = new System.Drawing.Size(692, 381);
            this.panelLoading.TabIndex = 2;
            this.panelLoading.Visible = false;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Comparing packages...";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tlpCaptions, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(698, 413);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelLoading);
            this.panel1.Controls.Add(this.mergedSessionUI1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 29);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(692, 381);
            this.panel1.TabIndex = 1;
            // 
            // MergeDiffTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MergeDiffTool";
            this.Size = new System.Drawing.Size(698, 413);
            this.Load += new System.EventHandler(this.MergeDiffToolLoad);
            this.tlpCaptions.ResumeLayout(false);
            this.tlpCaptions.PerformLayout();
            this.panelLoading.ResumeLayout(false);
            this.panelLoading.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
