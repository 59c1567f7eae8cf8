using System.Text.RegularExpressions;

namespace SelsaRen.Diff.Shared.DiffCommon
{
    public class RegExFinder
    {
        private readonly Regex regex;

        /// <summary>
        /// Singleline lets "." match newlines, so a pattern can span lines of the input.
        /// </summary>
        public RegExFinder(string pattern, bool ignoreCase = false)
        {
            //On profiler, using Compiled reduces execution time from 700 to 450 ms
            //using IgnoreCase does not further improvements
            if (ignoreCase)
                regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            else
                regex = new Regex(pattern, RegexOptions.Compiled | RegexOptions.Singleline);
        }

        public bool HasMatches(string input)
        {
            return regex.IsMatch(input);
        }
    }
}
