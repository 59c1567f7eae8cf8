using System.Linq;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using Xunit;

namespace SelsaRen.Tests.CommonUI
{
    /// <summary>
    /// The line matching behind the script difference view and the difference reports.
    /// </summary>
    public class StringDifferenceReaderTests
    {
        private static IDifferenceInputOutput Match(string left, string right, bool ignoreSpaces)
        {
            IDifferenceInputOutput io = new DifferenceInputOutput(left, right, false);
            // The matching results stay in io after the reader is disposed.
            using (IDifferenceReader reader = new StringDifferenceReaderNew(io))
            {
                bool handled;
                if (ignoreSpaces)
                {
                    reader.SpaceHandler = new TrimAndRemoveSpacesHandler(io, out handled);
                }
                reader.Match(false);
            }
            return io;
        }

        [Fact]
        public void Match_AlignsEqualChangedAndOneSidedLines()
        {
            IDifferenceInputOutput io = Match(
                "CREATE TABLE t (\r\n  a int,\r\n  b int\r\n)\r\nGO",
                "CREATE TABLE t (\r\n  a bigint,\r\n  b int,\r\n  c int\r\n)\r\nGO\r\n", false);

            // Null lines pad the shorter side so the rows line up one to one.
            Assert.Equal(io.LeftLineList.Count, io.RightLineList.Count);
            // Each side of a row is coded "~" for a null line, "*" for a line with differences and
            // "=" for an equal line.
            string Row(int i) => (io.LeftLineList[i].IsNullLine ? "~" : io.LeftLineList[i].Differences.Count > 0 ? "*" : "=")
                + (io.RightLineList[i].IsNullLine ? "~" : io.RightLineList[i].Differences.Count > 0 ? "*" : "=");
            string rows = string.Join(" ", Enumerable.Range(0, io.LeftLineList.Count).Select(Row));
            // "  b int" and "  b int," pair as a changed line, "  c int" stands opposite a null line.
            Assert.Equal("== ** ** ~* == ==", rows);
            LineDifference changed = Assert.Single(io.RightLineList[1].Differences);
            // Only the inserted characters are marked, not the whole line.
            Assert.Equal("big", io.RightLineList[1].Text.Substring(changed.Start, changed.Length));
            Assert.Equal("  c int", io.RightLineList[3].Text);
        }

        [Fact]
        public void Match_WithSpaceHandler_IgnoresSpacingAndEmptySideIsAllAdded()
        {
            IDifferenceInputOutput io = Match("SELECT  1\n  FROM x", "SELECT 1\nFROM x", true);
            Assert.All(io.LeftLineList.Concat(io.RightLineList), l => Assert.Empty(l.Differences));

            // Against an empty side every line is one-sided: the left side has only null lines,
            // and every right line carries a difference.
            io = Match(string.Empty, "a\nb", false);
            Assert.Equal(2, io.RightLineList.Count);
            Assert.All(io.LeftLineList, l => Assert.True(l.IsNullLine));
            Assert.All(io.RightLineList, l => Assert.NotEmpty(l.Differences));
        }
    }
}
