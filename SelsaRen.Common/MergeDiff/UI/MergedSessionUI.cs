using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff.UI.Commands;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// A script comparison session: compares two texts and shows them side by side in
    /// <see cref="TextDifferenceUI"/>, with commands to go from difference to difference.
    /// </summary>
    public class MergedSessionUI : UserControl
    {
        private readonly TextDifferencesUI m_textDifferenceUI;
        private readonly List<int> m_differenceLines = new List<int>();

        /// <summary>
        /// Creates the session and its panes.
        /// </summary>
        public MergedSessionUI()
        {
            m_textDifferenceUI = new TextDifferencesUI { Dock = DockStyle.Fill };
            Controls.Add(m_textDifferenceUI);
            FindNextDiffCommand = new DiffCommand(() => GoToDifference(true));
            FindPrevDiffCommand = new DiffCommand(() => GoToDifference(false));
            Encoding = Encoding.UTF8;
            MergeScriptFilename = string.Empty;
        }

        /// <summary>The two panes.</summary>
        [Browsable(false)]
        public TextDifferencesUI TextDifferenceUI
        {
            get { return m_textDifferenceUI; }
        }

        /// <summary>The texts and matched lines of the last comparison.</summary>
        [Browsable(false)]
        public IDifferenceInputOutput DifferenceInputOutput { get; set; }

        /// <summary>The reader that matched the lines of the last comparison.</summary>
        [Browsable(false)]
        public IDifferenceReader DifferenceReader { get; set; }

        /// <summary>The encoding of the scripts.</summary>
        [Browsable(false)]
        public Encoding Encoding { get; set; }

        /// <summary>The file of the merged script, if any.</summary>
        public string MergeScriptFilename { get; set; }

        /// <summary>True when the panel of the merged script is sized with the panes.</summary>
        public bool SetMergePanelSize { get; set; }

        /// <summary>True when the last comparison found no differing line.</summary>
        [Browsable(false)]
        public bool NoDifferences
        {
            get { return m_differenceLines.Count == 0; }
        }

        /// <summary>Goes to the next difference after the caret.</summary>
        [Browsable(false)]
        public DiffCommand FindNextDiffCommand { get; private set; }

        /// <summary>Goes to the difference before the caret.</summary>
        [Browsable(false)]
        public DiffCommand FindPrevDiffCommand { get; private set; }

        /// <summary>
        /// Compares two texts line by line (with <paramref name="ignoreSpaces"/>, leading, trailing and
        /// repeated white space is not a difference) and shows them.
        /// </summary>
        public void CompareStrings(string left, string right, bool ignoreCase, bool ignoreSpaces)
        {
            IDifferenceInputOutput io = new DifferenceInputOutput(left, right, false);
            using (IDifferenceReader reader = new StringDifferenceReaderNew(io))
            {
                if (ignoreSpaces)
                {
                    bool spacesHandled;
                    reader.SpaceHandler = new TrimAndRemoveSpacesHandler(io, out spacesHandled);
                }
                reader.Match(ignoreCase);
                DifferenceReader = reader;
            }
            DifferenceInputOutput = io;

            // The first line of each run of differing lines is where the commands stop.
            m_differenceLines.Clear();
            bool inRun = false;
            for (int i = 0; i < io.LeftLineList.Count; i++)
            {
                bool differs = IsDifferent(io.LeftLineList[i]) || IsDifferent(io.RightLineList[i]);
                if (differs && !inRun)
                {
                    m_differenceLines.Add(i);
                }
                inRun = differs;
            }
            m_textDifferenceUI.ShowLines(io.LeftLineList, io.RightLineList);
            if (m_differenceLines.Count > 0)
            {
                m_textDifferenceUI.GoToLine(m_differenceLines[0]);
            }
        }

        private static bool IsDifferent(ILineWrapper line)
        {
            return line.IsNullLine || line.Differences.Count > 0;
        }

        private void GoToDifference(bool forward)
        {
            int current = m_textDifferenceUI.CurrentLine;
            int target = -1;
            foreach (int line in m_differenceLines)
            {
                if (forward && line > current)
                {
                    target = line;
                    break;
                }
                if (!forward && line < current)
                {
                    target = line;
                }
            }
            if (target >= 0)
            {
                m_textDifferenceUI.GoToLine(target);
            }
        }
    }
}
