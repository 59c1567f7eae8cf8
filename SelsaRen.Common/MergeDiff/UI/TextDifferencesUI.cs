using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.DifferenceReader;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// The two panes of a script comparison: the left and right texts side by side, line against line,
    /// with the changed lines and characters marked.
    /// </summary>
    public class TextDifferencesUI : UserControl
    {
        /// <summary>Handles a change of the right pane's size.</summary>
        public delegate void RightWindowSizeChangedHandler(object sender, EventArgs e);

        /// <summary>The background of a line that differs.</summary>
        public static readonly Color ChangedLineColor = Color.FromArgb(255, 255, 220, 220);

        /// <summary>The background of the characters that differ.</summary>
        public static readonly Color ChangedTextColor = Color.FromArgb(255, 255, 160, 160);

        /// <summary>The background of a null line (opposite a line only the other side has).</summary>
        public static readonly Color NullLineColor = Color.FromArgb(255, 235, 235, 235);

        private readonly SplitContainer m_split;
        private readonly RichTextBox m_left;
        private readonly RichTextBox m_right;
        private readonly Dictionary<RichTextBox, Color[]> m_marks = new Dictionary<RichTextBox, Color[]>();
        private bool m_scrolling;

        /// <summary>
        /// Creates the two panes.
        /// </summary>
        public TextDifferencesUI()
        {
            m_left = CreateViewer();
            m_right = CreateViewer();
            m_split = new SplitContainer { Dock = DockStyle.Fill };
            m_split.Panel1.Controls.Add(m_left);
            m_split.Panel1.Controls.Add(CreateGutter(m_left));
            m_split.Panel2.Controls.Add(m_right);
            m_split.Panel2.Controls.Add(CreateGutter(m_right));
            m_split.SplitterDistance = Math.Max(m_split.Panel1MinSize, m_split.Width / 2);
            m_right.SizeChanged += (s, e) => RightWindowSizeChanged?.Invoke(this, EventArgs.Empty);
            m_left.VScroll += (s, e) => SyncScroll(m_left, m_right);
            m_right.VScroll += (s, e) => SyncScroll(m_right, m_left);
            Controls.Add(m_split);
        }

        /// <summary>Raised when the right pane changes its size.</summary>
        public event RightWindowSizeChangedHandler RightWindowSizeChanged;

        /// <summary>The left (source) pane.</summary>
        public RichTextBox LeftTextViewer
        {
            get { return m_left; }
        }

        /// <summary>The right (destination) pane.</summary>
        public RichTextBox RightTextViewer
        {
            get { return m_right; }
        }

        /// <summary>The width of the left pane.</summary>
        public int LeftWindowWidth
        {
            get { return m_left.Width; }
        }

        /// <summary>The width of the right pane.</summary>
        public int RightWindowWidth
        {
            get { return m_right.Width; }
        }

        /// <summary>
        /// Shows the matched lines of a comparison: each pane gets its side's lines (a null line as an
        /// empty line), and the lines and characters that differ are marked.
        /// </summary>
        public void ShowLines(IList<ILineWrapper> left, IList<ILineWrapper> right)
        {
            Fill(m_left, left);
            Fill(m_right, right);
        }

        /// <summary>
        /// Puts the caret of both panes on a line and scrolls it into view.
        /// </summary>
        public void GoToLine(int line)
        {
            foreach (RichTextBox viewer in new[] { m_left, m_right })
            {
                if (line >= 0 && line < viewer.Lines.Length)
                {
                    viewer.SelectionStart = viewer.GetFirstCharIndexFromLine(line);
                    viewer.SelectionLength = 0;
                    viewer.ScrollToCaret();
                }
            }
        }

        /// <summary>
        /// The line of the caret in the left pane.
        /// </summary>
        public int CurrentLine
        {
            get { return m_left.GetLineFromCharIndex(m_left.SelectionStart); }
        }

        private static RichTextBox CreateViewer()
        {
            return new RichTextBox
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                WordWrap = false,
                HideSelection = false,
                BackColor = SystemColors.Window,
                Font = new Font(FontFamily.GenericMonospace, 9f),
                ScrollBars = RichTextBoxScrollBars.Both
            };
        }

        private void Fill(RichTextBox viewer, IList<ILineWrapper> lines)
        {
            viewer.SuspendLayout();
            string[] texts = new string[lines.Count];
            for (int i = 0; i < lines.Count; i++)
            {
                texts[i] = lines[i] == null || lines[i].IsNullLine ? string.Empty : lines[i].Text;
            }
            viewer.Text = string.Join("\n", texts);
            Color[] marks = new Color[lines.Count];
            m_marks[viewer] = marks;
            for (int i = 0; i < lines.Count; i++)
            {
                ILineWrapper line = lines[i];
                if (line != null && !line.IsNullLine && line.Differences.Count == 0)
                {
                    continue;
                }
                int start = viewer.GetFirstCharIndexFromLine(i);
                if (start < 0)
                {
                    continue;
                }
                marks[i] = line == null || line.IsNullLine ? NullLineColor : ChangedTextColor;
                viewer.Select(start, texts[i].Length);
                viewer.SelectionBackColor = line == null || line.IsNullLine ? NullLineColor : ChangedLineColor;
                if (line == null || line.IsNullLine)
                {
                    continue;
                }
                foreach (LineDifference difference in line.Differences)
                {
                    if (difference.Length > 0 && difference.Start + difference.Length <= texts[i].Length)
                    {
                        viewer.Select(start + difference.Start, difference.Length);
                        viewer.SelectionBackColor = ChangedTextColor;
                    }
                }
            }
            viewer.Select(0, 0);
            viewer.ResumeLayout();
            viewer.Parent.Invalidate(true);
        }

        /// <summary>
        /// A narrow bar beside a pane that marks its differing lines and null lines (also where the
        /// text box can't colour a line's background).
        /// </summary>
        private Control CreateGutter(RichTextBox viewer)
        {
            Panel gutter = new Panel { Dock = DockStyle.Left, Width = 6, BackColor = SystemColors.Window };
            gutter.Paint += (s, e) =>
            {
                Color[] marks;
                if (!m_marks.TryGetValue(viewer, out marks))
                {
                    return;
                }
                int height = viewer.Font.Height;
                int first = viewer.GetLineFromCharIndex(viewer.GetCharIndexFromPosition(new Point(1, 1)));
                for (int i = Math.Max(0, first); i < marks.Length; i++)
                {
                    int y = viewer.GetPositionFromCharIndex(viewer.GetFirstCharIndexFromLine(i)).Y;
                    if (y > gutter.Height)
                    {
                        break;
                    }
                    if (!marks[i].IsEmpty)
                    {
                        using (SolidBrush brush = new SolidBrush(marks[i]))
                        {
                            e.Graphics.FillRectangle(brush, 0, y, gutter.Width, height);
                        }
                    }
                }
            };
            viewer.VScroll += (s, e) => gutter.Invalidate();
            viewer.Resize += (s, e) => gutter.Invalidate();
            return gutter;
        }

        private void SyncScroll(RichTextBox from, RichTextBox to)
        {
            if (m_scrolling)
            {
                return;
            }
            m_scrolling = true;
            try
            {
                int line = from.GetLineFromCharIndex(from.GetCharIndexFromPosition(new Point(1, 1)));
                if (line >= 0 && line < to.Lines.Length && to.GetLineFromCharIndex(to.GetCharIndexFromPosition(new Point(1, 1))) != line)
                {
                    // The caret goes past the view's bottom first, so that scrolling back up to the line
                    // puts it at the top.
                    to.SelectionStart = to.GetFirstCharIndexFromLine(Math.Min(to.Lines.Length - 1, line + Math.Max(0, to.Height / Math.Max(1, to.Font.Height) - 1)));
                    to.ScrollToCaret();
                    to.SelectionStart = to.GetFirstCharIndexFromLine(line);
                    to.ScrollToCaret();
                }
            }
            finally
            {
                m_scrolling = false;
            }
        }
    }
}
