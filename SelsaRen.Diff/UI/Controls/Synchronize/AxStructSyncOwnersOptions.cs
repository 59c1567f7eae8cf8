/*
 * Options panel that shows and edits one owner-synchronization options object through a "Manage
 * owners" check box and two radio groups. Radio group 0 picks include or exclude owners, and group
 * 1 picks one of three exclude modes. LoadOptions copies the object's values into the controls,
 * SaveOptions writes them back, and SetDefault resets only the controls. The options object comes
 * from the parameterized constructor, so Load and Save need that constructor outside design mode.
 */
#region Using directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SelsaRen.Diff.Properties;
using SelsaRen.Diff.UI.Forms;
#endregion

namespace SelsaRen.Diff.UI.Controls.Synchronize
{
    internal class AxStructSyncOwnersOptions : axOption
    {
        #region Fields

        /// <summary>
        /// Options object read by LoadOptions and written by SaveOptions; only the parameterized
        /// constructor assigns it.
        /// </summary>
        SelsaRen.Diff.Engine.Options.OptionsStructureSynchronizationOwners m_sso;
        private DevExpress.XtraEditors.GroupControl gbxIncludeOwners;
        private DevExpress.XtraEditors.GroupControl gbxManageOwners;
        private DevExpress.XtraEditors.GroupControl gbxExclude;
        private DevExpress.XtraEditors.CheckEdit rbtExclude;
        private DevExpress.XtraEditors.CheckEdit chkManageOwners;
        private DevExpress.XtraEditors.CheckEdit rbtInclude;
        private DevExpress.XtraEditors.CheckEdit rbtExcludeAlways;
        private DevExpress.XtraEditors.CheckEdit rbtExcludeIfDifferentFromConnected;
        private DevExpress.XtraEditors.CheckEdit rbtExcludeIfDifferentFromDbo;
        private axInfoTip axInfoTipManageOwners;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Chaining to this() runs InitializeComponent first, so axInfoTipManageOwners already
        /// exists when the tip is built below.
        /// </summary>
        public AxStructSyncOwnersOptions(SelsaRen.Diff.Engine.Options.OptionsStructureSynchronizationOwners sso) : this()
        {          
            this.m_sso = sso;
            // Replace strips every '&' mnemonic marker from the caption before it becomes the tip
            // title, so "&Manage" becomes "Manage".
            this.axInfoTipManageOwners.CreateSuperTip(ControlStrings.ManageOwners.Replace("&", ""), ControlStrings.ManageOwnersDesc);
        }

        public AxStructSyncOwnersOptions()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #endregion Constructors

        #region General Events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ApplyUILanguage();
        }

        public void CheckInterface()
        {
            bool connEnabled = chkManageOwners.Checked;
            connEnabled = chkManageOwners.Checked && rbtExclude.Checked;
        }
        #endregion

        #region Options property implementation

        public override void LoadOptions(bool dontChangeDirty)
        {
            // The designer builds the control without an options object, so nothing is read there.
            if (this.DesignMode)
                return;            
            
            this.chkManageOwners.Checked = this.m_sso.ManageOwners;            

            // A zero integer value checks Include, and any other value checks Exclude.
            this.rbtExclude.Checked = (int)this.m_sso.OwnersIncludingType != 0;
            this.rbtInclude.Checked = !this.rbtExclude.Checked;
            // The default branch also catches the zero value, so the exclude group always keeps a
            // selected mode even when owners are included.
            switch (this.m_sso.OwnersIncludingType)
            {
                case SelsaRen.Diff.Engine.IncludingOwners.ExcludeIfDifferentFromConnected:
                    this.rbtExcludeIfDifferentFromConnected.Checked = true;
                    break;
                case SelsaRen.Diff.Engine.IncludingOwners.ExcludeIfDifferentFromDbo:
                    this.rbtExcludeIfDifferentFromDbo.Checked = true;
                    break;
                default:
                    this.rbtExcludeAlways.Checked = true;
                    break;
            } 
            this.CheckInterface();
        }

