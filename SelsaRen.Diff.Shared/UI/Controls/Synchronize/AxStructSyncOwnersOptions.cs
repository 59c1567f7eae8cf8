/*
 * Edits the owner-handling options for structure synchronization by binding an
 * OptionsStructureSynchronizationOwners object to a check box and two nested radio groups.
 * LoadOptions copies the object's ManageOwners flag and IncludingOwners value into the controls.
 * SaveOptions maps the checked controls back into one enum value, and SetDefault resets only the
 * controls. Include and Exclude form radio group 0, and the Always, connected-user and
 * database-owner choices form group 1 inside the exclude panel. Check changes on the check box and
 * on group 0 go through CheckInterface, and the info-tip button opens a tip built from
 * ControlStrings and SqlExamples text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    /// <summary>
    /// Options associated to structure synchronization manage owners.
    /// </summary>
    internal class AxStructSyncOwnersOptions : axOption
    {
        #region Member Declarations

        /// <summary>
        /// Options object that LoadOptions reads and SaveOptions writes; it is set only by the
        /// constructor that takes it.
        /// </summary>
        private OptionsStructureSynchronizationOwners m_sso;

        #endregion

        #region Constructors


        /// <summary>
        /// Instantiate a new instance of <see cref="AxStructSyncOwnersOptions"/>.
        /// </summary>
        public AxStructSyncOwnersOptions(OptionsStructureSynchronizationOwners sso)
        {
            // Must run first, since it creates axInfoTipManageOwners before CreateSuperTip is
            // called on it.
            InitializeComponent();

            //keep reference to options object
            m_sso = sso;

            // The ampersand marks a mnemonic key in the caption and is stripped so it does not
            // appear in the tip title.
            axInfoTipManageOwners.CreateSuperTip(
                ControlStrings.ManageOwners.Replace("&", ""),
                ControlStrings.ManageOwnersDesc);
        }

        /// <summary>
        /// Instantiate a new instance of <see cref="AxStructSyncOwnersOptions"/>.
        /// </summary>
        public AxStructSyncOwnersOptions()
        {
            // Used by the designer; m_sso stays null, and LoadOptions and SaveOptions only run
            // outside design mode.
            InitializeComponent();
        }

        #endregion

        #region Base class overrides

        /// <summary>
        /// Apply the chosen UI language on the control.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // Runs after base.OnLoad, so the base handling has finished before the language is
            // applied.
            ApplyUILanguage();
        }

        #endregion

        #region Private & custom methods

        /// <summary>
        /// Handle controls enabled state & default options by owners settings.
        /// </summary>
        public void CheckInterface()
        {
            //enable owners settings based on manage owners settings
            bool enable = chkManageOwners.Checked;

            // The result is only kept in a local and is not applied to any control, so calling
            // this has no visible effect.
            enable = enable && (rbtExclude.Checked);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Load options from object to UI.
        /// </summary>
        /// <param name="dontChangeDirty">Don't change object dirty state if true.</param>
        public override void LoadOptions(bool dontChangeDirty)
        {
            // The designer builds the control without an options object, so m_sso would be null
            // here.
            if (DesignMode) return;

            // Setting Checked can raise CheckedChanged, so CheckInterface may also run in the
            // middle of loading, before the radio buttons are set.
            chkManageOwners.Checked = m_sso.ManageOwners;
            // Any value other than Include, including one not listed, shows as Exclude; the switch
            // below then picks which exclude choice is checked.
            rbtExclude.Checked = (m_sso.OwnersIncludingType == IncludingOwners.Include) ? false : true;
            // Include and Exclude share radio group 0, so exactly one of them is set here to keep
            // the group consistent.
            rbtInclude.Checked = !rbtExclude.Checked;

            // Example: ExcludeIfDifferentFromDbo gives Exclude checked, Include unchecked, and the
            // database-owner choice checked in group 1.
            switch (m_sso.OwnersIncludingType)
            {
                case IncludingOwners.ExcludeIfDifferentFromConnected:
                    rbtExcludeIfDifferentFromConnected.Checked = true;
                    break;
                case IncludingOwners.ExcludeIfDifferentFromDbo:
                    rbtExcludeIfDifferentFromDbo.Checked = true;
                    break;
                // ExcludeAlways and any unmatched value land here, so the Always choice is checked
                // as the fallback.
                default:
                    // For Include, the exclude group still shows Always. A later SaveOptions keeps
                    // Include because rbtInclude is checked.
                    rbtExcludeAlways.Checked = true;
                    break;
            }

            // Runs after all boxes are set so the check reads the final state, not one left
            // halfway through loading.
            CheckInterface();
        }

        /// <summary>
        /// Sets default options on UI level.
        /// </summary>
        public override void SetDefault()
        {
            // Defaults match the designer start values: owners not managed, Exclude and Always
            // checked.
            chkManageOwners.Checked = false;
            // Only the controls change here; m_sso keeps its values until SaveOptions copies the
            // UI into it.
            rbtExclude.Checked = true;
            rbtInclude.Checked = false;
            rbtExcludeAlways.Checked = true;

            CheckInterface();
        }

        /// <summary>
        /// Save options from UI to object.
        /// </summary>
        public override void SaveOptions()
        {
            // Same guard as in LoadOptions: with no options object there is nothing to write to.
            if (DesignMode) return;

            // The flag is stored as shown, whatever the radio groups hold.
            m_sso.ManageOwners = chkManageOwners.Checked;

            var includingOwners = IncludingOwners.Include;
            // The exclude choices count only when Include is unchecked; with Include checked the
            // stored value is Include whatever the exclude group shows.
            if (!rbtInclude.Checked)
            {
                // If no exclude choice is checked, the value stays Include even though Include
                // itself is unchecked.
                if (rbtExcludeAlways.Checked)
                    includingOwners = IncludingOwners.ExcludeAlways;
                else if (rbtExcludeIfDifferentFromConnected.Checked)
                    includingOwners = IncludingOwners.ExcludeIfDifferentFromConnected;
                else if (rbtExcludeIfDifferentFromDbo.Checked)
                    includingOwners = IncludingOwners.ExcludeIfDifferentFromDbo;
            }
            // Example: Include unchecked with the connected-user choice checked stores
            // ExcludeIfDifferentFromConnected.
            m_sso.OwnersIncludingType = includingOwners;
        }

        #endregion

        #region Control events

        /// <summary>
        /// Wired in InitializeComponent to the Manage owners check box.
        /// </summary>
        private void chkManageOwners_CheckedChanged(object sender, System.EventArgs e)
        {
            CheckInterface();
        }

        /// <summary>
        /// Shared by rbtInclude and rbtExclude. The three group 1 choices have no handler, so
        /// changing them does not call CheckInterface.
        /// </summary>
        private void rbtIncludeExclude_CheckedChanged(object sender, System.EventArgs e)
        {
            CheckInterface();
        }

        /// <summary>
        /// Wired to the Click event of axInfoTipManageOwners.
        /// </summary>
        private void axInfoTip1_Click(object sender, System.EventArgs e)
        {
            // Moves focus to this control before the tip window opens.
            Focus();

            // A new InfoTip is created on every click, tied to chkManageOwners, with the same
            // description used for the super tip plus the ManageOwners text from SqlExamples.
            SelsaRen.Diff.Shared.UI.Forms.InfoTip infoTip =
                new SelsaRen.Diff.Shared.UI.Forms.InfoTip(chkManageOwners,
                ControlStrings.ManageOwnersDesc,
                SqlExamples.ManageOwners);

            infoTip.Show();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only on an explicit dispose, not during
            // finalization, then always lets the base class release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout. gbxIncludeOwners fills the control and holds the check box, the info
        /// tip and gbxManageOwners, which holds Include, Exclude and gbxExclude with the three
        /// group 1 choices. Exclude and Always start checked through EditValue = true. Each
        /// BeginInit and SuspendLayout call is paired with an EndInit or ResumeLayout at the end,
        /// so properties are applied as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            gbxIncludeOwners = new DevExpress.XtraEditors.GroupControl();
            axInfoTipManageOwners = new axInfoTip();
            gbxManageOwners = new DevExpress.XtraEditors.GroupControl();
            gbxExclude = new DevExpress.XtraEditors.GroupControl();
            rbtExcludeIfDifferentFromConnected = new DevExpress.XtraEditors.CheckEdit();
            rbtExcludeAlways = new DevExpress.XtraEditors.CheckEdit();
            rbtExcludeIfDifferentFromDbo = new DevExpress.XtraEditors.CheckEdit();
            rbtInclude = new DevExpress.XtraEditors.CheckEdit();
            rbtExclude = new DevExpress.XtraEditors.CheckEdit();
            chkManageOwners = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(gbxIncludeOwners)).BeginInit();
            gbxIncludeOwners.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gbxManageOwners)).BeginInit();
            gbxManageOwners.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gbxExclude)).BeginInit();
            gbxExclude.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(rbtExcludeIfDifferentFromConnected.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbtExcludeAlways.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbtExcludeIfDifferentFromDbo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbtInclude.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbtExclude.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkManageOwners.Properties)).BeginInit();
            SuspendLayout();
            // 
            // gbxIncludeOwners
            // 
            gbxIncludeOwners.Appearance.BackColor = Color.Transparent;
            gbxIncludeOwners.Appearance.Options.UseBackColor = true;
            gbxIncludeOwners.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gbxIncludeOwners.Controls.Add(axInfoTipManageOwners);
            gbxIncludeOwners.Controls.Add(gbxManageOwners);
            gbxIncludeOwners.Controls.Add(chkManageOwners);
            gbxIncludeOwners.Dock = DockStyle.Fill;
            gbxIncludeOwners.Location = new Point(0, 0);
            gbxIncludeOwners.Margin = new Padding(4, 4, 4, 4);
            gbxIncludeOwners.Name = "gbxIncludeOwners";
            gbxIncludeOwners.Size = new Size(632, 235);
            gbxIncludeOwners.TabIndex = 0;
            // 
            // axInfoTipManageOwners
            // 
            axInfoTipManageOwners.Cursor = Cursors.Default;
            axInfoTipManageOwners.Location = new Point(150, 3);
            axInfoTipManageOwners.Margin = new Padding(6, 6, 6, 6);
            axInfoTipManageOwners.Name = "axInfoTipManageOwners";
            axInfoTipManageOwners.Size = new Size(27, 27);
            axInfoTipManageOwners.TabIndex = 2;
            axInfoTipManageOwners.TabStop = false;
            axInfoTipManageOwners.TooltipText = null;
            axInfoTipManageOwners.TooltipTitle = null;
            axInfoTipManageOwners.Click += axInfoTip1_Click;
            // 
            // gbxManageOwners
            // 
            gbxManageOwners.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gbxManageOwners.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gbxManageOwners.Controls.Add(gbxExclude);
            gbxManageOwners.Controls.Add(rbtInclude);
            gbxManageOwners.Controls.Add(rbtExclude);
            gbxManageOwners.Location = new Point(30, 28);
            gbxManageOwners.Margin = new Padding(4, 4, 4, 4);
            gbxManageOwners.Name = "gbxManageOwners";
            gbxManageOwners.Size = new Size(566, 174);
            gbxManageOwners.TabIndex = 3;
            // 
            // gbxExclude
            // 
            gbxExclude.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gbxExclude.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gbxExclude.Controls.Add(rbtExcludeIfDifferentFromConnected);
            gbxExclude.Controls.Add(rbtExcludeAlways);
            gbxExclude.Controls.Add(rbtExcludeIfDifferentFromDbo);
            gbxExclude.Location = new Point(30, 39);
            gbxExclude.Margin = new Padding(4, 4, 4, 4);
            gbxExclude.Name = "gbxExclude";
            gbxExclude.Size = new Size(536, 100);
            gbxExclude.TabIndex = 2;
            // 
            // rbtExcludeIfDifferentFromConnected
            // 
            rbtExcludeIfDifferentFromConnected.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            rbtExcludeIfDifferentFromConnected.Location = new Point(0, 36);
            rbtExcludeIfDifferentFromConnected.Margin = new Padding(4, 4, 4, 4);
            rbtExcludeIfDifferentFromConnected.Name = "rbtExcludeIfDifferentFromConnected";
            rbtExcludeIfDifferentFromConnected.Properties.AutoWidth = true;
            rbtExcludeIfDifferentFromConnected.Properties.Caption = "Only if different from the connected user";
            rbtExcludeIfDifferentFromConnected.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            rbtExcludeIfDifferentFromConnected.Properties.RadioGroupIndex = 1;
            rbtExcludeIfDifferentFromConnected.Size = new Size(312, 25);
            rbtExcludeIfDifferentFromConnected.TabIndex = 3;
            rbtExcludeIfDifferentFromConnected.TabStop = false;
            // 
            // rbtExcludeAlways
            // 
            rbtExcludeAlways.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            rbtExcludeAlways.EditValue = true;
            rbtExcludeAlways.Location = new Point(0, 2);
            rbtExcludeAlways.Margin = new Padding(4, 4, 4, 4);
            rbtExcludeAlways.Name = "rbtExcludeAlways";
            rbtExcludeAlways.Properties.AutoWidth = true;
            rbtExcludeAlways.Properties.Caption = "Always";
            rbtExcludeAlways.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            rbtExcludeAlways.Properties.RadioGroupIndex = 1;
            rbtExcludeAlways.Size = new Size(74, 25);
            rbtExcludeAlways.TabIndex = 2;
            // 
            // rbtExcludeIfDifferentFromDbo
            // 
            rbtExcludeIfDifferentFromDbo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            rbtExcludeIfDifferentFromDbo.Location = new Point(0, 70);
            rbtExcludeIfDifferentFromDbo.Margin = new Padding(4, 4, 4, 4);
            rbtExcludeIfDifferentFromDbo.Name = "rbtExcludeIfDifferentFromDbo";
            rbtExcludeIfDifferentFromDbo.Properties.AutoWidth = true;
            rbtExcludeIfDifferentFromDbo.Properties.Caption = "Only if different from the database owner";
            rbtExcludeIfDifferentFromDbo.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            rbtExcludeIfDifferentFromDbo.Properties.RadioGroupIndex = 1;
            rbtExcludeIfDifferentFromDbo.Size = new Size(317, 25);
            rbtExcludeIfDifferentFromDbo.TabIndex = 4;
            rbtExcludeIfDifferentFromDbo.TabStop = false;
            // 
            // rbtInclude
            // 
            rbtInclude.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            rbtInclude.Location = new Point(0, 144);
            rbtInclude.Margin = new Padding(4, 4, 4, 4);
            rbtInclude.Name = "rbtInclude";
            rbtInclude.Properties.AutoWidth = true;
            rbtInclude.Properties.Caption = "Include owners";
            rbtInclude.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            rbtInclude.Properties.RadioGroupIndex = 0;
            rbtInclude.Size = new Size(132, 25);
            rbtInclude.TabIndex = 1;
            rbtInclude.TabStop = false;
            rbtInclude.CheckedChanged += rbtIncludeExclude_CheckedChanged;
            // 
            // rbtExclude
            // 
            rbtExclude.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            rbtExclude.EditValue = true;
            rbtExclude.Location = new Point(0, 6);
            rbtExclude.Margin = new Padding(4, 4, 4, 4);
            rbtExclude.Name = "rbtExclude";
            rbtExclude.Properties.AutoWidth = true;
            rbtExclude.Properties.Caption = "Exclude owners";
            rbtExclude.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            rbtExclude.Properties.RadioGroupIndex = 0;
            rbtExclude.Size = new Size(134, 25);
            rbtExclude.TabIndex = 1;
            rbtExclude.CheckedChanged += rbtIncludeExclude_CheckedChanged;
            // 
            // chkManageOwners
            // 
            chkManageOwners.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            chkManageOwners.Location = new Point(0, 0);
            chkManageOwners.Margin = new Padding(4, 4, 4, 4);
            chkManageOwners.Name = "chkManageOwners";
            chkManageOwners.Properties.AutoWidth = true;
            chkManageOwners.Properties.Caption = "Manage owners";
            chkManageOwners.Size = new Size(134, 25);
            chkManageOwners.TabIndex = 0;
            chkManageOwners.CheckedChanged += chkManageOwners_CheckedChanged;
            // 
            // AxStructSyncOwnersOptions
            // 
            AutoScaleDimensions = new SizeF(144F, 144F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(gbxIncludeOwners);
            Margin = new Padding(6, 6, 6, 6);
            Name = "AxStructSyncOwnersOptions";
            Size = new Size(632, 235);
            ((System.ComponentModel.ISupportInitialize)(gbxIncludeOwners)).EndInit();
            gbxIncludeOwners.ResumeLayout(false);
            gbxIncludeOwners.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(gbxManageOwners)).EndInit();
            gbxManageOwners.ResumeLayout(false);
            gbxManageOwners.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(gbxExclude)).EndInit();
            gbxExclude.ResumeLayout(false);
            gbxExclude.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(rbtExcludeIfDifferentFromConnected.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbtExcludeAlways.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbtExcludeIfDifferentFromDbo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbtInclude.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbtExclude.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkManageOwners.Properties)).EndInit();
            ResumeLayout(false);

        }

        /// <summary>
        /// Controls created in InitializeComponent. The rbt prefixes mark CheckEdit boxes drawn in
        /// radio style, and the gbx prefixes mark the border-less group panels that nest them.
        /// </summary>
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

    }
}
