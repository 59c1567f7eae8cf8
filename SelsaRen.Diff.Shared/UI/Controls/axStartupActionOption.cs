/*
 * Maps the application-wide startup action to three radio-style check boxes and back. LoadOptions
 * reads GuiOptions.Instance.StartupAction into the boxes, SaveOptions writes the checked box back
 * into that same shared setting, and SetDefault selects the first box without writing it, so the
 * setting changes only when SaveOptions runs.
 */
using System.Windows.Forms;
using SelsaRen.Diff.Shared.UI.Options;
using DevExpress.XtraEditors;

namespace SelsaRen.Diff.Shared.UI.Controls
{
    /// <summary>
    /// Provides action choice on SelsaRen Diff startup.
    /// </summary>
    public class axStartupActionOption : axOption
    {
        #region Fields

        /// <summary>
        /// The three boxes share RadioGroupIndex 0, so checking one of them in the UI unchecks the
        /// other two.
        /// </summary>
        private CheckEdit rbtShowProjectDialog;
        private CheckEdit rbtLastOpened;
        private CheckEdit rbtNone;

        #endregion //Fields

        #region Constructors

        public axStartupActionOption()
        {
            InitializeComponent();
        }

        #endregion //Constructors

        #region Methods
        /// <summary>
        /// Loads the options.
        /// </summary>
        public void LoadOptions()
        {
            // Exactly one option is checked only when StartupAction holds one of these three
            // values; any other value leaves all three unchecked.
            rbtShowProjectDialog.Checked = GuiOptions.Instance.StartupAction == StartupActionType.ShowWizard;
            rbtLastOpened.Checked = GuiOptions.Instance.StartupAction == StartupActionType.LastOpenedProject;
            rbtNone.Checked = GuiOptions.Instance.StartupAction == StartupActionType.None;
        }

        /// <summary>
        /// Saves the options.
        /// </summary>
        public override void SaveOptions()
        {
            // Options are checked in order, so with none checked the saved action falls through to
            // None.
            if (rbtShowProjectDialog.Checked)
            {
                GuiOptions.Instance.StartupAction = StartupActionType.ShowWizard;
            }
            else if (rbtLastOpened.Checked)
            {
                GuiOptions.Instance.StartupAction = StartupActionType.LastOpenedProject;
            }
            else
            {
                GuiOptions.Instance.StartupAction = StartupActionType.None;
            }
        }

        /// <summary>
        /// Sets the default values to all options from this page.
        /// </summary>
        public override void SetDefault()
        {
            // Show project management is the default, matching the designer, which starts it
            // checked.
            rbtShowProjectDialog.Checked = true;
            // Both other boxes are cleared in the same statement, so exactly one choice shows
            // before SaveOptions reads the boxes.
            rbtLastOpened.Checked = rbtNone.Checked = false;
        }
        #endregion //Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Only rbtShowProjectDialog starts checked and keeps TabStop, so Tab enters the group
        /// once, at the first box.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbtShowProjectDialog = new DevExpress.XtraEditors.CheckEdit();
            this.rbtLastOpened = new DevExpress.XtraEditors.CheckEdit();
            this.rbtNone = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtShowProjectDialog.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtLastOpened.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtNone.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // rbtShowProjectDialog
            // 
            this.rbtShowProjectDialog.AutoSizeInLayoutControl = true;
            this.rbtShowProjectDialog.EditValue = true;
            this.rbtShowProjectDialog.Location = new System.Drawing.Point(0, 0);
            this.rbtShowProjectDialog.Margin = new System.Windows.Forms.Padding(0);
            this.rbtShowProjectDialog.Name = "rbtShowProjectDialog";
            this.rbtShowProjectDialog.Properties.Caption = "Show project management";
            this.rbtShowProjectDialog.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtShowProjectDialog.Properties.RadioGroupIndex = 0;
            this.rbtShowProjectDialog.Size = new System.Drawing.Size(150, 19);
            this.rbtShowProjectDialog.TabIndex = 0;
            // 
            // rbtLastOpened
            // 
            this.rbtLastOpened.AutoSizeInLayoutControl = true;
            this.rbtLastOpened.Location = new System.Drawing.Point(0, 28);
            this.rbtLastOpened.Margin = new System.Windows.Forms.Padding(0, 9, 0, 0);
            this.rbtLastOpened.Name = "rbtLastOpened";
            this.rbtLastOpened.Properties.Caption = "Show last opened project";
            this.rbtLastOpened.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtLastOpened.Properties.RadioGroupIndex = 0;
            this.rbtLastOpened.Size = new System.Drawing.Size(150, 19);
            this.rbtLastOpened.TabIndex = 1;
            this.rbtLastOpened.TabStop = false;
            // 
            // rbtNone
            // 
            this.rbtNone.AutoSizeInLayoutControl = true;
            this.rbtNone.Location = new System.Drawing.Point(0, 56);
            this.rbtNone.Margin = new System.Windows.Forms.Padding(0, 9, 0, 0);
            this.rbtNone.Name = "rbtNone";
            this.rbtNone.Properties.Caption = "None";
            this.rbtNone.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtNone.Properties.RadioGroupIndex = 0;
            this.rbtNone.Size = new System.Drawing.Size(49, 19);
            this.rbtNone.TabIndex = 2;
            this.rbtNone.TabStop = false;
            // 
            // axStartupActionOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.rbtNone);
            this.Controls.Add(this.rbtLastOpened);
            this.Controls.Add(this.rbtShowProjectDialog);
            this.Name = "axStartupActionOption";
            this.Size = new System.Drawing.Size(230, 75);
            ((System.ComponentModel.ISupportInitialize)(this.rbtShowProjectDialog.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtLastOpened.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtNone.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion //Component Designer generated code
    }
}