        /// <summary>
        /// Sets the controls to ManageOwners off with ExcludeAlways; the options object changes
        /// only when SaveOptions runs afterwards.
        /// </summary>
        public override void SetDefault()
        {
            this.chkManageOwners.Checked = false;
            this.rbtExclude.Checked = true;
            this.rbtInclude.Checked = false;
            this.rbtExcludeAlways.Checked = true;
            this.CheckInterface();
        }

        public override void SaveOptions()
        {
            if (this.DesignMode)
                return;

            this.m_sso.ManageOwners = this.chkManageOwners.Checked;
            
            // Starts from Include and keeps it when rbtInclude is checked or no exclude mode is
            // checked. For example, Include unchecked with the database-owner radio checked saves
            // ExcludeIfDifferentFromDbo.
            SelsaRen.Diff.Engine.IncludingOwners includeOwners = SelsaRen.Diff.Engine.IncludingOwners.Include;
            if (!this.rbtInclude.Checked)
            {
                // The checks run in order, so the first checked exclude radio wins.
                if (this.rbtExcludeAlways.Checked)
                    includeOwners = SelsaRen.Diff.Engine.IncludingOwners.ExcludeAlways;
                else if (this.rbtExcludeIfDifferentFromConnected.Checked)
                    includeOwners = SelsaRen.Diff.Engine.IncludingOwners.ExcludeIfDifferentFromConnected;
                else if (this.rbtExcludeIfDifferentFromDbo.Checked)
                    includeOwners = SelsaRen.Diff.Engine.IncludingOwners.ExcludeIfDifferentFromDbo;
            }
            
            this.m_sso.OwnersIncludingType = includeOwners;
        }
        #endregion Options property implementation

        #region Control events

        private void chkManageOwners_CheckedChanged(object sender, EventArgs e)
        {
            this.CheckInterface();
        }

        /// <summary>
        /// Shared by rbtInclude and rbtExclude, so switching either radio reaches CheckInterface.
        /// </summary>
        private void rbtIncludeExclude_CheckedChanged(object sender, EventArgs e)
        {
            this.CheckInterface();
        }

        private void axInfoTip1_Click(object sender, EventArgs e)
        {
            // Takes focus before the tip opens; the tip is anchored to chkManageOwners and shows
            // the description with its SQL example.
            base.Focus();

            InfoTip infoTip = new InfoTip(
                this.chkManageOwners, 
                ControlStrings.ManageOwnersDesc, 
                SqlExamples.ManageOwners);
            infoTip.Show();
        }
        #endregion Control events

