using SelsaRen.Diff.Engine.Db;

namespace SelsaRen.Diff.UI.Controls.Compare
{
    public partial class AxConnectToScriptFolder
    {
        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && fu != null)
                fu.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.axCollationControl1 = new SelsaRen.Diff.UI.Controls.Compare.Connect.axCollationControl();
            this.edtFolder = new DevExpress.XtraEditors.ButtonEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AutoScroll = false;
            this.layoutControl1.Controls.Add(this.axCollationControl1);
            this.layoutControl1.Controls.Add(this.edtFolder);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(982, 136, 450, 400);
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(348, 128);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // axCollationControl1
            // 
            this.axCollationControl1.CompatibilityLevel = SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SQLServer2019;
            this.axCollationControl1.DesigneablePanel.ColumnCount = 3;
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.Location = new System.Drawing.Point(0, 0);
            this.axCollationControl1.DesigneablePanel.Name = "DesigneablePanel";
            this.axCollationControl1.DesigneablePanel.RowCount = 1;
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.axCollationControl1.DesigneablePanel.Size = new System.Drawing.Size(296, 26);
            this.axCollationControl1.DesigneablePanel.TabIndex = 26;
            this.axCollationControl1.IsSource = false;
            this.axCollationControl1.Location = new System.Drawing.Point(15, 31);
            this.axCollationControl1.Margin = new System.Windows.Forms.Padding(6);
            this.axCollationControl1.MinimumSize = new System.Drawing.Size(0, 90);
            this.axCollationControl1.Name = "axCollationControl1";
            this.axCollationControl1.SelectedPath = null;
            this.axCollationControl1.Session = new DiffSession() { ApplicationName = "", AsXml = "<Database Type=\"Database\" ServerName=\"(local)\" Login=\"\" DatabaseName=\"\" SnapshotName=\"\" TrustedC" +
            "onnection=\"1\" StoreEncryptedPassword=\"0\" AuthenticationMethod=\"NotSpecified\" />"
            , AuthenticationMethod = System.Data.SqlClient.SqlAuthenticationMethod.NotSpecified, BackupFiles = new string[0], BackupInfo = new DiffBackupFileCollection(), CompatibilityLevel = SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SQLServer2017, DatabaseModel = SelsaRen.Common.SC.DatabaseModel.Standard, DatabaseName = "", DefaultCollation = "SQL_Latin1_General_CP1_CI_AS", DiffSourceType = DiffDataSourceType.Database, Encrypt = false, ExecutionTimeout = 7200, IsAmazon = false, IsAzure = false, IsNative = true, KeyPairPath = "", LastChangesFolder = null, LocalScriptPath = "", Login = "", MachineName = "devmachine.example", Passphrase = "", Password = "", Pooling = true, RepositoryType = SelsaRen.Common.SC.RepositoryType.Native, ServerName = "(local)", SnapshotFilename = null, SourceControlStoreEncryptedPassword = false, SourceType = SelsaRen.Common.Db.DataSourceType.Server, StoreEncryptedPassword = false, TfsPolicyChecked = false, Timeout = ((uint)(15u)), TrustedConnection = true, };
            this.axCollationControl1.Size = new System.Drawing.Size(296, 97);
            this.axCollationControl1.TabIndex = 26;
            // 
            // edtFolder
            // 
            this.edtFolder.Location = new System.Drawing.Point(89, 1);
            this.edtFolder.MinimumSize = new System.Drawing.Size(0, 22);
            this.edtFolder.Name = "edtFolder";
            this.edtFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.edtFolder.Size = new System.Drawing.Size(220, 22);
            this.edtFolder.StyleController = this.layoutControl1;
            this.edtFolder.TabIndex = 15;
            this.edtFolder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(edtFolder_ButtonClick);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem1,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(13, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(348, 130);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.edtFolder;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(580, 25);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(1, 25);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 1, 2);
            this.layoutControlItem2.Size = new System.Drawing.Size(298, 25);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.Text = "Scripts folder:";
            this.layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(71, 13);
            this.layoutControlItem2.TextToControlDistance = 3;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.axCollationControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 25);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 0, 6, 2);
            this.layoutControlItem1.Size = new System.Drawing.Size(298, 105);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(298, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(37, 130);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // AxConnectToScriptFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.Name = "AxConnectToScriptFolder";
            this.Size = new System.Drawing.Size(348, 128);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.XtraFolderBrowserDialog m_folderBrowserDialog = new DevExpress.XtraEditors.XtraFolderBrowserDialog();
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.ButtonEdit edtFolder;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private Connect.axCollationControl axCollationControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private bool m_hasDBSettings;
    }

}
