/*
 * Hosts a text-comparison view under a caption row that holds previous/next-difference buttons and
 * a label for each side. The constructor hooks the viewer's width-change event so the caption
 * columns follow the left and right panes, and it sets the button icons. CompareScripts keeps the
 * two texts and makes sure the shared Elements registry points at this control's MergedSessionUI.
 * It then runs the comparison and reports whether any difference was found. On load both sides get
 * SQL highlighting through the static SyntaxHighlighter, which is shared beyond this instance.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.MergeDiff.UI.Classes;
using SelsaRen.Common.MergeDiff.Configuration;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff;
using Microsoft.Win32;
using SelsaRen.Common.MergeDiff.UI.Commands;

namespace SelsaRen.Diff.Shared.UI.Controls.MainGrid
{
    /// <summary>
    /// MergeDiff control
    /// </summary>
    public partial class MergeDiffTool : UserControl
    {
        public delegate void KDiffProDefaultPartHandler(string kDiffSettings);

        private const string DefaultKDiffPathName = @"C:\Program Files\KDiff3\kdiff3.exe";

        public delegate void BeyondCompareDefaultPartHandler(string beyCompSettings);

        private const string DefaultBeyCompVer4PathName = @"C:\Program Files (x86)\Beyond Compare 4\BComp.exe";

        private const string DefaultBeyCompVer3PathName = @"C:\Program Files (x86)\Beyond Compare 3\BComp.exe";

        private const string DefaultBeyCompVer2PathName = @"C:\Program Files (x86)\Beyond Compare 2\BComp.exe";

        public delegate void ExamDiffProDefaultPartHandler(string examDiffSettings);

        private const string DefaultExamDiffPathName = @"C:\Program Files\ExamDiff Pro\ExamDiff.exe";

        /// <summary>
        /// Hold the last two texts given to CompareScripts, which passes them to CompareStrings as
        /// strings, not as file paths.
        /// </summary>
        private string m_firstFile;
        private string m_secondFile;

        /// <summary>
        /// Gets or sets the options file path.
        /// </summary>
        /// <value>
        /// The options file path.
        /// </value>
        public string OptionsFilePath { get; set; }

        public MergeDiffTool()
        {
            InitializeComponent();

            // When DesignMode reports true, the constructor returns before any event wiring or
            // image setup.
            if (DesignMode)
            {
                return;
            }

            // Keeps the caption labels lined up over the panes whenever the right pane is resized.
            MergedSessionUI1.TextDifferenceUI.RightWindowSizeChanged += new SelsaRen.Common.MergeDiff.UI.TextDifferencesUI.RightWindowSizeChangedHandler(this.TextDifferences1RightWindowSizeChanged);
            btnNextDiff.Image = ImageHelper.Instance[ImageHelper.Png16.DOWN];
            btnPrevDiff.Image = ImageHelper.Instance[ImageHelper.Png16.UP];
            RemoveBordersFromNextPrev();
        }

        private void TextDifferences1RightWindowSizeChanged(object sender, EventArgs e)
        {
            // Columns 2 and 3 hold lblDB and lblSC, beside two fixed 20px button columns. Their
            // styles are percent-typed, so the pixel widths act as relative weights: 300 and 300
            // split the free space evenly.
            this.tlpCaptions.ColumnStyles[2].Width = this.MergedSessionUI1.TextDifferenceUI.LeftWindowWidth;
            this.tlpCaptions.ColumnStyles[3].Width = this.MergedSessionUI1.TextDifferenceUI.RightWindowWidth;
        }

        /// <summary>
        /// Gets or sets the merged session UI1.
        /// </summary>
        /// <value>
        /// The merged session UI1.
        /// </value>
        public MergedSessionUI MergedSessionUI1
        {
            get { return mergedSessionUI1; }
            set { mergedSessionUI1 = value; }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Load"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises Load, so MergeDiffToolLoad sets the tooltips before the steps
            // below run.
            base.OnLoad(e);
            if (DesignMode)
            {
                return;
            }
            RemoveBordersFromNextPrev();
            // SQL is the default; HighlightText is virtual, so a subclass can choose another
            // language.
            HighlightText(SyntaxHighlightLanguage.Sql);
        }

        public virtual void HighlightText(SyntaxHighlightLanguage language)
        {
            // These are static settings, not per-instance ones, so they apply to every viewer that
            // SyntaxHighlightAllTextViewers re-highlights.
            SyntaxHighlighter.LeftLanguage = language;
            SyntaxHighlighter.RightLanguage = language;
            SyntaxHighlighter.SyntaxHighlightAllTextViewers();
        }

        /// <summary>
        /// Prepares the logger.
        /// </summary>
        private void InitLogger()
        {
            SelsaRen.Common.MergeDiff.Configuration.Configuration.INSTANCE.initLogging();
        }

        /// <summary>
        /// Compares the scripts.
        /// </summary>
        /// <param name="local">The local.</param>
        /// <param name="remote">The remote.</param>
        /// <param name="ignoreSpaces"></param>
        /// <returns></returns>
        public bool CompareScripts(string local, string remote, bool ignoreSpaces)
        {
            m_firstFile = local;
            m_secondFile = remote;

            // Elements keeps a single MergedSessionUI. It is re-initialised only when a different
            // control was registered last, so alternating calls between two tools re-point it each
            // time.
            if (Elements.MergedSessionUI != MergedSessionUI1)
            {
                Elements.Initialize(MergedSessionUI1);
            }

            MergedSessionUI1.CompareStrings(m_firstFile, m_secondFile, false, ignoreSpaces);

            // Returns true when differences exist; for two identical texts NoDifferences is true,
            // so the method returns false.
            return !MergedSessionUI1.NoDifferences;
        }

        /// <summary>
        /// Removes the borders from next prev.
        /// </summary>
        public void RemoveBordersFromNextPrev()
        {
            // Flat style with a zero border size strips the button frame. This runs from the
            // constructor, OnLoad and the Load handler.
            btnPrevDiff.FlatStyle = FlatStyle.Flat;
            btnNextDiff.FlatStyle = FlatStyle.Flat;
            btnNextDiff.FlatAppearance.BorderSize = 0;
            btnPrevDiff.FlatAppearance.BorderSize = 0;
            btnNextDiff.FlatAppearance.BorderColor = Color.White;
            btnPrevDiff.FlatAppearance.BorderColor = Color.White;
        }

        /// <summary>
        /// Sets the caption for both sides
        /// </summary>
        /// <param name="database"></param>
        /// <param name="sourceControl"></param>
        public void SetCaption(string database, string sourceControl)
        {
            lblDB.Text = database;
            lblSC.Text = sourceControl;
        }

        /// <summary>
        /// Checks and deletes each path on its own; a missing file is skipped, but a failing
        /// File.Delete throws and leaves the later paths untouched.
        /// </summary>
        private void DeleteScriptsIfExist(string dbScript, string scScript, string reScript)
        {
            if (File.Exists(dbScript))
            {
                File.Delete(dbScript);
            }

            if (File.Exists(scScript))
            {
                File.Delete(scScript);
            }

            if (File.Exists(reScript))
            {
                File.Delete(reScript);
            }
        }

        // creates a new file and writes all text to it
        private void CreateTempFile(string file, string content)
        {
            // File.Create overwrites any existing file. GetBytes returns only the encoded
            // characters, without the byte-order mark that the true flag enables for GetPreamble.
            using (FileStream fs = File.Create(file))
            {
                byte[] text = new UTF8Encoding(true).GetBytes(content);
                fs.Write(text, 0, text.Length);
            }
        }

        /// <summary>
        /// Handles the Load event of the MergeDiffTool control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void MergeDiffToolLoad(object sender, EventArgs e)
        {
            RemoveBordersFromNextPrev();
            toolTipNext.SetToolTip(btnNextDiff, "Next difference");
            toolTipPrev.SetToolTip(btnPrevDiff, "Previous difference");
        }

        private void BtnPrevDiffClick(object sender, EventArgs e)
        {
            // Focus moves to the left viewer first, so the command runs with that pane focused
            // rather than the button.
            this.MergedSessionUI1.TextDifferenceUI.LeftTextViewer.Focus();
            this.MergedSessionUI1.FindPrevDiffCommand.Execute();
        }

        private void BtnNextDiffClick(object sender, EventArgs e)
        {
            this.MergedSessionUI1.TextDifferenceUI.LeftTextViewer.Focus();
            // Same order as the previous-difference handler, moving forward.
            this.MergedSessionUI1.FindNextDiffCommand.Execute();
        }
    }
}