        #region Disposing

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (fu != null))
            {
                fu.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxIncludeOwners = new DevExpress.XtraEditors.GroupControl();
            this.axInfoTipManageOwners = new axInfoTip();
            this.gbxManageOwners = new DevExpress.XtraEditors.GroupControl();
            this.gbxExclude = new DevExpress.XtraEditors.GroupControl();
            this.rbtExcludeIfDifferentFromConnected = new DevExpress.XtraEditors.CheckEdit();
            this.rbtExcludeAlways = new DevExpress.XtraEditors.CheckEdit();
            this.rbtExcludeIfDifferentFromDbo = new DevExpress.XtraEditors.CheckEdit();
            this.rbtInclude = new DevExpress.XtraEditors.CheckEdit();
            this.rbtExclude = new DevExpress.XtraEditors.CheckEdit();
            this.chkManageOwners = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxIncludeOwners)).BeginInit();
            this.gbxIncludeOwners.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxManageOwners)).BeginInit();
            this.gbxManageOwners.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxExclude)).BeginInit();
            this.gbxExclude.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExcludeIfDifferentFromConnected.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExcludeAlways.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExcludeIfDifferentFromDbo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtInclude.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExclude.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkManageOwners.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gbxIncludeOwners
            // 
            this.gbxIncludeOwners.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gbxIncludeOwners.Appearance.Options.UseBackColor = true;
            this.gbxIncludeOwners.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxIncludeOwners.Controls.Add(this.axInfoTipManageOwners);
            this.gbxIncludeOwners.Controls.Add(this.gbxManageOwners);
            this.gbxIncludeOwners.Controls.Add(this.chkManageOwners);
            this.gbxIncludeOwners.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxIncludeOwners.Location = new System.Drawing.Point(0, 0);
            this.gbxIncludeOwners.Margin = new System.Windows.Forms.Padding(4);
            this.gbxIncludeOwners.Name = "gbxIncludeOwners";
            this.gbxIncludeOwners.Size = new System.Drawing.Size(632, 235);
            this.gbxIncludeOwners.TabIndex = 0;
            // 
            // axInfoTipManageOwners
            // 
            this.axInfoTipManageOwners.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipManageOwners.Location = new System.Drawing.Point(150, 3);
            this.axInfoTipManageOwners.Margin = new System.Windows.Forms.Padding(6);
            this.axInfoTipManageOwners.Name = "axInfoTipManageOwners";
            this.axInfoTipManageOwners.Size = new System.Drawing.Size(27, 27);
            this.axInfoTipManageOwners.TabIndex = 2;
            this.axInfoTipManageOwners.TabStop = false;
            this.axInfoTipManageOwners.TooltipText = null;
            this.axInfoTipManageOwners.TooltipTitle = null;
            this.axInfoTipManageOwners.Click += new System.EventHandler(this.axInfoTip1_Click);
            // 
            // gbxManageOwners
            // 
            this.gbxManageOwners.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxManageOwners.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxManageOwners.Controls.Add(this.gbxExclude);
            this.gbxManageOwners.Controls.Add(this.rbtInclude);
            this.gbxManageOwners.Controls.Add(this.rbtExclude);
            this.gbxManageOwners.Location = new System.Drawing.Point(30, 28);
            this.gbxManageOwners.Margin = new System.Windows.Forms.Padding(4);
            this.gbxManageOwners.Name = "gbxManageOwners";
            this.gbxManageOwners.Size = new System.Drawing.Size(566, 174);
            this.gbxManageOwners.TabIndex = 3;
            // 
            // gbxExclude
            // 
            this.gbxExclude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxExclude.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxExclude.Controls.Add(this.rbtExcludeIfDifferentFromConnected);
            this.gbxExclude.Controls.Add(this.rbtExcludeAlways);
            this.gbxExclude.Controls.Add(this.rbtExcludeIfDifferentFromDbo);
            this.gbxExclude.Location = new System.Drawing.Point(30, 39);
            this.gbxExclude.Margin = new System.Windows.Forms.Padding(4);
            this.gbxExclude.Name = "gbxExclude";
            this.gbxExclude.Size = new System.Drawing.Size(536, 100);
            this.gbxExclude.TabIndex = 2;
            // 
            // rbtExcludeIfDifferentFromConnected
            // 
            this.rbtExcludeIfDifferentFromConnected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtExcludeIfDifferentFromConnected.Location = new System.Drawing.Point(0, 36);
            this.rbtExcludeIfDifferentFromConnected.Margin = new System.Windows.Forms.Padding(4);
            this.rbtExcludeIfDifferentFromConnected.Name = "rbtExcludeIfDifferentFromConnected";
            this.rbtExcludeIfDifferentFromConnected.Properties.AutoWidth = true;
            this.rbtExcludeIfDifferentFromConnected.Properties.Caption = "Only if different from the connected user";
            this.rbtExcludeIfDifferentFromConnected.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtExcludeIfDifferentFromConnected.Properties.RadioGroupIndex = 1;
            this.rbtExcludeIfDifferentFromConnected.Size = new System.Drawing.Size(312, 25);
            this.rbtExcludeIfDifferentFromConnected.TabIndex = 3;
            this.rbtExcludeIfDifferentFromConnected.TabStop = false;
            // 
            // rbtExcludeAlways
            // 
            this.rbtExcludeAlways.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtExcludeAlways.EditValue = true;
            this.rbtExcludeAlways.Location = new System.Drawing.Point(0, 2);
            this.rbtExcludeAlways.Margin = new System.Windows.Forms.Padding(4);
            this.rbtExcludeAlways.Name = "rbtExcludeAlways";
            this.rbtExcludeAlways.Properties.AutoWidth = true;
            this.rbtExcludeAlways.Properties.Caption = "Always";
            this.rbtExcludeAlways.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtExcludeAlways.Properties.RadioGroupIndex = 1;
            this.rbtExcludeAlways.Size = new System.Drawing.Size(74, 25);
            this.rbtExcludeAlways.TabIndex = 2;
            // 
            // rbtExcludeIfDifferentFromDbo
            // 
            this.rbtExcludeIfDifferentFromDbo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtExcludeIfDifferentFromDbo.Location = new System.Drawing.Point(0, 70);
            this.rbtExcludeIfDifferentFromDbo.Margin = new System.Windows.Forms.Padding(4);
            this.rbtExcludeIfDifferentFromDbo.Name = "rbtExcludeIfDifferentFromDbo";
            this.rbtExcludeIfDifferentFromDbo.Properties.AutoWidth = true;
            this.rbtExcludeIfDifferentFromDbo.Properties.Caption = "Only if different from the database owner";
            this.rbtExcludeIfDifferentFromDbo.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtExcludeIfDifferentFromDbo.Properties.RadioGroupIndex = 1;
            this.rbtExcludeIfDifferentFromDbo.Size = new System.Drawing.Size(317, 25);
            this.rbtExcludeIfDifferentFromDbo.TabIndex = 4;
            this.rbtExcludeIfDifferentFromDbo.TabStop = false;
            // 
            // rbtInclude
            // 
            this.rbtInclude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtInclude.Location = new System.Drawing.Point(0, 144);
            this.rbtInclude.Margin = new System.Windows.Forms.Padding(4);
            this.rbtInclude.Name = "rbtInclude";
            this.rbtInclude.Properties.AutoWidth = true;
            this.rbtInclude.Properties.Caption = "Include owners";
            this.rbtInclude.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtInclude.Properties.RadioGroupIndex = 0;
            this.rbtInclude.Size = new System.Drawing.Size(132, 25);
            this.rbtInclude.TabIndex = 1;
            this.rbtInclude.TabStop = false;
            this.rbtInclude.CheckedChanged += new System.EventHandler(this.rbtIncludeExclude_CheckedChanged);
            // 
            // rbtExclude
            // 
            this.rbtExclude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtExclude.EditValue = true;
            this.rbtExclude.Location = new System.Drawing.Point(0, 6);
            this.rbtExclude.Margin = new System.Windows.Forms.Padding(4);
            this.rbtExclude.Name = "rbtExclude";
            this.rbtExclude.Properties.AutoWidth = true;
            this.rbtExclude.Properties.Caption = "Exclude owners";
            this.rbtExclude.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtExclude.Properties.RadioGroupIndex = 0;
            this.rbtExclude.Size = new System.Drawing.Size(134, 25);
            this.rbtExclude.TabIndex = 1;
            this.rbtExclude.CheckedChanged += new System.EventHandler(this.rbtIncludeExclude_CheckedChanged);
            // 
            // chkManageOwners
            // 
            this.chkManageOwners.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkManageOwners.Location = new System.Drawing.Point(0, 0);
            this.chkManageOwners.Margin = new System.Windows.Forms.Padding(4);
            this.chkManageOwners.Name = "chkManageOwners";
            this.chkManageOwners.Properties.AutoWidth = true;
            this.chkManageOwners.Properties.Caption = "Manage owners";
            this.chkManageOwners.Size = new System.Drawing.Size(134, 25);
            this.chkManageOwners.TabIndex = 0;
            this.chkManageOwners.CheckedChanged += new System.EventHandler(this.chkManageOwners_CheckedChanged);
            // 
            // AxStructSyncOwnersOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.gbxIncludeOwners);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "AxStructSyncOwnersOptions";
            this.Size = new System.Drawing.Size(632, 235);
            ((System.ComponentModel.ISupportInitialize)(this.gbxIncludeOwners)).EndInit();
            this.gbxIncludeOwners.ResumeLayout(false);
            this.gbxIncludeOwners.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxManageOwners)).EndInit();
            this.gbxManageOwners.ResumeLayout(false);
            this.gbxManageOwners.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxExclude)).EndInit();
            this.gbxExclude.ResumeLayout(false);
            this.gbxExclude.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExcludeIfDifferentFromConnected.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExcludeAlways.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExcludeIfDifferentFromDbo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtInclude.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExclude.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkManageOwners.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion Disposing
    }
}
