/*
 * Compares two script files side by side in a standalone window. Program.Main copies up to six
 * positional arguments into MainForm's static properties: source path, destination path, two
 * display names, the highlight language and the ignore-spaces flag. It then applies the GUI theme
 * and runs MainForm. The constructor reads those statics, so they must be set before the form is
 * created; it loads each file that exists and sets the pane captions. When the form is first
 * shown, both texts go to the MergeDiffTool control for comparison and syntax highlighting.
 */
using SelsaRen.Common.MergeDiff.UI.Classes;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Shared.UI;
using SelsaRen.Diff.Shared.UI.Controls.MainGrid;
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SelsaRen.Diff.ScriptDifferencesViewer
{
    /// <summary>
    /// Class MainForm.
    /// </summary>
    public class MainForm : XtraForm
    {
        #region Fields

        /// <summary>
        /// The m_soource script
        /// </summary>
        private String m_sourceScript = String.Empty;
        /// <summary>
        /// The m_destination script
        /// </summary>
        private String m_destinationScript = String.Empty;
        /// <summary>
        /// m_soource script header
        /// </summary>
        private String m_sourceScriptHeader = String.Empty;
        /// <summary>
        /// m_destination script header
        /// </summary>
        private String m_destinationScriptHeader = String.Empty;

        /// <summary>
        /// Shared by all instances and set only through SyntaxLanguage; until then it holds the
        /// enum's default value.
        /// </summary>
        private static SyntaxHighlightLanguage m_syntaxHighlightLanguage;

        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the MainForm class.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because mergeDiffTool is created there and its
            // MergedSessionUI1 is handed to Elements.
            Elements.Initialize(mergeDiffTool.MergedSessionUI1);

            // A missing argument leaves the path null; an empty string makes File.Exists return
            // false, so that script simply stays empty.
            if (SourceScriptFileName == null) SourceScriptFileName = string.Empty;
            if (DestinationScriptFileName == null) DestinationScriptFileName = string.Empty;

            try
            {
                m_sourceScriptHeader = File.Exists(SourceScriptFileName) ? Path.GetFileName(SourceScriptFileName) : String.Empty;
                // Any read failure is swallowed by the catch below, leaving the script empty
                // rather than stopping the form from opening.
                if (File.Exists(SourceScriptFileName)) m_sourceScript = File.ReadAllText(SourceScriptFileName);
            }
            catch (Exception) { }

            // The caption comes from the object name argument, or "Source" when fewer than three
            // arguments were given.
            m_sourceScriptHeader = SourceObjectName != null ? SourceObjectName : "Source";

            try
            {
                m_destinationScriptHeader = File.Exists(DestinationScriptFileName) ? Path.GetFileName(DestinationScriptFileName) : String.Empty;
                if (File.Exists(DestinationScriptFileName)) m_destinationScript = File.ReadAllText(DestinationScriptFileName);
            }
            catch (Exception) { }

            m_destinationScriptHeader = DestinationObjectName != null ? DestinationObjectName : "Destination";

            // Pushes both captions into the diff control once the two headers are final.
            UpdateCaption();
        }
        #endregion //Constructor


        #region Methods

        /// <summary>
        /// Sends both header strings to the control, which shows them as the pane captions.
        /// </summary>
        private void UpdateCaption()
        {
            this.mergeDiffTool.SetCaption(m_sourceScriptHeader, m_destinationScriptHeader);
        }

        /// <summary>
        /// Handles the Shown event of the MainForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Happens, for example, when the program starts with no arguments or both files are
            // missing or empty; nothing is compared and no message is shown.
            if (AreBothScriptsEmpty)
                return;

            // CompareScripts returns false when it finds no difference, which is reported to the
            // user; the texts still stay loaded in the control.
            if (!mergeDiffTool.CompareScripts(m_sourceScript, m_destinationScript, IgnoreSpaces))
                MetroMessage.Info(this, "Files are identical");

            // Runs after the comparison, so the highlighting applies to the text the control has
            // just loaded.
            mergeDiffTool.HighlightText(m_syntaxHighlightLanguage);
        }

        /// <summary>
        /// Raises the Closing event.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

        }
        #endregion //Methods

        #region Properties

        internal static string SourceScriptFileName { get; set; }
        internal static string DestinationScriptFileName { get; set; }

        internal static string SourceObjectName { get; set; }
        internal static string DestinationObjectName { get; set; }

        internal static bool IgnoreSpaces { get; set; }

        /// <summary>
        /// Returns the enum member's name, for example "MsSqlServer" after the setter was given
        /// "MsSql".
        /// </summary>
        internal static string SyntaxLanguage
        {
            get
            {
                return MainForm.m_syntaxHighlightLanguage.ToString();
            } 
            set
            {
                // "MySql" and "MsSql" are matched exactly; any other value is taken as the name of
                // the enum value (the program passes SyntaxHighlightLanguage's name), and an unknown
                // name leaves the language unchanged.
                SyntaxHighlightLanguage language;
                switch (value)
                {
                    case "MySql":
                        m_syntaxHighlightLanguage = SyntaxHighlightLanguage.MySql;
                        break;
                    case "MsSql":
                        m_syntaxHighlightLanguage = SyntaxHighlightLanguage.MsSqlServer;
                        break;
                    default:
                        // Both the switch and this TryParse overload are case-sensitive, so
                        // "mysql" matches neither special case. TryParse also accepts a numeric
                        // string, even one that is not a defined member.
                        if (Enum.TryParse(value, out language))
                            m_syntaxHighlightLanguage = language;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [are both scripts empty].
        /// </summary>
        /// <value>
        ///   true if [are both scripts empty]; otherwise, false.
        /// </value>
        private bool AreBothScriptsEmpty
        {
            // Null and empty count the same, so a file that exists but has no text is treated like
            // a missing one.
            get { return String.IsNullOrEmpty(m_sourceScript) && String.IsNullOrEmpty(m_destinationScript); }
        }
        #endregion //Properties

        /// <summary>
        /// Replaces the skin's border painter with one that reserves no room for the title-bar
        /// icon.
        /// </summary>
        protected override DevExpress.Skins.XtraForm.FormPainter CreateFormBorderPainter()
        {
            return new FormPainterEx(this, base.LookAndFeel);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the window from any focused control; returning true keeps the key from
            // being processed further.
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region Auto-generated

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(
                typeof(MainForm));

            this.mergeDiffTool = new SelsaRen.Diff.Shared.UI.Controls.MainGrid.MergeDiffTool();
            this.SuspendLayout();

            // 
            // mergeDiffTool
            // 
            this.mergeDiffTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mergeDiffTool.Location = new System.Drawing.Point(3, 3);
            this.mergeDiffTool.Name = "mergeDiffTool";
            this.mergeDiffTool.OptionsFilePath = null;
            this.mergeDiffTool.Size = new System.Drawing.Size(894, 594);
            this.mergeDiffTool.TabIndex = 3;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.mergeDiffTool);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(799, 639);
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Script difference view";
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.ResumeLayout(false);

        }
        private IContainer components;
        private SelsaRen.Diff.Shared.UI.Controls.MainGrid.MergeDiffTool mergeDiffTool;



        #endregion
    }

    internal class FormPainterEx : DevExpress.Skins.XtraForm.FormPainter
    {
        public FormPainterEx(XtraForm form, DevExpress.Skins.ISkinProvider provider) : base(form, provider)
        {

        }

        /// <summary>
        /// An empty size makes the painter lay out the caption as if the form had no icon.
        /// </summary>
        protected override Size GetIconSize()
        {
            return Size.Empty;
        }
    }

    internal static class Program
    {

        [STAThread]
        private static void Main(string[] args)
        {
            // Position in args decides meaning: 0 source path, 1 destination path, 2 source name,
            // 3 destination name, 4 language, 5 ignore-spaces.
            int i = 0;
            foreach (var item in args)
            {
                if (i == 0)
                {
                    // Source
                    MainForm.SourceScriptFileName = item;
                }
                else if (i == 1)
                {
                    // Destination
                    MainForm.DestinationScriptFileName = item;
                }
                else if (i == 2)
                {
                    // Source name
                    MainForm.SourceObjectName = item;
                }
                else if (i == 3)
                {
                    // Destination name
                    MainForm.DestinationObjectName = item;
                }
                else if (i == 4)
                {
                    // Language
                    MainForm.SyntaxLanguage = item;
                }
                else if (i == 5)
                {
                    bool tempBool;
                    // Boolean.TryParse ignores case, so "TRUE" sets the flag, while "yes" or "1"
                    // fails and clears it.
                    if (Boolean.TryParse(item, out tempBool))
                    {
                        MainForm.IgnoreSpaces = tempBool;
                    }
                    else
                    {
                        MainForm.IgnoreSpaces = false;
                    }
                }
                else
                {
                    // Arguments after the sixth are ignored.
                    break;
                }

                i++;
            }

            // Theme setup failures are only logged, and the form is still shown with whatever look
            // is in effect.
            try
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

                // With no saved theme, the default is stored in the options first, so ApplyThemes
                // always gets a named theme.
                if (string.IsNullOrEmpty(SelsaRen.Diff.Shared.UI.Options.GuiOptions.Instance.Theme))
                {
                    SelsaRen.Diff.Shared.UI.Options.GuiOptions.Instance.Theme = Theming.GetDefaultTheme();
                }
                SelsaRen.Common.UI.Theming.ApplyThemes(SelsaRen.Diff.Shared.UI.Options.GuiOptions.Instance);
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Info(string.Format("{0} {1}", ex.Message, ex.StackTrace));
            }
            // Blocks on the message loop until the form closes; by now all statics read by the
            // constructor have been set.
            System.Windows.Forms.Application.Run(new MainForm());
        }
    }
}
