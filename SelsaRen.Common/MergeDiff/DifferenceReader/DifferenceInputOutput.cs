using System;
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// A span of a line that differs from the line it is matched with.
    /// </summary>
    public class LineDifference
    {
        /// <summary>Creates a span.</summary>
        public LineDifference(int start, int length)
        {
            Start = start;
            Length = length;
        }

        /// <summary>The position of the first differing character.</summary>
        public int Start { get; private set; }

        /// <summary>The number of differing characters.</summary>
        public int Length { get; private set; }
    }

    /// <summary>
    /// A line of one side of a comparison, or a null line that stands opposite a line the other side
    /// has and this side lacks.
    /// </summary>
    public interface ILineWrapper
    {
        /// <summary>The text of the line (empty for a null line).</summary>
        string Text { get; }

        /// <summary>True for a placeholder opposite a line this side lacks.</summary>
        bool IsNullLine { get; }

        /// <summary>The number of the line in its text, from 0; -1 for a null line.</summary>
        int LineNumber { get; }

        /// <summary>The spans that differ from the matched line; empty when the lines are equal.</summary>
        IList<LineDifference> Differences { get; }
    }

    /// <summary>
    /// A line of one side of a comparison.
    /// </summary>
    public class LineWrapper : ILineWrapper
    {
        private readonly List<LineDifference> m_differences = new List<LineDifference>();

        /// <summary>Creates a line; <paramref name="lineNumber"/> -1 makes a null line.</summary>
        public LineWrapper(string text, int lineNumber)
        {
            Text = text ?? string.Empty;
            LineNumber = lineNumber;
        }

        /// <summary>A placeholder opposite a line the other side has.</summary>
        public static LineWrapper CreateNullLine()
        {
            return new LineWrapper(string.Empty, -1);
        }

        /// <inheritdoc/>
        public string Text { get; private set; }

        /// <inheritdoc/>
        public bool IsNullLine
        {
            get { return LineNumber < 0; }
        }

        /// <inheritdoc/>
        public int LineNumber { get; private set; }

        /// <inheritdoc/>
        public IList<LineDifference> Differences
        {
            get { return m_differences; }
        }
    }

    /// <summary>
    /// The two texts of a comparison, and its outcome: the lines of both sides, matched so that the
    /// lines at one index stand opposite each other.
    /// </summary>
    public interface IDifferenceInputOutput
    {
        /// <summary>The left (source) text.</summary>
        string LeftText { get; }

        /// <summary>The right (destination) text.</summary>
        string RightText { get; }

        /// <summary>The left lines, with null lines opposite the lines only the right side has.</summary>
        List<ILineWrapper> LeftLineList { get; }

        /// <summary>The right lines, with null lines opposite the lines only the left side has.</summary>
        List<ILineWrapper> RightLineList { get; }
    }

    /// <summary>
    /// The two texts of a comparison and its outcome.
    /// </summary>
    public class DifferenceInputOutput : IDifferenceInputOutput
    {
        private readonly List<ILineWrapper> m_left = new List<ILineWrapper>();
        private readonly List<ILineWrapper> m_right = new List<ILineWrapper>();

        /// <summary>
        /// Takes the two texts; with <paramref name="fromFiles"/> they are the paths of the files whose
        /// contents are compared.
        /// </summary>
        public DifferenceInputOutput(string left, string right, bool fromFiles)
        {
            LeftText = fromFiles ? File.ReadAllText(left) : left ?? string.Empty;
            RightText = fromFiles ? File.ReadAllText(right) : right ?? string.Empty;
        }

        /// <inheritdoc/>
        public string LeftText { get; private set; }

        /// <inheritdoc/>
        public string RightText { get; private set; }

        /// <inheritdoc/>
        public List<ILineWrapper> LeftLineList
        {
            get { return m_left; }
        }

        /// <inheritdoc/>
        public List<ILineWrapper> RightLineList
        {
            get { return m_right; }
        }

        /// <summary>
        /// The lines of a text: split at CR LF, CR or LF; an empty text has none, and a last line break
        /// starts no line.
        /// </summary>
        public static string[] SplitLines(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new string[0];
            }
            string[] lines = text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            if (lines.Length > 1 && lines[lines.Length - 1].Length == 0)
            {
                Array.Resize(ref lines, lines.Length - 1);
            }
            return lines;
        }
    }
}
