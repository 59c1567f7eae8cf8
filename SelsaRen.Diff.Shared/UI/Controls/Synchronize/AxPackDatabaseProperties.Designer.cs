using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
	partial class AxPackDatabaseProperties
	{
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.axInfoTipDefaultDatabase = new axInfoTip();
			this.chkDefaultDB = new DevExpress.XtraEditors.CheckEdit();
			this.lcMain = new DevExpress.XtraLayout.LayoutControl();
			this.cmbVSVersion = new DevExpress.XtraEditors.LookUpEdit();
			this.lblSelectVsVersion = new DevExpress.XtraEditors.LabelControl();
			this.txtDefaultDB = new DevExpress.XtraEditors.TextEdit();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.chkDefaultDB.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
			this.lcMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbVSVersion.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDefaultDB.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			this.SuspendLayout();
			// 
			// axInfoTipDefaultDatabase
			// 
			this.axInfoTipDefaultDatabase.BackColor = Color.Transparent;
			this.axInfoTipDefaultDatabase.Cursor = Cursors.Default;
			this.axInfoTipDefaultDatabase.Location = new Point(404, 2);
			this.axInfoTipDefaultDatabase.MinimumSize = new Size(16, 16);
			this.axInfoTipDefaultDatabase.Name = "axInfoTipDefaultDatabase";
			this.axInfoTipDefaultDatabase.Padding = new Padding(0, 1, 0, 0);
			this.axInfoTipDefaultDatabase.Size = new Size(20, 16);
			this.axInfoTipDefaultDatabase.TabIndex = 102;
			this.axInfoTipDefaultDatabase.TabStop = false;
			this.axInfoTipDefaultDatabase.TooltipText = null;
			this.axInfoTipDefaultDatabase.TooltipTitle = null;
			// 
			// chkDefaultDB
			// 
			this.chkDefaultDB.EditValue = true;
			this.chkDefaultDB.Location = new Point(6, 1);
			this.chkDefaultDB.Margin = new Padding(5, 0, 3, 0);
			this.chkDefaultDB.Name = "chkDefaultDB";
			this.chkDefaultDB.Properties.Caption = "Indicate default database:";
			this.chkDefaultDB.Size = new Size(146, 19);
			this.chkDefaultDB.StyleController = this.lcMain;
			this.chkDefaultDB.TabIndex = 86;
			// 
			// lcMain
			// 
			this.lcMain.AllowCustomization = false;
			this.lcMain.Controls.Add(this.cmbVSVersion);
			this.lcMain.Controls.Add(this.lblSelectVsVersion);
			this.lcMain.Controls.Add(this.axInfoTipDefaultDatabase);
			this.lcMain.Controls.Add(this.txtDefaultDB);
			this.lcMain.Controls.Add(this.chkDefaultDB);
			this.lcMain.Dock = DockStyle.Fill;
			this.lcMain.Location = new Point(0, 0);
			this.lcMain.Name = "lcMain";
			this.lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(2684, 0, 650, 400);
			this.lcMain.Root = this.layoutControlGroup1;
			this.lcMain.Size = new Size(449, 64);
			this.lcMain.TabIndex = 104;
			this.lcMain.Text = "layoutControl1";
			// 
			// cmbVSVersion
			// 
			this.cmbVSVersion.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.cmbVSVersion.EditValue = "2019";
			this.cmbVSVersion.Location = new Point(156, 27);
			this.cmbVSVersion.Margin = new Padding(3, 2, 150, 3);
			this.cmbVSVersion.Name = "cmbVSVersion";
			this.cmbVSVersion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbVSVersion.Properties.NullText = "";
			this.cmbVSVersion.Properties.PopupFormMinSize = new Size(50, 0);
			this.cmbVSVersion.Properties.PopupSizeable = false;
			this.cmbVSVersion.Properties.ShowFooter = false;
			this.cmbVSVersion.Size = new Size(88, 20);
			this.cmbVSVersion.StyleController = this.lcMain;
			this.cmbVSVersion.TabIndex = 103;
			// 
			// lblSelectVsVersion
			// 
			this.lblSelectVsVersion.Location = new Point(6, 26);
			this.lblSelectVsVersion.Margin = new Padding(2, 0, 3, 3);
			this.lblSelectVsVersion.Name = "lblSelectVsVersion";
			this.lblSelectVsVersion.Padding = new Padding(2, 0, 0, 0);
			this.lblSelectVsVersion.Size = new Size(134, 21);
			this.lblSelectVsVersion.StyleController = this.lcMain;
			this.lblSelectVsVersion.TabIndex = 104;
			this.lblSelectVsVersion.Text = "Select Visual Studio version:";
			// 
			// txtDefaultDB
			// 
			this.txtDefaultDB.Location = new Point(156, 1);
			this.txtDefaultDB.Margin = new Padding(3, 2, 3, 0);
			this.txtDefaultDB.Name = "txtDefaultDB";
			this.txtDefaultDB.Size = new Size(244, 20);
			this.txtDefaultDB.StyleController = this.lcMain;
			this.txtDefaultDB.TabIndex = 87;
			this.txtDefaultDB.TextChanged += new EventHandler(this.txtDefaultDB_TextChanged);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.emptySpaceItem2,
            this.emptySpaceItem1,
            this.emptySpaceItem3});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new Size(449, 64);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.chkDefaultDB;
			this.layoutControlItem1.Location = new Point(0, 0);
			this.layoutControlItem1.MaxSize = new Size(154, 24);
			this.layoutControlItem1.MinSize = new Size(154, 24);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 1, 2);
			this.layoutControlItem1.Size = new Size(154, 24);
			this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem1.TextSize = new Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.txtDefaultDB;
			this.layoutControlItem2.Location = new Point(154, 0);
			this.layoutControlItem2.MaxSize = new Size(248, 24);
			this.layoutControlItem2.MinSize = new Size(248, 24);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 1, 2);
			this.layoutControlItem2.Size = new Size(248, 24);
			this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem2.TextSize = new Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.axInfoTipDefaultDatabase;
			this.layoutControlItem3.Location = new Point(402, 0);
			this.layoutControlItem3.MaxSize = new Size(24, 20);
			this.layoutControlItem3.MinSize = new Size(24, 20);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new Size(24, 24);
			this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem3.TextSize = new Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.lblSelectVsVersion;
			this.layoutControlItem4.Location = new Point(0, 24);
			this.layoutControlItem4.MaxSize = new Size(142, 25);
			this.layoutControlItem4.MinSize = new Size(142, 25);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
			this.layoutControlItem4.Size = new Size(142, 40);
			this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem4.TextSize = new Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.cmbVSVersion;
			this.layoutControlItem5.Location = new Point(154, 24);
			this.layoutControlItem5.MaxSize = new Size(92, 36);
			this.layoutControlItem5.MinSize = new Size(92, 36);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 3, 0);
			this.layoutControlItem5.Size = new Size(92, 40);
			this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem5.TextSize = new Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new Point(246, 24);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new Size(203, 40);
			this.emptySpaceItem2.TextSize = new Size(0, 0);
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new Point(142, 24);
			this.emptySpaceItem1.MaxSize = new Size(12, 25);
			this.emptySpaceItem1.MinSize = new Size(12, 25);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new Size(12, 40);
			this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem1.TextSize = new Size(0, 0);
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new Point(426, 0);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new Size(23, 24);
			this.emptySpaceItem3.TextSize = new Size(0, 0);
			// 
			// AxPackDatabaseProperties
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Controls.Add(this.lcMain);
			this.Margin = new Padding(3, 0, 3, 0);
			this.Name = "AxPackDatabaseProperties";
			this.Size = new Size(449, 64);
			((System.ComponentModel.ISupportInitialize)(this.chkDefaultDB.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
			this.lcMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cmbVSVersion.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDefaultDB.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			this.ResumeLayout(false);

		}

		private DevExpress.XtraEditors.TextEdit txtDefaultDB;
        private DevExpress.XtraEditors.CheckEdit chkDefaultDB;
		private axInfoTip axInfoTipDefaultDatabase;
        private DevExpress.XtraEditors.LookUpEdit cmbVSVersion;
        private DevExpress.XtraEditors.LabelControl lblSelectVsVersion;
        private DevExpress.XtraLayout.LayoutControl lcMain;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private bool m_loadingState;
		private SelsaRen.Diff.Shared.Engine.Options.Options m_options;
	}
}
