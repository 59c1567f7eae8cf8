/*
 * A settings panel whose three checkboxes choose which optional elements go into generated
 * scripts: the script header, comments and PRINT statements. LoadOptions copies
 * CO.CommonOutputScript into the checkboxes and SaveOptions copies them back. Both map through
 * negation, because the options store what to suppress while a checkbox shows what to include.
 * LoadDefaultOptions checks all three. Any checkbox change calls SetDirty. CheckInterface decides
 * whether the header checkbox is shown and restacks the other two to match.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using SelsaRen.Diff.Export;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.Engine.Options;

namespace SelsaRen.Diff.UI.Controls.Synchronize
{
    internal class AxCommonScriptOptions : AxDiffUserControl
    {
        #region Public properties

        /// <summary>
        /// Passes straight through to gbxPage, the outer group box that is docked to fill the whole
        /// control.
        /// </summary>
        [Category("SelsaRen")]
        public Janus.Windows.EditControls.BackgroundStyle BackgroundStyle
        {
            get { return gbxPage.BackgroundStyle; }
            set { gbxPage.BackgroundStyle = value; }
        }

        #endregion Public properties
        #region Public methods

        public void CheckInterface()
        {
            // The header checkbox is shown only when the destination's DiffSourceType is neither
            // SourceControl nor ScriptFolder.
            chkScriptHeader.Visible = (Commons.Cp.DestinationDatabase.DatabaseInfo.DiffSourceType != SelsaRen.Diff.Engine.Db.DiffDataSourceType.SourceControl && Commons.Cp.DestinationDatabase.DatabaseInfo.DiffSourceType != SelsaRen.Diff.Engine.Db.DiffDataSourceType.ScriptFolder);
            // The designer places the rows at 18, 36 and 54, each 18 high. When the header row is
            // hidden, comments moves up to 18 and print moves to 36, so no gap is left.
            if (chkScriptHeader.Visible)
            {
                chkComments.Top = chkScriptHeader.Bottom;
            }
            else
            {
                chkComments.Top = chkScriptHeader.Top;
            }
            // This must run after chkComments has been moved, because print is always placed
            // directly below comments.
            chkPrint.Top = chkComments.Bottom;
        }

        /// <summary>
        /// Used to construct new <see cref="AxCommonScriptOptions"/>
        /// </summary>
        public AxCommonScriptOptions()
        {
            InitializeComponent();
        }

        #endregion Public methods 
        #region Base overrides

        protected override void ApplyUILanguage()
        {
            base.ApplyUILanguage();

            gbxScriptOther.Text = ControlStrings.OptionalScriptElements;
            chkComments.Text = ControlStrings.Comments;
            chkPrint.Text = ControlStrings.PrintStatements;
            chkScriptHeader.Text = ControlStrings.ScriptHeader;
        }


        /// <summary>
        /// Used to load options
        /// </summary>
        public void LoadOptions()
        {
            // Returns without reading options or touching the checkboxes while the control is
            // hosted in the designer.
            if (DesignMode)
            {
                return;
            }

            OptionsCommonOutputScript options = CO.CommonOutputScript;
     
            // Each value is negated. For example, SuppressComments = true leaves chkComments
            // unchecked.
            chkScriptHeader.Checked = !options.SuppressScriptHeader;
            chkComments.Checked = !options.SuppressComments;
            chkPrint.Checked = !options.SuppressPrintStatements;
        }

        /// <summary>
        /// Checks all three boxes, so the default includes every element. It writes nothing to CO
        /// until SaveOptions is called, and it has no DesignMode guard.
        /// </summary>
        public void LoadDefaultOptions()
        {
            chkScriptHeader.Checked = true;
            chkComments.Checked = true;
            chkPrint.Checked = true;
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
            OptionsCommonOutputScript options = CO.CommonOutputScript;

            // Reverses the mapping in LoadOptions: an unchecked box sets its Suppress flag to
            // true.
            options.SuppressScriptHeader = !chkScriptHeader.Checked;
            options.SuppressComments = !chkComments.Checked;
            options.SuppressPrintStatements = !chkPrint.Checked;
        }

        #endregion Base overrides 
        #region Events handling

        /// <summary>
        /// One handler is shared by all three checkboxes, as wired in InitializeComponent.
        /// </summary>
        private void chk_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        #endregion event handling

        #region Component Designer generated code

        private Janus.Windows.EditControls.UIGroupBox gbxPage;
        private Janus.Windows.EditControls.UIGroupBox gbxScriptOther;
        private Janus.Windows.EditControls.UICheckBox chkComments;
        private Janus.Windows.EditControls.UICheckBox chkPrint;
        private Janus.Windows.EditControls.UICheckBox chkScriptHeader;
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            // components is null unless something assigned it, so it is disposed only when present
            // and only on an explicit dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            gbxPage = new Janus.Windows.EditControls.UIGroupBox();
            gbxScriptOther = new Janus.Windows.EditControls.UIGroupBox();
            chkComments = new Janus.Windows.EditControls.UICheckBox();
            chkPrint = new Janus.Windows.EditControls.UICheckBox();
            chkScriptHeader = new Janus.Windows.EditControls.UICheckBox();
            ((System.ComponentModel.ISupportInitialize)(gbxPage)).BeginInit();
            gbxPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gbxScriptOther)).BeginInit();
            gbxScriptOther.SuspendLayout();
            SuspendLayout();
            // 
            // gbxPage
            // 
            gbxPage.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.ExplorerBarBackground;
            gbxPage.Controls.Add(gbxScriptOther);
            gbxPage.Dock = System.Windows.Forms.DockStyle.Fill;
            gbxPage.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            gbxPage.Location = new System.Drawing.Point(0, 0);
            gbxPage.Name = "gbxPage";
            gbxPage.Padding = new System.Windows.Forms.Padding(0, 10, 10, 0);
            gbxPage.Size = new System.Drawing.Size(280, 102);
            gbxPage.TabIndex = 0;
            // 
            // gbxScriptOther
            // 
            gbxScriptOther.BackColor = System.Drawing.Color.Transparent;
            gbxScriptOther.Controls.Add(chkComments);
            gbxScriptOther.Controls.Add(chkPrint);
            gbxScriptOther.Controls.Add(chkScriptHeader);
            gbxScriptOther.Dock = System.Windows.Forms.DockStyle.Top;
            gbxScriptOther.ForeColor = System.Drawing.Color.Navy;
            gbxScriptOther.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            gbxScriptOther.Location = new System.Drawing.Point(0, 10);
            gbxScriptOther.Name = "gbxScriptOther";
            gbxScriptOther.Size = new System.Drawing.Size(270, 76);
            gbxScriptOther.TabIndex = 0;
            gbxScriptOther.Text = "Optional script elements";
            // 
            // chkComments
            // 
            chkComments.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            chkComments.Checked = true;
            chkComments.CheckState = System.Windows.Forms.CheckState.Checked;
            chkComments.ForeColor = System.Drawing.Color.Navy;
            chkComments.Location = new System.Drawing.Point(18, 36);
            chkComments.Name = "chkComments";
            chkComments.Size = new System.Drawing.Size(246, 18);
            chkComments.TabIndex = 2;
            chkComments.Text = "Comments";
            chkComments.CheckedChanged += new System.EventHandler(chk_CheckedChanged);
            // 
            // chkPrint
            // 
            chkPrint.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            chkPrint.Checked = true;
            chkPrint.CheckState = System.Windows.Forms.CheckState.Checked;
            chkPrint.ForeColor = System.Drawing.Color.Navy;
            chkPrint.Location = new System.Drawing.Point(18, 54);
            chkPrint.Name = "chkPrint";
            chkPrint.Size = new System.Drawing.Size(246, 18);
            chkPrint.TabIndex = 3;
            chkPrint.Text = "PRINT statements";
            chkPrint.CheckedChanged += new System.EventHandler(chk_CheckedChanged);
            // 
            // chkScriptHeader
            // 
            chkScriptHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            chkScriptHeader.Checked = true;
            chkScriptHeader.CheckState = System.Windows.Forms.CheckState.Checked;
            chkScriptHeader.ForeColor = System.Drawing.Color.Navy;
            chkScriptHeader.Location = new System.Drawing.Point(18, 18);
            chkScriptHeader.Name = "chkScriptHeader";
            chkScriptHeader.Size = new System.Drawing.Size(246, 18);
            chkScriptHeader.TabIndex = 1;
            chkScriptHeader.Text = "Script header";
            chkScriptHeader.CheckedChanged += new System.EventHandler(chk_CheckedChanged);
            // 
            // AxCommonScriptOptions
            // 
            Controls.Add(gbxPage);
            Name = "AxCommonScriptOptions";
            Size = new System.Drawing.Size(280, 102);
            ((System.ComponentModel.ISupportInitialize)(gbxPage)).EndInit();
            gbxPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gbxScriptOther)).EndInit();
            gbxScriptOther.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion Component Designer generated code

    } //-- AxCommonScriptOptions
}
