/*
 * A settings page with three checkboxes, each mapped one-to-one to a flag on CO:
 * UseDropCreateInsteadOfAlter, StructureSynchronization.AddWithEncryption and
 * StructureSynchronization.CheckForExistence. LoadOptions copies the flags into the boxes,
 * SaveOptions writes the boxes back, and LoadDefaultOptions clears all three. Every box's
 * CheckedChanged event goes to one handler that calls SetDirty. Both LoadOptions and SaveOptions
 * do nothing in design mode.
 */
using System.ComponentModel;

using SelsaRen.Diff.Properties;

using Janus.Windows.EditControls;

namespace SelsaRen.Diff.UI.Controls.Synchronize
{
    /// <summary>
    /// Structure synchronization => Common options page
    /// </summary>
    internal class AxStructSyncCommonOptions : AxDiffUserControl
    {
        // ReSharper disable InconsistentNaming

        /// <summary>
        /// Use DROP/CREATE statements for different procedures instead of ALTER
        /// </summary>
        private UICheckBox chkUseDropCreateInsteadOfAlter;
        private UIGroupBox gbxStructCommonSync;
        /// <summary>
        /// Holds the three group boxes docked Top. The last one added docks highest:
        /// gbxStructCommonSync at y=10 below the top padding, gbxEncryption at 55 (10+45), and
        /// gbxExistenceChecking at 102 (55+47).
        /// </summary>
        private UIGroupBox gbxPage;
        private System.ComponentModel.Container components;
        /// <summary>
        /// To add 'WITH ENCRYPTION' option
        /// </summary>
        private UICheckBox chkAddWithEncryption;
        private UICheckBox chkPrefixWithCheck;
        private UIGroupBox gbxExistenceChecking;
        private UIGroupBox gbxEncryption;
        // ReSharper restore InconsistentNaming

