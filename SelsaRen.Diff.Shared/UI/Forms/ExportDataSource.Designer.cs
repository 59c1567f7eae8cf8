namespace SelsaRen.Diff.Shared.UI.Forms
{
    partial class ExportDataSource
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.axConnectToDB = new SelsaRen.Common.MsSQL.UI.Controls.MsSQLConnectionControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.folderBrowserDialog = new DevExpress.XtraEditors.XtraFolderBrowserDialog(this.components);
            this.lblChooseExportType = new System.Windows.Forms.Label();
            this.lblChooseSoucre = new System.Windows.Forms.Label();
            this.tlpBottom = new System.Windows.Forms.TableLayoutPanel();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.axExportTypes = new SelsaRen.Diff.Shared.UI.Controls.AxExportTypes();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.tlpBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // axConnectToDB
            // 
            this.axConnectToDB.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.axConnectToDB.Appearance.Options.UseBackColor = true;
            this.axConnectToDB.AuthenticationFieldEnabled = true;
            this.axConnectToDB.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axConnectToDB.AzureAuthenticationEnabled = true;
            this.axConnectToDB.DatabaseFieldEnabled = true;
            this.axConnectToDB.IsServerOnly = false;
            this.axConnectToDB.Location = new System.Drawing.Point(46, 186);
            this.axConnectToDB.Margin = new System.Windows.Forms.Padding(9, 9, 9, 9);
            this.axConnectToDB.MvoCheck = true;
            this.axConnectToDB.Name = "axConnectToDB";
            this.axConnectToDB.RememberPasswordVisible = true;
            this.axConnectToDB.ServerFieldEnabled = true;
            this.axConnectToDB.ShowBrowseLink = true;
            this.axConnectToDB.ShowOptionsLink = true;
            this.axConnectToDB.ShowSystemDatabases = true;
            this.axConnectToDB.Size = new System.Drawing.Size(316, 217);
            this.axConnectToDB.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCancel.Location = new System.Drawing.Point(288, 14);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(12, 5, 5, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnOK.Location = new System.Drawing.Point(201, 14);
            this.btnOK.Margin = new System.Windows.Forms.Padding(5, 5, 0, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblChooseExportType
            // 
            this.lblChooseExportType.BackColor = System.Drawing.Color.Transparent;
            this.lblChooseExportType.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblChooseExportType.Location = new System.Drawing.Point(14, 11);
            this.lblChooseExportType.Margin = new System.Windows.Forms.Padding(14, 12, 5, 0);
            this.lblChooseExportType.Name = "lblChooseExportType";
            this.lblChooseExportType.Size = new System.Drawing.Size(348, 22);
            this.lblChooseExportType.TabIndex = 0;
            this.lblChooseExportType.Text = "Choose export type";
            // 
            // lblChooseSoucre
            // 
            this.lblChooseSoucre.BackColor = System.Drawing.Color.Transparent;
            this.lblChooseSoucre.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblChooseSoucre.Location = new System.Drawing.Point(14, 156);
            this.lblChooseSoucre.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblChooseSoucre.Name = "lblChooseSoucre";
            this.lblChooseSoucre.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.lblChooseSoucre.Size = new System.Drawing.Size(348, 22);
            this.lblChooseSoucre.TabIndex = 0;
            this.lblChooseSoucre.Text = "Select database";
            // 
            // tlpBottom
            // 
            this.tlpBottom.ColumnCount = 3;
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottom.Controls.Add(this.btnOK, 1, 0);
            this.tlpBottom.Controls.Add(this.btnCancel, 2, 0);
            this.tlpBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpBottom.Location = new System.Drawing.Point(0, 407);
            this.tlpBottom.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBottom.Name = "tlpBottom";
            this.tlpBottom.Padding = new System.Windows.Forms.Padding(2, 9, 8, 8);
            this.tlpBottom.RowCount = 1;
            this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottom.Size = new System.Drawing.Size(376, 52);
            this.tlpBottom.TabIndex = 0;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.axConnectToDB);
            this.layoutControl1.Controls.Add(this.axExportTypes);
            this.layoutControl1.Controls.Add(this.lblChooseSoucre);
            this.layoutControl1.Controls.Add(this.lblChooseExportType);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(376, 407);
            this.layoutControl1.TabIndex = 26;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // axExportTypes
            // 
            this.axExportTypes.ExportType = SelsaRen.Diff.Shared.Engine.Db.DiffDataSourceType.Snapshot;
            this.axExportTypes.Location = new System.Drawing.Point(27, 41);
            this.axExportTypes.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.axExportTypes.Name = "axExportTypes";
            this.axExportTypes.Size = new System.Drawing.Size(335, 107);
            this.axExportTypes.TabIndex = 1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(9, 10, 7, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(376, 407);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.lblChooseExportType;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 4, 4, 4);
            this.layoutControlItem1.Size = new System.Drawing.Size(357, 30);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.axExportTypes;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(18, 4, 4, 4);
            this.layoutControlItem2.Size = new System.Drawing.Size(357, 115);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.lblChooseSoucre;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 145);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 4, 4, 4);
            this.layoutControlItem3.Size = new System.Drawing.Size(357, 30);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.axConnectToDB;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 175);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(37, 4, 4, 4);
            this.layoutControlItem4.Size = new System.Drawing.Size(357, 225);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // ExportDataSource
            // 
            this.AcceptButton = this.btnOK;
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(376, 459);
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.tlpBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportDataSource";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export data source";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ExportDataSource_HelpButtonClicked);
            this.tlpBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private SelsaRen.Common.MsSQL.UI.Controls.MsSQLConnectionControl axConnectToDB;
        private DevExpress.XtraEditors.XtraFolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.TableLayoutPanel tlpBottom;
        private SelsaRen.Diff.Shared.UI.Controls.AxExportTypes axExportTypes;
        private System.Windows.Forms.Label lblChooseExportType;
        private System.Windows.Forms.Label lblChooseSoucre;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    }
}
