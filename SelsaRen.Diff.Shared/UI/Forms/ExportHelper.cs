using System;

namespace SelsaRen.Diff.Shared.UI.Forms
{
    /// <summary>
    /// Text helpers of the filter editor.
    /// </summary>
    internal static class ExportHelper
    {
        /// <summary>
        /// The text between the first occurrence of start and the next occurrence of end after it,
        /// for example "Name" for "[Name] = 'a'" with "[" and "]"; empty when either is missing.
        /// </summary>
        internal static string GetCharsBetween(string text, string start, string end)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            int from = text.IndexOf(start, StringComparison.Ordinal);
            if (from < 0)
            {
                return string.Empty;
            }
            from += start.Length;
            int to = text.IndexOf(end, from, StringComparison.Ordinal);
            return to < 0 ? string.Empty : text.Substring(from, to - from);
        }
    }
}