        /// <summary>
        /// Background style
        /// </summary>
        [Category("SelsaRen")]
        public BackgroundStyle BackgroundStyle
        {
            // Forwards to gbxPage, so it only works after InitializeComponent has created that
            // box.
            get { return gbxPage.BackgroundStyle; }
            set { gbxPage.BackgroundStyle = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AxStructSyncCommonOptions"/> class.
        /// </summary>
        public AxStructSyncCommonOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Use UI language
        /// </summary>
        protected override void ApplyUILanguage()
        {
            // The base runs first, then the localized strings replace the designer's English texts
            // on every group box and checkbox.
            base.ApplyUILanguage();

            gbxStructCommonSync.Text = ControlStrings.CreateVsAlter;
            chkUseDropCreateInsteadOfAlter.Text = ControlStrings.UseDropCreateStatement;
            gbxEncryption.Text = ControlStrings.Encryption;
            chkAddWithEncryption.Text = ControlStrings.AddWithEncryption;
            gbxExistenceChecking.Text = ControlStrings.ExistenceChecking;
            chkPrefixWithCheck.Text = ControlStrings.CheckForObjectExistence;
        }

        /// <summary>
        /// Load options
        /// </summary>
        public void LoadOptions()
        {
            // Leaves the designer-set states in place when hosted by the designer.
            if(DesignMode)
                return;

            //Common options
            if(CO.UseDropCreateInsteadOfAlter)
                chkUseDropCreateInsteadOfAlter.Checked = true;
            else
                chkUseDropCreateInsteadOfAlter.Checked = false;

            //Options on "Structure SynchronizationSQL" page
            chkAddWithEncryption.Checked = CO.StructureSynchronization.AddWithEncryption;
            chkPrefixWithCheck.Checked = CO.StructureSynchronization.CheckForExistence;
        }

        /// <summary>
        /// Load default options
        /// </summary>
        public void LoadDefaultOptions()
        {
            // Defaults are all off and are set on the boxes only; the settings change only when
            // SaveOptions runs.
            chkUseDropCreateInsteadOfAlter.Checked = false;
            chkAddWithEncryption.Checked = false;
            chkPrefixWithCheck.Checked = false;
        }

        /// <summary>
        /// Save options
        /// </summary>
        public void SaveOptions()
        {
            // In the designer, no settings are written.
            if(DesignMode)
                return;

            //Common options
            CO.UseDropCreateInsteadOfAlter = chkUseDropCreateInsteadOfAlter.Checked;

            //Options on "Structure SynchronizationSQL" page
            CO.StructureSynchronization.AddWithEncryption = chkAddWithEncryption.Checked;
            CO.StructureSynchronization.CheckForExistence = chkPrefixWithCheck.Checked;
        }

        /// <summary>
        /// Check Changed
        /// </summary>
        private void chk_CheckedChanged(object sender, System.EventArgs e)
        {
            // All three checkboxes share this handler, so any toggle marks the page dirty.
            SetDirty();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from a finalizer.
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
            this.gbxStructCommonSync = new Janus.Windows.EditControls.UIGroupBox();
            this.chkUseDropCreateInsteadOfAlter = new Janus.Windows.EditControls.UICheckBox();
            this.gbxPage = new Janus.Windows.EditControls.UIGroupBox();
            this.gbxExistenceChecking = new Janus.Windows.EditControls.UIGroupBox();
            this.chkPrefixWithCheck = new Janus.Windows.EditControls.UICheckBox();
            this.gbxEncryption = new Janus.Windows.EditControls.UIGroupBox();
            this.chkAddWithEncryption = new Janus.Windows.EditControls.UICheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.gbxStructCommonSync)).BeginInit();
            this.gbxStructCommonSync.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxPage)).BeginInit();
            this.gbxPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxExistenceChecking)).BeginInit();
            this.gbxExistenceChecking.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxEncryption)).BeginInit();
            this.gbxEncryption.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxStructCommonSync
            // 
            this.gbxStructCommonSync.BackColor = System.Drawing.Color.Transparent;
            this.gbxStructCommonSync.Controls.Add(this.chkUseDropCreateInsteadOfAlter);
            this.gbxStructCommonSync.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxStructCommonSync.ForeColor = System.Drawing.Color.Navy;
            this.gbxStructCommonSync.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            this.gbxStructCommonSync.Location = new System.Drawing.Point(0, 10);
            this.gbxStructCommonSync.Name = "gbxStructCommonSync";
            this.gbxStructCommonSync.Size = new System.Drawing.Size(590, 45);
            this.gbxStructCommonSync.TabIndex = 0;
            this.gbxStructCommonSync.Text = "CREATE vs ALTER";
            // 
            // chkUseDropCreateInsteadOfAlter
            // 
            this.chkUseDropCreateInsteadOfAlter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkUseDropCreateInsteadOfAlter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkUseDropCreateInsteadOfAlter.Location = new System.Drawing.Point(18, 18);
            this.chkUseDropCreateInsteadOfAlter.Name = "chkUseDropCreateInsteadOfAlter";
            this.chkUseDropCreateInsteadOfAlter.Size = new System.Drawing.Size(566, 18);
            this.chkUseDropCreateInsteadOfAlter.TabIndex = 0;
            this.chkUseDropCreateInsteadOfAlter.Text = "Use DROP/CREATE statements for different procedures, functions, triggers and views" +
    " instead of ALTER";
            this.chkUseDropCreateInsteadOfAlter.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // gbxPage
            // 
            this.gbxPage.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.Panel;
            this.gbxPage.Controls.Add(this.gbxExistenceChecking);
            this.gbxPage.Controls.Add(this.gbxEncryption);
            this.gbxPage.Controls.Add(this.gbxStructCommonSync);
            this.gbxPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxPage.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.gbxPage.Location = new System.Drawing.Point(0, 0);
            this.gbxPage.Name = "gbxPage";
            this.gbxPage.Padding = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.gbxPage.Size = new System.Drawing.Size(600, 158);
            this.gbxPage.TabIndex = 0;
            // 
            // gbxExistenceChecking
            // 
            this.gbxExistenceChecking.BackColor = System.Drawing.Color.Transparent;
            this.gbxExistenceChecking.Controls.Add(this.chkPrefixWithCheck);
            this.gbxExistenceChecking.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxExistenceChecking.ForeColor = System.Drawing.Color.Navy;
            this.gbxExistenceChecking.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            this.gbxExistenceChecking.Location = new System.Drawing.Point(0, 102);
            this.gbxExistenceChecking.Name = "gbxExistenceChecking";
            this.gbxExistenceChecking.Size = new System.Drawing.Size(590, 42);
            this.gbxExistenceChecking.TabIndex = 2;
            this.gbxExistenceChecking.Text = "Existence checking";
            // 
            // chkPrefixWithCheck
            // 
            this.chkPrefixWithCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkPrefixWithCheck.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkPrefixWithCheck.Location = new System.Drawing.Point(18, 18);
            this.chkPrefixWithCheck.Name = "chkPrefixWithCheck";
            this.chkPrefixWithCheck.Size = new System.Drawing.Size(566, 18);
            this.chkPrefixWithCheck.TabIndex = 0;
            this.chkPrefixWithCheck.Text = "Check for object existence with IF EXISTS/IF NOT EXISTS";
            this.chkPrefixWithCheck.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // gbxEncryption
            // 
            this.gbxEncryption.BackColor = System.Drawing.Color.Transparent;
            this.gbxEncryption.Controls.Add(this.chkAddWithEncryption);
            this.gbxEncryption.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxEncryption.ForeColor = System.Drawing.Color.Navy;
            this.gbxEncryption.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            this.gbxEncryption.Location = new System.Drawing.Point(0, 55);
            this.gbxEncryption.Name = "gbxEncryption";
            this.gbxEncryption.Size = new System.Drawing.Size(590, 47);
            this.gbxEncryption.TabIndex = 1;
            this.gbxEncryption.Text = "Encryption";
            // 
            // chkAddWithEncryption
            // 
            this.chkAddWithEncryption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAddWithEncryption.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkAddWithEncryption.Location = new System.Drawing.Point(18, 18);
            this.chkAddWithEncryption.Name = "chkAddWithEncryption";
            this.chkAddWithEncryption.Size = new System.Drawing.Size(566, 18);
            this.chkAddWithEncryption.TabIndex = 0;
            this.chkAddWithEncryption.Text = "Add WITH ENCRYPTION";
            this.chkAddWithEncryption.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // AxStructSyncCommonOptions
            // 
            this.Controls.Add(this.gbxPage);
            this.Name = "AxStructSyncCommonOptions";
            this.Size = new System.Drawing.Size(600, 158);
            ((System.ComponentModel.ISupportInitialize)(this.gbxStructCommonSync)).EndInit();
            this.gbxStructCommonSync.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbxPage)).EndInit();
            this.gbxPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbxExistenceChecking)).EndInit();
            this.gbxExistenceChecking.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbxEncryption)).EndInit();
            this.gbxEncryption.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
