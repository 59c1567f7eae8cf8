using System.ComponentModel;
using SelsaRen.Diff.Engine;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace SelsaRen.Diff.UI.Controls.Synchronize
{
    partial class axWarningGrid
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
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tlWarnings = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riMemoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.axWarningGridlayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tlWarningsitem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.tlWarnings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riMemoEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axWarningGridlayoutControl1ConvertedLayout)).BeginInit();
            this.axWarningGridlayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlWarningsitem)).BeginInit();
            this.SuspendLayout();
            //
            // imageList1
            //
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            //
            // tlWarnings
            //
            this.tlWarnings.Appearance.FocusedCell.BackColor = System.Drawing.Color.Transparent;
            this.tlWarnings.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.Transparent;
            this.tlWarnings.Appearance.FocusedCell.BorderColor = System.Drawing.Color.Transparent;
            this.tlWarnings.Appearance.FocusedCell.Options.UseBackColor = true;
            this.tlWarnings.Appearance.FocusedCell.Options.UseBorderColor = true;
            this.tlWarnings.AppearancePrint.Lines.Options.UseTextOptions = true;
            this.tlWarnings.AppearancePrint.Lines.TextOptions.WordWrap = ((DevExpress.Utils.WordWrap)(DevExpress.Utils.WordWrap.Wrap));
            this.tlWarnings.AppearancePrint.Row.Options.UseTextOptions = true;
            this.tlWarnings.AppearancePrint.Row.TextOptions.WordWrap = ((DevExpress.Utils.WordWrap)(DevExpress.Utils.WordWrap.Wrap));
            this.tlWarnings.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tlWarnings.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.tlWarnings.Location = new System.Drawing.Point(2, 2);
            this.tlWarnings.Name = "tlWarnings";
            this.tlWarnings.OptionsBehavior.Editable = false;
            this.tlWarnings.OptionsFilter.FilterMode = ((DevExpress.XtraTreeList.FilterMode)(DevExpress.XtraTreeList.FilterMode.Smart));
            this.tlWarnings.OptionsMenu.EnableColumnMenu = false; 
            this.tlWarnings.OptionsPrint.AllowCancelPrintExport = false;
            this.tlWarnings.OptionsPrint.AutoWidth = false;
            this.tlWarnings.OptionsPrint.PrintAllNodes = true;
            this.tlWarnings.OptionsPrint.PrintBandHeader = false;
            this.tlWarnings.OptionsPrint.PrintHorzLines = false;
            this.tlWarnings.OptionsPrint.PrintPageHeader = false;
            this.tlWarnings.OptionsPrint.PrintReportFooter = false;
            this.tlWarnings.OptionsPrint.PrintTree = false;
            this.tlWarnings.OptionsPrint.PrintTreeButtons = false;
            this.tlWarnings.OptionsPrint.PrintVertLines = false;
            this.tlWarnings.OptionsView.AutoWidth = true;
            this.tlWarnings.OptionsView.FocusRectStyle = ((DevExpress.XtraTreeList.DrawFocusRectStyle)(DevExpress.XtraTreeList.DrawFocusRectStyle.None));
            this.tlWarnings.OptionsView.ShowBandsMode = ((DevExpress.Utils.DefaultBoolean)(DevExpress.Utils.DefaultBoolean.False));
            this.tlWarnings.OptionsView.ShowColumns = false;
            this.tlWarnings.OptionsView.ShowHorzLines = false;
            this.tlWarnings.OptionsView.ShowIndicator = false;
            this.tlWarnings.OptionsView.ShowVertLines = false;
            this.tlWarnings.Size = new System.Drawing.Size(530, 294);
            this.tlWarnings.TabIndex = 0;
            this.tlWarnings.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None;
            this.tlWarnings.Load += new System.EventHandler(this.tlWarnings_Load);
            //
            // treeListColumn1
            //
            this.treeListColumn1.Caption = "treeListColumn1";
            this.treeListColumn1.ColumnEdit = this.riMemoEdit;
            this.treeListColumn1.FieldName = "treeListColumn1";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            //
            // riMemoEdit
            //
            this.riMemoEdit.Name = "riMemoEdit";
            //
            // axWarningGridlayoutControl1ConvertedLayout
            //
            this.axWarningGridlayoutControl1ConvertedLayout.AllowCustomization = false;
            this.axWarningGridlayoutControl1ConvertedLayout.Controls.Add(this.tlWarnings);
            this.axWarningGridlayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWarningGridlayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.axWarningGridlayoutControl1ConvertedLayout.Name = "axWarningGridlayoutControl1ConvertedLayout";
            this.axWarningGridlayoutControl1ConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            this.axWarningGridlayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            this.axWarningGridlayoutControl1ConvertedLayout.Size = new System.Drawing.Size(534, 298);
            this.axWarningGridlayoutControl1ConvertedLayout.TabIndex = 1;
            //
            // layoutControlGroup1
            //
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tlWarningsitem});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(534, 298);
            this.layoutControlGroup1.TextVisible = false;
            //
            // tlWarningsitem
            //
            this.tlWarningsitem.Control = this.tlWarnings;
            this.tlWarningsitem.Location = new System.Drawing.Point(0, 0);
            this.tlWarningsitem.Name = "tlWarningsitem";
            this.tlWarningsitem.Size = new System.Drawing.Size(534, 298);
            this.tlWarningsitem.TextSize = new System.Drawing.Size(0, 0);
            this.tlWarningsitem.TextVisible = false;
            //
            // axWarningGrid
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.axWarningGridlayoutControl1ConvertedLayout);
            this.Name = "axWarningGrid";
            this.Size = new System.Drawing.Size(534, 298);
            ((System.ComponentModel.ISupportInitialize)(this.tlWarnings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riMemoEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axWarningGridlayoutControl1ConvertedLayout)).EndInit();
            this.axWarningGridlayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlWarningsitem)).EndInit();
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraTreeList.TreeList tlWarnings;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraLayout.LayoutControl axWarningGridlayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem tlWarningsitem;


        #endregion
    }
}
