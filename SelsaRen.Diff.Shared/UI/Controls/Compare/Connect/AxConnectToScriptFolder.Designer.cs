using SelsaRen.Common.Db;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare.Connect
{
    partial class AxConnectToScriptFolder
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraEditors.ButtonEdit edtFolder;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private axCollationControl axCollationControl1;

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
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            axCollationControl1 = new axCollationControl();
            edtFolder = new DevExpress.XtraEditors.ButtonEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)edtFolder.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AutoScroll = false;
            layoutControl1.Controls.Add(axCollationControl1);
            layoutControl1.Controls.Add(edtFolder);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Margin = new System.Windows.Forms.Padding(0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(982, 136, 450, 400);
            layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(348, 128);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // axCollationControl1
            // 
            axCollationControl1.Collation = "SQL_Latin1_General_CP1_CI_AS";
            axCollationControl1.CompatibilityLevel = SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SQLServer2019;
            axCollationControl1.DesigneablePanel.ColumnCount = 3;
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            axCollationControl1.DesigneablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.Location = new System.Drawing.Point(0, 0);
            axCollationControl1.DesigneablePanel.Name = "DesigneablePanel";
            axCollationControl1.DesigneablePanel.RowCount = 1;
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            axCollationControl1.DesigneablePanel.Size = new System.Drawing.Size(296, 26);
            axCollationControl1.DesigneablePanel.TabIndex = 26;
            axCollationControl1.IsSource = false;
            axCollationControl1.Location = new System.Drawing.Point(15, 31);
            axCollationControl1.Margin = new System.Windows.Forms.Padding(6);
            axCollationControl1.MinimumSize = new System.Drawing.Size(0, 90);
            axCollationControl1.Name = "axCollationControl1";
            axCollationControl1.OptionsChanged = null;
            axCollationControl1.SelectedPath = null;
            // 
            // axCollationControl1.Session
            // 
            var diffSession1 = new SelsaRen.Diff.Shared.Engine.Db.DiffSession();
            var azureInteractiveClient1 = new SelsaRen.Common.MsSQL.Db.AzureInteractiveClient();
            var diffBackupFileCollection1 = new SelsaRen.Diff.Shared.Engine.Db.DiffBackupFileCollection();
            diffSession1.AuthenticationMethod = Microsoft.Data.SqlClient.SqlAuthenticationMethod.NotSpecified;
            diffSession1.AuxProjectPath = null;
            azureInteractiveClient1.ClientId = "";
            azureInteractiveClient1.Login = "";
            azureInteractiveClient1.RedirectUrl = "";
            azureInteractiveClient1.ServerName = "";
            azureInteractiveClient1.UseProvider = true;
            diffSession1.AzureInteractive = azureInteractiveClient1;
            diffSession1.BackupFiles = new string[] {};
            diffSession1.BackupInfo = diffBackupFileCollection1;
            diffSession1.Branch = null;
            diffSession1.CompatibilityLevel = SelsaRen.Common.Scripting.ScriptCompatibilityLevel.SQLServer2017;
            diffSession1.ConnectionName = "(local)";
            diffSession1.CustomScriptsFolderLocation = null;
            diffSession1.DatabaseModel = SelsaRen.Common.SC.DatabaseModel.SQLServer;
            diffSession1.DatabaseName = "";
            diffSession1.DefaultCollation = "SQL_Latin1_General_CP1_CI_AS";
            diffSession1.Depot = null;
            diffSession1.DiffSourceType = SelsaRen.Diff.Shared.Engine.Db.DiffDataSourceType.Database;
            diffSession1.Encrypt = false;
            diffSession1.ExecutionTimeout = ((uint)(7200u));
            diffSession1.IsAmazon = false;
            diffSession1.IsAzure = false;
            diffSession1.IsNative = true;
            diffSession1.KeyPairPath = "";
            diffSession1.Label = null;
            diffSession1.LastChangesFolder = null;
            diffSession1.LocalScriptPath = "";
            diffSession1.Login = "";
            diffSession1.Passphrase = "";
            diffSession1.Password = "";
            diffSession1.Pooling = true;
            diffSession1.ProjectPath = null;
            diffSession1.Repository = null;
            diffSession1.RepositoryType = SelsaRen.Common.SC.RepositoryType.Git;
            diffSession1.Server = null;
            diffSession1.ServerName = "(local)";
            diffSession1.SnapshotFilename = null;
            diffSession1.SourceControlFolder = null;
            diffSession1.SourceControlType = null;
            diffSession1.StoreEncryptedPassword = false;
            diffSession1.TfsPolicyChecked = false;
            diffSession1.Timeout = ((uint)(15u));
            diffSession1.TrustedConnection = true;
            diffSession1.UserName = null;
            diffSession1.WorkingFolder = null;
            diffSession1.Workspace = null;
            axCollationControl1.Session = diffSession1;
            axCollationControl1.Size = new System.Drawing.Size(296, 97);
            axCollationControl1.TabIndex = 26;
            // 
            // edtFolder
            // 
            edtFolder.Location = new System.Drawing.Point(89, 1);
            edtFolder.MinimumSize = new System.Drawing.Size(0, 22);
            edtFolder.Name = "edtFolder";
            edtFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph) });
            edtFolder.Size = new System.Drawing.Size(220, 22);
            edtFolder.StyleController = layoutControl1;
            edtFolder.TabIndex = 15;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2, layoutControlItem1, emptySpaceItem1 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(13, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(348, 130);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = edtFolder;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.MaxSize = new System.Drawing.Size(580, 25);
            layoutControlItem2.MinSize = new System.Drawing.Size(1, 25);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 1, 2);
            layoutControlItem2.Size = new System.Drawing.Size(298, 25);
            layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.Text = "Scripts folder:";
            layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            layoutControlItem2.TextSize = new System.Drawing.Size(71, 13);
            layoutControlItem2.TextToControlDistance = 3;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = axCollationControl1;
            layoutControlItem1.Location = new System.Drawing.Point(0, 25);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 0, 6, 2);
            layoutControlItem1.Size = new System.Drawing.Size(298, 105);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(298, 0);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(37, 130);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // AxConnectToScriptFolder
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(layoutControl1);
            Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            Name = "AxConnectToScriptFolder";
            Size = new System.Drawing.Size(348, 128);
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)edtFolder.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ResumeLayout(false);

        }

        #endregion
    }
}
