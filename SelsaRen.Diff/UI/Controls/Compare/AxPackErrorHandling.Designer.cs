namespace SelsaRen.Diff.UI.Controls.Compare
{
    internal class AxPackErrorHandling : axOption
    {
        private DevExpress.XtraEditors.CheckEdit rbIgnore;
        private DevExpress.XtraEditors.CheckEdit rbAsk;
        private DevExpress.XtraEditors.CheckEdit rbAbort;
        private axInfoTip axInfoTipAbort;
        private axInfoTip axInfoTipIgnore;
        private axInfoTip axInfoTipAsk;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Panel pnlPackErrorHandling;

        private SelsaRen.Diff.Engine.Options.PackageOptions opts;

        public AxPackErrorHandling()
        {
            InitializeComponent();
            InitializeUI();
        }

        public AxPackErrorHandling(SelsaRen.Diff.Engine.Options.PackageOptions options)
        {
            InitializeComponent();

            this.opts = options;
        }

        public void SetOptions(Engine.Options.PackageOptions options)
        {
            this.opts = options;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (fu != null)
                    fu.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeUI()
        {
            axInfoTipAbort.CreateSuperTip(SelsaRen.Diff.Properties.ControlStrings.Abort, SelsaRen.Diff.Properties.ControlStrings.AbortDesc);
            axInfoTipIgnore.CreateSuperTip(SelsaRen.Diff.Properties.ControlStrings.Ignore, SelsaRen.Diff.Properties.ControlStrings.IgnoreDesc);
            axInfoTipAsk.CreateSuperTip(SelsaRen.Diff.Properties.ControlStrings.AskForConfirmation, SelsaRen.Diff.Properties.ControlStrings.AskForConfirmationDesc);
        }

        private void InitializeComponent()
        {
            this.rbIgnore = new DevExpress.XtraEditors.CheckEdit();
            this.rbAsk = new DevExpress.XtraEditors.CheckEdit();
            this.rbAbort = new DevExpress.XtraEditors.CheckEdit();
            this.axInfoTipAbort = new SelsaRen.Diff.UI.Controls.axInfoTip();
            this.axInfoTipIgnore = new SelsaRen.Diff.UI.Controls.axInfoTip();
            this.axInfoTipAsk = new SelsaRen.Diff.UI.Controls.axInfoTip();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlPackErrorHandling = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.rbIgnore.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbAsk.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbAbort.Properties)).BeginInit();
            this.tlpMain.SuspendLayout();
            this.pnlPackErrorHandling.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbIgnore
            // 
            this.rbIgnore.Location = new System.Drawing.Point(0, 26);
            this.rbIgnore.Margin = new System.Windows.Forms.Padding(0, 9, 0, 0);
            this.rbIgnore.Name = "rbIgnore";
            this.rbIgnore.Properties.AutoWidth = true;
            this.rbIgnore.Properties.Caption = "Ignore";
            this.rbIgnore.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbIgnore.Properties.RadioGroupIndex = 0;
            this.rbIgnore.Size = new System.Drawing.Size(54, 19);
            this.rbIgnore.TabIndex = 2;
            // 
            // rbAsk
            // 
            this.rbAsk.Location = new System.Drawing.Point(0, 49);
            this.rbAsk.Margin = new System.Windows.Forms.Padding(0, 9, 0, 0);
            this.rbAsk.Name = "rbAsk";
            this.rbAsk.Properties.AutoWidth = true;
            this.rbAsk.Properties.Caption = "Ask for confirmation";
            this.rbAsk.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbAsk.Properties.RadioGroupIndex = 0;
            this.rbAsk.Size = new System.Drawing.Size(118, 19);
            this.rbAsk.TabIndex = 3;
            // 
            // rbAbort
            // 
            this.rbAbort.Location = new System.Drawing.Point(0, 3);
            this.rbAbort.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.rbAbort.Name = "rbAbort";
            this.rbAbort.Properties.AutoWidth = true;
            this.rbAbort.Properties.Caption = "Abort";
            this.rbAbort.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbAbort.Properties.RadioGroupIndex = 0;
            this.rbAbort.Size = new System.Drawing.Size(49, 19);
            this.rbAbort.TabIndex = 1;
            // 
            // axInfoTipAbort
            // 
            this.axInfoTipAbort.BackColor = System.Drawing.Color.Transparent;
            this.axInfoTipAbort.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipAbort.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.axInfoTipAbort.Location = new System.Drawing.Point(50, 4);
            this.axInfoTipAbort.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.axInfoTipAbort.MaximumSize = new System.Drawing.Size(18, 18);
            this.axInfoTipAbort.MinimumSize = new System.Drawing.Size(18, 18);
            this.axInfoTipAbort.Name = "axInfoTipAbort";
            this.axInfoTipAbort.Size = new System.Drawing.Size(18, 18);
            this.axInfoTipAbort.TabIndex = 37;
            this.axInfoTipAbort.TabStop = false;
            this.axInfoTipAbort.TooltipText = null;
            this.axInfoTipAbort.TooltipTitle = null;
            // 
            // axInfoTipIgnore
            // 
            this.axInfoTipIgnore.BackColor = System.Drawing.Color.Transparent;
            this.axInfoTipIgnore.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipIgnore.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.axInfoTipIgnore.Location = new System.Drawing.Point(55, 27);
            this.axInfoTipIgnore.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.axInfoTipIgnore.MaximumSize = new System.Drawing.Size(18, 18);
            this.axInfoTipIgnore.MinimumSize = new System.Drawing.Size(18, 18);
            this.axInfoTipIgnore.Name = "axInfoTipIgnore";
            this.axInfoTipIgnore.Size = new System.Drawing.Size(18, 18);
            this.axInfoTipIgnore.TabIndex = 38;
            this.axInfoTipIgnore.TabStop = false;
            this.axInfoTipIgnore.TooltipText = null;
            this.axInfoTipIgnore.TooltipTitle = null;
            // 
            // axInfoTipAsk
            // 
            this.axInfoTipAsk.BackColor = System.Drawing.Color.Transparent;
            this.axInfoTipAsk.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipAsk.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.axInfoTipAsk.Location = new System.Drawing.Point(119, 50);
            this.axInfoTipAsk.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.axInfoTipAsk.MaximumSize = new System.Drawing.Size(18, 18);
            this.axInfoTipAsk.MinimumSize = new System.Drawing.Size(18, 18);
            this.axInfoTipAsk.Name = "axInfoTipAsk";
            this.axInfoTipAsk.Size = new System.Drawing.Size(18, 18);
            this.axInfoTipAsk.TabIndex = 39;
            this.axInfoTipAsk.TabStop = false;
            this.axInfoTipAsk.TooltipText = null;
            this.axInfoTipAsk.TooltipTitle = null;
            // 
            // tlpMain
            // 
            this.tlpMain.AutoSize = true;
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.Controls.Add(this.pnlPackErrorHandling, 0, 0);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 1;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(168, 83);
            this.tlpMain.TabIndex = 41;
            // 
            // pnlPackErrorHandling
            // 
            this.pnlPackErrorHandling.Controls.Add(this.axInfoTipAsk);
            this.pnlPackErrorHandling.Controls.Add(this.rbAbort);
            this.pnlPackErrorHandling.Controls.Add(this.axInfoTipIgnore);
            this.pnlPackErrorHandling.Controls.Add(this.axInfoTipAbort);
            this.pnlPackErrorHandling.Controls.Add(this.rbAsk);
            this.pnlPackErrorHandling.Controls.Add(this.rbIgnore);
            this.pnlPackErrorHandling.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPackErrorHandling.Location = new System.Drawing.Point(0, 3);
            this.pnlPackErrorHandling.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.pnlPackErrorHandling.Name = "pnlPackErrorHandling";
            this.pnlPackErrorHandling.Size = new System.Drawing.Size(165, 94);
            this.pnlPackErrorHandling.TabIndex = 42;
            // 
            // AxPackErrorHandling
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tlpMain);
            this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.Name = "AxPackErrorHandling";
            this.Size = new System.Drawing.Size(168, 83);
            ((System.ComponentModel.ISupportInitialize)(this.rbIgnore.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbAsk.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbAbort.Properties)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.pnlPackErrorHandling.ResumeLayout(false);
            this.pnlPackErrorHandling.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region public members

        public override void SaveOptions()
        {
            if (rbAbort.Checked)
                this.opts.PackTransaction = Diff.Engine.Options.ErrorHandling.Abort;
            else if (rbIgnore.Checked)
                this.opts.PackTransaction = Diff.Engine.Options.ErrorHandling.Ignore;
            else
                this.opts.PackTransaction = Diff.Engine.Options.ErrorHandling.AskForConfirm;
        }

        public override void LoadOptions(bool dontChangeDirty)
        {
            if (this.opts.PackTransaction == Diff.Engine.Options.ErrorHandling.Abort)
                this.rbAbort.Checked = true;
            else if (this.opts.PackTransaction == Diff.Engine.Options.ErrorHandling.Ignore)
                this.rbIgnore.Checked = true;
            else
                this.rbAsk.Checked = true;
        }

        public override void SetDefault()
        {
            this.rbAsk.Checked = true;
        }

        #endregion
    }
}
