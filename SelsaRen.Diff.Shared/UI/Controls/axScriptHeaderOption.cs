/*
 * Edits a ScriptHeader model through a Windows Forms options page: a master Header check box,
 * Author, Date and time and Legal check boxes, and author and legal text boxes. LoadOptions copies
 * the model into the controls, and SaveOptions copies the controls back into the model. The master
 * box and the three child boxes keep each other in step through two CheckedChanged handlers, with
 * the master handler detached while the children drive it. ValidateOptions rejects an Author or
 * Legal option that is checked while its text is empty.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Diff.Shared.UI.Controls
{
    /// <summary>
    /// Represents a user control for the ScriptHeader option.
    /// </summary>
    public class axScriptHeaderOption : axOption
    {
        #region Fields

        /// <summary>
        /// Model being edited. The default constructor leaves it null, so it must be assigned
        /// before LoadOptions or SaveOptions, because both dereference it.
        /// </summary>
        private ScriptHeader m_scriptHeader;
        private Panel panel1;
        private CheckEdit chkLegal;
        private CheckEdit chkAuthor;
        private axInfoTip axInfoTipHeader;
        /// <summary>
        /// Master check box. Its state is derived from chkAuthor, chkDateTime and chkLegal, and
        /// checking or unchecking it sets all three.
        /// </summary>
        private CheckEdit chkHeader;
        private axInfoTip axInfoTipDateTime;
        private CheckEdit chkDateTime;
        private TextEdit edtLegal;
        private TextEdit edtAuthor;

        #endregion //Fields
        
        #region Properties

        /// <summary>
        /// Gets or sets the script header.
        /// </summary>
        /// <value>The script header.</value>
        public ScriptHeader ScriptHeader
        {
            get { return m_scriptHeader; }
            set { m_scriptHeader = value; }
        }

        /// <summary>
        /// Gets or sets the flag which tells us if this control is used by
        /// SSIS Comparison report options or not.
        /// Default = false
        /// </summary>
        public bool IsSSISReportOptions { get; set; }
        #endregion //Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the axScriptHeaderOption class.
        /// </summary>
        public axScriptHeaderOption()
        {
            InitializeComponent();
            // These assignments run after InitializeComponent, so they replace the captions the
            // designer set.
            chkLegal.Text = ControlStrings.Legal;
            chkAuthor.Text = ControlStrings.Author;
            IsSSISReportOptions = false;

            //mark this control and set prompt text for edit controls
            edtAuthor.Properties.NullValuePromptShowForEmptyValue = true;
            // The prompt text shows when the box is empty as well as when it is null.
            edtLegal.Properties.NullValuePromptShowForEmptyValue = true;
            edtAuthor.Properties.NullValuePrompt = GuiStrings.InsertAuthorName;
            edtLegal.Properties.NullValuePrompt = GuiStrings.InsertLegalName;
        }

        /// <summary>
        /// Initializes a new instance of the axScriptHeaderOption class.
        /// </summary>
        /// <param name="scriptHeader">The script header.</param>
        public axScriptHeaderOption(ScriptHeader scriptHeader) : this()
        {
            // Runs after the default constructor has built the controls, but it does not fill
            // them; LoadOptions still has to be called.
            m_scriptHeader = scriptHeader;
        }

        #endregion //Constructors

        #region Base class overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The info tips get their title and description when the control loads.
            axInfoTipDateTime.CreateSuperTip(ControlStrings.DateAndTimeHeader, ControlStrings.DateAndTimeHeaderDesc);
            axInfoTipHeader.CreateSuperTip(ControlStrings.Header, ControlStrings.ScriptHeaderDesc);
        }

        /// <summary>
        /// Loads the options.
        /// </summary>
        /// <param name="dontChangeDirty">if set to <c>true</c>, don't change 'Options Dirty' state.</param>
        public override void LoadOptions(bool dontChangeDirty)
        {
            // Header must be set first. Setting it fires chkHeader_CheckedChanged, which sets all
            // three children to its value, and the three lines below then restore each child's own
            // value. If this line ran last, the children would all be overwritten.
            chkHeader.Checked = m_scriptHeader.UseHeader;
            edtAuthor.Text = m_scriptHeader.AuthorHeader;
            edtLegal.Text = m_scriptHeader.LegalHeader;
            chkDateTime.Checked = m_scriptHeader.UseDateTimeHeader;
            chkAuthor.Checked = m_scriptHeader.UseAuthorHeader;
            chkLegal.Checked = m_scriptHeader.UseLegalHeader;
        }

        /// <summary>
        /// Saves the options.
        /// </summary>
        public override void SaveOptions()
        {
            m_scriptHeader.AuthorHeader = edtAuthor.Text;
            m_scriptHeader.LegalHeader = edtLegal.Text;
			// UseHeader is computed from the children, not read from chkHeader, which may hold a
			// mixed value. For example, Author checked alone saves UseHeader as true.
			m_scriptHeader.UseHeader = chkAuthor.Checked || chkLegal.Checked || chkDateTime.Checked;
            m_scriptHeader.UseDateTimeHeader = chkDateTime.Checked;
            m_scriptHeader.UseAuthorHeader = chkAuthor.Checked;
            m_scriptHeader.UseLegalHeader = chkLegal.Checked;
        }

        /// <summary>
        /// Sets the default values to all options from this page.
        /// </summary>
        public override void SetDefault()
        {
            edtAuthor.Text = string.Empty;
            edtLegal.Text = string.Empty;
            // Clearing the master first also clears the children through chkHeader_CheckedChanged.
            // The explicit lines below make the result independent of whether that event fires.
            chkHeader.Checked = false;
            chkAuthor.Checked = false;
            chkLegal.Checked = false;
            chkDateTime.Checked = false;
        }

        #endregion //Base class overrides

        #region Methods

        /// <summary>
        /// Sets the header check state.
        /// </summary>
        private void SetHeaderCheckState()
        {
            // All three checked gives true, none checked gives false, and any mix sets the value
            // to null. Example: Author and Legal checked with Date and time unchecked gives null.
            if (chkAuthor.Checked && chkLegal.Checked && chkDateTime.Checked)
            {
                chkHeader.Checked = true;
            }
            else if (!chkAuthor.Checked && !chkLegal.Checked && !chkDateTime.Checked)
            {
                chkHeader.Checked = false;
            }
            else
                chkHeader.EditValue = null;
        }

        /// <summary>
        /// Validates the options returning true if valid and false if invalid.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if options selected is valid; <c>false</c> otherwise.
        /// </returns>
        public bool ValidateOptions()
        {
            // Checks run in order, Author before Legal, and stop at the first failure, so only one
            // message appears. Whitespace-only text counts as filled.
            if (chkAuthor.Checked && String.IsNullOrEmpty(edtAuthor.Text))
            {
                MetroMessage.Info(this, string.Format(ControlStrings.SpecifyOrUncheckOption, "Author"));
                return false;
            }
            if (chkLegal.Checked && String.IsNullOrEmpty(edtLegal.Text))
            {
                MetroMessage.Info(this, string.Format(ControlStrings.SpecifyOrUncheckOption, "Legal"));
                return false;
            }
            return true;
        }

        #endregion //Methods

        #region Event handling

        /// <summary>
        /// Handles the CheckedChanged event of the chkHeader control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void chkHeader_CheckedChanged(object sender, EventArgs e)
        {
            // A master that is not fully Checked, including a null value, clears all three
            // children. Each child assignment fires checkEdit_CheckedChanged, which recomputes the
            // master while this handler is detached.
            chkAuthor.Checked = chkDateTime.Checked = chkLegal.Checked = (chkHeader.CheckState == CheckState.Checked);
        }

        /// <summary>
        /// Handles the KeyUp event of the edtLegal control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void edtLegal_KeyUp(object sender, KeyEventArgs e)
        {
            // The match is ordinal and case-sensitive, so "(C)" is left unchanged. Every
            // occurrence is replaced after each key release.
            if (edtLegal.Text.Contains("(c)"))
            {
                edtLegal.Text = edtLegal.Text.Replace("(c)", "©");
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Without this detach, a mixed selection would set the master to null, and
            // chkHeader_CheckedChanged would then clear every child. Example: checking Author
            // alone would immediately uncheck it.
            chkHeader.CheckedChanged -= chkHeader_CheckedChanged;
            SetHeaderCheckState();
            chkHeader.CheckedChanged += chkHeader_CheckedChanged;
        }

        #endregion //Event handling

        protected override void Dispose(bool disposing)
        {
            // The designer components container is released only on explicit disposal, before the
            // base class disposes.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkLegal = new DevExpress.XtraEditors.CheckEdit();
            this.chkAuthor = new DevExpress.XtraEditors.CheckEdit();
            this.axInfoTipHeader = new axInfoTip();
            this.chkHeader = new DevExpress.XtraEditors.CheckEdit();
            this.axInfoTipDateTime = new axInfoTip();
            this.chkDateTime = new DevExpress.XtraEditors.CheckEdit();
            this.edtLegal = new DevExpress.XtraEditors.TextEdit();
            this.edtAuthor = new DevExpress.XtraEditors.TextEdit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkLegal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAuthor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDateTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLegal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAuthor.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkLegal);
            this.panel1.Controls.Add(this.chkAuthor);
            this.panel1.Controls.Add(this.axInfoTipHeader);
            this.panel1.Controls.Add(this.chkHeader);
            this.panel1.Controls.Add(this.axInfoTipDateTime);
            this.panel1.Controls.Add(this.chkDateTime);
            this.panel1.Controls.Add(this.edtLegal);
            this.panel1.Controls.Add(this.edtAuthor);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(441, 97);
            this.panel1.TabIndex = 0;
            // 
            // chkLegal
            // 
            this.chkLegal.Location = new System.Drawing.Point(21, 73);
            this.chkLegal.Name = "chkLegal";
            this.chkLegal.Properties.AutoWidth = true;
            this.chkLegal.Properties.Caption = "Legal:";
            this.chkLegal.Size = new System.Drawing.Size(51, 19);
            this.chkLegal.TabIndex = 4;
            this.chkLegal.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkAuthor
            // 
            this.chkAuthor.Location = new System.Drawing.Point(21, 24);
            this.chkAuthor.Name = "chkAuthor";
            this.chkAuthor.Properties.AutoWidth = true;
            this.chkAuthor.Properties.Caption = "Author:";
            this.chkAuthor.Size = new System.Drawing.Size(59, 19);
            this.chkAuthor.TabIndex = 1;
            this.chkAuthor.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // axInfoTipHeader
            // 
            this.axInfoTipHeader.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipHeader.Location = new System.Drawing.Point(63, 3);
            this.axInfoTipHeader.Name = "axInfoTipHeader";
            this.axInfoTipHeader.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipHeader.TabIndex = 21;
            this.axInfoTipHeader.TooltipText = null;
            this.axInfoTipHeader.TooltipTitle = null;
            // 
            // chkHeader
            // 
            this.chkHeader.Location = new System.Drawing.Point(1, 1);
            this.chkHeader.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.chkHeader.Name = "chkHeader";
            this.chkHeader.Properties.AutoWidth = true;
            this.chkHeader.Properties.Caption = "Header";
            this.chkHeader.Size = new System.Drawing.Size(57, 19);
            this.chkHeader.TabIndex = 0;
            this.chkHeader.CheckedChanged += new System.EventHandler(this.chkHeader_CheckedChanged);
            // 
            // axInfoTipDateTime
            // 
            this.axInfoTipDateTime.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipDateTime.Location = new System.Drawing.Point(115, 50);
            this.axInfoTipDateTime.Name = "axInfoTipDateTime";
            this.axInfoTipDateTime.Size = new System.Drawing.Size(16, 16);
            this.axInfoTipDateTime.TabIndex = 19;
            this.axInfoTipDateTime.TooltipText = null;
            this.axInfoTipDateTime.TooltipTitle = null;
            // 
            // chkDateTime
            // 
            this.chkDateTime.Location = new System.Drawing.Point(21, 48);
            this.chkDateTime.Name = "chkDateTime";
            this.chkDateTime.Properties.AutoWidth = true;
            this.chkDateTime.Properties.Caption = "Date and time";
            this.chkDateTime.Size = new System.Drawing.Size(89, 19);
            this.chkDateTime.TabIndex = 3;
            this.chkDateTime.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // edtLegal
            // 
            this.edtLegal.Location = new System.Drawing.Point(87, 73);
            this.edtLegal.Name = "edtLegal";
            this.edtLegal.Size = new System.Drawing.Size(333, 20);
            this.edtLegal.TabIndex = 5;
            this.edtLegal.KeyUp += new System.Windows.Forms.KeyEventHandler(this.edtLegal_KeyUp);
            // 
            // edtAuthor
            // 
            this.edtAuthor.Location = new System.Drawing.Point(87, 25);
            this.edtAuthor.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.edtAuthor.Name = "edtAuthor";
            this.edtAuthor.Size = new System.Drawing.Size(333, 20);
            this.edtAuthor.TabIndex = 2;
            // 
            // axScriptHeaderOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Name = "axScriptHeaderOption";
            this.Size = new System.Drawing.Size(441, 97);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkLegal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAuthor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDateTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLegal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAuthor.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion //Component Designer generated code
    }
}
