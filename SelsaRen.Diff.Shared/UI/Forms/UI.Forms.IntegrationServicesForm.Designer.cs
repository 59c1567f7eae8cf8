using System;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.Engine.SSIS;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.UI.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    // Required by the Windows Form Designer
    partial class IntegrationServicesForm
    {
        #region " Windows Form Designer generated code "

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Button btnCancel;
        private Controls.Compare.AxIntegrationServices usrIntegrationServices;
        private System.Windows.Forms.TableLayoutPanel tlpBottomContainer;

        private TableLayoutPanel tlpBottom;
        private SimpleButton btnCancel1;
        private SimpleButton btnConnect1;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private void InitializeComponent()
        {
            btnConnect = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            tlpBottomContainer = new System.Windows.Forms.TableLayoutPanel();
            tlpBottom = new TableLayoutPanel();
            btnCancel1 = new SimpleButton();
            btnConnect1 = new SimpleButton();
            usrIntegrationServices = new Controls.Compare.AxIntegrationServices();
            tlpBottomContainer.SuspendLayout();
            tlpBottom.SuspendLayout();
            SuspendLayout();
            // 
            // btnConnect
            // 
            btnConnect.Location = new System.Drawing.Point(254, 3);
            btnConnect.Name = "btnConnect";
            btnConnect.Size = new System.Drawing.Size(75, 23);
            btnConnect.TabIndex = 1;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(335, 3);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 0;
            // 
            // tlpBottomContainer
            // 
            tlpBottomContainer.ColumnCount = 3;
            tlpBottomContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpBottomContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpBottomContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpBottomContainer.Controls.Add(btnCancel, 2, 0);
            tlpBottomContainer.Controls.Add(btnConnect, 1, 0);
            tlpBottomContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpBottomContainer.Location = new System.Drawing.Point(10, 5);
            tlpBottomContainer.Name = "tlpBottomContainer";
            tlpBottomContainer.RowCount = 1;
            tlpBottomContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tlpBottomContainer.Size = new System.Drawing.Size(413, 31);
            tlpBottomContainer.TabIndex = 0;
            // 
            // tlpBottom
            // 
            this.tlpBottom.BackColor = System.Drawing.Color.Transparent;
            this.tlpBottom.ColumnCount = 3;
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottom.Controls.Add(this.btnCancel1, 2, 0);
            this.tlpBottom.Controls.Add(this.btnConnect1, 1, 0);
            this.tlpBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpBottom.Location = new System.Drawing.Point(0, 324);
            this.tlpBottom.Name = "tlpBottom";
            this.tlpBottom.Padding = new System.Windows.Forms.Padding(5, 1, 5, 6);
            this.tlpBottom.RowCount = 1;
            this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBottom.Size = new System.Drawing.Size(467, 37);
            this.tlpBottom.TabIndex = 7;
            // 
            // btnCancel1
            // 
            this.btnCancel1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel1.Location = new System.Drawing.Point(384, 4);
            this.btnCancel1.Name = "btnCancel1";
            this.btnCancel1.Size = new System.Drawing.Size(75, 25);
            this.btnCancel1.TabIndex = 1;
            this.btnCancel1.Text = "Cancel";
            this.btnCancel1.Click += new System.EventHandler(this.btnCancel1_Click);
            // 
            // btnConnect1
            // 
            this.btnConnect1.Location = new System.Drawing.Point(303, 4);
            this.btnConnect1.Name = "btnConnect1";
            this.btnConnect1.Size = new System.Drawing.Size(75, 25);
            this.btnConnect1.TabIndex = 0;
            this.btnConnect1.Text = "OK";
            this.btnConnect1.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // usrIntegrationServices
            // 
            this.usrIntegrationServices.AddPackageFolder = @"C:\Users\SampleUser\AppData\Local\SelsaRen\SelsaRenDoc2013";
            this.usrIntegrationServices.AutoSize = true;
            this.usrIntegrationServices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrIntegrationServices.Location = new System.Drawing.Point(0, 0);
            this.usrIntegrationServices.Name = "usrIntegrationServices";
            this.usrIntegrationServices.Padding = new System.Windows.Forms.Padding(2, 5, 2, 47);
            this.usrIntegrationServices.Size = new System.Drawing.Size(467, 361);
            this.usrIntegrationServices.TabIndex = 6;
            this.usrIntegrationServices.Type = SSISType.Package;
            // 
            // IntegrationServicesForm
            // 
            this.AcceptButton = this.btnConnect1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.CancelButton = this.btnCancel1;
            this.ClientSize = new System.Drawing.Size(467, 361);
            this.Controls.Add(this.tlpBottom);
            this.Controls.Add(this.usrIntegrationServices);
            this.HelpButton = true;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(483, 400);
            this.Name = "IntegrationServicesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add integration services packages";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.IntegrationServicesForm_HelpButtonClicked);
            this.Activated += new System.EventHandler(this.FormIntegrationServices_Activated);
            this.Load += new System.EventHandler(this.IntegrationServicesForm_Load);
            this.Shown += new System.EventHandler(this.FormIntegrationServices_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.IntegrationServicesForm_KeyUp);
            tlpBottomContainer.ResumeLayout(false);
            tlpBottom.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}
