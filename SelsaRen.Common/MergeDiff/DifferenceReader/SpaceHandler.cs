using System.Text.RegularExpressions;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// Makes a line ready for comparison, so that differences it removes are not counted.
    /// </summary>
    public interface ISpaceHandler
    {
        /// <summary>The line as it is compared.</summary>
        string Handle(string line);
    }

    /// <summary>
    /// Compares lines without their leading and trailing white space, and with each run of white space
    /// inside them taken as one space.
    /// </summary>
    public class TrimAndRemoveSpacesHandler : ISpaceHandler
    {
        private static readonly Regex s_spaces = new Regex(@"\s+", RegexOptions.Compiled);

        /// <summary>
        /// Creates the handler for a comparison; <paramref name="spacesHandled"/> is true when the
        /// handler changes any line of its texts (so that spacing differences are being ignored).
        /// </summary>
        public TrimAndRemoveSpacesHandler(IDifferenceInputOutput io, out bool spacesHandled)
        {
            spacesHandled = false;
            foreach (string text in new[] { io.LeftText, io.RightText })
            {
                foreach (string line in DifferenceInputOutput.SplitLines(text))
                {
                    if (Handle(line) != line)
                    {
                        spacesHandled = true;
                        return;
                    }
                }
            }
        }

        /// <inheritdoc/>
        public string Handle(string line)
        {
            return s_spaces.Replace(line ?? string.Empty, " ").Trim();
        }
    }
}
