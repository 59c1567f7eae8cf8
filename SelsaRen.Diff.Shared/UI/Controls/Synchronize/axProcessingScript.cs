using System;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
    /// <summary>
    /// Edits one processing script (run before or after the synchronization script): none, a
    /// script written here, or a script file.
    /// </summary>
    internal class axProcessingScript : AxDiffUserControl
    {
        #region Fields
        /// <summary>
        /// The group's caption is set by IsPreProcessing, so the same control serves the script run
        /// before and the one run after.
        /// </summary>
        private readonly GroupBox m_group = new GroupBox();
        private readonly RadioButton m_none = new RadioButton();
        private readonly RadioButton m_internal = new RadioButton();
        private readonly RadioButton m_external = new RadioButton();
        private readonly TextBox m_script = new TextBox();
        private readonly TextBox m_file = new TextBox();
        private readonly Button m_browse = new Button();
        private bool m_isPreProcessing;
        #endregion

        #region Constructor
        public axProcessingScript()
        {
            m_none.Text = "None";
            m_internal.Text = "Script";
            m_external.Text = "Script file";
            foreach (RadioButton choice in new[] { m_none, m_internal, m_external })
            {
                choice.AutoSize = true;
                // Switching choices raises CheckedChanged on both the button turned off and the
                // one turned on, so this runs twice per switch.
                choice.CheckedChanged += (sender, e) => { CheckInterface(); RaiseOptionsChanged(); };
            }
            m_script.Multiline = true;
            m_script.ScrollBars = ScrollBars.Both;
            m_script.Dock = DockStyle.Fill;
            m_browse.Text = "...";
            m_browse.Width = 30;
            m_browse.Dock = DockStyle.Right;
            m_browse.Click += Browse_Click;
            m_file.Dock = DockStyle.Fill;

            // Docking is applied from the last added control backwards, so the script box goes in
            // first to fill what the choices row and file row leave.
            FlowLayoutPanel choices = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 28 };
            choices.Controls.AddRange(new Control[] { m_none, m_internal, m_external });
            Panel fileRow = new Panel { Dock = DockStyle.Top, Height = m_file.PreferredHeight + 2 };
            fileRow.Controls.Add(m_file);
            fileRow.Controls.Add(m_browse);
            m_group.Dock = DockStyle.Fill;
            m_group.Controls.Add(m_script);
            m_group.Controls.Add(fileRow);
            m_group.Controls.Add(choices);
            Controls.Add(m_group);
            // The field starts false, so without this the caption stays empty until a caller sets
            // it.
            IsPreProcessing = true;
            // No choice is checked yet, so this starts with the script box, file box and browse
            // button disabled.
            CheckInterface();
        }
        #endregion

        #region Properties
        /// <summary>
        /// True for the script run before synchronization, false for the one run after it.
        /// </summary>
        public bool IsPreProcessing
        {
            get { return m_isPreProcessing; }
            set
            {
                m_isPreProcessing = value;
                m_group.Text = value ? "Pre-processing script" : "Post-processing script";
            }
        }

        /// <summary>
        /// The options the control edits.
        /// </summary>
        public ProcessingScript ProcessingScriptOptions { get; set; }

        private ProcessingType SelectedType
        {
            get
            {
                // With no choice checked, as before LoadOptions or after loading an unknown type,
                // this reads as None.
                return m_internal.Checked ? ProcessingType.Internal : (m_external.Checked ? ProcessingType.External : ProcessingType.None);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows the options.
        /// </summary>
        public void LoadOptions()
        {
            if (ProcessingScriptOptions == null)
            {
                return;
            }
            // Showing the stored values must not report them as a change.
            m_allowRaiseOptionsChanged = false;
            m_none.Checked = ProcessingScriptOptions.ProcessingScriptType == ProcessingType.None;
            m_internal.Checked = ProcessingScriptOptions.ProcessingScriptType == ProcessingType.Internal;
            m_external.Checked = ProcessingScriptOptions.ProcessingScriptType == ProcessingType.External;
            m_script.Text = ProcessingScriptOptions.Script;
            m_file.Text = ProcessingScriptOptions.ProcessingFile;
            m_allowRaiseOptionsChanged = true;
            // If the loaded type equals the checked one, no CheckedChanged fires, so the enabled
            // state is set here.
            CheckInterface();
        }

        /// <summary>
        /// Writes the shown values into the options.
        /// </summary>
        public void SaveOptions()
        {
            if (ProcessingScriptOptions == null)
            {
                return;
            }
            // The script text and file path are saved even when not selected, so switching back
            // later finds them again.
            ProcessingScriptOptions.ProcessingScriptType = SelectedType;
            ProcessingScriptOptions.Script = m_script.Text;
            ProcessingScriptOptions.ProcessingFile = m_file.Text;
        }

        /// <summary>
        /// Shows no script.
        /// </summary>
        public void SetDefault()
        {
            // Unlike LoadOptions, this raises OptionsChanged when the checked choice changes.
            m_none.Checked = true;
            m_script.Text = m_file.Text = string.Empty;
        }

        /// <summary>
        /// A script file must be given and exist; the other choices are always correct.
        /// </summary>
        public bool CheckCorrectness()
        {
            if (SelectedType != ProcessingType.External)
            {
                return true;
            }
            // Only the first failing check is shown; a blank path stops before the file lookup.
            if (string.IsNullOrWhiteSpace(m_file.Text))
            {
                MetroMessage.Info(this, GuiStrings.FilePathShouldBeSpecified);
                return false;
            }
            if (!File.Exists(m_file.Text))
            {
                MetroMessage.Info(this, string.Format(GuiStrings.FileNotFound, m_file.Text));
                return false;
            }
            return true;
        }

        private void CheckInterface()
        {
            m_script.Enabled = m_internal.Checked;
            m_file.Enabled = m_browse.Enabled = m_external.Checked;
        }

        private void Browse_Click(object sender, EventArgs e)
        {
            string fileName = FileFactory.GetFileName(FileType.SQL);
            // A null or empty result keeps the current path.
            if (!string.IsNullOrEmpty(fileName))
            {
                m_file.Text = fileName;
            }
        }
        #endregion
    }
}
