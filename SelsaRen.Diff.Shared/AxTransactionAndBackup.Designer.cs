namespace SelsaRen.Diff.Shared
{
    namespace UI.Controls
    {
    namespace Synchronize
    {
        partial class AxTransactionAndBackup
        {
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
                this.gbxPage = new DevExpress.XtraEditors.GroupControl();
                this.gbxBackup = new DevExpress.XtraEditors.GroupControl();
                this.chkBackupDatabaseBeforeSynchronization = new DevExpress.XtraEditors.CheckEdit();
                this.rbtUseSpecifiedFolder = new DevExpress.XtraEditors.CheckEdit();
                this.edtFolder = new DevExpress.XtraEditors.ButtonEdit();
                this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
                this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
                this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
                this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
                this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
                this.rbtUseDefaultFolder = new DevExpress.XtraEditors.CheckEdit();
                ((System.ComponentModel.ISupportInitialize)(this.gbxPage)).BeginInit();
                this.gbxPage.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.gbxBackup)).BeginInit();
                this.gbxBackup.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.chkBackupDatabaseBeforeSynchronization.Properties)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.rbtUseSpecifiedFolder.Properties)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.edtFolder.Properties)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.rbtUseDefaultFolder.Properties)).BeginInit();
                this.SuspendLayout();
                // 
                // gbxPage
                // 
                this.gbxPage.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                this.gbxPage.Controls.Add(this.gbxBackup);
                this.gbxPage.Dock = System.Windows.Forms.DockStyle.Fill;
                this.gbxPage.Location = new System.Drawing.Point(0, 0);
                this.gbxPage.Name = "gbxPage";
                this.gbxPage.Size = new System.Drawing.Size(591, 84);
                this.gbxPage.TabIndex = 0;
                // 
                // gbxBackup
                // 
                this.gbxBackup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                this.gbxBackup.Controls.Add(this.chkBackupDatabaseBeforeSynchronization);
                this.gbxBackup.Controls.Add(this.rbtUseSpecifiedFolder);
                this.gbxBackup.Controls.Add(this.edtFolder);
                this.gbxBackup.Controls.Add(this.rbtUseDefaultFolder);
                this.gbxBackup.Dock = System.Windows.Forms.DockStyle.Top;
                this.gbxBackup.Location = new System.Drawing.Point(0, 0);
                this.gbxBackup.Name = "gbxBackup";
                this.gbxBackup.Size = new System.Drawing.Size(591, 82);
                this.gbxBackup.TabIndex = 1;
                // 
                // chkBackupDatabaseBeforeSynchronization
                // 
                this.chkBackupDatabaseBeforeSynchronization.Location = new System.Drawing.Point(5, 0);
                this.chkBackupDatabaseBeforeSynchronization.Name = "chkBackupDatabaseBeforeSynchronization";
                this.chkBackupDatabaseBeforeSynchronization.Properties.AutoWidth = true;
                this.chkBackupDatabaseBeforeSynchronization.Properties.Caption = "Backup the database before the synchronization";
                this.chkBackupDatabaseBeforeSynchronization.Size = new System.Drawing.Size(256, 20);
                this.chkBackupDatabaseBeforeSynchronization.TabIndex = 0;
                // 
                // rbtUseSpecifiedFolder
                // 
                this.rbtUseSpecifiedFolder.Location = new System.Drawing.Point(22, 55);
                this.rbtUseSpecifiedFolder.Name = "rbtUseSpecifiedFolder";
                this.rbtUseSpecifiedFolder.Properties.AutoWidth = true;
                this.rbtUseSpecifiedFolder.Properties.Caption = "Use this directory:";
                this.rbtUseSpecifiedFolder.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
                this.rbtUseSpecifiedFolder.Properties.RadioGroupIndex = 0;
                this.rbtUseSpecifiedFolder.Size = new System.Drawing.Size(111, 20);
                this.rbtUseSpecifiedFolder.TabIndex = 2;
                this.rbtUseSpecifiedFolder.TabStop = false;
                this.rbtUseSpecifiedFolder.CheckedChanged += new System.EventHandler(this.rbt_CheckedChanged);
                // 
                // edtFolder
                // 
                this.edtFolder.Location = new System.Drawing.Point(142, 54);
                this.edtFolder.MenuManager = this.barManager1;
                this.edtFolder.Name = "edtFolder";
                this.edtFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
                this.edtFolder.Size = new System.Drawing.Size(313, 20);
                this.edtFolder.TabIndex = 3;
                this.edtFolder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtFolder_ButtonClick);
                this.edtFolder.TextChanged += new System.EventHandler(this.edtFolder_TextChanged);
                // 
                // barManager1
                // 
                this.barManager1.DockControls.Add(this.barDockControlTop);
                this.barManager1.DockControls.Add(this.barDockControlBottom);
                this.barManager1.DockControls.Add(this.barDockControlLeft);
                this.barManager1.DockControls.Add(this.barDockControlRight);
                this.barManager1.Form = this;
                // 
                // barDockControlTop
                // 
                this.barDockControlTop.CausesValidation = false;
                this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
                this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
                this.barDockControlTop.Manager = this.barManager1;
                this.barDockControlTop.Size = new System.Drawing.Size(591, 0);
                // 
                // barDockControlBottom
                // 
                this.barDockControlBottom.CausesValidation = false;
                this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
                this.barDockControlBottom.Location = new System.Drawing.Point(0, 84);
                this.barDockControlBottom.Manager = this.barManager1;
                this.barDockControlBottom.Size = new System.Drawing.Size(591, 0);
                // 
                // barDockControlLeft
                // 
                this.barDockControlLeft.CausesValidation = false;
                this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
                this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
                this.barDockControlLeft.Manager = this.barManager1;
                this.barDockControlLeft.Size = new System.Drawing.Size(0, 84);
                // 
                // barDockControlRight
                // 
                this.barDockControlRight.CausesValidation = false;
                this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
                this.barDockControlRight.Location = new System.Drawing.Point(591, 0);
                this.barDockControlRight.Manager = this.barManager1;
                this.barDockControlRight.Size = new System.Drawing.Size(0, 84);
                // 
                // rbtUseDefaultFolder
                // 
                this.rbtUseDefaultFolder.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                   | System.Windows.Forms.AnchorStyles.Right);
                this.rbtUseDefaultFolder.EditValue = true;
                this.rbtUseDefaultFolder.Location = new System.Drawing.Point(22, 32);
                this.rbtUseDefaultFolder.Name = "rbtUseDefaultFolder";
                this.rbtUseDefaultFolder.Properties.AutoWidth = true;
                this.rbtUseDefaultFolder.Properties.Caption = "Use the default backup directory";
                this.rbtUseDefaultFolder.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
                this.rbtUseDefaultFolder.Properties.RadioGroupIndex = 0;
                this.rbtUseDefaultFolder.Size = new System.Drawing.Size(180, 20);
                this.rbtUseDefaultFolder.TabIndex = 1;
                this.rbtUseDefaultFolder.CheckedChanged += new System.EventHandler(this.rbt_CheckedChanged);
                // 
                // AxTransactionAndBackup
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
                this.Controls.Add(this.gbxPage);
                this.Controls.Add(this.barDockControlLeft);
                this.Controls.Add(this.barDockControlRight);
                this.Controls.Add(this.barDockControlBottom);
                this.Controls.Add(this.barDockControlTop);
                this.Name = "AxTransactionAndBackup";
                this.Size = new System.Drawing.Size(591, 84);
                ((System.ComponentModel.ISupportInitialize)(this.gbxPage)).EndInit();
                this.gbxPage.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.gbxBackup)).EndInit();
                this.gbxBackup.ResumeLayout(false);
                this.gbxBackup.PerformLayout();
                ((System.ComponentModel.ISupportInitialize)(this.chkBackupDatabaseBeforeSynchronization.Properties)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.rbtUseSpecifiedFolder.Properties)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.edtFolder.Properties)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.rbtUseDefaultFolder.Properties)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout();
            }

            #endregion

            private DevExpress.XtraEditors.GroupControl gbxPage;
            private DevExpress.XtraEditors.GroupControl gbxBackup;
            private DevExpress.XtraEditors.ButtonEdit edtFolder;
            private DevExpress.XtraEditors.CheckEdit rbtUseSpecifiedFolder;
            private DevExpress.XtraEditors.CheckEdit rbtUseDefaultFolder;
            private DevExpress.XtraEditors.CheckEdit chkBackupDatabaseBeforeSynchronization;
            private DevExpress.XtraBars.BarManager barManager1;
            private System.ComponentModel.IContainer components;
            private DevExpress.XtraBars.BarDockControl barDockControlTop;
            private DevExpress.XtraBars.BarDockControl barDockControlBottom;
            private DevExpress.XtraBars.BarDockControl barDockControlLeft;
            private DevExpress.XtraBars.BarDockControl barDockControlRight;
            }
        }
    }
}
