/*
 * A settings panel with one checkbox that controls whether DDL triggers are disabled during
 * structure synchronization. LoadOptions reads CO.StructureSynchronization.DisableDdlTriggers into
 * the checkbox while doNotify is false. SaveOptions writes the checkbox state back unchanged.
 * Toggling the checkbox calls SetDirty.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using SelsaRen.Diff.Export;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.Engine.Options;

namespace SelsaRen.Diff.UI.Controls.Synchronize
{
    internal class AxDatabaseConfiguration : AxDiffUserControl
    {
        #region Constructor

        /// <summary>
        /// Used to construct new <see cref="AxDatabaseConfiguration"/> 
        /// </summary>
        public AxDatabaseConfiguration()
        {
            InitializeComponent();
        }

        #endregion constructor 
        #region Base overrides

        protected override void ApplyUILanguage()
        {
            base.ApplyUILanguage();

            gbxStruct.Text = ControlStrings.DatabaseConfiguration;
            chkDisableDDLTriggers.Text = ControlStrings.DisableDDLTriggers;
        }

        #endregion Base overrides
        #region public properties

        [Category("SelsaRen")]
        public Janus.Windows.EditControls.BackgroundStyle BackgroundStyle
        {
            // Passes straight through to gbxPage, the outer group box that fills the control.
            get { return gbxPage.BackgroundStyle; }
            set { gbxPage.BackgroundStyle = value; }
        }
        
        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Used to load options
        /// </summary>
        public void LoadOptions()
        {
            // Returns without touching the checkbox or options while the control is hosted in the
            // designer.
            if (DesignMode)
            {
                return;
            }

            // supporess notifier
            doNotify = false;
            // doNotify is false only while the checkbox is being set. The finally block restores
            // it to true even if reading the option throws.
            try
            {
                chkDisableDDLTriggers.Checked = (CO.StructureSynchronization.DisableDdlTriggers);
            }
            finally
            {
                // resume notifier
                doNotify = true;
            }
        }

        /// <summary>
        /// Used to save options
        /// </summary>
        public void SaveOptions()
        {
            if (DesignMode)
            {
                return;
            }

            // Copied without negation: a checked box means DDL triggers are disabled.
            CO.StructureSynchronization.DisableDdlTriggers =
                chkDisableDDLTriggers.Checked;
        }

        #endregion Public methods
        #region Event handling

        /// <summary>
        /// Wired only to chkDisableDDLTriggers in InitializeComponent.
        /// </summary>
        private void Ax_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void axDateFormat_OptionsChanged()
        {
            SetDirty();
        }

        #endregion Event handling

        #region Component Designer generated code

        private Janus.Windows.EditControls.UIGroupBox gbxPage;
        private Janus.Windows.EditControls.UIGroupBox gbxStruct;
        private Janus.Windows.EditControls.UICheckBox chkDisableDDLTriggers;
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            // components stays null unless assigned, so it is disposed only when present and only
            // on an explicit dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            gbxPage = new Janus.Windows.EditControls.UIGroupBox();
            gbxStruct = new Janus.Windows.EditControls.UIGroupBox();
            chkDisableDDLTriggers = new Janus.Windows.EditControls.UICheckBox();
            ((System.ComponentModel.ISupportInitialize)(gbxPage)).BeginInit();
            gbxPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gbxStruct)).BeginInit();
            gbxStruct.SuspendLayout();
            SuspendLayout();
            // 
            // gbxPage
            // 
            gbxPage.Controls.Add(gbxStruct);
            gbxPage.Dock = System.Windows.Forms.DockStyle.Fill;
            gbxPage.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            gbxPage.Location = new System.Drawing.Point(0, 0);
            gbxPage.Name = "gbxPage";
            gbxPage.Padding = new System.Windows.Forms.Padding(0, 10, 10, 0);
            gbxPage.Size = new System.Drawing.Size(472, 220);
            gbxPage.TabIndex = 0;
            // 
            // gbxStruct
            // 
            gbxStruct.BackColor = System.Drawing.Color.Transparent;
            gbxStruct.Controls.Add(chkDisableDDLTriggers);
            gbxStruct.Dock = System.Windows.Forms.DockStyle.Top;
            gbxStruct.ForeColor = System.Drawing.Color.Navy;
            gbxStruct.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            gbxStruct.Location = new System.Drawing.Point(0, 10);
            gbxStruct.Name = "gbxStruct";
            gbxStruct.Size = new System.Drawing.Size(462, 86);
            gbxStruct.TabIndex = 1;
            gbxStruct.Text = "Database Configuration";
            // 
            // chkDisableDDLTriggers
            // 
            chkDisableDDLTriggers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            chkDisableDDLTriggers.ForeColor = System.Drawing.SystemColors.ControlText;
            chkDisableDDLTriggers.Location = new System.Drawing.Point(18, 18);
            chkDisableDDLTriggers.Name = "chkDisableDDLTriggers";
            chkDisableDDLTriggers.Size = new System.Drawing.Size(441, 18);
            chkDisableDDLTriggers.TabIndex = 0;
            chkDisableDDLTriggers.Text = "Disable DDL triggers";
            chkDisableDDLTriggers.CheckedChanged += new System.EventHandler(Ax_CheckedChanged);
            // 
            // AxDatabaseConfiguration
            // 
            Controls.Add(gbxPage);
            Name = "AxDatabaseConfiguration";
            Size = new System.Drawing.Size(472, 220);
            ((System.ComponentModel.ISupportInitialize)(gbxPage)).EndInit();
            gbxPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gbxStruct)).EndInit();
            gbxStruct.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion Component Designer generated code

    } //-- AxDatabaseConfiguration
}
