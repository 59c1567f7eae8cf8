using System.Text.RegularExpressions;

namespace SelsaRen.Diff.DiffCommon
{
    /// <summary>
    /// Regular expression finder
    /// </summary>
    public class RegExFinder
    {
        /// <summary>
        /// Regular expression
        /// </summary>
        private readonly Regex regex;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pattern">Pattern</param>
        /// <param name="ignoreCase">Ignore case flag</param>
        public RegExFinder(string pattern, bool ignoreCase = false)
        {
            // Both branches use Singleline, so '.' also matches newlines and a pattern can span
            // lines. Compiled makes construction slower in exchange for faster matching, so build
            // one finder per pattern and reuse it.
            if (ignoreCase)
            {
                this.regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            }
            else
            {
                this.regex = new Regex(pattern, RegexOptions.Compiled | RegexOptions.Singleline);
            }
        }        

        /// <summary>
        /// Gets if input has matches
        /// </summary>
        /// <param name="input">Text to check</param>
        /// <returns>True if input has matches, false if not</returns>
        public bool HasMatches(string input)
        {
            // A match anywhere in the input counts. A null input makes IsMatch throw
            // ArgumentNullException.
            return this.regex.IsMatch(input);
        }
    }
}
