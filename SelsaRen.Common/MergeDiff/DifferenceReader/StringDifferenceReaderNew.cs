using System;
using System.Collections.Generic;
using DiffPlex;
using DiffPlex.Model;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// Compares the two texts of a comparison line by line.
    /// </summary>
    public interface IDifferenceReader : IDisposable
    {
        /// <summary>Makes lines ready for comparison; none compares them as they are.</summary>
        ISpaceHandler SpaceHandler { get; set; }

        /// <summary>
        /// Matches the lines of the two texts and fills the line lists of the comparison.
        /// </summary>
        void Match(bool ignoreCase);
    }

    /// <summary>
    /// Matches the lines of two texts (the longest common sequence of lines): the lines both have
    /// stand opposite each other; of the lines between, as many as both sides have are paired as
    /// changed lines, with the differing characters marked, and the rest stand opposite null lines.
    /// </summary>
    public class StringDifferenceReaderNew : IDifferenceReader
    {
        private readonly IDifferenceInputOutput m_io;

        /// <summary>Creates the reader of a comparison.</summary>
        public StringDifferenceReaderNew(IDifferenceInputOutput io)
        {
            m_io = io ?? throw new ArgumentNullException(nameof(io));
        }

        /// <inheritdoc/>
        public ISpaceHandler SpaceHandler { get; set; }

        /// <inheritdoc/>
        public void Match(bool ignoreCase)
        {
            string[] left = DifferenceInputOutput.SplitLines(m_io.LeftText);
            string[] right = DifferenceInputOutput.SplitLines(m_io.RightText);
            string[] leftCompared = Prepare(left, ignoreCase);
            string[] rightCompared = Prepare(right, ignoreCase);

            m_io.LeftLineList.Clear();
            m_io.RightLineList.Clear();

            int a = 0;
            int b = 0;
            foreach (DiffBlock block in LineDiff(leftCompared, rightCompared))
            {
                // The equal lines before the block.
                while (a < block.DeleteStartA)
                {
                    AddPair(new LineWrapper(left[a], a), new LineWrapper(right[b], b));
                    a++;
                    b++;
                }
                int paired = Math.Min(block.DeleteCountA, block.InsertCountB);
                for (int i = 0; i < paired; i++)
                {
                    LineWrapper l = new LineWrapper(left[a], a);
                    LineWrapper r = new LineWrapper(right[b], b);
                    MarkChangedCharacters(l, r, leftCompared[a], rightCompared[b]);
                    AddPair(l, r);
                    a++;
                    b++;
                }
                for (int i = paired; i < block.DeleteCountA; i++)
                {
                    LineWrapper l = new LineWrapper(left[a], a);
                    l.Differences.Add(new LineDifference(0, l.Text.Length));
                    AddPair(l, LineWrapper.CreateNullLine());
                    a++;
                }
                for (int i = paired; i < block.InsertCountB; i++)
                {
                    LineWrapper r = new LineWrapper(right[b], b);
                    r.Differences.Add(new LineDifference(0, r.Text.Length));
                    AddPair(LineWrapper.CreateNullLine(), r);
                    b++;
                }
            }
            while (a < left.Length && b < right.Length)
            {
                AddPair(new LineWrapper(left[a], a), new LineWrapper(right[b], b));
                a++;
                b++;
            }
        }

        /// <summary>Nothing to release.</summary>
        public void Dispose()
        {
        }

        private void AddPair(ILineWrapper left, ILineWrapper right)
        {
            m_io.LeftLineList.Add(left);
            m_io.RightLineList.Add(right);
        }

        private string[] Prepare(string[] lines, bool ignoreCase)
        {
            string[] result = new string[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                string line = SpaceHandler == null ? lines[i] : SpaceHandler.Handle(lines[i]);
                result[i] = ignoreCase ? line.ToUpperInvariant() : line;
            }
            return result;
        }

        /// <summary>
        /// The blocks of lines that differ; each line is one chunk, so the lines are compared whole.
        /// </summary>
        private static IList<DiffBlock> LineDiff(string[] left, string[] right)
        {
            if (left.Length == 0 || right.Length == 0)
            {
                return left.Length == 0 && right.Length == 0
                    ? new List<DiffBlock>()
                    : new List<DiffBlock> { new DiffBlock(0, left.Length, 0, right.Length) };
            }
            return Differ.Instance.CreateDiffs(string.Join("\n", left), string.Join("\n", right), false, false, new NewLineChunker()).DiffBlocks;
        }

        /// <summary>
        /// Marks the characters that differ in two changed lines; the lines are left unmarked (equal)
        /// when the space handler or case made them equal.
        /// </summary>
        private static void MarkChangedCharacters(LineWrapper left, LineWrapper right, string leftCompared, string rightCompared)
        {
            if (leftCompared == rightCompared)
            {
                return;
            }
            // Each block marks both lines: where one side only lacks characters, its span is empty and
            // marks the place, so that both lines of a changed pair have differences.
            foreach (DiffBlock block in Differ.Instance.CreateCharacterDiffs(left.Text, right.Text, false).DiffBlocks)
            {
                left.Differences.Add(new LineDifference(block.DeleteStartA, block.DeleteCountA));
                right.Differences.Add(new LineDifference(block.InsertStartB, block.InsertCountB));
            }
        }

        /// <summary>
        /// Splits the joined lines at LF only, so that every line is one chunk.
        /// </summary>
        private sealed class NewLineChunker : IChunker
        {
            public IReadOnlyList<string> Chunk(string text)
            {
                return text.Split('\n');
            }
        }
    }
}
