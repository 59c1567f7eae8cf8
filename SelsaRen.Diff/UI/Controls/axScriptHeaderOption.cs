using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Properties;


namespace SelsaRen.Diff.UI.Controls
{
    /// <summary>
    /// A user control that provides a UI for populating/storing script header data
    /// </summary>
    internal partial class axScriptHeaderOption : axOption
    {
        #region Fields

        private ScriptHeader m_scriptHeader;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the script header
        /// </summary>
        public ScriptHeader ScriptHeader
        {
            get { return m_scriptHeader; }
            set { m_scriptHeader = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is SSIS report options
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is SSIS report options; otherwise, <c>false</c>.
        /// </value>
        public bool IsSSISReportOptions { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public axScriptHeaderOption()
        {
            InitializeComponent();
            chkLegal.Text = ControlStrings.Legal;
            chkAuthor.Text = ControlStrings.Author;
            IsSSISReportOptions = false;
            edtAuthor.Properties.NullValuePromptShowForEmptyValue = true;
            edtLegal.Properties.NullValuePromptShowForEmptyValue = true;               
            edtAuthor.Properties.NullValuePrompt = GuiStrings.InsertAuthorName;
            edtLegal.Properties.NullValuePrompt = GuiStrings.InsertLegalName;            
        }

        /// <summary>
        /// Constructor - takes as input a script header
        /// </summary>
        /// <param name="scriptHeader">Script header</param>
        public axScriptHeaderOption(ScriptHeader scriptHeader) : this()
        {               
            // Runs after the parameterless constructor, so the control setup in that constructor
            // is already done here.
            m_scriptHeader = scriptHeader;            
        }

        #endregion

        #region Methods

        /// <summary>
        /// The OnLoad method, creates hints for the controls
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            axInfoTipDateTime.CreateSuperTip(ControlStrings.DateAndTimeHeader, ControlStrings.DateAndTimeHeaderDesc);
            axInfoTipHeader.CreateSuperTip(ControlStrings.Header, ControlStrings.ScriptHeaderDesc);
        }

        /// <summary>
        /// Populate the user control fields with data
        /// </summary>
        /// <param name="dontChangeDirty">Don't change dirty flag</param>
        public override void LoadOptions(bool dontChangeDirty)
        {            
            // The parent box is set first. Its handler then sets all children from it, and the
            // stored Use*Header values that follow overwrite that. Calls m_scriptHeader with no
            // null check, so a header must have been given before this runs.
            chkHeader.Checked = m_scriptHeader.UseHeader;
            edtAuthor.Text = m_scriptHeader.AuthorHeader;
            edtLegal.Text = m_scriptHeader.LegalHeader;
            chkDateTime.Checked = m_scriptHeader.UseDateTimeHeader;
            chkAuthor.Checked = m_scriptHeader.UseAuthorHeader;
            chkLegal.Checked = m_scriptHeader.UseLegalHeader;                                   
        }

        /// <summary>
        /// Populate the script header with the form entered data
        /// </summary>
        public override void SaveOptions()
        {
            // Copies every field back, including text whose box is unticked, so that text survives
            // the next load.
            m_scriptHeader.AuthorHeader = edtAuthor.Text;
            m_scriptHeader.LegalHeader = edtLegal.Text;
            m_scriptHeader.UseHeader = chkHeader.Checked;
            m_scriptHeader.UseDateTimeHeader = chkDateTime.Checked;
            m_scriptHeader.UseAuthorHeader = chkAuthor.Checked;
            m_scriptHeader.UseLegalHeader = chkLegal.Checked;            
        }

        /// <summary>
        /// Load default values for this option
        /// </summary>
        public override void SetDefault()
        {
            // Text is cleared before the boxes. Clearing chkHeader also unticks every child
            // through its handler.
            edtAuthor.Text = string.Empty;
            edtLegal.Text = string.Empty;
            chkHeader.Checked = false;
            chkAuthor.Checked = false;
            chkLegal.Checked = false;
            chkDateTime.Checked = false;
        }
        

        /// <summary>
        /// Check the parent option if all check options are checked
        /// </summary>
        private void CheckIfAllChecked()
        {
            if (chkAuthor.Checked && chkLegal.Checked && chkDateTime.Checked)
            {
                chkHeader.Checked = true;
            }
            else if (!chkAuthor.Checked && !chkLegal.Checked && !chkDateTime.Checked)
            {
                chkHeader.Checked = false;
            }
            else
            {
                // Setting EditValue to null shows the indeterminate (partial) state. For example,
                // Author ticked but Legal and Date unticked gives neither all nor none.
                chkHeader.EditValue = null;
            }
        }

        /// <summary>
        /// Validates a script header options values on a form
        /// </summary>
        /// <returns></returns>
        internal bool ValidateOptions()
        {
            // A ticked field with empty text is rejected. Text made only of spaces passes, because
            // only null or empty is tested. Author is checked before Legal, so only the first
            // failure is reported.
            if (chkAuthor.Checked && string.IsNullOrEmpty(edtAuthor.Text))
            {
                MetroMessage.Info(this, string.Format(ControlStrings.SpecifyOrUncheckOption, "Author"));
                return false;
            }

            if (chkLegal.Checked && string.IsNullOrEmpty(edtLegal.Text))            
            {
                MetroMessage.Info(this, string.Format(ControlStrings.SpecifyOrUncheckOption, "Legal"));
                return false;
            }

            return true;
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Checks or unchecks all child options
        /// </summary>
        private void chkHeader_CheckedChanged(object sender, EventArgs e)
        {
            // Sets all three child boxes together; each assignment fires checkEdit_CheckedChanged,
            // which unhooks this handler while it recomputes the parent. An indeterminate parent
            // (EditValue null) is not Checked, so reaching this handler in that state clears every
            // child.
            chkAuthor.Checked = chkDateTime.Checked = chkLegal.Checked = chkHeader.CheckState == CheckState.Checked;
        }

        private void edtLegal_KeyUp(object sender, KeyEventArgs e)
        {
            // Runs after each key release, so typing "(c)" becomes "©" as soon as the closing
            // bracket is entered. The match is case-sensitive, so "(C)" is left as typed.
            if (edtLegal.Text.Contains("(c)"))           
                edtLegal.Text = edtLegal.Text.Replace("(c)", "©");           
        }

        private void checkEdit_CheckedChanged(object sender, EventArgs e)
        { 
            // Unhooking keeps CheckIfAllChecked from re-entering chkHeader_CheckedChanged, which
            // would push the parent's new state back onto all children and wipe out a partial
            // selection. The handler must be re-added afterwards, or the parent box stops driving
            // the children.
            chkHeader.CheckedChanged -= chkHeader_CheckedChanged; 

            CheckIfAllChecked();

            chkHeader.CheckedChanged += chkHeader_CheckedChanged; 
        }


        #endregion
    }
}
